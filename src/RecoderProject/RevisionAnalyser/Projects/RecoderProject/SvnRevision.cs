using System;
using RevisionAnalyser.Global;

namespace RevisionAnalyser.Projects.RecoderProject
{
    /// <summary>
    /// A revision read from the SVN log, with its author and log message.
    /// </summary>
    public class SvnRevision : Revision
    {
        private string _author;
        public string Author { get { return _author; } }

        private string _logMessage;
        public string LogMessage { get { return _logMessage; } }

        public SvnRevision(long id, string author, DateTime time, string message)
            : base(id, time)
        {
            _author = author;
            _logMessage = message;
        }
    }
}
