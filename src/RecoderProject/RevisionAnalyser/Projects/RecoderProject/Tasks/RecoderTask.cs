/*
 * Base class for tasks that drive a RecoderAnalyser. Its Run does nothing, so subclasses supply
 * the work. GetRecoderAnalyser fetches the project's analyser and routes its error, warning,
 * status and completion events into this task's log and sub-progress. That way, work done inside
 * the analyser is reported through the task that started it.
 */
using System;
using RevisionAnalyser.Global;

namespace RevisionAnalyser.Projects.RecoderProject.Tasks
{
    public class RecoderTask : Task
    {
        #region Methods

        public override void Run()
        {
        }

        /// <summary>
        /// Each call attaches all four handlers to whatever analyser the project returns, so
        /// callers should use the returned object directly.
        /// </summary>
        protected global::RecoderProject.RecoderAnalyser GetRecoderAnalyser(RecoderProject project)
        {
            global::RecoderProject.RecoderAnalyser analyser = project.GetRecoderAnalyser();

            analyser.ErrorReceived += new global::RecoderProject.ErrorReceivedEventHandler(analyser_ErrorReceived);
            analyser.WarningReceived += new global::RecoderProject.WarningReceivedEventHandler(analyser_WarningReceived);
            analyser.StatusChanged += new global::RecoderProject.StatusChangedEventHandler(analyser_StatusChanged);
            analyser.ProcessComplete += new global::RecoderProject.ProcessCompleteEventHandler(analyser_ProcessComplete);

            return analyser;
        }

        protected void analyser_ProcessComplete(object sender, global::RecoderProject.ProcessCompleteEventArgs e)
        {
            AddLog(string.Format("RecoderAnalyser: {0}", e.Message), Constants.COLOR_GREEN);
        }

        /// <summary>
        /// Status events of any type other than VALUE or MESSAGE are ignored.
        /// </summary>
        protected void analyser_StatusChanged(object sender, global::RecoderProject.StatusChangedEventArgs e)
        {
            if (e.Type.Equals(global::RecoderProject.StatusType.VALUE))
            {
                UpdateSubProgressValue(e.Value);
            }
            else if (e.Type.Equals(global::RecoderProject.StatusType.MESSAGE))
            {
                AddLog(e.Message, Constants.COLOR_GREEN);
            }
        }

        protected void analyser_WarningReceived(object sender, global::RecoderProject.WarningReceivedEventArgs e)
        {
            AddLog(string.Format("Warning: {0}", e.Message), Constants.COLOR_ORANGE);
        }

        protected void analyser_ErrorReceived(object sender, global::RecoderProject.ErrorReceivedEventArgs e)
        {
            // Errors include the analyser's error number and are shown in red; warnings are shown
            // in orange, and completion and status messages in green.
            AddLog(string.Format("Error {0}: {1}", e.Number, e.Message), Constants.COLOR_RED);
        }

        #endregion
    }
}
