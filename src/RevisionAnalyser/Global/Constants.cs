/*
 * Holds the application's title, its fixed folder and file paths, and its tint colours.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace RevisionAnalyser.Global
{
    /// <summary>
    /// Fixed names, paths and colours of the application.
    /// </summary>
    public static class Constants
    {
        public const string APP_TITLE = "Revision Analyser";

        /// <summary>
        /// These paths are worked out once per run, from the user's documents folder and the folder
        /// that holds the executable.
        /// </summary>
        public static readonly string MY_DOCUMENTS_PATH = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        public static readonly string DEFAULT_PROJECTS_PATH = Path.Combine(MY_DOCUMENTS_PATH, "Revision Analyser Projects");
        public static readonly string PLUGINS_PATH = Path.Combine(Application.StartupPath, "Plugins");
        public static readonly string EMPTY_DB_PATH = Path.Combine(Application.StartupPath, "Empty.db");

        /// <summary>
        /// Pale backgrounds, each channel at 160 or more, so black text on them stays readable.
        /// </summary>
        public static readonly Color COLOR_GREEN = Color.FromArgb(220, 255, 220);
        public static readonly Color COLOR_DARK_GREEN = Color.FromArgb(160, 230, 160);
        public static readonly Color COLOR_RED = Color.FromArgb(255, 190, 190);
        public static readonly Color COLOR_ORANGE = Color.FromArgb(255, 220, 170);
    }
}
