using System.Drawing;
using System.Windows.Forms;

namespace RevisionAnalyser.Global
{
    /// <summary>
    /// A message box that stays above every other window, also above the splash and load screens.
    /// </summary>
    public static class TopMostMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (Form owner = new Form())
            {
                owner.TopMost = true;
                owner.ShowInTaskbar = false;
                owner.StartPosition = FormStartPosition.Manual;
                owner.Location = new Point(-32000, -32000);
                owner.Size = new Size(1, 1);
                owner.Show();
                return MessageBox.Show(owner, text, caption, buttons, icon);
            }
        }
    }
}
