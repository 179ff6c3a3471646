/*
 * Runs a list of Task objects in order, each on a new thread, and shows their progress and log
 * messages. NextTask advances a 1-based position and either starts that task or, past the end,
 * closes the form or enables its buttons. Load makes the first NextTask call; after that, NextTask
 * is called only from outside this class. Methods that touch controls re-post themselves with
 * BeginInvoke when called from another thread. Log lines go into a locked queue that a 250 ms
 * timer moves into the list view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using RevisionAnalyser.Global;

namespace RevisionAnalyser
{
    public partial class TasksForm : Form
    {
        protected delegate void UpdateStatusDelegate();
        protected delegate void EnableButtonsDelegate();
        protected delegate void CloseFormDelegate();
        protected delegate void EnableSubProgressBarDelegate(bool value);
        protected delegate void UpdateSubProgressValueDelegate(int value);

        /// <summary>
        /// Set by UpdateSolidSX; CloseForm then passes _datasetPath to the main form once and
        /// clears the flag.
        /// </summary>
        private bool _updateSolidSX = false;
        private List<Task> _tasks;
        private string _datasetPath = string.Empty;
        /// <summary>
        /// 1-based number of the current task: 0 before the first NextTask, and Count + 1 once
        /// every task has run, which UpdateStatus shows as finished.
        /// </summary>
        private int _currentTask = 0;
        /// <summary>
        /// Filled by AddLog from any thread and drained into the list view by the timer, so task
        /// threads never touch the control directly; both hold its lock.
        /// </summary>
        private List<ListViewItem> _messages = new List<ListViewItem>();

        /// <summary>
        /// Every task gets this form before any of them runs; autoClose sets the checkbox that
        /// NextTask reads after the last task.
        /// </summary>
        public TasksForm(List<Task> tasks, bool autoClose)
        {
            InitializeComponent();
            _tasks = tasks;
            foreach (Task t in _tasks)
            {
                t.SetTasksForm(this);
            }
            uxProgressBar.Maximum = _tasks.Count;
            uxAutoCloseField.Checked = autoClose;
        }

        private void TasksForm_Load(object sender, EventArgs e)
        {
            // Sizes the Event column before the first task starts.
            TasksForm_SizeChanged(sender, e);
            NextTask();
        }

        public void UpdateSolidSX(string path)
        {
            _updateSolidSX = true;
            _datasetPath = path;
        }

        /// <summary>
        /// Works from any thread because it only builds the item and queues it under the lock; the
        /// row appears at the next timer tick.
        /// </summary>
        public void AddLog(string message, Color color)
        {
            ListViewItem lvi = new ListViewItem(DateTime.Now.ToLongTimeString());
            lvi.BackColor = color;
            lvi.SubItems.Add(message);
            
            lock (_messages)
            {
                _messages.Add(lvi);
            }
        }

        public void InsertTask(Task task, int offset)
        {
            task.SetTasksForm(this);
            // The offset counts from the current 1-based position, so with task 2 of 5 running,
            // offset 0 inserts at index 2 and the new task runs next.
            _tasks.Insert(_currentTask + offset, task);
            UpdateStatus();
        }

        public void EnableSubProgressBar(bool value)
        {
            if (uxSubProgressBar.InvokeRequired || uxLogView.InvokeRequired)
            {
                BeginInvoke(new EnableSubProgressBarDelegate(EnableSubProgressBar), value);
                return;
            }
            else if (uxSubProgressBar.Visible != value)
            {
                uxSubProgressBar.Visible = value;
                // Showing the sub bar moves the log view down 29 pixels and shortens it by the
                // same amount, and hiding it reverses this; the Visible check above stops repeated
                // calls from shifting it twice.
                uxLogView.Location = value ? new System.Drawing.Point(uxLogView.Location.X, uxLogView.Location.Y + 29) : new System.Drawing.Point(uxLogView.Location.X, uxLogView.Location.Y - 29);
                uxLogView.Size = value ? new System.Drawing.Size(uxLogView.Size.Width, uxLogView.Size.Height - 29) : new System.Drawing.Size(uxLogView.Size.Width, uxLogView.Size.Height + 29);
            }
        }

        public void UpdateSubProgressValue(int value)
        {
            if (uxSubProgressBar.InvokeRequired)
            {
                BeginInvoke(new UpdateSubProgressValueDelegate(UpdateSubProgressValue), value);
            }
            else
            {
                uxSubProgressBar.Value = value;
            }
        }

        private void UpdateStatus()
        {
            if (uxProgressBar.InvokeRequired || uxTaskLabel.InvokeRequired)
            {
                BeginInvoke(new UpdateStatusDelegate(UpdateStatus));
                return;
            }

            // Maximum is set before Value because InsertTask may have grown the list.
            uxProgressBar.Maximum = _tasks.Count;
            // Value counts finished tasks: with 3 tasks, task 2 running gives 1, and after the
            // last, _currentTask is 4 and Value is 3.
            uxProgressBar.Value = _currentTask - 1;
            uxTaskLabel.Text = _currentTask > _tasks.Count ? "Finished" : String.Format("Working on task {0}/{1}:", _currentTask, _tasks.Count);
            uxSaveHtmlButton.Enabled = _currentTask > _tasks.Count;
        }

        private void EnableButtons()
        {
            if (uxCloseButton.InvokeRequired || uxSaveHtmlButton.InvokeRequired)
            {
                BeginInvoke(new EnableButtonsDelegate(EnableButtons));
                return;
            }
            
            uxCloseButton.Enabled = true;
            uxSaveHtmlButton.Enabled = true;
        }

        private void CloseForm()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new CloseFormDelegate(CloseForm));
                return;
            }

            // The form closes first, then the main form gets the dataset path; the flag is cleared
            // so the update runs once.
            Close();

            if (_updateSolidSX)
            {
                CurrentProject.Instance.Project.MainForm.UpdateSolidSX(_datasetPath);
                _updateSolidSX = false;
            }
        }

        public void NextTask()
        {
            // Incremented before UpdateStatus so the bar and label show the task about to start.
            _currentTask++;
            UpdateStatus();
            if (_currentTask <= _tasks.Count)
            {
                Task t = _tasks[_currentTask - 1];
                AddLog(String.Format("Starting {0} ({1}/{2})...", t.GetType().Name, _currentTask, _tasks.Count), Constants.COLOR_DARK_GREEN);
                // The task runs on its own thread, so it can call AddLog and the other invoking
                // methods while the form stays responsive.
                Thread thr = new Thread(t.Run);
                thr.Start();
            }
            else
            {
                AddLog("Tasks finished", Constants.COLOR_DARK_GREEN);
                if (uxAutoCloseField.Checked) CloseForm();
                else EnableButtons();
            }
        }

        private void ExportLog()
        {
            if (uxSaveHtmlDialog.ShowDialog() == DialogResult.OK)
            {
                TextWriter tw = new StreamWriter(uxSaveHtmlDialog.FileName);
                try
                {
                    tw.WriteLine("<html><head><title>Dependancy Analyser Log File</title><style>");
                    tw.WriteLine("body, table, td { font-family: Verdana, sans; font-size: 11px; color: #333; border: 0; }");
                    tw.WriteLine("h1 { font-size: 1.6em; margin-bottom: 0.5em; }");
                    tw.WriteLine("th { background: #555; color: #fff; font-weight: bold; text-align: left; padding: 0.3em; }");
                    tw.WriteLine("td { border-top: 0.2em solid #fff; padding: 0.3em; }");
                    tw.WriteLine("</style></head><body><h1>Dependancy Analyser Log (" + DateTime.Now.ToLongDateString() + ")</h1>");
                    tw.WriteLine("<table width='100%' cellpadding='0' cellspacing='0'><tr><th width='10%'>Time</th><th>Message</th></tr>");
                    foreach (ListViewItem lvi in uxLogView.Items)
                    {
                        tw.WriteLine("<tr style='background-color: " + ColorTranslator.ToHtml(lvi.BackColor) + "'>");
                        // Only the message text goes through Functions.HTMLEncodeSpecialChars; the
                        // time text is written unchanged.
                        tw.WriteLine("<td>" + lvi.Text + "</td><td>" + Functions.HTMLEncodeSpecialChars(lvi.SubItems[1].Text) + "</td></tr>");
                    }
                    tw.WriteLine("</body></html>");
                }
                finally
                {
                    tw.Close();
                }
                if (MessageBox.Show("Log file successfully created. Do you want to open it now?", "Log file created", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Process.Start(uxSaveHtmlDialog.FileName);
                }
            }
        }

        private void uxLogTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped while the queue is drained and restarted in finally, so ticks
            // cannot overlap and later ticks still run if the list view update throws.
            uxLogTimer.Enabled = false;
            lock (_messages)
            {
                try
                {
                    if (_messages.Count > 0)
                    {
                        uxLogView.BeginUpdate();
                        uxLogView.Items.AddRange(_messages.ToArray());
                        uxLogView.Items[uxLogView.Items.Count - 1].EnsureVisible();
                        uxLogView.EndUpdate();
                    }
                }
                finally
                {
                    // The queue is cleared even if adding the items failed, so those items are
                    // dropped.
                    _messages.Clear();
                    uxLogTimer.Enabled = true;
                }
            }
        }

        private void TasksForm_SizeChanged(object sender, EventArgs e)
        {
            // The Event column takes the form width minus 170 pixels, which leaves room for the
            // 98-pixel Time column and the borders.
            uxEventHeader.Width = Width - 170;
        }

        private void uxSaveHtmlButton_Click(object sender, EventArgs e)
        {
            ExportLog();
        }

        private void uxCloseButton_Click(object sender, EventArgs e)
        {
            CloseForm();
        }
    }
}
