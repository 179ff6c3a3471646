using System.Windows.Forms;

namespace RevisionAnalyser.Controls
{
    /// <summary>
    /// A ListView that paints double-buffered, so long lists updated often do not flicker.
    /// </summary>
    public class DBListView : ListView
    {
        public DBListView()
        {
            DoubleBuffered = true;
        }
    }
}
