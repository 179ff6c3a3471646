/*
 * Main application window that builds its menus, status strip, SolidSX view and revision slider.
 * On load it shows a splash screen on a second thread while it sets the dialog folder, registers
 * global hotkeys and loads project-type plug-ins. Opening a project closes any current one, loads
 * an empty SolidSX database, lets the CurrentProject singleton open the file and fill the Project
 * menu, then enables the view menus and shows the view; closing undoes these steps. Menu clicks
 * and WM_HOTKEY messages reach the same handlers, which forward expand, collapse, level and
 * node-filter commands to the SolidSX control. Hotkeys are registered while the form is active and
 * freed when it is deactivated.
 */
using System;
using System.ComponentModel;
using RevisionAnalyser.Controls;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using RevisionAnalyser.Properties;
using RevisionAnalyser.Global;

namespace RevisionAnalyser
{
    public class MainForm : LoadableForm
    {
        /// <summary>
        /// Hotkey ids passed to HotKeyRegister and returned in WParam of WM_HOTKEY. They must stay
        /// consecutive from HK_NEW to HK_EXPAND_ALL, because UnregisterHotKeys frees them by
        /// looping over that range.
        /// </summary>
        private const int HK_NEW = 300201;
        private const int HK_OPEN = 300202;
        private const int HK_REV_PREV = 300203;
        private const int HK_REV_NEXT = 300204;
        private const int HK_REV_LVL1 = 300205;
        private const int HK_REV_LVL2 = 300206;
        private const int HK_REV_LVL3 = 300207;
        private const int HK_REV_LVL4 = 300208;
        private const int HK_REV_LVL5 = 300209;
        private const int HK_REV_LVL6 = 300210;
        private const int HK_REV_LVL7 = 300211;
        private const int HK_REV_LVL8 = 300212;
        private const int HK_REV_LVL9 = 300213;
        private const int HK_COLLAPSE_ALL = 300214;
        private const int HK_EXPAND_ALL = 300215;

        private ToolStripContainer uxToolStripContainer;
        private MenuStrip uxMenuStrip;
        private ToolStripMenuItem uxFileMenu;
        private ToolStripMenuItem uxExitMenu;
        private ToolStripMenuItem uxNewProjectMenu;
        private ToolStripSeparator uxFileMenuSeperator1;
        private StatusStrip uxStatusStrip;
        private ToolStripStatusLabel uxStatusLabel;
        private ToolStripMenuItem uxOpenProjectMenu;
        private ToolStripMenuItem uxCloseProjectMenu;
        private ToolStripMenuItem uxProjectMenu;
        private ToolStripMenuItem uxHelpMenu;
        private ToolStripMenuItem uxViewHelpMenu;
        private ToolStripMenuItem uxAboutMenu;
        private ToolStripSeparator uxHelpMenuSeperator1;
        private OpenFileDialog uxOpenDialog;
        private IContainer components = null;
        private ToolStripMenuItem uxToolsMenu;
        private ToolStripMenuItem uxOptionsMenu;
        private RevisionSlider uxRevisionSlider;
        private RevisionSet uxRevisionSet;
        private SolidSXControl uxSolidSX;
        private ToolStripMenuItem uxDebugMenu;
        private ToolStripMenuItem uxViewMenu;
        private ToolStripMenuItem uxPreviousRevisionMenu;
        private ToolStripMenuItem uxNextRevisionMenu;
        private ToolStripSeparator uxViewMenuSeperator1;
        private ToolStripMenuItem uxExpandAllMenu;
        private ToolStripMenuItem uxCollapseAllMenu;
        private ToolStripMenuItem uxExpandLevelMenu;
        private ToolStripMenuItem uxExpandLevel1Menu;
        private ToolStripMenuItem uxExpandLevel2Menu;
        private ToolStripMenuItem uxExpandLevel3Menu;
        private ToolStripMenuItem uxExpandLevel4Menu;
        private ToolStripMenuItem uxExpandLevel5Menu;
        private ToolStripMenuItem uxExpandLevel6Menu;
        private ToolStripMenuItem uxExpandLevel7Menu;
        private ToolStripMenuItem uxExpandLevel8Menu;
        private ToolStripMenuItem uxExpandLevel9Menu;
        private ToolStripMenuItem uxNodeFilterMenu;
        private ToolStripMenuItem uxFilterRevision1Menu;
        private ToolStripMenuItem uxFilterRevisions2Menu;
        private ToolStripMenuItem uxFilterRevisions3Menu;
        private ToolStripMenuItem uxFilterRevisions4Menu;
        private ToolStripMenuItem uxNodeFilterClear;
        private ToolStripMenuItem uxFilterRevisions5Menu;

        /// <summary>
        /// Created on the splash thread by StartSplash and read by the main thread, which polls it
        /// in AppInit. It is null when no splash exists or after CloseSplash has run.
        /// </summary>
        private SplashForm _splash;

