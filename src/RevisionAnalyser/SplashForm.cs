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

        private bool _isShown = false;
        /// <summary>
        /// Whether the splash is on screen, so that its message loop runs and it can be closed.
        /// </summary>
        public bool IsShown { get { return _isShown; } }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SplashForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.uxTitleLabel.Text = Constants.APP_TITLE;
            this.Text = Constants.APP_TITLE;
        }

        #region Methods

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

        /// <summary>
        /// Closes the splash; invoked on the splash's own thread.
        /// </summary>
        /// <param name="sender">Object that spawns this event</param>
        /// <param name="e">event arguments</param>
        public void KillMe(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Events

        /// <summary>
        /// Marks the splash as shown once it is on screen.
        /// </summary>
        /// <param name="e">event arguments</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _isShown = true;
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
            this.uxStatusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // uxTitleLabel
            // 
            this.uxTitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxTitleLabel.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.uxTitleLabel.ForeColor = System.Drawing.Color.White;
            this.uxTitleLabel.Name = "uxTitleLabel";
            this.uxTitleLabel.TabIndex = 0;
            this.uxTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uxStatusLabel
            // 
            this.uxStatusLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uxStatusLabel.ForeColor = System.Drawing.Color.White;
            this.uxStatusLabel.Name = "uxStatusLabel";
            this.uxStatusLabel.TabIndex = 1;
            this.uxStatusLabel.Text = "Loading...";
            // 
            // SplashForm
            // 
            this.BackColor = System.Drawing.Color.FromArgb(41, 57, 85);
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.uxTitleLabel);
            this.Controls.Add(this.uxStatusLabel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
