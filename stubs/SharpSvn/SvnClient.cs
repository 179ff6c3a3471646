// Stand-in for SharpSvn's SvnClient: each call runs the svn command-line client with --xml and
// --non-interactive and reads what it prints. A failure throws with svn's own message.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml;
using SharpSvn.Security;

namespace SharpSvn
{
    public class SvnClient : IDisposable
    {
        public SvnAuthentication Authentication { get; private set; }

        public SvnClient()
        {
            Authentication = new SvnAuthentication();
        }

        /// <summary>
        /// The stub fills the info from the commit date alone and always returns true, whereas
        /// SharpSvn's GetInfo fills the whole entry, such as its URL, revision and node kind.
        /// </summary>
        public bool GetInfo(SvnTarget target, out SvnInfoEventArgs info)
        {
            info = new SvnInfoEventArgs(GetCommitDate(target.TargetName));
            return true;
        }

        private DateTime GetCommitDate(params string[] arguments)
        {
            return ParseTime(RunXml("info", arguments).SelectSingleNode("/info/entry/commit/date").InnerText);
        }

        /// <summary>
        /// One svn log over all the ranges of the arguments, so the limit counts over them all.
        /// </summary>
        public bool GetLog(Uri target, SvnLogArgs args, out Collection<SvnLogEventArgs> logItems)
        {
            // Only the Ranges and Limit of the log arguments are used; SharpSvn's other log
            // settings, such as RetrieveChangedPaths, are ignored here.
            List<string> arguments = new List<string>();
            foreach (SvnRevisionRange range in args.Ranges)
            {
                arguments.Add("-r");
                arguments.Add(range.StartRevision + ":" + range.EndRevision);
            }
            if (args.Limit > 0)
            {
                arguments.Add("--limit");
                arguments.Add(args.Limit.ToString(CultureInfo.InvariantCulture));
            }
            arguments.Add(target.AbsoluteUri);

            logItems = new Collection<SvnLogEventArgs>();
            foreach (XmlElement entry in RunXml("log", arguments.ToArray()).SelectNodes("/log/logentry"))
            {
                XmlNode author = entry.SelectSingleNode("author");
                XmlNode date = entry.SelectSingleNode("date");
                XmlNode message = entry.SelectSingleNode("msg");
                logItems.Add(new SvnLogEventArgs(
                    long.Parse(entry.GetAttribute("revision"), CultureInfo.InvariantCulture),
                    author == null ? null : author.InnerText,
                    date == null ? DateTime.MinValue : ParseTime(date.InnerText),
                    message == null ? null : message.InnerText));
            }
            // svn log leaves out revision 0, which has no log message; SharpSvn gives it.
            if (args.Ranges.Any(range => range.StartRevision.IsZero || range.EndRevision.IsZero) && !logItems.Any(item => item.Revision == 0))
            {
                logItems.Insert(0, new SvnLogEventArgs(0, null, GetCommitDate("-r", "0", target.AbsoluteUri), null));
            }
            return true;
        }

        /// <summary>
        /// Only Overwrite is passed on, as --force; other export settings SharpSvn honours, such as
        /// Revision and Depth, are ignored.
        /// </summary>
        public bool Export(SvnTarget from, string toPath, SvnExportArgs args)
        {
            List<string> arguments = new List<string>();
            if (args.Overwrite)
            {
                arguments.Add("--force");
            }
            arguments.Add(from.TargetName);
            arguments.Add(toPath);
            Run("export", arguments.ToArray());
            return true;
        }

        /// <summary>
        /// Empty in this stub; SharpSvn's SvnClient frees its native resources here.
        /// </summary>
        public void Dispose()
        {
        }

        private static DateTime ParseTime(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        private XmlDocument RunXml(string command, params string[] arguments)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Run(command, new[] { "--xml" }.Concat(arguments).ToArray()));
            return doc;
        }

        private string Run(string command, string[] arguments)
        {
            List<string> all = new List<string> { command, "--non-interactive" };
            NetworkCredential credential = Authentication.DefaultCredentials as NetworkCredential;
            if (credential != null && !String.IsNullOrEmpty(credential.UserName))
            {
                all.AddRange(new[] { "--username", credential.UserName, "--password", credential.Password, "--no-auth-cache" });
            }
            all.AddRange(arguments);

            ProcessStartInfo info = new ProcessStartInfo("svn", String.Join(" ", all.Select(Quote)));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.CreateNoWindow = true;
            using (Process process = Process.Start(info))
            {
                System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new Exception(error.Result.Trim());
                }
                return output;
            }
        }

        private static string Quote(string argument)
        {
            return "\"" + argument.Replace("\"", "\\\"") + "\"";
        }
    }
}

namespace SharpSvn.Security
{
    /// <summary>
    /// Stand-in for SharpSvn's SvnAuthentication: only the credentials passed to svn.
    /// </summary>
    public class SvnAuthentication
    {
        public ICredentials DefaultCredentials { get; set; }
    }
}
