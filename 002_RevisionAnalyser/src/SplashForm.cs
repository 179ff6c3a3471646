using System;
using System.Drawing;
using System.Windows.Forms;
using RevisionAnalyser.Global;

namespace RevisionAnalyser
{
    /// <summary>
    /// The start-up screen, run on a thread of its own while the main window loads.
    /// </summary>
    public class SplashForm : Form
    {
        private Label uxTitleLabel;
        private Label uxStatusLabel;

        public SplashForm()
        {
            this.uxTitleLabel = new Label();
            this.uxStatusLabel = new Label();
            this.uxTitleLabel.Font = new Font("Tahoma", 18F, FontStyle.Bold);
            this.uxTitleLabel.ForeColor = Color.White;
            this.uxTitleLabel.Dock = DockStyle.Fill;
            this.uxTitleLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.uxTitleLabel.Text = Constants.APP_TITLE;
            this.uxStatusLabel.ForeColor = Color.White;
            this.uxStatusLabel.Dock = DockStyle.Bottom;
            this.uxStatusLabel.Text = "Loading...";
            this.BackColor = Color.FromArgb(41, 57, 85);
            this.ClientSize = new Size(400, 200);
            this.Controls.Add(this.uxTitleLabel);
            this.Controls.Add(this.uxStatusLabel);
            this.Font = new Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Text = Constants.APP_TITLE;
        }

        /// <summary>
        /// Shows a status line; may be called from any thread.
        /// </summary>
        public void SetStatus(string status)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(this.SetStatus), status);
                return;
            }
            this.uxStatusLabel.Text = status;
        }

        public void KillMe(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