        /// <summary>
        /// Win32 call that returns the handle of the window now in the foreground; WndProc uses it
        /// to ignore hotkeys pressed while another window is active.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Disposes the designer components container along with the form when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form's controls. Every project-dependent item starts disabled or hidden:
        /// Close Project, the Project menu, the expand, collapse, level and node-filter menus, the
        /// slider and the SolidSX view. OpenProject turns them on and CloseProject turns them off
        /// again. The slider is bound to uxRevisionSet, so revisions added to that set show in the
        /// slider. Each level and filter item carries its number as a string Tag, which the shared
        /// click handlers parse.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MainForm));
            this.uxToolStripContainer = new ToolStripContainer();
            this.uxStatusStrip = new StatusStrip();
            this.uxStatusLabel = new ToolStripStatusLabel();
            this.uxSolidSX = new RevisionAnalyser.Controls.SolidSXControl();
            this.uxRevisionSlider = new RevisionSlider();
            this.uxRevisionSet = new RevisionSet();
            this.uxMenuStrip = new MenuStrip();
            this.uxFileMenu = new ToolStripMenuItem();
            this.uxNewProjectMenu = new ToolStripMenuItem();
            this.uxOpenProjectMenu = new ToolStripMenuItem();
            this.uxCloseProjectMenu = new ToolStripMenuItem();
            this.uxFileMenuSeperator1 = new ToolStripSeparator();
            this.uxExitMenu = new ToolStripMenuItem();
            this.uxProjectMenu = new ToolStripMenuItem();
            this.uxToolsMenu = new ToolStripMenuItem();
            this.uxOptionsMenu = new ToolStripMenuItem();
            this.uxDebugMenu = new ToolStripMenuItem();
            this.uxViewMenu = new ToolStripMenuItem();
            this.uxPreviousRevisionMenu = new ToolStripMenuItem();
            this.uxNextRevisionMenu = new ToolStripMenuItem();
            this.uxViewMenuSeperator1 = new ToolStripSeparator();
            this.uxExpandAllMenu = new ToolStripMenuItem();
            this.uxCollapseAllMenu = new ToolStripMenuItem();
            this.uxExpandLevelMenu = new ToolStripMenuItem();
            this.uxExpandLevel1Menu = new ToolStripMenuItem();
            this.uxExpandLevel2Menu = new ToolStripMenuItem();
            this.uxExpandLevel3Menu = new ToolStripMenuItem();
            this.uxExpandLevel4Menu = new ToolStripMenuItem();
            this.uxExpandLevel5Menu = new ToolStripMenuItem();
            this.uxExpandLevel6Menu = new ToolStripMenuItem();
            this.uxExpandLevel7Menu = new ToolStripMenuItem();
            this.uxExpandLevel8Menu = new ToolStripMenuItem();
            this.uxExpandLevel9Menu = new ToolStripMenuItem();
            this.uxNodeFilterMenu = new ToolStripMenuItem();
            this.uxNodeFilterClear = new ToolStripMenuItem();
            this.uxFilterRevision1Menu = new ToolStripMenuItem();
            this.uxFilterRevisions2Menu = new ToolStripMenuItem();
            this.uxFilterRevisions3Menu = new ToolStripMenuItem();
            this.uxFilterRevisions4Menu = new ToolStripMenuItem();
            this.uxHelpMenu = new ToolStripMenuItem();
            this.uxViewHelpMenu = new ToolStripMenuItem();
            this.uxHelpMenuSeperator1 = new ToolStripSeparator();
            this.uxAboutMenu = new ToolStripMenuItem();
            this.uxOpenDialog = new OpenFileDialog();
            this.uxFilterRevisions5Menu = new ToolStripMenuItem();
            this.uxToolStripContainer.BottomToolStripPanel.SuspendLayout();
            this.uxToolStripContainer.ContentPanel.SuspendLayout();
            this.uxToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.uxToolStripContainer.SuspendLayout();
            this.uxStatusStrip.SuspendLayout();
            this.uxMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxToolStripContainer
            // 
            this.uxToolStripContainer.BottomToolStripPanel.Controls.Add(this.uxStatusStrip);
            //
            // uxToolStripContainer.ContentPanel
            //
            this.uxToolStripContainer.ContentPanel.BackgroundImage = global::RevisionAnalyser.Properties.Resources.IdeBG;
            this.uxToolStripContainer.ContentPanel.Controls.Add(this.uxSolidSX);
            this.uxToolStripContainer.ContentPanel.Controls.Add(this.uxRevisionSlider);
            //
            // uxToolStripContainer.ContentPanel
            //
            this.uxToolStripContainer.ContentPanel.Size = new System.Drawing.Size(784, 538);
            this.uxToolStripContainer.Dock = DockStyle.Fill;
            this.uxToolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.uxToolStripContainer.Name = "uxToolStripContainer";
            this.uxToolStripContainer.Size = new System.Drawing.Size(784, 562);
            this.uxToolStripContainer.TabIndex = 0;
            this.uxToolStripContainer.TopToolStripPanel.Controls.Add(this.uxMenuStrip);
            // 
            // uxStatusStrip
            // 
            this.uxStatusStrip.BackColor = Color.FromArgb(41, 57, 85);
            this.uxStatusStrip.Dock = DockStyle.None;
            this.uxStatusStrip.Items.AddRange(new ToolStripItem[] { this.uxStatusLabel });
            this.uxStatusStrip.Location = new System.Drawing.Point(0, 0);
            this.uxStatusStrip.Name = "uxStatusStrip";
            this.uxStatusStrip.Size = new System.Drawing.Size(56, 22);
            this.uxStatusStrip.TabIndex = 1;
            this.uxStatusStrip.Visible = false;
            // 
            // uxStatusLabel
            // 
            this.uxStatusLabel.ForeColor = Color.White;
            this.uxStatusLabel.Name = "uxStatusLabel";
            this.uxStatusLabel.Size = new System.Drawing.Size(39, 17);
            this.uxStatusLabel.Text = "Ready";
            // 
            // uxSolidSX
            // 
            this.uxSolidSX.Dock = DockStyle.Fill;
            this.uxSolidSX.Location = new System.Drawing.Point(0, 0);
            this.uxSolidSX.Name = "uxSolidSX";
            this.uxSolidSX.Size = new System.Drawing.Size(784, 478);
            this.uxSolidSX.TabIndex = 1;
            this.uxSolidSX.Visible = false;
            this.uxSolidSX.Loaded += this.uxSolidSX_Loaded;
            // 
            // uxRevisionSlider
            // 
            this.uxRevisionSlider.Cursor = Cursors.Default;
            this.uxRevisionSlider.Dock = DockStyle.Bottom;
            this.uxRevisionSlider.Location = new System.Drawing.Point(0, 478);
            this.uxRevisionSlider.MaximumSize = new System.Drawing.Size(0, 60);
            this.uxRevisionSlider.MinimumSize = new System.Drawing.Size(400, 60);
            this.uxRevisionSlider.Name = "uxRevisionSlider";
            this.uxRevisionSlider.RevisionSet = uxRevisionSet;
            this.uxRevisionSlider.Size = new System.Drawing.Size(784, 60);
            this.uxRevisionSlider.TabIndex = 0;
            this.uxRevisionSlider.Visible = false;
            this.uxRevisionSlider.RevisionSelected += this.uxRevisionSlider_RevisionSelected;
            // 
            // uxMenuStrip
            // 
            this.uxMenuStrip.BackgroundImage = global::RevisionAnalyser.Properties.Resources.MenuBG;
            this.uxMenuStrip.Dock = DockStyle.None;
            this.uxMenuStrip.Items.AddRange(new ToolStripItem[] { this.uxFileMenu, this.uxProjectMenu, this.uxToolsMenu, this.uxViewMenu, this.uxHelpMenu });
            this.uxMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.uxMenuStrip.Name = "uxMenuStrip";
            this.uxMenuStrip.Size = new System.Drawing.Size(784, 24);
            this.uxMenuStrip.TabIndex = 0;
            this.uxMenuStrip.Text = "Main Menu";
            // 
            // uxFileMenu
            // 
            this.uxFileMenu.DropDownItems.AddRange(new ToolStripItem[] { this.uxNewProjectMenu, this.uxOpenProjectMenu, this.uxCloseProjectMenu, this.uxFileMenuSeperator1, this.uxExitMenu });
            this.uxFileMenu.Name = "uxFileMenu";
            this.uxFileMenu.Size = new System.Drawing.Size(37, 20);
            this.uxFileMenu.Text = "&File";
            // 
            // uxNewProjectMenu
            // 
            this.uxNewProjectMenu.Image = global::RevisionAnalyser.Properties.Resources.FileIcon;
            this.uxNewProjectMenu.Name = "uxNewProjectMenu";
            this.uxNewProjectMenu.ShortcutKeys = Keys.Control | Keys.N;
            this.uxNewProjectMenu.Size = new System.Drawing.Size(195, 22);
            this.uxNewProjectMenu.Text = "&New Project...";
            this.uxNewProjectMenu.Click += this.uxNewProjectMenu_Click;
            // 
            // uxOpenProjectMenu
            // 
            this.uxOpenProjectMenu.Image = global::RevisionAnalyser.Properties.Resources.OpenIcon;
            this.uxOpenProjectMenu.Name = "uxOpenProjectMenu";
            this.uxOpenProjectMenu.ShortcutKeys = Keys.Control | Keys.O;
            this.uxOpenProjectMenu.Size = new System.Drawing.Size(195, 22);
            this.uxOpenProjectMenu.Text = "&Open Project...";
            this.uxOpenProjectMenu.Click += this.uxOpenProjectMenu_Click;
            // 
            // uxCloseProjectMenu
            // 
            this.uxCloseProjectMenu.Enabled = false;
            this.uxCloseProjectMenu.Name = "uxCloseProjectMenu";
            this.uxCloseProjectMenu.Size = new System.Drawing.Size(195, 22);
            this.uxCloseProjectMenu.Text = "&Close Project";
            this.uxCloseProjectMenu.Click += this.uxCloseProjectMenu_Click;
            // 
            // uxFileMenuSeperator1
            // 
            this.uxFileMenuSeperator1.Name = "uxFileMenuSeperator1";
            this.uxFileMenuSeperator1.Size = new System.Drawing.Size(192, 6);
            // 
            // uxExitMenu
            // 
            this.uxExitMenu.Name = "uxExitMenu";
            this.uxExitMenu.ShortcutKeys = Keys.Alt | Keys.F4;
            this.uxExitMenu.Size = new System.Drawing.Size(195, 22);
            this.uxExitMenu.Text = "&Exit";
            this.uxExitMenu.Click += this.uxExitMenu_Click;
            // 
            // uxProjectMenu
            // 
            this.uxProjectMenu.Name = "uxProjectMenu";
            this.uxProjectMenu.Size = new System.Drawing.Size(56, 20);
            this.uxProjectMenu.Text = "&Project";
            this.uxProjectMenu.Visible = false;
            // 
            // uxToolsMenu
            // 
            this.uxToolsMenu.DropDownItems.AddRange(new ToolStripItem[] { this.uxOptionsMenu, this.uxDebugMenu });
            this.uxToolsMenu.Name = "uxToolsMenu";
            this.uxToolsMenu.Size = new System.Drawing.Size(48, 20);
            this.uxToolsMenu.Text = "&Tools";
            // 
            // uxOptionsMenu
            // 
            this.uxOptionsMenu.Image = global::RevisionAnalyser.Properties.Resources.SettingsIcon;
            this.uxOptionsMenu.Name = "uxOptionsMenu";
            this.uxOptionsMenu.Size = new System.Drawing.Size(152, 22);
            this.uxOptionsMenu.Text = "&Options...";
            this.uxOptionsMenu.Click += this.uxOptionsMenu_Click;
            // 
            // uxDebugMenu
            // 
            this.uxDebugMenu.Name = "uxDebugMenu";
            this.uxDebugMenu.Size = new System.Drawing.Size(152, 22);
            this.uxDebugMenu.Text = "&Debug";
            this.uxDebugMenu.Visible = false;
            this.uxDebugMenu.Click += this.uxDebugMenu_Click;
            // 
            // uxViewMenu
            // 
            this.uxViewMenu.DropDownItems.AddRange(new ToolStripItem[] { this.uxPreviousRevisionMenu, this.uxNextRevisionMenu, this.uxViewMenuSeperator1, this.uxExpandAllMenu, this.uxCollapseAllMenu, this.uxExpandLevelMenu, this.uxNodeFilterMenu });
            this.uxViewMenu.Name = "uxViewMenu";
            this.uxViewMenu.Size = new System.Drawing.Size(44, 20);
            this.uxViewMenu.Text = "&View";
            // 
            // uxPreviousRevisionMenu
            // 
            this.uxPreviousRevisionMenu.Enabled = false;
            this.uxPreviousRevisionMenu.Name = "uxPreviousRevisionMenu";
            this.uxPreviousRevisionMenu.ShortcutKeys = Keys.Control | Keys.Left;
            this.uxPreviousRevisionMenu.Size = new System.Drawing.Size(220, 22);
            this.uxPreviousRevisionMenu.Text = "&Previous Revision";
            // 
            // uxNextRevisionMenu
            // 
            this.uxNextRevisionMenu.Enabled = false;
            this.uxNextRevisionMenu.Name = "uxNextRevisionMenu";
            this.uxNextRevisionMenu.ShortcutKeys = Keys.Control | Keys.Right;
            this.uxNextRevisionMenu.Size = new System.Drawing.Size(220, 22);
            this.uxNextRevisionMenu.Text = "&Next Revision";
            // 
            // uxViewMenuSeperator1
            // 
            this.uxViewMenuSeperator1.Name = "uxViewMenuSeperator1";
            this.uxViewMenuSeperator1.Size = new System.Drawing.Size(217, 6);
            // 
            // uxExpandAllMenu
            // 
            this.uxExpandAllMenu.Enabled = false;
            this.uxExpandAllMenu.Name = "uxExpandAllMenu";
            this.uxExpandAllMenu.ShortcutKeys = Keys.Control | Keys.E;
            this.uxExpandAllMenu.Size = new System.Drawing.Size(220, 22);
            this.uxExpandAllMenu.Text = "&Expand All";
            this.uxExpandAllMenu.Click += this.uxExpandAllMenu_Click;
            // 
            // uxCollapseAllMenu
            // 
            this.uxCollapseAllMenu.Enabled = false;
            this.uxCollapseAllMenu.Name = "uxCollapseAllMenu";
            this.uxCollapseAllMenu.ShortcutKeys = Keys.Control | Keys.R;
            this.uxCollapseAllMenu.Size = new System.Drawing.Size(220, 22);
            this.uxCollapseAllMenu.Text = "&Collapse All";
            this.uxCollapseAllMenu.Click += this.uxCollapseAllMenu_Click;
            // 
            // uxExpandLevelMenu
            // 
            this.uxExpandLevelMenu.DropDownItems.AddRange(new ToolStripItem[] { this.uxExpandLevel1Menu, this.uxExpandLevel2Menu, this.uxExpandLevel3Menu, this.uxExpandLevel4Menu, this.uxExpandLevel5Menu, this.uxExpandLevel6Menu, this.uxExpandLevel7Menu, this.uxExpandLevel8Menu, this.uxExpandLevel9Menu });
            this.uxExpandLevelMenu.Enabled = false;
            this.uxExpandLevelMenu.Name = "uxExpandLevelMenu";
            this.uxExpandLevelMenu.Size = new System.Drawing.Size(220, 22);
            this.uxExpandLevelMenu.Text = "Expand to Level";
            // 
            // uxExpandLevel1Menu
            // 
            this.uxExpandLevel1Menu.Name = "uxExpandLevel1Menu";
            this.uxExpandLevel1Menu.ShortcutKeys = Keys.Control | Keys.D1;
            this.uxExpandLevel1Menu.Size = new System.Drawing.Size(150, 22);
            this.uxExpandLevel1Menu.Tag = "1";
            this.uxExpandLevel1Menu.Text = "Level &1";
            this.uxExpandLevel1Menu.Click += this.uxExpandLevelMenu_Click;
            // 
            // uxExpandLevel2Menu
            // 
            this.uxExpandLevel2Menu.Name = "uxExpandLevel2Menu";
            this.uxExpandLevel2Menu.ShortcutKeys = Keys.Control | Keys.D2;
            this.uxExpandLevel2Menu.Size = new System.Drawing.Size(150, 22);
            this.uxExpandLevel2Menu.Tag = "2";
            this.uxExpandLevel2Menu.Text = "Level &2";
            this.uxExpandLevel2Menu.Click += this.uxExpandLevelMenu_Click;
            // 
            // uxExpandLevel3Menu
            // 
            this.uxExpandLevel3Menu.Name = "uxExpandLevel3Menu";
            this.uxExpandLevel3Menu.ShortcutKeys = Keys.Control | Keys.D3;
            this.uxExpandLevel3Menu.Size = new System.Drawing.Size(150, 22);
            this.uxExpandLevel3Menu.Tag = "3";
            this.uxExpandLevel3Menu.Text = "Level &3";
            this.uxExpandLevel3Menu.Click += this.uxExpandLevelMenu_Click;
            // 
            // uxExpandLevel4Menu
            // 
            this.uxExpandLevel4Menu.Name = "uxExpandLevel4Menu";
            this.uxExpandLevel4Menu.ShortcutKeys = Keys.Control | Keys.D4;
            this.uxExpandLevel4Menu.Size = new System.Drawing.Size(150, 22);
            this.uxExpandLevel4Menu.Tag = "4";
            this.uxExpandLevel4Menu.Text = "Level &4";
            this.uxExpandLevel4Menu.Click += this.uxExpandLevelMenu_Click;
            // 
            // uxExpandLevel5Menu
            // 
            this.uxExpandLevel5Menu.Name = "uxExpandLevel5Menu";
            this.uxExpandLevel5Menu.ShortcutKeys = Keys.Control | Keys.D5;
            this.uxExpandLevel5Menu.Size = new System.Drawing.Size(150, 22);
            this.uxExpandLevel5Menu.Tag = "5";
            this.uxExpandLevel5Menu.Text = "Level &5";
            this.uxExpandLevel5Menu.Click += this.uxExpandLevelMenu_Click;
            // 
            // uxExpandLevel6Menu
            // 
            this.uxExpandLevel6Menu.Name = "uxExpandLevel6Menu";
            this.uxExpandLevel6Menu.ShortcutKeys = Keys.Control | Keys.D6;
            this.uxExpandLevel6Menu.Size = new System.Drawing.Size(150, 22);
            this.uxExpandLevel6Menu.Tag = "6";
            this.uxExpandLevel6Menu.Text = "Level &6";
            this.uxExpandLevel6Menu.Click += this.uxExpandLevelMenu_Click;
            // 
            // uxExpandLevel7Menu
            // 
            this.uxExpandLevel7Menu.Name = "uxExpandLevel7Menu";
            this.uxExpandLevel7Menu.ShortcutKeys = Keys.Control | Keys.D7;
            this.uxExpandLevel7Menu.Size = new System.Drawing.Size(150, 22);
            this.uxExpandLevel7Menu.Tag = "7";
            this.uxExpandLevel7Menu.Text = "Level &7";
            this.uxExpandLevel7Menu.Click += this.uxExpandLevelMenu_Click;
            // 
            // uxExpandLevel8Menu
            // 
            this.uxExpandLevel8Menu.Name = "uxExpandLevel8Menu";
            this.uxExpandLevel8Menu.ShortcutKeys = Keys.Control | Keys.D8;
            this.uxExpandLevel8Menu.Size = new System.Drawing.Size(150, 22);
            this.uxExpandLevel8Menu.Tag = "8";
            this.uxExpandLevel8Menu.Text = "Level &8";
            this.uxExpandLevel8Menu.Click += this.uxExpandLevelMenu_Click;
            // 
            // uxExpandLevel9Menu
            // 
            this.uxExpandLevel9Menu.Name = "uxExpandLevel9Menu";
            this.uxExpandLevel9Menu.ShortcutKeys = Keys.Control | Keys.D9;
            this.uxExpandLevel9Menu.Size = new System.Drawing.Size(150, 22);
            this.uxExpandLevel9Menu.Tag = "9";
            this.uxExpandLevel9Menu.Text = "Level &9";
            this.uxExpandLevel9Menu.Click += this.uxExpandLevelMenu_Click;
            // 
            // uxNodeFilterMenu
            // 
            this.uxNodeFilterMenu.DropDownItems.AddRange(new ToolStripItem[] { this.uxNodeFilterClear, this.uxFilterRevision1Menu, this.uxFilterRevisions2Menu, this.uxFilterRevisions3Menu, this.uxFilterRevisions4Menu, this.uxFilterRevisions5Menu });
            this.uxNodeFilterMenu.Enabled = false;
            this.uxNodeFilterMenu.Name = "uxNodeFilterMenu";
            this.uxNodeFilterMenu.Size = new System.Drawing.Size(220, 22);
            this.uxNodeFilterMenu.Text = "Node filter";
            // 
            // uxNodeFilterClear
            // 
            this.uxNodeFilterClear.Name = "uxNodeFilterClear";
            this.uxNodeFilterClear.Size = new System.Drawing.Size(192, 22);
            this.uxNodeFilterClear.Text = "Clear node filter";
            this.uxNodeFilterClear.Click += this.uxNodeFilterClear_Click;
            // 
            // uxFilterRevision1Menu
            // 
            this.uxFilterRevision1Menu.Name = "uxFilterRevision1Menu";
            this.uxFilterRevision1Menu.Size = new System.Drawing.Size(192, 22);
            this.uxFilterRevision1Menu.Tag = "1";
            this.uxFilterRevision1Menu.Text = "Nodes with 1 revision";
            this.uxFilterRevision1Menu.Click += this.uxNodeFilterMenu_Click;
            // 
            // uxFilterRevisions2Menu
            // 
            this.uxFilterRevisions2Menu.Name = "uxFilterRevisions2Menu";
            this.uxFilterRevisions2Menu.Size = new System.Drawing.Size(192, 22);
            this.uxFilterRevisions2Menu.Tag = "2";
            this.uxFilterRevisions2Menu.Text = "Nodes with 2 revisions";
            this.uxFilterRevisions2Menu.Click += this.uxNodeFilterMenu_Click;
            // 
            // uxFilterRevisions3Menu
            // 
            this.uxFilterRevisions3Menu.Name = "uxFilterRevisions3Menu";
            this.uxFilterRevisions3Menu.Size = new System.Drawing.Size(192, 22);
            this.uxFilterRevisions3Menu.Tag = "3";
            this.uxFilterRevisions3Menu.Text = "Nodes with 3 revisions";
            this.uxFilterRevisions3Menu.Click += this.uxNodeFilterMenu_Click;
            // 
            // uxFilterRevisions4Menu
            // 
            this.uxFilterRevisions4Menu.Name = "uxFilterRevisions4Menu";
            this.uxFilterRevisions4Menu.Size = new System.Drawing.Size(192, 22);
            this.uxFilterRevisions4Menu.Tag = "4";
            this.uxFilterRevisions4Menu.Text = "Nodes with 4 revisions";
            this.uxFilterRevisions4Menu.Click += this.uxNodeFilterMenu_Click;
            // 
            // uxHelpMenu
            // 
            this.uxHelpMenu.DropDownItems.AddRange(new ToolStripItem[] { this.uxViewHelpMenu, this.uxHelpMenuSeperator1, this.uxAboutMenu });
            this.uxHelpMenu.Name = "uxHelpMenu";
            this.uxHelpMenu.Size = new System.Drawing.Size(44, 20);
            this.uxHelpMenu.Text = "&Help";
            // 
            // uxViewHelpMenu
            // 
            this.uxViewHelpMenu.Image = global::RevisionAnalyser.Properties.Resources.HelpIcon;
            this.uxViewHelpMenu.Name = "uxViewHelpMenu";
            this.uxViewHelpMenu.ShortcutKeys = Keys.Control | Keys.F1;
            this.uxViewHelpMenu.Size = new System.Drawing.Size(202, 22);
            this.uxViewHelpMenu.Text = "&View Help";
            this.uxViewHelpMenu.Click += this.uxViewHelpMenu_Click;
            // 
            // uxHelpMenuSeperator1
            // 
            this.uxHelpMenuSeperator1.Name = "uxHelpMenuSeperator1";
            this.uxHelpMenuSeperator1.Size = new System.Drawing.Size(199, 6);
            // 
            // uxAboutMenu
            // 
            this.uxAboutMenu.Name = "uxAboutMenu";
            this.uxAboutMenu.Size = new System.Drawing.Size(202, 22);
            this.uxAboutMenu.Text = "&About Revision Analyser";
            this.uxAboutMenu.Click += this.uxAboutMenu_Click;
            // 
            // uxOpenDialog
            // 
            this.uxOpenDialog.Filter = "Revision Analyser projects|*.raproj";
            // 
            // uxFilterRevisions5Menu
            // 
            this.uxFilterRevisions5Menu.Name = "uxFilterRevisions5Menu";
            this.uxFilterRevisions5Menu.Size = new System.Drawing.Size(192, 22);
            this.uxFilterRevisions5Menu.Tag = "5";
            this.uxFilterRevisions5Menu.Text = "Nodes with 5 revisions";
            this.uxFilterRevisions5Menu.Click += this.uxNodeFilterMenu_Click;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.uxToolStripContainer);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.uxMenuStrip;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Revision Analyser";
            this.WindowState = FormWindowState.Maximized;
            this.Activated += this.MainForm_Activated;
            this.Deactivate += this.MainForm_Deactivate;
            this.FormClosing += this.MainForm_FormClosing;
            this.Load += this.MainForm_Load;
            this.ResizeEnd += this.MainForm_ResizeEnd;
            this.uxToolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this.uxToolStripContainer.BottomToolStripPanel.PerformLayout();
            this.uxToolStripContainer.ContentPanel.ResumeLayout(false);
            this.uxToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.uxToolStripContainer.TopToolStripPanel.PerformLayout();
            this.uxToolStripContainer.ResumeLayout(false);
            this.uxToolStripContainer.PerformLayout();
            this.uxStatusStrip.ResumeLayout(false);
            this.uxStatusStrip.PerformLayout();
            this.uxMenuStrip.ResumeLayout(false);
            this.uxMenuStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// This is the standard constructor for this form.
        /// </summary>
        public MainForm()
        {
            // All setup beyond the designer layout waits for the Load event, because AppInit needs
            // a loaded form.
            this.InitializeComponent();
        }



