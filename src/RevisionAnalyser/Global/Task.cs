using System.Drawing;

namespace RevisionAnalyser.Global
{
    /// <summary>
    /// One step run by the TasksForm on a thread of its own. Run must end with TaskFinished, which
    /// starts the next task.
    /// </summary>
    public abstract class Task
    {
        protected TasksForm _tasksForm;

        public abstract void Run();

        public void SetTasksForm(TasksForm form)
        {
            _tasksForm = form;
        }

        protected void AddLog(string message, Color color)
        {
            _tasksForm.AddLog(message, color);
        }

        protected void UpdateSubProgressValue(int value)
        {
            _tasksForm.UpdateSubProgressValue(value);
        }

        protected void TaskFinished()
        {
            _tasksForm.NextTask();
        }
    }
}
