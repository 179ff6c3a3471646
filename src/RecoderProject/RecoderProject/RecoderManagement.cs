/*
 * Runs a Java command-line analyser through java.exe and turns its prefixed console lines into
 * events. Each public operation builds an argument string and calls Run, which reuses one Process,
 * reads stdout and stderr asynchronously and blocks until the child exits. Status lines raise
 * StatusChanged, error and warning lines raise ErrorReceived or WarningReceived, and an exit line
 * on either stream cancels the reads and raises ProcessComplete. The result field is written by
 * the output handler and read by AnalyseRevision once Run returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using RevisionAnalyser.Global;
using System.IO;
using System.Diagnostics;

namespace RecoderProject
{
    public class RecoderAnalyser
    {
        public event StatusChangedEventHandler StatusChanged;
        public event ErrorReceivedEventHandler ErrorReceived;
        public event WarningReceivedEventHandler WarningReceived;
        public event ProcessCompleteEventHandler ProcessComplete;

        /// <summary>
        /// Holds the -jar argument, not an executable path, and it leads every argument string
        /// passed to java.exe.
        /// </summary>
        private static String PROGRAM_PATH
            = String.Format("-jar \"{0}{1}\"", Constants.PLUGINS_PATH,
                            "\\RecoderAnalyser.jar");

        private Process _process;
        /// <summary>
        /// Becomes true only when a STATUS_EXIT line arrives during the current Run.
        /// </summary>
        private bool result = false;
        /// <summary>
        /// Records whether async reads are still active, so Run does not cancel them a second time
        /// after Exit has already done so.
        /// </summary>
        private bool _reading = false;

        public RecoderAnalyser(String javaPath)
        {
            _process = new Process();
            // The Java path is joined directly to "java.exe", so it must end with a separator, as
            // in "C:\jre\bin\" giving "C:\jre\bin\java.exe", or be empty so java.exe is found by
            // the normal process search.
            _process.StartInfo.FileName = String.Format("{0}java.exe", javaPath);
            // Redirecting both streams needs UseShellExecute to be false.
            _process.StartInfo.RedirectStandardOutput = true;
            _process.StartInfo.RedirectStandardError = true;
            _process.StartInfo.UseShellExecute = false;
            _process.StartInfo.CreateNoWindow = true;
            _process.ErrorDataReceived
                    += new DataReceivedEventHandler(ErrorDataReceived);
            _process.OutputDataReceived
                    += new DataReceivedEventHandler(OutputDataReceived);
        }

        /// <summary>
        /// Returns true only if the analyser reported STATUS_EXIT; an error exit or a process that
        /// ends silently leaves it false.
        /// </summary>
        public bool AnalyseRevision(String sourceFolder, String outputPath,
                                    long revision, List<String> libs, bool ignore)
        {
            StringBuilder sb = new StringBuilder(
                String.Format("{0} -analyse \"{1}\" -revision {2} -output \"{3}\"",
                PROGRAM_PATH, sourceFolder, revision, outputPath));
            sb.Append(libsToArguments(libs));
            if (ignore)
            {
                sb.Append(" -ignore");
            }
            // An existing output file is also passed as -merge, so the analyser receives the
            // earlier results along with the new revision.
            if (File.Exists(outputPath))
            {
                sb.Append(String.Format(" -merge \"{0}\"", outputPath));
            }
            Run(sb.ToString());
            return result;
        }

        public void RemoveRevision(String inputPath, long revision)
        {
            Run(String.Format("{0} -input \"{1}\" -remove {2}", PROGRAM_PATH, inputPath, revision));
        }

        public void CreateSolidSXDatabase(String inputPath, String dbPath)
        {
            Run(String.Format("{0} -input \"{1}\" -solidsx2db \"{2}\"", PROGRAM_PATH,
                              inputPath, dbPath));
        }

        /// <summary>
        /// Reuses one Process for every call, so async reads must have been cancelled, by Exit or
        /// here when the process ended without an exit line, before the next Start, otherwise
        /// BeginOutputReadLine throws.
        /// </summary>
        private void Run(String args)
        {
            result = false;
            _process.StartInfo.Arguments = args;
            _process.Start();
            _reading = true;
            _process.BeginErrorReadLine();
            _process.BeginOutputReadLine();
            _process.WaitForExit();
            if (_reading)
            {
                _process.CancelErrorRead();
                _process.CancelOutputRead();
                _reading = false;
            }
        }

        /// <summary>
        /// Sorts paths by File.Exists: existing files go to -libfiles and everything else, folders
        /// or missing paths, to -libfolders, each as one quoted semicolon-joined list. For
        /// ["a.jar", "lib"] with only a.jar present the result is ' -libfiles "a.jar" -libfolders
        /// "lib"'; an empty list gives an empty string.
        /// </summary>
        private String libsToArguments(List<String> libs)
        {
            StringBuilder libFiles = new StringBuilder();
            StringBuilder libFolders = new StringBuilder();

            foreach (String lib in libs)
            {
                if (File.Exists(lib))
                {
                    //Lib is a file
                    if (libFiles.ToString().Equals(String.Empty))
                    {
                        libFiles.Append(" -libfiles \"");
                    }
                    libFiles.Append(lib).Append(";");
                }
                else
                {
                    //Lib is a folder
                    if (libFolders.ToString().Equals(String.Empty))
                    {
                        libFolders.Append(" -libfolders \"");
                    }
                    libFolders.Append(lib).Append(";");
                }
            }
            //Ending quotation marks
            if (!libFiles.ToString().Equals(String.Empty))
            {
                // Drops the trailing semicolon before the closing quote.
                libFiles.Remove(libFiles.Length - 1, 1);
                libFiles.Append("\"");
            }
            if (!libFolders.ToString().Equals(String.Empty))
            {
                libFolders.Remove(libFolders.Length - 1, 1);
                libFolders.Append("\"");
            }
            return libFiles.Append(libFolders).ToString();
        }

        private void OutputDataReceived(Object sender, DataReceivedEventArgs e)
        {
            if (e.Data != null)
            {
                if (e.Data.StartsWith("STATUS_VALUE:"))
                {
                    // Skips the 13-character "STATUS_VALUE:" prefix and reads up to the '%', so
                    // "STATUS_VALUE:42%" gives 42.
                    int value = Int32.Parse(e.Data.Substring(13, e.Data.IndexOf('%') - 13));
                    StatusChanged(this, new StatusChangedEventArgs(null, value, StatusType.VALUE));
                }
                else if (e.Data.StartsWith("STATUS_MESSAGE:"))
                {
                    // Skips the colon and the one character after it, so "STATUS_MESSAGE: Parsing"
                    // gives "Parsing".
                    String message = e.Data.Substring(e.Data.IndexOf(':') + 2);
                    StatusChanged(this, new StatusChangedEventArgs(message, 0, StatusType.MESSAGE));
                }
                // Checked separately from the status branches, so any line starting with
                // STATUS_EXIT ends the run.
                if (e.Data.StartsWith("STATUS_EXIT"))
                {
                    // Set before Exit so AnalyseRevision sees true; Run resets it for each call.
                    result = true;
                    Exit("Finished without errors");
                }
            }
        }

        private void ErrorDataReceived(Object sender, DataReceivedEventArgs e)
        {
            if (e.Data != null)
            {
                Console.WriteLine("Error: " + e.Data);
                if (e.Data.StartsWith("ERROR_NUM"))
                {
                    // Nine is the length of "ERROR_NUM", so "ERROR_NUM12: Bad file" gives number
                    // 12 and message "Bad file".
                    int number = Int32.Parse(e.Data.Substring(9, e.Data.IndexOf(':') - 9));
                    String message = e.Data.Substring(e.Data.IndexOf(':') + 2);
                    ErrorReceived(this, new ErrorReceivedEventArgs(message, number));
                }
                else if (e.Data.StartsWith("WARNING"))
                {
                    String message = e.Data.Substring(e.Data.IndexOf(':') + 2);
                    WarningReceived(this, new WarningReceivedEventArgs(message));
                }
                else if (e.Data.StartsWith("ERROR_EXIT"))
                {
                    Exit("Finished with errors");
                }
            }
        }

        /// <summary>
        /// Called on the thread that delivers the exit line, so ProcessComplete is raised from that
        /// thread and UI handlers must marshal back themselves.
        /// </summary>
        private void Exit(String message)
        {
            _process.CancelErrorRead();
            _process.CancelOutputRead();
            _reading = false;
            ProcessComplete(this, new ProcessCompleteEventArgs(message));
        }
    }

    public delegate void ErrorReceivedEventHandler(Object sender, ErrorReceivedEventArgs e);

    public delegate void ProcessCompleteEventHandler(Object sender, ProcessCompleteEventArgs e);

    public delegate void StatusChangedEventHandler(Object sender, StatusChangedEventArgs e);

    /// <summary>
    /// Says which field of StatusChangedEventArgs is used: VALUE events carry the percentage with a
    /// null message, and MESSAGE events carry text with a zero value.
    /// </summary>
    public enum StatusType
    {
        MESSAGE,
        VALUE
    }

    public delegate void WarningReceivedEventHandler(Object sender, WarningReceivedEventArgs e);
}
