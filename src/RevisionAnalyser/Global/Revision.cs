using System;

namespace RevisionAnalyser.Global
{
    /// <summary>
    /// One analysed revision: its id and the time it was committed.
    /// </summary>
    public class Revision
    {
        private long _id;
        public long ID { get { return _id; } }

        private DateTime _time;
        public DateTime Time { get { return _time; } }

        public Revision(long id, DateTime time)
        {
            _id = id;
            _time = time;
        }
    }
}
