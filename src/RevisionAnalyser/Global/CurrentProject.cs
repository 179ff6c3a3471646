using System;
using System.Xml;
using RevisionAnalyser.Projects;

namespace RevisionAnalyser.Global
{
    /// <summary>
    /// Holds the one open project.
    /// </summary>
    public class CurrentProject
    {
        private static readonly CurrentProject _instance = new CurrentProject();
        public static CurrentProject Instance { get { return _instance; } }

        private Project _project;
        public Project Project { get { return _project; } }

        private CurrentProject()
        {
        }

        /// <summary>
        /// Reads the project file, makes a project of the type it names and loads its settings.
        /// Throws when the file cannot be read or its type is not loaded.
        /// </summary>
        public void Open(MainForm mainForm, string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            string typeName = doc.DocumentElement.GetAttribute("Type");
            ProjectType type = ProjectTypes.Instance.GetProjectType(typeName);
            if (type == null)
            {
                throw new Exception(String.Format("The project type '{0}' is not loaded.", typeName));
            }

            Project project = type.GetProjectInstance();
            project.Load(mainForm, file, doc.DocumentElement);
            _project = project;
        }

        public void Close()
        {
            _project = null;
        }
    }
}
