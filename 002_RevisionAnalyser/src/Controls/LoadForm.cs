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
        public LoadForm(string text)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 60);
            Font = new Font("Tahoma", 8.25F);
            Text = Global.Constants.APP_TITLE;
            Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }

        /// <summary>
        /// Whether the form is on screen, so that its message loop runs and it can be closed.
        /// </summary>
        public bool IsShown { get; private set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            IsShown = true;
        }

        public void KillMe(object sender, EventArgs e)
        {
            Close();
        }
    }
}
