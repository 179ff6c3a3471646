using System;
using System.Windows.Forms;

namespace RevisionAnalyser.Projects.RecoderProject.Tasks
{
    /// <summary>
    /// Runs last: writes the database from the dataset, has the main window show it once the task
    /// log closes, saves the project and redraws the slider.
    /// </summary>
    public class SynchronizeTask : RecoderTask
    {
        private RecoderProject _project = (RecoderProject)Global.CurrentProject.Instance.Project;

        public override void Run()
        {
            try
            {
                GetRecoderAnalyser(_project).CreateSolidSXDatabase(
                    _project.GetDatasetPath(), _project.GetDatabasePath());
                // With no revision analysed yet there is no dataset, and so no database to show.
                if (System.IO.File.Exists(_project.GetDatabasePath()))
                {
                    _tasksForm.UpdateSolidSX(_project.GetDatabasePath());
                }
                _project.Save();
                _project.MainForm.BeginInvoke(new MethodInvoker(_project.RevisionSet.OnUpdated));
                AddLog("Synchronized the dataset", Global.Constants.COLOR_GREEN);
            }
            catch (Exception ex)
            {
                AddLog("Error: " + ex.Message, Global.Constants.COLOR_RED);
            }
            finally
            {
                TaskFinished();
            }
        }
    }
}
