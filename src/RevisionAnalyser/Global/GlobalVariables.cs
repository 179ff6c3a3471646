/*
 * The store is created on the first Instance access and loads the XML file if it exists; after
 * that the in-memory dictionary is the source. Every change rewrites the whole file, so the file
 * always mirrors the dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace RevisionAnalyser.Global
{
    /// <summary>
    /// Named values set in Tools > Options (such as JAVA_PATH), kept in the user's application
    /// data folder so they are there at the next start.
    /// </summary>
    public class GlobalVariables
    {
        /// <summary>
        /// For example, &lt;application data&gt;\Revision Analyser\GlobalVariables.xml.
        /// </summary>
        private static readonly string FILE_PATH = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            Constants.APP_TITLE, "GlobalVariables.xml");

        private static GlobalVariables _instance;
        public static GlobalVariables Instance
        {
            // Created on first use; if the constructor throws, _instance stays null and the next
            // access tries again.
            get { return _instance ?? (_instance = new GlobalVariables()); }
        }

        private readonly Dictionary<string, string> _variables = new Dictionary<string, string>();

        /// <summary>
        /// A missing file gives an empty set, while a malformed file makes XmlDocument.Load throw
        /// out of Instance.
        /// </summary>
        private GlobalVariables()
        {
            if (File.Exists(FILE_PATH))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(FILE_PATH);
                foreach (XmlElement variable in doc.DocumentElement.GetElementsByTagName("Variable"))
                {
                    // For a repeated name the later element wins.
                    _variables[variable.GetAttribute("Name")] = variable.GetAttribute("Value");
                }
            }
        }

        /// <summary>
        /// A copy of the variables by name.
        /// </summary>
        public Dictionary<string, string> GetVariables()
        {
            // Callers can change the copy without touching the stored values or the file.
            return new Dictionary<string, string>(_variables);
        }

        public void DeleteVariables()
        {
            _variables.Clear();
            // Saves an empty GlobalVariables element rather than deleting the file.
            Save();
        }

        public void SetVariable(string name, string value)
        {
            _variables[name] = value;
            Save();
        }

        private void Save()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("GlobalVariables");
            doc.AppendChild(root);
            foreach (KeyValuePair<string, string> pair in _variables)
            {
                XmlElement variable = doc.CreateElement("Variable");
                variable.SetAttribute("Name", pair.Key);
                variable.SetAttribute("Value", pair.Value);
                root.AppendChild(variable);
            }
            // Creates the application data subfolder on first save; it does nothing when the
            // folder exists.
            Directory.CreateDirectory(Path.GetDirectoryName(FILE_PATH));
            doc.Save(FILE_PATH);
        }
    }
}
