using System;
using System.Drawing;
using System.Windows.Forms;

namespace RevisionAnalyser.Controls
{
    /// <summary>
    /// A small borderless window with a wait message, run on a thread of its own by LoadableForm.
    /// </summary>
    public class LoadForm : Form
    {
        private Label uxTextLabel;

        private bool _isShown = false;
        /// <summary>
        /// Whether the form is on screen, so that its message loop runs and it can be closed.
        /// </summary>
        public bool IsShown { get { return _isShown; } }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public LoadForm(string text)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.uxTextLabel.Text = text;
            this.Text = Global.Constants.APP_TITLE;
        }

        #region Methods

        /// <summary>
        /// Disposes the form, which takes it off screen and ends its thread's message loop;
        /// invoked on the load form's own thread. Close is not enough: Mono ignores it while a
        /// modal form, such as the dialog that showed this one, is the active form.
        /// </summary>
        /// <param name="sender">Object that spawns this event</param>
        /// <param name="e">event arguments</param>
        public void KillMe(object sender, EventArgs e)
        {
            Dispose();
        }

        #endregion

        #region Events

        /// <summary>
        /// Marks the form as shown once it is on screen.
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
            this.uxTextLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // uxTextLabel
            // 
            this.uxTextLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxTextLabel.Name = "uxTextLabel";
            this.uxTextLabel.TabIndex = 0;
            this.uxTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LoadForm
            // 
            this.ClientSize = new System.Drawing.Size(300, 60);
            this.ControlBox = false;
            this.Controls.Add(this.uxTextLabel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "LoadForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
