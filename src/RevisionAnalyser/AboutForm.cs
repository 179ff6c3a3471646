using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RevisionAnalyser.Global;
using RevisionAnalyser.Projects;

namespace RevisionAnalyser
{
    /// <summary>
    /// Shows the program's version and the loaded project types.
    /// </summary>
    public class AboutForm : Form
    {
        private Label uxTitleLabel;
        private ListView uxPluginsView;
        private ColumnHeader uxTypeHeader;
        private ColumnHeader uxVersionHeader;
        private ColumnHeader uxCopyrightHeader;
        private Button uxOKButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public AboutForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Application.ProductVersion is read from the running application's version
            // information.
            this.uxTitleLabel.Text = string.Format("{0} {1}", Constants.APP_TITLE, Application.ProductVersion);
            this.Text = "About " + Constants.APP_TITLE;
            LoadProjectTypes();
        }

        #region Methods

        /// <summary>
        /// Lists the name, version and copyright of every loaded project type.
        /// </summary>
        private void LoadProjectTypes()
        {
            // Rows follow the enumeration order of the returned pairs; only each pair's value is
            // shown, not its key.
            foreach (KeyValuePair<string, ProjectType> pair in ProjectTypes.Instance.GetProjectTypes())
            {
                this.uxPluginsView.Items.Add(new ListViewItem(new string[] { pair.Value.Name, pair.Value.Version, pair.Value.Copyright }));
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.uxTitleLabel = new System.Windows.Forms.Label();
            this.uxPluginsView = new System.Windows.Forms.ListView();
            this.uxTypeHeader = new System.Windows.Forms.ColumnHeader();
            this.uxVersionHeader = new System.Windows.Forms.ColumnHeader();
            this.uxCopyrightHeader = new System.Windows.Forms.ColumnHeader();
            this.uxOKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxTitleLabel
            // 
            this.uxTitleLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.uxTitleLabel.Location = new System.Drawing.Point(12, 12);
            this.uxTitleLabel.Name = "uxTitleLabel";
            this.uxTitleLabel.Size = new System.Drawing.Size(460, 30);
            this.uxTitleLabel.TabIndex = 0;
            // 
            // uxPluginsView
            // 
            this.uxPluginsView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.uxTypeHeader,
            this.uxVersionHeader,
            this.uxCopyrightHeader});
            this.uxPluginsView.FullRowSelect = true;
            this.uxPluginsView.Location = new System.Drawing.Point(12, 48);
            this.uxPluginsView.Name = "uxPluginsView";
            this.uxPluginsView.Size = new System.Drawing.Size(460, 150);
            this.uxPluginsView.TabIndex = 1;
            this.uxPluginsView.View = System.Windows.Forms.View.Details;
            // 
            // uxTypeHeader
            // 
            this.uxTypeHeader.Text = "Project type";
            this.uxTypeHeader.Width = 140;
            // 
            // uxVersionHeader
            // 
            this.uxVersionHeader.Text = "Version";
            this.uxVersionHeader.Width = 80;
            // 
            // uxCopyrightHeader
            // 
            this.uxCopyrightHeader.Text = "Copyright";
            this.uxCopyrightHeader.Width = 220;
            // 
            // uxOKButton
            // 
            this.uxOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxOKButton.Location = new System.Drawing.Point(394, 210);
            this.uxOKButton.Name = "uxOKButton";
            this.uxOKButton.Size = new System.Drawing.Size(78, 25);
            this.uxOKButton.TabIndex = 2;
            this.uxOKButton.Text = "&OK";
            // 
            // AboutForm
            // 
            this.AcceptButton = this.uxOKButton;
            this.CancelButton = this.uxOKButton;
            this.ClientSize = new System.Drawing.Size(484, 247);
            this.Controls.Add(this.uxTitleLabel);
            this.Controls.Add(this.uxPluginsView);
            this.Controls.Add(this.uxOKButton);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
