/*
 * A modal dialog that edits the SVN connection settings and the JAR/class library locations of the
 * current Recoder project. On Load it copies the project's URL, username, password and saved
 * library locations into the controls. Nothing here writes back to the project: callers read the
 * edited values through the getters after ShowDialog returns. The rows of the library list view
 * are the only store of locations, and every addition passes through the same duplicate check.
 * Test Connection builds an SVN client from the typed credentials and shows a load screen while it
 * queries the server.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RevisionAnalyser.Controls;
using RevisionAnalyser.Global;
using SharpSvn;

namespace RevisionAnalyser.Projects.RecoderProject
{
    public class SettingsForm : LoadableForm
    {
        private System.Windows.Forms.Button uxOKButton;
        private System.Windows.Forms.Button uxCancelButton;
        private System.Windows.Forms.TabControl uxTabControl;
        private System.Windows.Forms.TabPage uxTabSvn;
        private System.Windows.Forms.TextBox uxPasswordField;
        private System.Windows.Forms.Label uxPasswordLabel;
        private System.Windows.Forms.TextBox uxUsernameField;
        private System.Windows.Forms.Label uxUsernameLabel;
        private System.Windows.Forms.TextBox uxUrlField;
        private System.Windows.Forms.Label uxUrlLabel;
        private System.Windows.Forms.Label uxSvnLabel;
        private System.Windows.Forms.TabPage uxTabLibraries;
        private System.Windows.Forms.Label uxLibraryLabel;
        private System.Windows.Forms.Button uxLibraryDeleteButton;
        private System.Windows.Forms.Button uxLibraryAddFolderButton;
        private System.Windows.Forms.Button uxLibraryAddFileButton;
        private System.Windows.Forms.CheckBox uxShowPasswordBox;
        /// <summary>
        /// Each row's Text is one library path, and GetLibraryLocations reads the list straight
        /// from these items.
        /// </summary>
        private System.Windows.Forms.ListView uxLibraryView;
        private System.Windows.Forms.ColumnHeader uxLocationHeader;
        private System.Windows.Forms.OpenFileDialog uxOpenJarDialog;
        private System.Windows.Forms.FolderBrowserDialog uxOpenJarFolderDialog;
        private System.Windows.Forms.Button uxTestConnectionButton;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Read once when the form is constructed, so CurrentProject must already hold a
        /// RecoderProject or construction throws an InvalidCastException.
        /// </summary>
        private RecoderProject _project = (RecoderProject)CurrentProject.Instance.Project;

        
        /// <summary>
        /// The _project field initializer runs before this body, so the cast from CurrentProject
        /// happens before any control exists.
        /// </summary>
        public SettingsForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Besides layout, this wires every event handler and sets AcceptButton and CancelButton,
        /// so Enter triggers uxOKButton_Click and Escape triggers uxCancelButton_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxOKButton = new System.Windows.Forms.Button();
            this.uxCancelButton = new System.Windows.Forms.Button();
            this.uxTabControl = new System.Windows.Forms.TabControl();
            this.uxTabSvn = new System.Windows.Forms.TabPage();
            this.uxTestConnectionButton = new System.Windows.Forms.Button();
            this.uxShowPasswordBox = new System.Windows.Forms.CheckBox();
            this.uxPasswordField = new System.Windows.Forms.TextBox();
            this.uxPasswordLabel = new System.Windows.Forms.Label();
            this.uxUsernameField = new System.Windows.Forms.TextBox();
            this.uxUsernameLabel = new System.Windows.Forms.Label();
            this.uxUrlField = new System.Windows.Forms.TextBox();
            this.uxUrlLabel = new System.Windows.Forms.Label();
            this.uxSvnLabel = new System.Windows.Forms.Label();
            this.uxTabLibraries = new System.Windows.Forms.TabPage();
            this.uxLibraryView = new System.Windows.Forms.ListView();
            this.uxLocationHeader = new System.Windows.Forms.ColumnHeader();
            this.uxLibraryDeleteButton = new System.Windows.Forms.Button();
            this.uxLibraryAddFolderButton = new System.Windows.Forms.Button();
            this.uxLibraryAddFileButton = new System.Windows.Forms.Button();
            this.uxLibraryLabel = new System.Windows.Forms.Label();
            this.uxOpenJarDialog = new System.Windows.Forms.OpenFileDialog();
            this.uxOpenJarFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.uxTabControl.SuspendLayout();
            this.uxTabSvn.SuspendLayout();
            this.uxTabLibraries.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxOKButton
            // 
            this.uxOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxOKButton.Location = new System.Drawing.Point(317, 318);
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
            this.uxCancelButton.Location = new System.Drawing.Point(401, 318);
            this.uxCancelButton.Name = "uxCancelButton";
            this.uxCancelButton.Size = new System.Drawing.Size(78, 25);
            this.uxCancelButton.TabIndex = 4;
            this.uxCancelButton.Text = "&Cancel";
            this.uxCancelButton.UseVisualStyleBackColor = true;
            this.uxCancelButton.Click += new System.EventHandler(this.uxCancelButton_Click);
            // 
            // uxTabControl
            // 
            this.uxTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uxTabControl.Controls.Add(this.uxTabSvn);
            this.uxTabControl.Controls.Add(this.uxTabLibraries);
            this.uxTabControl.Location = new System.Drawing.Point(12, 12);
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.SelectedIndex = 0;
            this.uxTabControl.Size = new System.Drawing.Size(467, 290);
            this.uxTabControl.TabIndex = 5;
            // 
            // uxTabSvn
            // 
            this.uxTabSvn.Controls.Add(this.uxTestConnectionButton);
            this.uxTabSvn.Controls.Add(this.uxShowPasswordBox);
            this.uxTabSvn.Controls.Add(this.uxPasswordField);
            this.uxTabSvn.Controls.Add(this.uxPasswordLabel);
            this.uxTabSvn.Controls.Add(this.uxUsernameField);
            this.uxTabSvn.Controls.Add(this.uxUsernameLabel);
            this.uxTabSvn.Controls.Add(this.uxUrlField);
            this.uxTabSvn.Controls.Add(this.uxUrlLabel);
            this.uxTabSvn.Controls.Add(this.uxSvnLabel);
            this.uxTabSvn.Location = new System.Drawing.Point(4, 22);
            this.uxTabSvn.Name = "uxTabSvn";
            this.uxTabSvn.Padding = new System.Windows.Forms.Padding(3);
            this.uxTabSvn.Size = new System.Drawing.Size(459, 264);
            this.uxTabSvn.TabIndex = 0;
            this.uxTabSvn.Text = "SVN";
            this.uxTabSvn.UseVisualStyleBackColor = true;
            // 
            // uxTestConnectionButton
            // 
            this.uxTestConnectionButton.Location = new System.Drawing.Point(106, 183);
            this.uxTestConnectionButton.Name = "uxTestConnectionButton";
            this.uxTestConnectionButton.Size = new System.Drawing.Size(100, 25);
            this.uxTestConnectionButton.TabIndex = 14;
            this.uxTestConnectionButton.Text = "&Test Connection";
            this.uxTestConnectionButton.UseVisualStyleBackColor = true;
            this.uxTestConnectionButton.Click += new System.EventHandler(this.uxTestConnectionButton_Click);
            // 
            // uxShowPasswordBox
            // 
            this.uxShowPasswordBox.AutoSize = true;
            this.uxShowPasswordBox.Location = new System.Drawing.Point(106, 144);
            this.uxShowPasswordBox.Name = "uxShowPasswordBox";
            this.uxShowPasswordBox.Size = new System.Drawing.Size(158, 17);
            this.uxShowPasswordBox.TabIndex = 13;
            this.uxShowPasswordBox.Text = "&Show the password I typed";
            this.uxShowPasswordBox.UseVisualStyleBackColor = true;
            this.uxShowPasswordBox.CheckedChanged += new System.EventHandler(this.uxShowPasswordBox_CheckedChanged);
            // 
            // uxPasswordField
            // 
            this.uxPasswordField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uxPasswordField.Location = new System.Drawing.Point(106, 111);
            this.uxPasswordField.Name = "uxPasswordField";
            this.uxPasswordField.Size = new System.Drawing.Size(336, 21);
            this.uxPasswordField.TabIndex = 10;
            this.uxPasswordField.UseSystemPasswordChar = true;
            // 
            // uxPasswordLabel
            // 
            this.uxPasswordLabel.AutoSize = true;
            this.uxPasswordLabel.Location = new System.Drawing.Point(6, 114);
            this.uxPasswordLabel.Name = "uxPasswordLabel";
            this.uxPasswordLabel.Size = new System.Drawing.Size(57, 13);
            this.uxPasswordLabel.TabIndex = 12;
            this.uxPasswordLabel.Text = "&Password:";
            // 
            // uxUsernameField
            // 
            this.uxUsernameField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uxUsernameField.Location = new System.Drawing.Point(106, 84);
            this.uxUsernameField.Name = "uxUsernameField";
            this.uxUsernameField.Size = new System.Drawing.Size(336, 21);
            this.uxUsernameField.TabIndex = 9;
            // 
            // uxUsernameLabel
            // 
            this.uxUsernameLabel.AutoSize = true;
            this.uxUsernameLabel.Location = new System.Drawing.Point(6, 87);
            this.uxUsernameLabel.Name = "uxUsernameLabel";
            this.uxUsernameLabel.Size = new System.Drawing.Size(59, 13);
            this.uxUsernameLabel.TabIndex = 11;
            this.uxUsernameLabel.Text = "User&name:";
            // 
            // uxUrlField
            // 
            this.uxUrlField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uxUrlField.Location = new System.Drawing.Point(106, 57);
            this.uxUrlField.Name = "uxUrlField";
            this.uxUrlField.Size = new System.Drawing.Size(336, 21);
            this.uxUrlField.TabIndex = 6;
            // 
            // uxUrlLabel
            // 
            this.uxUrlLabel.AutoSize = true;
            this.uxUrlLabel.Location = new System.Drawing.Point(6, 60);
            this.uxUrlLabel.Name = "uxUrlLabel";
            this.uxUrlLabel.Size = new System.Drawing.Size(30, 13);
            this.uxUrlLabel.TabIndex = 8;
            this.uxUrlLabel.Text = "&URL:";
            // 
            // uxSvnLabel
            // 
            this.uxSvnLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uxSvnLabel.Location = new System.Drawing.Point(6, 13);
            this.uxSvnLabel.Name = "uxSvnLabel";
            this.uxSvnLabel.Size = new System.Drawing.Size(436, 32);
            this.uxSvnLabel.TabIndex = 7;
            this.uxSvnLabel.Text = "Please specify the URL of the SVN server below. If needed, you can also specify an username and password.";
            // 
            // uxTabLibraries
            // 
            this.uxTabLibraries.Controls.Add(this.uxLibraryView);
            this.uxTabLibraries.Controls.Add(this.uxLibraryDeleteButton);
            this.uxTabLibraries.Controls.Add(this.uxLibraryAddFolderButton);
            this.uxTabLibraries.Controls.Add(this.uxLibraryAddFileButton);
            this.uxTabLibraries.Controls.Add(this.uxLibraryLabel);
            this.uxTabLibraries.Location = new System.Drawing.Point(4, 22);
            this.uxTabLibraries.Name = "uxTabLibraries";
            this.uxTabLibraries.Padding = new System.Windows.Forms.Padding(3);
            this.uxTabLibraries.Size = new System.Drawing.Size(459, 264);
            this.uxTabLibraries.TabIndex = 1;
            this.uxTabLibraries.Text = "JAR Libraries";
            this.uxTabLibraries.UseVisualStyleBackColor = true;
            // 
            // uxLibraryView
            // 
            this.uxLibraryView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uxLibraryView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.uxLocationHeader});
            this.uxLibraryView.FullRowSelect = true;
            this.uxLibraryView.HideSelection = false;
            this.uxLibraryView.Location = new System.Drawing.Point(9, 52);
            this.uxLibraryView.Name = "uxLibraryView";
            this.uxLibraryView.Size = new System.Drawing.Size(433, 161);
            this.uxLibraryView.TabIndex = 13;
            this.uxLibraryView.UseCompatibleStateImageBehavior = false;
            this.uxLibraryView.View = System.Windows.Forms.View.Details;
            this.uxLibraryView.SelectedIndexChanged += new System.EventHandler(this.uxLibraryView_SelectedIndexChanged);
            // 
            // uxLocationHeader
            // 
            this.uxLocationHeader.Text = "Location";
            this.uxLocationHeader.Width = 402;
            // 
            // uxLibraryDeleteButton
            // 
            this.uxLibraryDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxLibraryDeleteButton.Enabled = false;
            this.uxLibraryDeleteButton.Location = new System.Drawing.Point(364, 225);
            this.uxLibraryDeleteButton.Name = "uxLibraryDeleteButton";
            this.uxLibraryDeleteButton.Size = new System.Drawing.Size(78, 25);
            this.uxLibraryDeleteButton.TabIndex = 12;
            this.uxLibraryDeleteButton.Text = "&Delete";
            this.uxLibraryDeleteButton.UseVisualStyleBackColor = true;
            this.uxLibraryDeleteButton.Click += new System.EventHandler(this.uxLibraryDeleteButton_Click);
            // 
            // uxLibraryAddFolderButton
            // 
            this.uxLibraryAddFolderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxLibraryAddFolderButton.Location = new System.Drawing.Point(93, 225);
            this.uxLibraryAddFolderButton.Name = "uxLibraryAddFolderButton";
            this.uxLibraryAddFolderButton.Size = new System.Drawing.Size(81, 25);
            this.uxLibraryAddFolderButton.TabIndex = 11;
            this.uxLibraryAddFolderButton.Text = "Add &Folder...";
            this.uxLibraryAddFolderButton.UseVisualStyleBackColor = true;
            this.uxLibraryAddFolderButton.Click += new System.EventHandler(this.uxLibraryAddFolderButton_Click);
            // 
            // uxLibraryAddFileButton
            // 
            this.uxLibraryAddFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxLibraryAddFileButton.Location = new System.Drawing.Point(9, 225);
            this.uxLibraryAddFileButton.Name = "uxLibraryAddFileButton";
            this.uxLibraryAddFileButton.Size = new System.Drawing.Size(78, 25);
            this.uxLibraryAddFileButton.TabIndex = 10;
            this.uxLibraryAddFileButton.Text = "Add &File(s)...";
            this.uxLibraryAddFileButton.UseVisualStyleBackColor = true;
            this.uxLibraryAddFileButton.Click += new System.EventHandler(this.uxLibraryAddFileButton_Click);
            // 
            // uxLibraryLabel
            // 
            this.uxLibraryLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uxLibraryLabel.Location = new System.Drawing.Point(6, 13);
            this.uxLibraryLabel.Name = "uxLibraryLabel";
            this.uxLibraryLabel.Size = new System.Drawing.Size(436, 32);
            this.uxLibraryLabel.TabIndex = 8;
            this.uxLibraryLabel.Text = "You may specify the location of additional JAR and Class files (or folders containing JAR and/or Class files) that the Java project requires below. ";
            // 
            // uxOpenJarDialog
            // 
            this.uxOpenJarDialog.Filter = "JAR and Class files|*.jar;*.class";
            this.uxOpenJarDialog.Multiselect = true;
            // 
            // uxOpenJarFolderDialog
            // 
            this.uxOpenJarFolderDialog.ShowNewFolderButton = false;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.uxOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancelButton;
            this.ClientSize = new System.Drawing.Size(494, 356);
            this.Controls.Add(this.uxTabControl);
            this.Controls.Add(this.uxCancelButton);
            this.Controls.Add(this.uxOKButton);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 360);
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Recoder Project Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.Resize += new System.EventHandler(this.SettingsForm_Resize);
            this.uxTabControl.ResumeLayout(false);
            this.uxTabSvn.ResumeLayout(false);
            this.uxTabSvn.PerformLayout();
            this.uxTabLibraries.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Load fires when the dialog is first shown, after ShowDialog(int, bool) has rearranged
        /// the tabs, so the SVN fields are filled even when their page has been removed.
        /// </summary>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            uxUrlField.Text = _project.SvnUrl;
            uxUsernameField.Text = _project.SvnUsername;
            uxPasswordField.Text = _project.SvnPassword;

            // Goes through the duplicate check, so repeated saved locations are shown once.
            AddLibraryLocations(_project.JarLocations.ToArray());
        }

        /// <summary>
        /// This is an overload rather than an override, and it ends by calling the parameterless
        /// ShowDialog. Callers read GetUrl, GetLibraryLocations and the other getters after it
        /// returns.
        /// </summary>
        public DialogResult ShowDialog(int tabNumber, bool hideOtherTabs)
        {
            if (hideOtherTabs)
            {
                // Hiding works by removing pages, so only the libraries tab remains and tabNumber
                // is ignored on this path.
                uxTabControl.TabPages.Clear();
                // The SVN page is only detached, not disposed, so its text boxes still receive the
                // loaded values and the SVN getters still return them.
                uxTabControl.TabPages.Add(uxTabLibraries);
            }
            else
                uxTabControl.SelectedIndex = tabNumber;

            return this.ShowDialog();
        }

        /// <summary>
        /// The getters read the controls live, so they reflect whatever the user typed, including
        /// edits that were later cancelled.
        /// </summary>
        public string GetUrl()
        {
            return uxUrlField.Text;
        }

        public string GetUsername()
        {
            return uxUsernameField.Text;
        }

        public string GetPassword()
        {
            return uxPasswordField.Text;
        }

        /// <summary>
        /// Returns a fresh list in display order; callers may change it without affecting the view.
        /// </summary>
        public List<string> GetLibraryLocations()
        {
            List<string> list = new List<string>();
            foreach (System.Windows.Forms.ListViewItem item in uxLibraryView.Items)
            {
                list.Add(item.Text);
            }
            return list;
        }

        /// <summary>
        /// Skips any location already listed, by exact string comparison, so paths differing only
        /// in case or a trailing separator are both kept. Duplicates within one incoming array are
        /// not filtered against each other.
        /// </summary>
        private void AddLibraryLocations(string[] locations)
        {
            // The existing rows are read once before the loop, so each incoming path is checked
            // only against rows that were there before the call.
            List<string> oldLocations = GetLibraryLocations();
            foreach (string location in locations)
            {
                if (!oldLocations.Contains(location))
                {
                    uxLibraryView.Items.Add(new System.Windows.Forms.ListViewItem(location));
                }
            }
        }

        private void AddLibraryLocations()
        {
            // Multiselect is on, so FileNames holds every chosen file, limited by the filter to
            // .jar and .class files. A cancelled dialog adds nothing.
            if (uxOpenJarDialog.ShowDialog() == DialogResult.OK)
            {
                 AddLibraryLocations(uxOpenJarDialog.FileNames);
            }
        }

        private void AddLibraryFolder()
        {
            if (uxOpenJarFolderDialog.ShowDialog() == DialogResult.OK)
            {
                // The folder is stored as one entry, and its contents are not enumerated here.
                string[] folders = new string[] { uxOpenJarFolderDialog.SelectedPath };
                AddLibraryLocations(folders);
            }
        }

        /// <summary>
        /// GetInfo runs on the calling thread, which is the UI thread when the button is clicked,
        /// so the form waits until the server answers or the call fails.
        /// </summary>
        private void TestConnection()
        {
            // The client is created from the username and password typed in the dialog, not the
            // saved project values, so unsaved edits can be tested before pressing OK.
            using (SvnClient client = _project.GetSvnClient(this.GetUsername(), this.GetPassword()))
            {
                try
                {
                    base.ShowLoadScreen("Connecting to SVN...");
                    SvnInfoEventArgs info;
                    // Only success matters here; the info result is discarded. An invalid URL
                    // string throws from the SvnUriTarget constructor and lands in the same error
                    // message.
                    client.GetInfo(new SvnUriTarget(this.GetUrl()), out info);
                    TopMostMessageBox.Show("Connection succeeded.", "Success", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                catch (Exception e)
                {
                    TopMostMessageBox.Show(string.Format("Could not connect to the SVN server.\n\n{0}", e.Message), "SVN connection error",
                                           System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                finally
                {
                    // Runs on both success and failure so the load screen never stays up after a
                    // message box.
                    base.HideLoadScreen();
                }
            }
        }

        void uxOKButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close is what makes ShowDialog report OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        void uxCancelButton_Click(object sender, EventArgs e)
        {
            // DialogResult.Cancel is already set through the button's DialogResult property.
            this.Close();
        }

        void uxShowPasswordBox_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking the box turns off the masking, so the password shows as plain text;
            // unticking it masks the password again.
            uxPasswordField.UseSystemPasswordChar = !uxShowPasswordBox.Checked;
        }

        void uxLibraryAddFileButton_Click(object sender, EventArgs e)
        {
            this.AddLibraryLocations();
        }

        void uxLibraryAddFolderButton_Click(object sender, EventArgs e)
        {
            this.AddLibraryFolder();
        }

        void uxLibraryView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete is enabled only while at least one row is selected, and the designer starts
            // it disabled because nothing is selected when the form opens.
            uxLibraryDeleteButton.Enabled = (uxLibraryView.SelectedItems.Count > 0);
        }

        void uxLibraryDeleteButton_Click(object sender, EventArgs e)
        {
            // Removing an item while iterating SelectedItems changes that collection, so this loop
            // can skip items or throw when more than one row is selected.
            foreach (System.Windows.Forms.ListViewItem item in uxLibraryView.SelectedItems)
            {
                uxLibraryView.Items.Remove(item);
            }
            // Removing rows does not reliably raise SelectedIndexChanged, so the handler is called
            // directly to re-evaluate whether Delete stays enabled.
            this.uxLibraryView_SelectedIndexChanged(sender, e);
        }
        void SettingsForm_Resize(object sender, EventArgs e)
        {
            // Keeps the single Location column roughly as wide as the list as the form resizes;
            // 110 pixels leaves room for the borders and scrollbar. At the minimum width of 500 it
            // gives 390.
            uxLocationHeader.Width = base.Width - 110;
        }
        /// <summary>
        /// This handler delegates the whole test to TestConnection, including the load screen and
        /// the result message.
        /// </summary>
        void uxTestConnectionButton_Click(object sender, EventArgs e)
        {
            this.TestConnection();
        }
    }
}