        /// <summary>
        /// Initializes the application, opening the splash screen, registering hotkeys, etc. Must be executed
        /// only when the form is fully loaded.
        /// </summary>
        private void AppInit()
        {
            // Paints the form before the main thread blocks on the waits below.
            this.Update();

            // Start time for the minimum splash duration checked after initialisation.
            DateTime start = DateTime.Now;

            Thread tSplash = new Thread(this.StartSplash);
            // The splash runs its own message loop on this thread, so it stays responsive while
            // the main thread is busy.
            tSplash.Start();
            // The splash is created on its own thread; CloseSplash can close it only once it is
            // shown, also when initialisation fails at once.
            while (this._splash == null || !this._splash.IsShown) {
                // Polls every 100 ms until the splash thread has created the form and reports it
                // shown.
                Thread.Sleep(100);
            }

            try {
                // A failure in any of these three steps skips the rest and reaches the catch
                // below. For example, a missing plug-ins folder makes Directory.GetFiles throw
                // there, and the application closes.
                this.InitUI();
                this.RegisterHotKeys();
                this.LoadPlugins();

                // Keeps the splash up for at least 2000 ms, in 500 ms steps. If initialisation
                // ended at 700 ms, the checks at 700, 1200 and 1700 ms sleep again, and the loop
                // exits at about 2200 ms.
                while (DateTime.Now.Subtract(start).TotalMilliseconds < 2000) {
                    Thread.Sleep(500);
                }

                this.CloseSplash();
            } catch (Exception ex) {
                // Shown with TopMostMessageBox so the message appears above the splash, which is
                // still open at this point.
                TopMostMessageBox.Show("Critical error while initializing Revision Analyser, closing application."
                            + "\n\nError: " + ex.Message, "Init error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.CloseSplash();
                // Closing here ends the application, since this is the main form.
                this.Close();
            }
        }


        /// <summary>
        /// Updates some texts of the UI and other configurations.
        /// </summary>
        private void InitUI()
        {  
            // Set default directories
            if (System.IO.Directory.Exists(Constants.DEFAULT_PROJECTS_PATH)) {
                // The open dialog starts in the default projects folder when it exists, and in My
                // Documents otherwise.
                this.uxOpenDialog.InitialDirectory = Constants.DEFAULT_PROJECTS_PATH;
            } else {
                this.uxOpenDialog.InitialDirectory = Constants.MY_DOCUMENTS_PATH;
            }
            
            this.Text = Constants.APP_TITLE;
        }


        /// <summary>
        /// Registers the application's hotkeys.
        /// </summary>
        private void RegisterHotKeys()
        {
            // Each combination duplicates the ShortcutKeys of a menu item. WndProc maps the
            // returned id to the same handler that menu item uses.
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.N, HK_NEW);
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.O, HK_OPEN);
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.Left, HK_REV_PREV);
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.Right, HK_REV_NEXT);
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.R, HK_COLLAPSE_ALL);
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.E, HK_EXPAND_ALL);

            // These combinations must stay equal to the ShortcutKeys of the matching Level menu
            // items.
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.D1, HK_REV_LVL1);
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.D2, HK_REV_LVL2);
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.D3, HK_REV_LVL3);
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.D4, HK_REV_LVL4);
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.D5, HK_REV_LVL5);
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.D6, HK_REV_LVL6);
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.D7, HK_REV_LVL7);
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.D8, HK_REV_LVL8);
            HotKeyRegister.RegisterHotKey(this, Keys.Control | Keys.D9, HK_REV_LVL9);
        }


        /// <summary>
        /// Frees the application's hotkeys, ids HK_NEW to HK_EXPAND_ALL, so other programs receive
        /// those keys.
        /// </summary>
        private void UnregisterHotKeys()
        {
            // Walks all 15 ids from 300201 to 300215, which are exactly the ids RegisterHotKeys
            // registers.
            for (int id = HK_NEW; id <= HK_EXPAND_ALL; id++) {
                HotKeyRegister.UnregisterHotKey(this, id);
            }
        }


        /// <summary>
        /// Loads all the supported project types.
        /// </summary>
        private void LoadPlugins()
        {
            // Only DLLs whose names end in "Project.dll" are treated as plug-ins. GetFiles sits
            // outside the per-file try, so its errors propagate to AppInit.
            string[] files = System.IO.Directory.GetFiles(Constants.PLUGINS_PATH, "*Project.dll");
            
            // Load the project dlls
            foreach (string file in files) {
                try {
                    // For a file named FooProject.dll, fileName is "FooProject", projectName is
                    // "Foo", and the type looked up is
                    // "RevisionAnalyser.Projects.FooProject.FooProjectType".
                    string fileName = System.IO.Path.GetFileNameWithoutExtension(file);
                    // Replace removes every occurrence of "Project" in the name, not only the
                    // suffix.
                    string projectName = fileName.Replace("Project", string.Empty);
                    Assembly assembly = Assembly.LoadFile(file);
                    Type projectType = assembly.GetType(string.Format("RevisionAnalyser.Projects.{0}.{0}Type", fileName));
                    
                    ProjectTypes.Instance.AddProjectType(projectName, projectType);
               } catch {
                    // A bad plug-in produces a warning and the loop moves on to the next file, so
                    // one broken DLL does not stop startup.
                    TopMostMessageBox.Show(string.Format("The plug-in '{0}' could not be loaded.\n\n" 
                                                + "Please make sure this is a valid Revision Analyser plug-in.", file), 
                                                "Plug-in error", MessageBoxButtons.OK, MessageBoxIcon.Warning);                                              		
                }
            }         
        }


        // Opens the splash screen
        private void StartSplash()
        {
            // Runs on the splash thread. Application.Run gives the splash its own message loop,
            // which lasts until the splash is closed.
            this._splash = new SplashForm();
            Application.Run(this._splash);
        }

        // Closes the splash screen
        private void CloseSplash()
        {
            // The null check makes repeated calls harmless. For example, FormClosing calls this
            // again after AppInit has already closed the splash.
            if (this._splash == null) {
                return;
            }
            
            // The splash was created on another thread, so KillMe is marshalled to that thread
            // with Invoke instead of being called directly.
            this._splash.Invoke(new EventHandler(this._splash.KillMe));
            this._splash.Dispose();
            // Cleared so that later calls to CloseSplash and SetSplashStatus do nothing.
            this._splash = null;
        }
        
        // Sets the display string of the splash screen
        private void SetSplashStatus(string status)
        {
            // Does nothing when no splash is open.
            if (this._splash == null) {
                return;
            }

            this._splash.SetStatus(status);
        }
        
        /// <summary>
        /// Updates the SolidSX DB.
        /// </summary>
        /// <param name="path">Path of SolidSX DB</param>
        public void UpdateSolidSX(string path)
        {
            // The load screen stays up until the SolidSX control raises Loaded, which calls
            // HideLoadScreen.
            this.ShowLoadScreen("Updating dataset...");
            this.uxSolidSX.OpenSolidSX(path);
        }
        
        /// <summary>
        /// Loads a SolidSX database in the control.
        /// </summary>
        /// <param name="path">Path of SolidSX DB</param>
        public void OpenSolidSX(string path)
        {
            // Unlike UpdateSolidSX, this shows no load screen before loading.
            this.uxSolidSX.OpenSolidSX(path);
        }
        

        /// <summary>
        /// Opens a project wizard
        /// </summary>
        private void NewProject()
        {
            NewProjectForm frm = new NewProjectForm();

            // A project made by the wizard is opened with firstRun true, so its FirstRun step runs
            // once before Opened.
            if (frm.ShowDialog() == DialogResult.OK) {
                this.OpenProject(frm.GetProjectFile(), true);
            }
        }

        /// <summary>
        /// This function opens the project given in the method parameter, closing the current project if
        /// one is already opened.
        /// </summary>
        /// <param name="file">File of the project to open</param>
        private void OpenProject(string file, bool firstRun)
        {
            // Only one project is open at a time; any current one is closed and its UI reset
            // first.
            if (CurrentProject.Instance.Project != null) {
                this.CloseProject();
            }

            this.ShowLoadScreen("Opening project...");

            try {
                // An empty database is loaded into the view before the project opens. The project
                // receives this form, so it can reach the view and the revision set through the
                // public getters.
                this.uxSolidSX.OpenSolidSX(Constants.EMPTY_DB_PATH);
                CurrentProject.Instance.Open(this, file);

                if (firstRun) {
                    CurrentProject.Instance.Project.FirstRun();
                }

                // InitMenu fills the Project menu, which CloseProject empties again.
                CurrentProject.Instance.Project.InitMenu(this.uxProjectMenu);
                CurrentProject.Instance.Project.Opened();

                this.Text = String.Format("{0} - {1}", Constants.APP_TITLE, file);
                this.uxProjectMenu.Visible = true;
                this.uxCloseProjectMenu.Enabled = true;

                this.uxExpandAllMenu.Enabled = true;
                this.uxCollapseAllMenu.Enabled = true;
                this.uxExpandLevelMenu.Enabled = true;
                this.uxNodeFilterMenu.Enabled = true;

                this.uxRevisionSlider.Visible = true;
                this.uxSolidSX.Visible = true;
                // The load screen is not hidden here; the SolidSX Loaded event hides it.
                this.uxRevisionSlider.Focus();
            } catch (Exception ex) {
                TopMostMessageBox.Show("Could not open the project file. Do you have SolidSX installed? \n\nError message: "
                            + ex.Message, "Could not open project", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure the load screen is hidden explicitly and CloseProject resets the
                // menus and views to the no-project state.
                this.HideLoadScreen();
                this.CloseProject();
            }
        }


        /// <summary>
        /// Displays the file browser and then opens the project in the selected path.
        /// </summary>
        /// <param name="firstRun">Whether the project is opened for the first time</param>
        private void OpenProject(bool firstRun)
        {
            // The dialog shows only .raproj files and starts in the folder InitUI chose.
            if (this.uxOpenDialog.ShowDialog() == DialogResult.OK) {
                this.OpenProject(this.uxOpenDialog.FileName, false);
            }
        }


        /// <summary>
        /// Closes the current project.
        /// </summary>
        private void CloseProject()
        {
            try {
                // If any step throws, the remaining steps are skipped and an error box is shown
                // instead.
                CurrentProject.Instance.Close();
                this.Text = Constants.APP_TITLE;

                // Clearing the items leaves the Project menu empty for the next project's
                // InitMenu.
                this.uxProjectMenu.DropDownItems.Clear();
                this.uxCloseProjectMenu.Enabled = false;
                this.uxProjectMenu.Visible = false;

                this.uxExpandAllMenu.Enabled = false;
                this.uxCollapseAllMenu.Enabled = false;
                this.uxExpandLevelMenu.Enabled = false;
                this.uxNodeFilterMenu.Enabled = false;

                this.uxSolidSX.Visible = false;
                this.uxSolidSX.CloseSolidSX();
                this.uxRevisionSlider.Visible = false;
                this.uxRevisionSet.ClearRevisions();
            } catch (Exception ex) {
                TopMostMessageBox.Show("Could not close the project file.\n\nError message: " + ex.Message,
                    "Could not close project", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the Options dialog.
        /// </summary>
        private void OpenOptions()
        {
            OptionsForm frm = new OptionsForm();
            frm.ShowDialog();
        }
        
                /// <summary>
        /// Opens the About dialog.
        /// </summary>
        private void OpenAbout()
        {
            AboutForm frm = new AboutForm();
            frm.ShowDialog();
        }
        
        /// <summary>
        /// Opens the User Manual.
        /// </summary>
        private void OpenHelp()
        {
            try {
                // Opens the manual from the program folder with the system's default handler; any
                // failure produces a warning box.
                System.Diagnostics.Process.Start(Application.StartupPath + "\\User Manual.pdf");
            } catch {
                MessageBox.Show("Could not open the 'User Manual.pdf' file.", "Error", 
                     MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        
        /// <summary>
        /// Returns the revision set.
        /// </summary>
        public RevisionSet GetRevisionSet()
        {
            // Returns the same instance the slider is bound to, so revisions added to it show in
            // the slider.
            return this.uxRevisionSet;
        }
        
        /// <summary>
        /// Returns the SolidSX control.
        /// </summary>
        public SolidSXControl GetSolidSXControl()
        {
            // Returns the live control, so calls on it change what the form displays.
            return this.uxSolidSX;
        }




        /// <summary>
        /// When the main form is loaded, we initialize the default startup window.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.AppInit();
        }

        /// <summary>
        /// When the main form becomes active, its hotkeys are registered again.
        /// </summary>
        private void MainForm_Activated(object sender, EventArgs e)
        {
            // Activated fires on every return to this form, so the hotkeys freed on Deactivate are
            // registered again.
            this.RegisterHotKeys();
        }

        /// <summary>
        /// When another window becomes active, the hotkeys are freed, so that window gets the keys.
        /// </summary>
        private void MainForm_Deactivate(object sender, EventArgs e)
        {
            // Hotkeys are system-wide; freeing them here lets other programs receive the same key
            // combinations.
            this.UnregisterHotKeys();
        }

        /// <summary>
        /// On new project menu click, the new project wizard is opened.
        /// </summary>
        private void uxNewProjectMenu_Click(object sender, EventArgs e)
        {
            this.NewProject();
        }

        /// <summary>
        /// On about menu click, the about dialog is opened.
        /// </summary>
        private void uxAboutMenu_Click(object sender, EventArgs e)
        {
            this.OpenAbout();
        }

        /// <summary>
        /// On exit menu click, the main form is closed.
        /// </summary>
        private void uxExitMenu_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// On open menu click, the file selection dialog pops-up, for you to select the project. The project is then opened.
        /// </summary>
        private void uxOpenProjectMenu_Click(object sender, EventArgs e)
        {
            this.OpenProject(false);
        }

        /// <summary>
        /// On close project menu click, the current project is closed.
        /// </summary>
        private void uxCloseProjectMenu_Click(object sender, EventArgs e)
        {
            this.CloseProject();
        }

        /// <summary>
        /// On main form close, the splash screen is closed if it is still open.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes the splash if startup is interrupted while the splash is still open.
            this.CloseSplash();
            base.OnClosing(e);
        }

        /// <summary>
        /// On options menu click, the options form is opened.
        /// </summary>
        private void uxOptionsMenu_Click(object sender, EventArgs e)
        {
            this.OpenOptions();
        }

        /// <summary>
        /// On view help menu click, user documentation is opened.
        /// </summary>
        private void uxViewHelpMenu_Click(object sender, EventArgs e)
        {
            this.OpenHelp();
        }

        /// <summary>
        /// On main form resize end, force an update, so the revision slider is redrawn correctly.
        /// </summary>
        private void MainForm_ResizeEnd(object sender, EventArgs e)
        {
            this.uxRevisionSlider.Update();
        }
        
        /// <summary>
        /// Changes the status label when the mouse pointer leaves the revision slider.
        /// </summary>
        private void uxRevisionSlider_RevisionMouseLeave(object sender, RevisionSlider.RevisionEventArgs e)
        {
            this.uxStatusLabel.Text = "Ready";
        }

        /// <summary>
        /// On Debug menu click, nothing is done.
        /// </summary>
        private void uxDebugMenu_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// On Expand all menu click, calls the method to expand all tree nodes
        /// </summary>
        private void uxExpandAllMenu_Click(object sender, EventArgs e)
        {
            this.uxSolidSX.ExpandAll();
        }

        /// <summary>
        /// On Collapse all menu click, calls the method to collapse all tree nodes
        /// </summary>
        private void uxCollapseAllMenu_Click(object sender, EventArgs e)
        {
            this.uxSolidSX.CollapseAll();
        }

        /// <summary>
        /// On Expand to level menu click, calls the method to expand all tree nodes to the desired level
        /// </summary>
        private void uxExpandLevelMenu_Click(object sender, EventArgs e)
        {
            // Collapsing first makes the result depend only on the chosen level. Otherwise deeper
            // nodes opened earlier would stay open.
            this.uxSolidSX.CollapseAll();
            // The sender must be a level menu item whose Tag holds a number. For example, Tag "3"
            // expands the tree to level 3. The hotkey path in WndProc passes the matching item for
            // this reason.
            this.uxSolidSX.ExpandLevel(byte.Parse(((ToolStripMenuItem) sender).Tag.ToString()));
        }

        /// <summary>
        /// On node filter menu click, show only the nodes of the model inside the revision filter
        /// </summary>
        private void uxNodeFilterMenu_Click(object sender, EventArgs e)
        {
            // Tag "1" to "5" becomes the value of the numberOfRevisions filter. For example, the
            // Tag "2" item keeps nodes whose numberOfRevisions matches 2.
            this.uxSolidSX.SetNodeInclusionFilter("numberOfRevisions", byte.Parse(((ToolStripMenuItem) sender).Tag.ToString()));
        }

        /// <summary>
        /// On revision selection, select the revision in the SolidSX control
        /// </summary>
        private void uxRevisionSlider_RevisionSelected(object sender, RevisionSlider.RevisionEventArgs e)
        {
            // Passes the revision picked on the slider to the SolidSX view.
            this.uxSolidSX.SelectRevision(e.Revision);
        }

        /// <summary>
        /// Capture WM_HOTKEY messages, so we can recognize the keys if send to the app
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // The base form handles every message first, and hotkey messages are also acted on
            // below.
            base.WndProc(ref m);

            if (m.Msg == HotKeyRegister.WM_HOTKEY) {

                // Hotkeys are registered system-wide, but only while this form is active. Acting
                // only when this form is the foreground window keeps a Ctrl+E in another program
                // from expanding this tree.
                if (GetForegroundWindow() != this.Handle) {
                    return;
                }

                // WParam carries the id given at registration, so each case matches one constant
                // above.
                switch ((int) m.WParam) {
                    case HK_NEW:
                        this.uxNewProjectMenu_Click(null, null);
                        break;

                    case HK_OPEN:
                        this.uxOpenProjectMenu_Click(null, null);
                        break;

                    case HK_REV_PREV:
                        break;

                    case HK_REV_NEXT:
                        break;

                    case HK_REV_LVL1:
                        // The level menu item is passed as the sender so the shared handler can
                        // read its Tag. Passing null here would throw on the cast.
                        this.uxExpandLevelMenu_Click(this.uxExpandLevel1Menu, null);
                        break;

                    case HK_REV_LVL2:
                        this.uxExpandLevelMenu_Click(this.uxExpandLevel2Menu, null);
                        break;

                    case HK_REV_LVL3:
                        this.uxExpandLevelMenu_Click(this.uxExpandLevel3Menu, null);
                        break;

                    case HK_REV_LVL4:
                        this.uxExpandLevelMenu_Click(this.uxExpandLevel4Menu, null);
                        break;

                    case HK_REV_LVL5:
                        this.uxExpandLevelMenu_Click(this.uxExpandLevel5Menu, null);
                        break;

                    case HK_REV_LVL6:
                        this.uxExpandLevelMenu_Click(this.uxExpandLevel6Menu, null);
                        break;

                    case HK_REV_LVL7:
                        this.uxExpandLevelMenu_Click(this.uxExpandLevel7Menu, null);
                        break;

                    case HK_REV_LVL8:
                        this.uxExpandLevelMenu_Click(this.uxExpandLevel8Menu, null);
                        break;

                    case HK_REV_LVL9:
                        this.uxExpandLevelMenu_Click(this.uxExpandLevel9Menu, null);
                        break;

                    case HK_COLLAPSE_ALL:
                        this.uxCollapseAllMenu_Click(null, null); 
                        break;
                    
                    case HK_EXPAND_ALL:
                        this.uxExpandAllMenu_Click(null, null);
                        break;
                }
            }
        }

        /// <summary>
        /// Once the SolidSX control loads, hide the loading message
        /// </summary>
        private void uxSolidSX_Loaded(object sender, EventArgs e)
        {
            // Pairs with ShowLoadScreen in OpenProject and UpdateSolidSX; the load screen stays
            // visible until the view reports it has loaded.
            this.HideLoadScreen();
        }

        /// <summary>
        /// On clear node filter, show all hierarchy tree nodes
        /// </summary>
        private void uxNodeFilterClear_Click(object sender, EventArgs e)
        {
            // Passes the full revision list from the revision set to the view, which shows all
            // nodes again.
            this.uxSolidSX.ShowRevisionFilter(this.uxRevisionSet.GetRevisionList());
        }
    }
}
