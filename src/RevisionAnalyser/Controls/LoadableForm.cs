/*
 * A Form base class that shows a LoadForm with given text on a separate thread and later closes it
 * from the calling thread. HideLoadScreen does nothing unless ShowLoadScreen started a screen
 * since the last hide.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace RevisionAnalyser.Controls
{
    public class LoadableForm : Form
    {
        string _loadText;
        LoadForm _load;
        bool _started = false;

        public void ShowLoadScreen(string loadText)
        {
            Update();

            _loadText = loadText;
            _started = true;
            Thread thr = new Thread(ThreadedShowLoadForm);
            thr.Start();
        }

        public void HideLoadScreen()
        {
            if (_started)
            {
                // The load form is created on the other thread, so this waits until it is shown
                // before closing it.
                while (_load == null || !_load.IsShown)
                    Thread.Sleep(100);
                _load.Invoke(new EventHandler(_load.KillMe));
                _load.Dispose();
                _load = null;
                _started = false;
            }
        }

        private void ThreadedShowLoadForm()
        {
            _load = new LoadForm(_loadText);
            // Application.Run gives the load form its own message loop on this thread, so it keeps
            // painting while the caller's thread is busy.
            Application.Run(_load);
        }
    }
}
