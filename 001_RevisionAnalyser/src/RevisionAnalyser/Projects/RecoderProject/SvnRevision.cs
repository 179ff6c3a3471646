using System;
using RevisionAnalyser.Global;

namespace RevisionAnalyser.Projects.RecoderProject
{
    /// <summary>
    /// A revision read from the SVN log, with its author and log message.
    /// </summary>
    public class SvnRevision : Revision
    {
        public string Author { get; private set; }
        public string LogMessage { get; private set; }

        public SvnRevision(long id, string author, DateTime time, string message)
            : base(id, time)
        {
            Author = author;
            LogMessage = message;
        }
    }
}
