/*
 * Removes one SVN revision from the project: first from the analysed Dataset.bin through the
 * analyser, then from the project's RevisionSet.
 */
using System;

namespace RevisionAnalyser.Projects.RecoderProject.Tasks
{
    public class RemoveTask : RecoderTask
    {
        private long _id;
        private RecoderProject _project = (RecoderProject)Global.CurrentProject.Instance.Project;

        public RemoveTask(long id)
        {
            _id = id;
        }

        /// <summary>
        /// If the analyser step throws, the revision stays in the RevisionSet and the error is
        /// logged. TaskFinished runs in every case, so the task runner always gets its finish
        /// signal.
        /// </summary>
        public override void Run()
        {
            try
            {
                //Remove the given revision
                RemoveRevision();

                _project.RevisionSet.DeleteRevision(_id, false);

                AddLog(string.Format("Removed SVN revision {0}", _id), Global.Constants.COLOR_GREEN);
            }
            catch (Exception ex)
            {
                AddLog("Error: " + ex.Message, Global.Constants.COLOR_RED);
            }
            finally
            {
                //Finish off task
                TaskFinished();
            }
        }

        private void RemoveRevision()
        {
            global::RecoderProject.RecoderAnalyser analyser = GetRecoderAnalyser(_project);
            // The dataset path is the project's analysed folder joined with "\Dataset.bin".
            analyser.RemoveRevision(string.Format("{0}\\Dataset.bin", _project.GetAnalysedFolder()), _id);
        }
    }
}
