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

        private string _projectFile;

        public NewProjectForm()
        {
            this.uxTypeImages = new ImageList { ImageSize = new Size(32, 32), ColorDepth = ColorDepth.Depth32Bit };
            this.uxTypesView = new ListView { Location = new Point(12, 12), Size = new Size(460, 130), LargeImageList = this.uxTypeImages, MultiSelect = false, HideSelection = false };
            foreach (KeyValuePair<string, ProjectType> pair in ProjectTypes.Instance.GetProjectTypes())
            {
                if (pair.Value.Icon != null)
                {
                    this.uxTypeImages.Images.Add(pair.Key, pair.Value.Icon);
                }
                this.uxTypesView.Items.Add(new ListViewItem(pair.Value.Name, pair.Key) { Tag = pair.Key });
            }
            this.uxTypesView.SelectedIndexChanged += this.uxTypesView_SelectedIndexChanged;
            this.uxDescriptionLabel = new Label { Location = new Point(12, 148), Size = new Size(460, 30) };
            this.uxNameLabel = new Label { Location = new Point(12, 189), AutoSize = true, Text = "&Name:" };
            this.uxNameField = new TextBox { Location = new Point(80, 186), Size = new Size(392, 20) };
            this.uxLocationLabel = new Label { Location = new Point(12, 215), AutoSize = true, Text = "&Location:" };
            this.uxLocationField = new TextBox { Location = new Point(80, 212), Size = new Size(308, 20), Text = Constants.DEFAULT_PROJECTS_PATH };
            this.uxBrowseButton = new Button { Location = new Point(394, 210), Size = new Size(78, 25), Text = "&Browse..." };
            this.uxBrowseButton.Click += this.uxBrowseButton_Click;
            this.uxOKButton = new Button { Location = new Point(310, 250), Size = new Size(78, 25), Text = "&OK" };
            this.uxOKButton.Click += this.uxOKButton_Click;
            this.uxCancelButton = new Button { Location = new Point(394, 250), Size = new Size(78, 25), Text = "&Cancel", DialogResult = DialogResult.Cancel };
            this.uxLocationDialog = new FolderBrowserDialog();
            if (this.uxTypesView.Items.Count > 0)
            {
                this.uxTypesView.Items[0].Selected = true;
            }

            this.AcceptButton = this.uxOKButton;
            this.CancelButton = this.uxCancelButton;
            this.ClientSize = new Size(484, 287);
            this.Controls.AddRange(new Control[] { this.uxTypesView, this.uxDescriptionLabel, this.uxNameLabel, this.uxNameField, this.uxLocationLabel, this.uxLocationField, this.uxBrowseButton, this.uxOKButton, this.uxCancelButton });
            this.Font = new Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New Project";
        }

        /// <summary>
        /// The project file written when OK was pressed.
        /// </summary>
        public string GetProjectFile()
        {
            return _projectFile;
        }

        private void uxTypesView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.uxTypesView.SelectedItems.Count > 0)
            {
                this.uxDescriptionLabel.Text = ProjectTypes.Instance.GetProjectType((string)this.uxTypesView.SelectedItems[0].Tag).Description;
            }
        }

        private void uxBrowseButton_Click(object sender, EventArgs e)
        {
            if (this.uxLocationDialog.ShowDialog() == DialogResult.OK)
            {
                this.uxLocationField.Text = this.uxLocationDialog.SelectedPath;
            }
        }

        private void uxOKButton_Click(object sender, EventArgs e)
        {
            if (this.uxTypesView.SelectedItems.Count == 0 || this.uxNameField.Text.Trim().Length == 0)
            {
                TopMostMessageBox.Show("Please choose a project type and enter a name.", "New Project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string name = this.uxNameField.Text.Trim();
            string folder = Path.Combine(this.uxLocationField.Text, name);
            _projectFile = Path.Combine(folder, name + ".raproj");
            try
            {
                if (File.Exists(_projectFile))
                {
                    throw new IOException(string.Format("The project '{0}' already exists.", _projectFile));
                }
                Directory.CreateDirectory(folder);
                Project.CreateFile(_projectFile, (string)this.uxTypesView.SelectedItems[0].Tag);
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show("Could not create the project.\n\n" + ex.Message, "New Project", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
