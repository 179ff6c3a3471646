using System.Drawing;

namespace RevisionAnalyser.Projects.RecoderProject
{
    /// <summary>
    /// The Recoder project type that MainForm.LoadPlugins looks up in RecoderProject.dll.
    /// </summary>
    public class RecoderProjectType : ProjectType
    {
        public RecoderProjectType()
        {
            _classType = typeof(RecoderProject);
            _name = "Recoder";
            _description = "Analyses chosen SVN revisions of a Java project with RecoderAnalyser.";
            _copyright = "Copyright (c) Revision Analyser developers";
            // Taken from this assembly, so the About form shows the DLL's own version.
            _version = typeof(RecoderProjectType).Assembly.GetName().Version.ToString();
            // A blank 32x32 bitmap serves as the icon.
            _icon = new Bitmap(32, 32);
        }
    }
}
