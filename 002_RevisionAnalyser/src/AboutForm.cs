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
        private Button uxOKButton;

        public AboutForm()
        {
            this.uxTitleLabel = new Label { Location = new Point(12, 12), Size = new Size(460, 30), Font = new Font("Tahoma", 10F, FontStyle.Bold) };
            this.uxTitleLabel.Text = string.Format("{0} {1}", Constants.APP_TITLE, Application.ProductVersion);
            this.uxPluginsView = new ListView { Location = new Point(12, 48), Size = new Size(460, 150), View = View.Details, FullRowSelect = true };
            this.uxPluginsView.Columns.Add("Project type", 140);
            this.uxPluginsView.Columns.Add("Version", 80);
            this.uxPluginsView.Columns.Add("Copyright", 220);
            foreach (KeyValuePair<string, ProjectType> pair in ProjectTypes.Instance.GetProjectTypes())
            {
                this.uxPluginsView.Items.Add(new ListViewItem(new string[] { pair.Value.Name, pair.Value.Version, pair.Value.Copyright }));
            }
            this.uxOKButton = new Button { Location = new Point(394, 210), Size = new Size(78, 25), Text = "&OK", DialogResult = DialogResult.OK };

            this.AcceptButton = this.uxOKButton;
            this.CancelButton = this.uxOKButton;
            this.ClientSize = new Size(484, 247);
            this.Controls.AddRange(new Control[] { this.uxTitleLabel, this.uxPluginsView, this.uxOKButton });
            this.Font = new Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About " + Constants.APP_TITLE;
        }
    }
}
