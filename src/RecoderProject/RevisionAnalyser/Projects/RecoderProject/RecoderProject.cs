/*
 * Holds a Recoder project's SVN settings, JAR list and analysed revisions, and derives the paths
 * of its analysed data from the project folder. LoadSettings reads the Svn, JarLocation and
 * Revision elements into fields. Opened then moves the saved revisions onto the main window's
 * revision set and opens the database if one exists. SaveSettings writes the settings back but
 * takes the revisions from that revision set rather than from the saved list, so whatever the set
 * holds at save time is what is persisted. The menu entries open the settings dialog, and an OK
 * there updates the fields and saves at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using RevisionAnalyser.Controls;
using RevisionAnalyser.Global;
using SharpSvn;

namespace RevisionAnalyser.Projects.RecoderProject
{
    /// <summary>
    /// A Java project in SVN whose chosen revisions RecoderAnalyser analyses. The project file keeps
    /// the SVN settings, the JAR locations and the analysed revisions; the analysed folder beside it
    /// keeps the dataset, the database and the exported sources.
    /// </summary>
    public class RecoderProject : Project
    {
        private string _svnUrl = string.Empty;
        public string SvnUrl { get { return _svnUrl; } set { _svnUrl = value; } }

        private string _svnUsername = string.Empty;
        public string SvnUsername { get { return _svnUsername; } set { _svnUsername = value; } }

        private string _svnPassword = string.Empty;
        public string SvnPassword { get { return _svnPassword; } set { _svnPassword = value; } }

        /// <summary>
        /// Replaced wholesale when the settings dialog returns OK; LoadSettings appends to it
        /// instead.
        /// </summary>
        private List<string> _jarLocations = new List<string>();
        public List<string> JarLocations { get { return _jarLocations; } }

        /// <summary>
        /// Filled only by LoadSettings and read only by Opened; later changes go to the revision
        /// set, which is what SaveSettings writes.
        /// </summary>
        private readonly List<SvnRevision> _savedRevisions = new List<SvnRevision>();

        /// <summary>
        /// The main window's revision set.
        /// </summary>
        public RevisionSet RevisionSet
        {
            get { return MainForm.GetRevisionSet(); }
        }

        public string GetAnalysedFolder()
        {
            // For a project folder P, the dataset is P/Analysed/Dataset.bin and the database is
            // P/Analysed/Dataset.db.
            return Path.Combine(GetProjectFolder(), "Analysed");
        }

        public string GetDatasetPath()
        {
            return Path.Combine(GetAnalysedFolder(), "Dataset.bin");
        }

        public string GetDatabasePath()
        {
            return Path.Combine(GetAnalysedFolder(), "Dataset.db");
        }

        public SvnClient GetSvnClient()
        {
            return GetSvnClient(SvnUsername, SvnPassword);
        }

        public SvnClient GetSvnClient(string username, string password)
        {
            SvnClient client = new SvnClient();
            // The same credentials serve every SVN call made with this client; the caller owns the
            // client and must dispose it, as AddTask does with using.
            client.Authentication.DefaultCredentials = new NetworkCredential(username, password);
            return client;
        }

        /// <summary>
        /// A new analyser running java.exe from the folder in the global variable JAVA_PATH, or
        /// from the PATH when it is not set.
        /// </summary>
        public global::RecoderProject.RecoderAnalyser GetRecoderAnalyser()
        {
            string javaPath;
            // TryGetValue leaves javaPath null when the variable is absent, and ?? turns that into
            // an empty string.
            GlobalVariables.Instance.GetVariables().TryGetValue("JAVA_PATH", out javaPath);
            return new global::RecoderProject.RecoderAnalyser(javaPath ?? string.Empty);
        }

        public override void FirstRun()
        {
            OpenSettings(0, false);
        }

        public override void InitMenu(ToolStripMenuItem menu)
        {
            // Each click creates a new dialog; the JAR entry opens the settings on tab 1 in
            // libraries-only mode.
            menu.DropDownItems.Add("&Manage Revisions...", null, (sender, e) => new ManageForm().ShowDialog());
            menu.DropDownItems.Add(new ToolStripSeparator());
            menu.DropDownItems.Add("&Settings...", null, (sender, e) => OpenSettings(0, false));
            menu.DropDownItems.Add("&JAR Libraries...", null, (sender, e) => OpenSettings(1, true));
        }

        /// <summary>
        /// Puts the saved revisions on the slider and shows the analysed database, if any.
        /// </summary>
        public override void Opened()
        {
            // OnUpdated is raised once, after every saved revision has been added.
            foreach (SvnRevision revision in _savedRevisions)
            {
                RevisionSet.AddRevision(revision, false);
            }
            RevisionSet.OnUpdated();

            // A project with no analysed revision has no database file yet, so nothing is opened.
            if (File.Exists(GetDatabasePath()))
            {
                MainForm.OpenSolidSX(GetDatabasePath());
            }
        }

        private void OpenSettings(int tab, bool librariesOnly)
        {
            SettingsForm form = new SettingsForm();
            // Cancel leaves all settings untouched and saves nothing; OK replaces all four values
            // together and writes the project file.
            if (form.ShowDialog(tab, librariesOnly) == DialogResult.OK)
            {
                SvnUrl = form.GetUrl();
                SvnUsername = form.GetUsername();
                SvnPassword = form.GetPassword();
                _jarLocations = form.GetLibraryLocations();
                Save();
            }
        }

        protected override void LoadSettings(XmlElement root)
        {
            // GetElementsByTagName searches all descendants, and if several Svn elements exist the
            // last one wins; a missing attribute reads as an empty string.
            foreach (XmlElement svn in root.GetElementsByTagName("Svn"))
            {
                SvnUrl = svn.GetAttribute("Url");
                SvnUsername = svn.GetAttribute("Username");
                SvnPassword = svn.GetAttribute("Password");
            }
            foreach (XmlElement location in root.GetElementsByTagName("JarLocation"))
            {
                JarLocations.Add(location.InnerText);
            }
            foreach (XmlElement revision in root.GetElementsByTagName("Revision"))
            {
                // ID and Time are parsed with the invariant culture to match SaveSettings, and
                // RoundtripKind keeps the Kind written by the "o" format, so a UTC time stays UTC.
                // A malformed attribute makes Parse throw.
                _savedRevisions.Add(new SvnRevision(
                    long.Parse(revision.GetAttribute("ID"), CultureInfo.InvariantCulture),
                    revision.GetAttribute("Author"),
                    DateTime.Parse(revision.GetAttribute("Time"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                    revision.InnerText));
            }
        }

        protected override void SaveSettings(XmlElement root)
        {
            // Elements are created from the owner document because AppendChild rejects nodes that
            // belong to another document.
            XmlDocument doc = root.OwnerDocument;
            XmlElement svn = doc.CreateElement("Svn");
            svn.SetAttribute("Url", SvnUrl);
            svn.SetAttribute("Username", SvnUsername);
            svn.SetAttribute("Password", SvnPassword);
            root.AppendChild(svn);

            foreach (string location in JarLocations)
            {
                root.AppendChild(doc.CreateElement("JarLocation")).InnerText = location;
            }

            foreach (SvnRevision revision in RevisionSet.GetRevisionList())
            {
                XmlElement element = doc.CreateElement("Revision");
                // The invariant culture and the round-trip "o" format let LoadSettings parse the
                // text back whatever the machine's locale.
                element.SetAttribute("ID", revision.ID.ToString(CultureInfo.InvariantCulture));
                element.SetAttribute("Author", revision.Author);
                element.SetAttribute("Time", revision.Time.ToString("o", CultureInfo.InvariantCulture));
                element.InnerText = revision.LogMessage;
                root.AppendChild(element);
            }
        }
    }
}
