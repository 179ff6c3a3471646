/*
 * Exports one revision to Analysed/Sources/<id> and runs the analyser on that folder with the
 * project's JAR locations. The revision is added to the revision set only if the analysis reports
 * success. Any exception is logged rather than thrown, and on every path the finally block hides
 * the sub progress bar and calls TaskFinished.
 */
using System;
using System.IO;
using SharpSvn;

namespace RevisionAnalyser.Projects.RecoderProject.Tasks
{
    /// <summary>
    /// Exports one revision from SVN, analyses it into the project's dataset and, on success, puts
    /// it into the project's revision set.
    /// </summary>
    public class AddTask : RecoderTask
    {
        private long _id;
        private string _author;
        private DateTime _time;
        private string _message;
        /// <summary>
        /// Field initializers run at construction, so the task acts on the project that was current
        /// when it was created.
        /// </summary>
        private RecoderProject _project = (RecoderProject)Global.CurrentProject.Instance.Project;

        public AddTask(long id, string author, DateTime time, string message)
        {
            _id = id;
            _author = author;
            _time = time;
            _message = message;
        }

        public override void Run()
        {
            try
            {
                string sourceFolder = Path.Combine(Path.Combine(_project.GetAnalysedFolder(), "Sources"), _id.ToString());
                AddLog(string.Format("Exporting SVN revision {0}...", _id), Global.Constants.COLOR_GREEN);
                using (SvnClient svn = _project.GetSvnClient())
                {
                    // Overwrite lets a repeated export of the same id replace files left in its
                    // folder by an earlier run.
                    svn.Export(new SvnUriTarget(_project.SvnUrl, _id), sourceFolder, new SvnExportArgs { Overwrite = true });
                }

                _tasksForm.EnableSubProgressBar(true);
                global::RecoderProject.RecoderAnalyser analyser = GetRecoderAnalyser(_project);
                // On a false return only a message is logged; the revision set is unchanged and
                // the exported sources stay on disk.
                if (analyser.AnalyseRevision(sourceFolder, _project.GetDatasetPath(), _id, _project.JarLocations, false))
                {
                    _project.RevisionSet.AddRevision(new SvnRevision(_id, _author, _time, _message), false);
                    AddLog(string.Format("Added SVN revision {0}", _id), Global.Constants.COLOR_GREEN);
                }
                else
                {
                    AddLog(string.Format("SVN revision {0} was not added", _id), Global.Constants.COLOR_RED);
                }
            }
            catch (Exception ex)
            {
                AddLog("Error: " + ex.Message, Global.Constants.COLOR_RED);
            }
            finally
            {
                _tasksForm.EnableSubProgressBar(false);
                TaskFinished();
            }
        }
    }
}
