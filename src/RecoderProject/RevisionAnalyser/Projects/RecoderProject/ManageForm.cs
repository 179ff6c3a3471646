/*
 * Lets the user edit which SVN revisions the current project analyses, and applies the edits only
 * when OK is pressed. Each row's ImageIndex records its pending state: -1 means already in the
 * project, 0 means newly added and 1 means marked for removal. On OK, Start turns that state into
 * AddTask and RemoveTask objects, appends a SynchronizeTask, and runs them all in a modal
 * TasksForm. The blank info panel sits over the list and is shown or hidden as the list becomes
 * empty or non-empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SharpSvn;
using RevisionAnalyser;
using RevisionAnalyser.Global;
using RevisionAnalyser.Projects.RecoderProject.Tasks;

namespace RevisionAnalyser.Projects.RecoderProject
{
    public class ManageForm : Form
    {
        private ListView uxRevisionList;
        private ColumnHeader uxIconHeader;
        private ColumnHeader uxRevisionHeader;
        private ColumnHeader uxAuthorHeader;
        private ColumnHeader uxDateHeader;
        private ColumnHeader uxMessageHeader;
        private System.ComponentModel.IContainer components = null;
        private Button uxAddButton;
        private Button uxDeleteButton;
        private Button uxOKButton;
        private Button uxCancelButton;
        /// <summary>
        /// Image 0 (add) and image 1 (delete) are the same numbers used as the row-state markers in
        /// ImageIndex.
        /// </summary>
        private ImageList uxImageList;
        private Panel uxInfoPanel;
        private Label uxInfoLabel;

        /// <summary>
        /// Read once when the form is constructed; the explicit cast throws if the current project
        /// is of another type.
        /// </summary>
        private RecoderProject _project = (RecoderProject)CurrentProject.Instance.Project;

        public ManageForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Rows come out in the column order icon, revision, author, date, message. The icon column
        /// is the item's own empty text, so the ID lands in SubItems[1], which is where Start and
        /// GetRevisionList read it.
        /// </summary>
        private void LoadRevisions(List<Revision> revisions, int imageIndex)
        {
            foreach (SvnRevision r in revisions)
            {
                ListViewItem item = new ListViewItem();

                item.ImageIndex = imageIndex;
                item.SubItems.Add(r.ID.ToString());
                item.SubItems.Add(r.Author);
                item.SubItems.Add(r.Time.ToString());
                item.SubItems.Add(r.LogMessage);

                uxRevisionList.Items.Add(item);
            }

            if (uxRevisionList.Items.Count > 0)
            {
                HidePanel();
            }

            // Passing nulls just reruns the column-width calculation after rows are added.
            ManageForm_SizeChanged(null, null);
        }

        private void LoadRevisions()
        {
            //Load SVN Logs
            LoadRevisions(_project.RevisionSet.GetRevisionList(), -1);
        }

        /// <summary>
        /// Rows with ImageIndex -1 are left alone, so pressing OK with no pending changes creates
        /// no tasks and simply closes the form.
        /// </summary>
        private void Start()
        {
            List<Task> tasks = new List<Task>();

            foreach (ListViewItem item in uxRevisionList.Items)
            {
                if (item.ImageIndex >= 0)
                {
                    long id = long.Parse(item.SubItems[1].Text);

                    if (item.ImageIndex == 0)
                    {
                        string author = item.SubItems[2].Text;

                        DateTime time;
                        // The time is recovered from its display text; if parsing fails, TryParse
                        // leaves time as DateTime.MinValue.
                        DateTime.TryParse(item.SubItems[3].Text, out time);

                        string message = item.SubItems[4].Text;

                        //Add the revision
                        tasks.Add(
                            new AddTask(
                                id,
                                author,
                                time,
                                message
                                )
                            );
                    }
                    else
                    {
                        //Remove the revision
                        tasks.Add(new RemoveTask(id));
                    }
                }
            }

            // SynchronizeTask goes last so that it runs after every add and remove.
            if (tasks.Count > 0)
            {
                //Synchronize Assembly
                tasks.Add(new SynchronizeTask());

                TasksForm form = new TasksForm(tasks, false);
                form.ShowDialog();
            }

            // The result is OK whether or not any tasks ran.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void AddRevisions()
        {
            // Passes the IDs of every listed row, including rows marked for removal.
            AddRevisionForm form = new AddRevisionForm(GetRevisionList());

            if (form.ShowDialog() == DialogResult.OK)
            {
                LoadRevisions(form.GetSelectedRevisions(), 0);
            }
        }

        private List<long> GetRevisionList()
        {
            List<long> list = new List<long>();

            foreach (ListViewItem item in uxRevisionList.Items)
            {
                // The empty catch skips any row whose revision text does not parse as a long.
                try
                {
                    list.Add(long.Parse(item.SubItems[1].Text));
                }
                catch { }
            }

            return list;
        }

        private void ShowPanel()
        {
            uxInfoPanel.Visible = true;
        }

        private void HidePanel()
        {
            uxInfoPanel.Visible = false;
        }

        private void DeleteItems()
        {
            foreach (ListViewItem item in uxRevisionList.SelectedItems)
            {
                // A new row has nothing in the project to undo, so it is dropped outright. An
                // existing row is only flagged, so Undelete can restore it.
                if (item.ImageIndex == 0)
                {
                    //This is a new item, so just remove it
                    uxRevisionList.Items.Remove(item);
                }
                else
                {
                    //This is to be deleted
                    item.ImageIndex = 1;
                }
            }

            if (uxRevisionList.Items.Count == 0)
            {
                ShowPanel();
            }

            // Refreshes the Delete/Undelete button for the changed selection.
            uxRevisionList_SelectedIndexChanged(null, null);
        }

        private void UndeleteItems()
        {
            uxRevisionList.BeginUpdate();

            foreach (ListViewItem item in uxRevisionList.SelectedItems)
            {
                // Only flagged rows return to -1. New rows never reach this point in practice,
                // because the button reads Undelete only when every selected row is flagged.
                if (item.ImageIndex == 1)
                {
                    item.ImageIndex = -1;
                }
            }

            uxRevisionList.EndUpdate();

            uxRevisionList_SelectedIndexChanged(null, null);
        }

        #endregion

        #region Button Events

        private void uxAddButton_Click(object sender, EventArgs e)
        {
            AddRevisions();
        }

        private void ManageForm_Load(object sender, EventArgs e)
        {
            LoadRevisions();
            ManageForm_SizeChanged(sender, e);
        }

        private void ManageForm_SizeChanged(object sender, EventArgs e)
        {
            // The message column fills the width left over; for example, a form Width of 800 gives
            // 800 - 415 = 385.
            uxMessageHeader.Width = Width - 415;
        }

        private void uxOKButton_Click(object sender, EventArgs e)
        {
            Start();
        }

        private void uxRevisionList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The label doubles as the button's mode. It stays "&Delete" unless every selected row
            // is already flagged, and uxDeleteButton_Click dispatches by comparing this exact
            // text.
            uxDeleteButton.Text = "&Delete";

            if (uxRevisionList.SelectedItems.Count > 0)
            {
                uxDeleteButton.Enabled = true;

                foreach (ListViewItem item in uxRevisionList.SelectedItems)
                {
                    if (item.ImageIndex != 1)
                    {
                        return;
                    }
                }

                uxDeleteButton.Text = "&Undelete";
            }
            else
            {
                uxDeleteButton.Enabled = false;
            }
        }

        private void uxDeleteButton_Click(object sender, EventArgs e)
        {
            if (uxDeleteButton.Text.Equals("&Delete"))
            {
                DeleteItems();
            }
            else
            {
                UndeleteItems();
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageForm));
            this.uxRevisionList = new System.Windows.Forms.ListView();
            this.uxIconHeader = new System.Windows.Forms.ColumnHeader();
            this.uxRevisionHeader = new System.Windows.Forms.ColumnHeader();
            this.uxAuthorHeader = new System.Windows.Forms.ColumnHeader();
            this.uxDateHeader = new System.Windows.Forms.ColumnHeader();
            this.uxMessageHeader = new System.Windows.Forms.ColumnHeader();
            this.uxImageList = new System.Windows.Forms.ImageList(this.components);
            this.uxAddButton = new System.Windows.Forms.Button();
            this.uxDeleteButton = new System.Windows.Forms.Button();
            this.uxOKButton = new System.Windows.Forms.Button();
            this.uxCancelButton = new System.Windows.Forms.Button();
            this.uxInfoPanel = new System.Windows.Forms.Panel();
            this.uxInfoLabel = new System.Windows.Forms.Label();
            this.uxInfoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxRevisionList
            // 
            this.uxRevisionList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxRevisionList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.uxIconHeader,
            this.uxRevisionHeader,
            this.uxAuthorHeader,
            this.uxDateHeader,
            this.uxMessageHeader});
            this.uxRevisionList.FullRowSelect = true;
            this.uxRevisionList.HideSelection = false;
            this.uxRevisionList.Location = new System.Drawing.Point(14, 14);
            this.uxRevisionList.Name = "uxRevisionList";
            this.uxRevisionList.Size = new System.Drawing.Size(756, 450);
            this.uxRevisionList.SmallImageList = this.uxImageList;
            this.uxRevisionList.TabIndex = 0;
            this.uxRevisionList.UseCompatibleStateImageBehavior = false;
            this.uxRevisionList.View = System.Windows.Forms.View.Details;
            this.uxRevisionList.SelectedIndexChanged += new System.EventHandler(this.uxRevisionList_SelectedIndexChanged);
            // 
            // uxIconHeader
            // 
            this.uxIconHeader.Text = "";
            this.uxIconHeader.Width = 22;
            // 
            // uxRevisionHeader
            // 
            this.uxRevisionHeader.Text = "Revision";
            this.uxRevisionHeader.Width = 90;
            // 
            // uxAuthorHeader
            // 
            this.uxAuthorHeader.Text = "Author";
            this.uxAuthorHeader.Width = 90;
            // 
            // uxDateHeader
            // 
            this.uxDateHeader.Text = "Date";
            this.uxDateHeader.Width = 140;
            // 
            // uxMessageHeader
            // 
            this.uxMessageHeader.Text = "Message";
            this.uxMessageHeader.Width = 385;
            // 
            // uxImageList
            // 
            this.uxImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("uxImageList.ImageStream")));
            this.uxImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.uxImageList.Images.SetKeyName(0, "add.png");
            this.uxImageList.Images.SetKeyName(1, "delete.png");
            // 
            // uxAddButton
            // 
            this.uxAddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxAddButton.Location = new System.Drawing.Point(12, 483);
            this.uxAddButton.Name = "uxAddButton";
            this.uxAddButton.Size = new System.Drawing.Size(78, 25);
            this.uxAddButton.TabIndex = 1;
            this.uxAddButton.Text = "&Add...";
            this.uxAddButton.UseVisualStyleBackColor = true;
            this.uxAddButton.Click += new System.EventHandler(this.uxAddButton_Click);
            // 
            // uxDeleteButton
            // 
            this.uxDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDeleteButton.Enabled = false;
            this.uxDeleteButton.Location = new System.Drawing.Point(96, 483);
            this.uxDeleteButton.Name = "uxDeleteButton";
            this.uxDeleteButton.Size = new System.Drawing.Size(78, 25);
            this.uxDeleteButton.TabIndex = 2;
            this.uxDeleteButton.Text = "&Delete";
            this.uxDeleteButton.UseVisualStyleBackColor = true;
            this.uxDeleteButton.Click += new System.EventHandler(this.uxDeleteButton_Click);
            // 
            // uxOKButton
            // 
            this.uxOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxOKButton.Location = new System.Drawing.Point(608, 483);
            this.uxOKButton.Name = "uxOKButton";
            this.uxOKButton.Size = new System.Drawing.Size(78, 25);
            this.uxOKButton.TabIndex = 3;
            this.uxOKButton.Text = "&OK";
            this.uxOKButton.UseVisualStyleBackColor = true;
            this.uxOKButton.Click += new System.EventHandler(this.uxOKButton_Click);
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancelButton.Location = new System.Drawing.Point(692, 483);
            this.uxCancelButton.Name = "uxCancelButton";
            this.uxCancelButton.Size = new System.Drawing.Size(78, 25);
            this.uxCancelButton.TabIndex = 4;
            this.uxCancelButton.Text = "&Cancel";
            this.uxCancelButton.UseVisualStyleBackColor = true;
            // 
            // uxInfoPanel
            // 
            this.uxInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxInfoPanel.BackColor = System.Drawing.Color.White;
            this.uxInfoPanel.Controls.Add(this.uxInfoLabel);
            this.uxInfoPanel.Location = new System.Drawing.Point(25, 56);
            this.uxInfoPanel.Name = "uxInfoPanel";
            this.uxInfoPanel.Size = new System.Drawing.Size(729, 387);
            this.uxInfoPanel.TabIndex = 6;
            // 
            // uxInfoLabel
            // 
            this.uxInfoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxInfoLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.uxInfoLabel.Location = new System.Drawing.Point(0, 0);
            this.uxInfoLabel.Name = "uxInfoLabel";
            this.uxInfoLabel.Size = new System.Drawing.Size(729, 387);
            this.uxInfoLabel.TabIndex = 0;
            this.uxInfoLabel.Text = "You currently have no revisisions selected to be analysed.\r\nPress Add... to add r" +
                "evision(s) to this list.";
            this.uxInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ManageForm
            // 
            this.AcceptButton = this.uxOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancelButton;
            this.ClientSize = new System.Drawing.Size(784, 522);
            this.Controls.Add(this.uxInfoPanel);
            this.Controls.Add(this.uxCancelButton);
            this.Controls.Add(this.uxOKButton);
            this.Controls.Add(this.uxDeleteButton);
            this.Controls.Add(this.uxAddButton);
            this.Controls.Add(this.uxRevisionList);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(740, 400);
            this.Name = "ManageForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage SVN Revisions";
            this.Load += new System.EventHandler(this.ManageForm_Load);
            this.SizeChanged += new System.EventHandler(this.ManageForm_SizeChanged);
            this.uxInfoPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
