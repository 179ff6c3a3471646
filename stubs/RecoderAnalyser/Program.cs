// Stand-in for "java.exe -jar RecoderAnalyser.jar", which cannot be had here. It takes the
// arguments RecoderManagement.cs passes and answers with the same lines: STATUS_VALUE,
// STATUS_MESSAGE and STATUS_EXIT on standard output, ERROR_NUMn, WARNING and ERROR_EXIT on
// standard error. Its analysis is a plain one: the packages and top-level types of the .java files,
// and every import resolved against the sources, java.* and javax.*, and the given libraries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace RecoderAnalyser
{
    static class Program
    {
        private const int ERROR_UNRESOLVED_IMPORT = 1;
        private const int ERROR_FAILURE = 2;

        private static readonly Regex PACKAGE = new Regex(@"^\s*package\s+([\w.]+)\s*;", RegexOptions.Multiline);
        private static readonly Regex IMPORT = new Regex(@"^\s*import\s+(?:static\s+)?([\w.]+(?:\.\*)?)\s*;", RegexOptions.Multiline);
        private static readonly Regex TYPE = new Regex(@"^(?:(?:public|abstract|final|strictfp)\s+)*(?:class|interface|enum|@interface)\s+(\w+)", RegexOptions.Multiline);

        static int Main(string[] args)
        {
            Dictionary<string, string> options = ParseArguments(args);
            try
            {
                if (options.ContainsKey("-analyse"))
                {
                    if (!Analyse(options))
                    {
                        Console.Error.WriteLine("ERROR_EXIT");
                        return 1;
                    }
                }
                else if (options.ContainsKey("-remove"))
                {
                    Dataset dataset = Dataset.Read(options["-input"]);
                    dataset.Revisions.Remove(long.Parse(options["-remove"]));
                    dataset.Write(options["-input"]);
                    Console.WriteLine("STATUS_MESSAGE: Removed revision {0} from the dataset", options["-remove"]);
                }
                else if (options.ContainsKey("-solidsx2db"))
                {
                    Database.Write(Dataset.Read(options["-input"]), options["-solidsx2db"]);
                    Console.WriteLine("STATUS_MESSAGE: Wrote the database");
                }
                else
                {
                    throw new ArgumentException("Give -analyse, -remove or -solidsx2db.");
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("ERROR_NUM{0}: {1}", ERROR_FAILURE, ex.Message);
                Console.Error.WriteLine("ERROR_EXIT");
                return 1;
            }
            Console.WriteLine("STATUS_EXIT");
            return 0;
        }

        /// <summary>
        /// "-name value" pairs; -ignore stands alone. Paths may be joined with backslashes.
        /// </summary>
        private static Dictionary<string, string> ParseArguments(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-ignore" || i + 1 == args.Length)
                {
                    options[args[i]] = string.Empty;
                }
                else
                {
                    options[args[i]] = args[++i].Replace('\\', Path.DirectorySeparatorChar);
                }
            }
            return options;
        }

        /// <summary>
        /// Adds the revision's types to the dataset. An import that resolves nowhere is an error,
        /// or a warning with -ignore; returns false after errors, leaving the dataset as it was.
        /// </summary>
        private static bool Analyse(Dictionary<string, string> options)
        {
            string[] files = Directory.GetFiles(options["-analyse"], "*.java", SearchOption.AllDirectories);
            HashSet<string> types = new HashSet<string>();
            HashSet<string> packages = new HashSet<string>();
            List<KeyValuePair<string, string>> imports = new List<KeyValuePair<string, string>>();

            Console.WriteLine("STATUS_MESSAGE: Analysing {0} Java files", files.Length);
            for (int i = 0; i < files.Length; i++)
            {
                string text = File.ReadAllText(files[i]);
                Match package = PACKAGE.Match(text);
                string prefix = package.Success ? package.Groups[1].Value + "." : string.Empty;
                if (package.Success) packages.Add(package.Groups[1].Value);
                foreach (Match type in TYPE.Matches(text)) types.Add(prefix + type.Groups[1].Value);
                foreach (Match import in IMPORT.Matches(text)) imports.Add(new KeyValuePair<string, string>(files[i], import.Groups[1].Value));
                Console.WriteLine("STATUS_VALUE:{0}%", (i + 1) * 100 / files.Length);
            }

            Library library = new Library(Split(options, "-libfiles"), Split(options, "-libfolders"));
            bool ignore = options.ContainsKey("-ignore");
            int unresolved = 0;
            foreach (KeyValuePair<string, string> import in imports)
            {
                if (!import.Value.StartsWith("java.") && !import.Value.StartsWith("javax.")
                    && !library.Resolves(import.Value, types, packages))
                {
                    unresolved++;
                    string message = string.Format("Cannot resolve the import {0} in {1}", import.Value, Path.GetFileName(import.Key));
                    if (ignore) Console.Error.WriteLine("WARNING: " + message);
                    else Console.Error.WriteLine("ERROR_NUM{0}: {1}", ERROR_UNRESOLVED_IMPORT, message);
                }
            }
            if (unresolved > 0 && !ignore)
            {
                return false;
            }

            Dataset dataset = options.ContainsKey("-merge") ? Dataset.Read(options["-merge"]) : new Dataset();
            dataset.Revisions[long.Parse(options["-revision"])] = new SortedSet<string>(types);
            dataset.Write(options["-output"]);
            Console.WriteLine("STATUS_MESSAGE: Found {0} types in {1} packages", types.Count, packages.Count);
            return true;
        }

        private static string[] Split(Dictionary<string, string> options, string name)
        {
            return options.ContainsKey(name) ? options[name].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
        }
    }
}
