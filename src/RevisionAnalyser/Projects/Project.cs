using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace RevisionAnalyser.Projects
{
    /// <summary>
    /// An open project. Its file is XML: a root element naming the project type, holding what the
    /// subclass saves.
    /// </summary>
    public abstract class Project
    {
        private MainForm _mainForm;
        public MainForm MainForm { get { return _mainForm; } }

        private string _projectFile;
        public string ProjectFile { get { return _projectFile; } }

        private string _typeName;
        public string TypeName { get { return _typeName; } }

        /// <summary>
        /// Writes a new, empty project file of the given type.
        /// </summary>
        public static void CreateFile(string file, string typeName)
        {
            CreateRoot(typeName).OwnerDocument.Save(file);
        }

        /// <summary>
        /// The root element of a new project document of the given type.
        /// </summary>
        private static XmlElement CreateRoot(string typeName)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Project");
            root.SetAttribute("Type", typeName);
            doc.AppendChild(root);
            return root;
        }

        public void Load(MainForm mainForm, string file, XmlElement root)
        {
            _mainForm = mainForm;
            _projectFile = file;
            _typeName = root.GetAttribute("Type");
            LoadSettings(root);
        }

        public void Save()
        {
            XmlElement root = CreateRoot(TypeName);
            SaveSettings(root);
            root.OwnerDocument.Save(ProjectFile);
        }

        /// <summary>
        /// The folder that holds the project file.
        /// </summary>
        public string GetProjectFolder()
        {
            return Path.GetDirectoryName(Path.GetFullPath(ProjectFile));
        }

        protected abstract void LoadSettings(XmlElement root);
        protected abstract void SaveSettings(XmlElement root);

        /// <summary>
        /// Called once, when the project was just made with the New Project wizard.
        /// </summary>
        public virtual void FirstRun()
        {
        }

        /// <summary>
        /// Fills the Project menu of the main window.
        /// </summary>
        public abstract void InitMenu(ToolStripMenuItem menu);

        /// <summary>
        /// Called when the project is open and its menu is built.
        /// </summary>
        public virtual void Opened()
        {
        }
    }
}
