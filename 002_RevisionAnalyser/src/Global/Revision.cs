using System;

namespace RevisionAnalyser.Global
{
    /// <summary>
    /// One analysed revision: its id and the time it was committed.
    /// </summary>
    public class Revision
    {
        public long ID { get; private set; }
        public DateTime Time { get; private set; }

        public Revision(long id, DateTime time)
        {
            ID = id;
            Time = time;
        }
    }
}
