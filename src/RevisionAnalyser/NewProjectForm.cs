/*
 * The constructor lists the loaded project types and fills in the default location. On OK the
 * handler checks the input, builds location\name\name.raproj, creates the folder and writes the
 * file through Project.CreateFile. The dialog closes with OK only if all of that succeeds, and
 * only then is the path from GetProjectFile meaningful. Any failure shows a message and leaves the
 * dialog open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RevisionAnalyser.Global;
using RevisionAnalyser.Projects;

namespace RevisionAnalyser
{
    /// <summary>
    /// The New Project wizard: a project type, a name and a location. OK writes
    /// location\name\name.raproj.
    /// </summary>
    public class NewProjectForm : Form
    {
        private ListView uxTypesView;
        private ImageList uxTypeImages;
        private Label uxDescriptionLabel;
        private Label uxNameLabel;
        private TextBox uxNameField;
        private Label uxLocationLabel;
        private TextBox uxLocationField;
        private Button uxBrowseButton;
        private Button uxOKButton;
        private Button uxCancelButton;
        private FolderBrowserDialog uxLocationDialog;

        /// <summary>
        /// Holds the last path tried, even when writing it failed.
        /// </summary>
        private string _projectFile;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public NewProjectForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Runs after InitializeComponent, because it fills the image list and list view
            // created there.
            LoadProjectTypes();
            this.uxLocationField.Text = Constants.DEFAULT_PROJECTS_PATH;
        }

        #region Methods

        /// <summary>
        /// Lists the loaded project types with their icons and selects the first one.
        /// </summary>
        private void LoadProjectTypes()
        {
            // GetProjectTypes returns the sorted dictionary itself, so the types appear ordered by
            // key.
            foreach (KeyValuePair<string, ProjectType> pair in ProjectTypes.Instance.GetProjectTypes())
            {
                // A type without an icon gets an item whose image key matches no image, so it
                // shows no picture.
                if (pair.Value.Icon != null)
                {
                    this.uxTypeImages.Images.Add(pair.Key, pair.Value.Icon);
                }
                ListViewItem item = new ListViewItem(pair.Value.Name, pair.Key);
                // The key, not the display name, is kept, because GetProjectType and CreateFile
                // look types up by key.
                item.Tag = pair.Key;
                this.uxTypesView.Items.Add(item);
            }
            if (this.uxTypesView.Items.Count > 0)
            {
                // Preselecting one type means OK works without a click when a single type is
                // loaded.
                this.uxTypesView.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// The project file written when OK was pressed.
        /// </summary>
        public string GetProjectFile()
        {
            return _projectFile;
        }

        #endregion

        #region Events

        /// <summary>
        /// Shows the description of the selected project type.
        /// </summary>
        /// <param name="sender">Object that spawns this event</param>
        /// <param name="e">event arguments</param>
        private void uxTypesView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the selection is cleared, and then nothing is
            // selected.
            if (this.uxTypesView.SelectedItems.Count > 0)
            {
                this.uxDescriptionLabel.Text = ProjectTypes.Instance.GetProjectType((string)this.uxTypesView.SelectedItems[0].Tag).Description;
            }
        }

        /// <summary>
        /// A Handler for the uxBrowseButton Click event
        /// </summary>
        /// <param name="sender">Object that spawns this event</param>
        /// <param name="e">event arguments</param>
        private void uxBrowseButton_Click(object sender, EventArgs e)
        {
            if (this.uxLocationDialog.ShowDialog() == DialogResult.OK)
            {
                this.uxLocationField.Text = this.uxLocationDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Writes the project file; warns and stays open when no type or name is given or the
        /// file cannot be written.
        /// </summary>
        /// <param name="sender">Object that spawns this event</param>
        /// <param name="e">event arguments</param>
        private void uxOKButton_Click(object sender, EventArgs e)
        {
            // For example, a name of "  Demo " becomes "Demo", and an all-space name becomes empty
            // and is refused below.
            string name = this.uxNameField.Text.Trim();
            if (this.uxTypesView.SelectedItems.Count == 0 || name.Length == 0)
            {
                TopMostMessageBox.Show("Please choose a project type and enter a name.", "New Project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // With location Projects and name Demo, this gives folder Projects\Demo and file
            // Projects\Demo\Demo.raproj.
            string folder = Path.Combine(this.uxLocationField.Text, name);
            _projectFile = Path.Combine(folder, name + ".raproj");
            try
            {
                if (File.Exists(_projectFile))
                {
                    // Throwing here sends an existing project through the same error message as a
                    // failed write, so it is never overwritten.
                    throw new IOException(string.Format("The project '{0}' already exists.", _projectFile));
                }
                // Creates the location and project folders if missing; it does nothing when they
                // exist.
                Directory.CreateDirectory(folder);
                Project.CreateFile(_projectFile, (string)this.uxTypesView.SelectedItems[0].Tag);
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show("Could not create the project.\n\n" + ex.Message, "New Project", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning keeps the dialog open so the user can change the name or location.
                return;
            }

            // Set here instead of on the button, because OK has no DialogResult of its own;
            // otherwise the dialog would close even when validation failed.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds uxTypeImages, so disposing it frees the loaded icons.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// uxCancelButton carries DialogResult.Cancel and closes the dialog without writing
        /// anything, while uxOKButton only runs its Click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uxTypeImages = new System.Windows.Forms.ImageList(this.components);
            this.uxTypesView = new System.Windows.Forms.ListView();
            this.uxDescriptionLabel = new System.Windows.Forms.Label();
            this.uxNameLabel = new System.Windows.Forms.Label();
            this.uxNameField = new System.Windows.Forms.TextBox();
            this.uxLocationLabel = new System.Windows.Forms.Label();
            this.uxLocationField = new System.Windows.Forms.TextBox();
            this.uxBrowseButton = new System.Windows.Forms.Button();
            this.uxOKButton = new System.Windows.Forms.Button();
            this.uxCancelButton = new System.Windows.Forms.Button();
            this.uxLocationDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // uxTypeImages
            // 
            this.uxTypeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.uxTypeImages.ImageSize = new System.Drawing.Size(32, 32);
            // 
            // uxTypesView
            // 
            this.uxTypesView.HideSelection = false;
            this.uxTypesView.LargeImageList = this.uxTypeImages;
            this.uxTypesView.Location = new System.Drawing.Point(12, 12);
            this.uxTypesView.MultiSelect = false;
            this.uxTypesView.Name = "uxTypesView";
            this.uxTypesView.Size = new System.Drawing.Size(460, 130);
            this.uxTypesView.TabIndex = 0;
            this.uxTypesView.SelectedIndexChanged += new System.EventHandler(this.uxTypesView_SelectedIndexChanged);
            // 
            // uxDescriptionLabel
            // 
            this.uxDescriptionLabel.Location = new System.Drawing.Point(12, 148);
            this.uxDescriptionLabel.Name = "uxDescriptionLabel";
            this.uxDescriptionLabel.Size = new System.Drawing.Size(460, 30);
            this.uxDescriptionLabel.TabIndex = 1;
            // 
            // uxNameLabel
            // 
            this.uxNameLabel.AutoSize = true;
            this.uxNameLabel.Location = new System.Drawing.Point(12, 189);
            this.uxNameLabel.Name = "uxNameLabel";
            this.uxNameLabel.TabIndex = 2;
            this.uxNameLabel.Text = "&Name:";
            // 
            // uxNameField
            // 
            this.uxNameField.Location = new System.Drawing.Point(80, 186);
            this.uxNameField.Name = "uxNameField";
            this.uxNameField.Size = new System.Drawing.Size(392, 20);
            this.uxNameField.TabIndex = 3;
            // 
            // uxLocationLabel
            // 
            this.uxLocationLabel.AutoSize = true;
            this.uxLocationLabel.Location = new System.Drawing.Point(12, 215);
            this.uxLocationLabel.Name = "uxLocationLabel";
            this.uxLocationLabel.TabIndex = 4;
            this.uxLocationLabel.Text = "&Location:";
            // 
            // uxLocationField
            // 
            this.uxLocationField.Location = new System.Drawing.Point(80, 212);
            this.uxLocationField.Name = "uxLocationField";
            this.uxLocationField.Size = new System.Drawing.Size(308, 20);
            this.uxLocationField.TabIndex = 5;
            // 
            // uxBrowseButton
            // 
            this.uxBrowseButton.Location = new System.Drawing.Point(394, 210);
            this.uxBrowseButton.Name = "uxBrowseButton";
            this.uxBrowseButton.Size = new System.Drawing.Size(78, 25);
            this.uxBrowseButton.TabIndex = 6;
            this.uxBrowseButton.Text = "&Browse...";
            this.uxBrowseButton.Click += new System.EventHandler(this.uxBrowseButton_Click);
            // 
            // uxOKButton
            // 
            this.uxOKButton.Location = new System.Drawing.Point(310, 250);
            this.uxOKButton.Name = "uxOKButton";
            this.uxOKButton.Size = new System.Drawing.Size(78, 25);
            this.uxOKButton.TabIndex = 7;
            this.uxOKButton.Text = "&OK";
            this.uxOKButton.Click += new System.EventHandler(this.uxOKButton_Click);
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancelButton.Location = new System.Drawing.Point(394, 250);
            this.uxCancelButton.Name = "uxCancelButton";
            this.uxCancelButton.Size = new System.Drawing.Size(78, 25);
            this.uxCancelButton.TabIndex = 8;
            this.uxCancelButton.Text = "&Cancel";
            // 
            // NewProjectForm
            // 
            this.AcceptButton = this.uxOKButton;
            this.CancelButton = this.uxCancelButton;
            this.ClientSize = new System.Drawing.Size(484, 287);
            this.Controls.Add(this.uxTypesView);
            this.Controls.Add(this.uxDescriptionLabel);
            this.Controls.Add(this.uxNameLabel);
            this.Controls.Add(this.uxNameField);
            this.Controls.Add(this.uxLocationLabel);
            this.Controls.Add(this.uxLocationField);
            this.Controls.Add(this.uxBrowseButton);
            this.Controls.Add(this.uxOKButton);
            this.Controls.Add(this.uxCancelButton);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewProjectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Project";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
