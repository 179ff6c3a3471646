// Stand-in for SharpSvn's targets, revisions, arguments and results, with the names the Recoder
// plug-in uses. ToString and TargetName give the forms the svn command-line client takes.
using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace SharpSvn
{
    public abstract class SvnTarget
    {
        public abstract string TargetName { get; }
    }

    public class SvnUriTarget : SvnTarget
    {
        private readonly Uri _uri;
        private readonly SvnRevision _revision;

        /// <summary>
        /// Throws UriFormatException for a string that is not an absolute URI.
        /// </summary>
        public SvnUriTarget(string uriString) : this(uriString, null)
        {
        }

        public SvnUriTarget(string uriString, SvnRevision revision)
        {
            _uri = new Uri(uriString, UriKind.Absolute);
            _revision = revision;
        }

        /// <summary>
        /// The URL, with the peg revision after an @ when one was given.
        /// </summary>
        public override string TargetName
        {
            get { return _revision == null ? _uri.AbsoluteUri : _uri.AbsoluteUri + "@" + _revision; }
        }
    }

    /// <summary>
    /// A revision given by number or by date.
    /// </summary>
    public class SvnRevision
    {
        public long Revision { get; private set; }
        public DateTime Time { get; private set; }
        private readonly bool _byDate;

        public SvnRevision(long revision)
        {
            Revision = revision;
        }

        public SvnRevision(DateTime date)
        {
            Time = date;
            _byDate = true;
        }

        internal bool IsZero
        {
            get { return !_byDate && Revision == 0; }
        }

        public static implicit operator SvnRevision(long value)
        {
            return new SvnRevision(value);
        }

        public static implicit operator SvnRevision(DateTime value)
        {
            return new SvnRevision(value);
        }

        /// <summary>
        /// "12", or a date as "{2010-05-03T00:00:00Z}".
        /// </summary>
        public override string ToString()
        {
            return _byDate
                ? "{" + Time.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture) + "}"
                : Revision.ToString(CultureInfo.InvariantCulture);
        }
    }

    public class SvnRevisionRange
    {
        public SvnRevision StartRevision { get; private set; }
        public SvnRevision EndRevision { get; private set; }

        public SvnRevisionRange(SvnRevision start, SvnRevision end)
        {
            StartRevision = start;
            EndRevision = end;
        }

        public SvnRevisionRange(long start, long end) : this(new SvnRevision(start), new SvnRevision(end))
        {
        }
    }

    public class SvnLogArgs
    {
        public Collection<SvnRevisionRange> Ranges { get; private set; }

        /// <summary>
        /// No more than this many entries; 0 for all.
        /// </summary>
        public int Limit { get; set; }

        public SvnLogArgs()
        {
            Ranges = new Collection<SvnRevisionRange>();
        }

        public SvnLogArgs(SvnRevisionRange range) : this()
        {
            Range = range;
        }

        /// <summary>
        /// Setting it makes it the one range.
        /// </summary>
        public SvnRevisionRange Range
        {
            get { return Ranges.Count > 0 ? Ranges[0] : null; }
            set { Ranges.Clear(); Ranges.Add(value); }
        }
    }

    public class SvnExportArgs
    {
        public bool Overwrite { get; set; }
    }

    public class SvnInfoEventArgs : EventArgs
    {
        public DateTime LastChangeTime { get; private set; }

        public SvnInfoEventArgs(DateTime lastChangeTime)
        {
            LastChangeTime = lastChangeTime;
        }
    }

    public class SvnLogEventArgs : EventArgs
    {
        public long Revision { get; private set; }
        public string Author { get; private set; }
        /// <summary>
        /// In UTC.
        /// </summary>
        public DateTime Time { get; private set; }
        public string LogMessage { get; private set; }

        public SvnLogEventArgs(long revision, string author, DateTime time, string logMessage)
        {
            Revision = revision;
            Author = author;
            Time = time;
            LogMessage = logMessage;
        }
    }
}
