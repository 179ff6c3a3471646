/*
 * Builds a throwaway Subversion repository and a JAR under a fresh temporary folder, the first
 * time any member of TestRepository is touched, and writes project files that point at it. The
 * static constructor stages the source texts on disk and creates the repository. It then makes one
 * revision per svnmucc call and rewrites each revision's date afterwards. Every external tool goes
 * through Run, which fails the calling test when a tool exits non-zero.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Xml;
using Xunit;

namespace RevisionAnalyser.Tests
{
    /// <summary>
    /// A local SVN repository of a small Java project, made once: r1 (10 Jan 2010) org.demo.app.Main
    /// and org.demo.util.Helper, r2 (15 Feb) adds org.demo.util.Extra, r3 (20 Apr) drops Extra and has
    /// Main import com.lib.Tool, found only in Tool.jar; r4 to r14 (May 2010) change a readme. Also
    /// the folder for the projects the tests make.
    /// </summary>
    static class TestRepository
    {
        /// <summary>
        /// The GUID in "N" format adds 32 hex digits, so separate test runs never share a folder.
        /// Field initializers run in textual order before the static constructor body, so Jar can
        /// already build on Folder here.
        /// </summary>
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "ra-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string Url;
        public static readonly string Jar = Path.Combine(Folder, "lib", "Tool.jar");

        static TestRepository()
        {
            string repository = Path.Combine(Folder, "repo");
            string files = Path.Combine(Folder, "files");
            Directory.CreateDirectory(files);
            // svnmucc's -U option takes a root URL, so the local path is turned into a file URI.
            Url = new Uri(repository).AbsoluteUri;
            // The new repository starts at revision 0, so the first Commit below becomes revision
            // 1.
            Run("svnadmin", "create", repository);

            Write(files, "Main.java", "package org.demo.app;\n\nimport org.demo.util.Helper;\n\npublic class Main {\n}\n");
            Write(files, "Helper.java", "package org.demo.util;\n\npublic class Helper {\n}\n");
            Write(files, "Extra.java", "package org.demo.util;\n\nimport java.util.List;\n\npublic class Extra {\n}\n");
            // Main3.java is committed later under the path src/org/demo/app/Main.java, so the
            // third revision replaces Main's contents rather than adding a second file.
            Write(files, "Main3.java", "package org.demo.app;\n\nimport org.demo.util.Helper;\nimport com.lib.Tool;\n\npublic class Main {\n}\n");
            Write(files, "readme.txt", "readme\n");

            // A single svnmucc call applies all of its actions in one revision, and each parent
            // folder is made before the files put into it.
            Commit("alice", "First classes", "mkdir", "src", "mkdir", "src/org", "mkdir", "src/org/demo", "mkdir", "src/org/demo/app", "mkdir", "src/org/demo/util",
                "put", Path.Combine(files, "Main.java"), "src/org/demo/app/Main.java", "put", Path.Combine(files, "Helper.java"), "src/org/demo/util/Helper.java");
            Commit("bob", "Add Extra", "put", Path.Combine(files, "Extra.java"), "src/org/demo/util/Extra.java");
            Commit("alice", "Use Tool from the jar", "rm", "src/org/demo/util/Extra.java", "put", Path.Combine(files, "Main3.java"), "src/org/demo/app/Main.java");
            // The three commits above plus these 11 give revisions 1 to 14, which is the range the
            // date loop below rewrites.
            for (int i = 0; i < 11; i++)
            {
                Commit("carol", "Readme " + i, "put", Path.Combine(files, "readme.txt"), "readme.txt");
            }

            // Dates are set only after every commit, because each commit stamps the current time.
            // Revision 0 is dated too, so it stays earlier than revision 1.
            SetDate(0, "2010-01-01T09:00:00");
            SetDate(1, "2010-01-10T10:00:00");
            SetDate(2, "2010-02-15T11:00:00");
            SetDate(3, "2010-04-20T12:00:00");
            for (int i = 4; i <= 14; i++)
            {
                // The day of the month equals the revision number, padded to two digits, so
                // revision 4 gets day 04 and revision 14 gets day 14.
                SetDate(i, string.Format("2010-05-{0:00}T12:00:00", i));
            }

            Directory.CreateDirectory(Path.GetDirectoryName(Jar));
            using (ZipArchive jar = ZipFile.Open(Jar, ZipArchiveMode.Create))
            {
                // The entry has no content; only its path, com/lib/Tool.class, is written.
                jar.CreateEntry("com/lib/Tool.class");
            }
        }

        /// <summary>
        /// A new Recoder project file for this repository, with the given JAR locations and
        /// analysed revisions (id, author, time, message) already in it.
        /// </summary>
        public static string CreateProject(string name, string[] jarLocations, params string[][] revisions)
        {
            // Each project gets its own folder. Reusing a name overwrites the earlier .raproj file
            // when doc.Save runs.
            string folder = Path.Combine(Folder, "projects", name);
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, name + ".raproj");
            XmlDocument doc = new XmlDocument();
            XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("Project"));
            root.SetAttribute("Type", "Recoder");
            XmlElement svn = (XmlElement)root.AppendChild(doc.CreateElement("Svn"));
            svn.SetAttribute("Url", Url);
            foreach (string location in jarLocations)
            {
                root.AppendChild(doc.CreateElement("JarLocation")).InnerText = location;
            }
            // Each revision array must hold at least four items: ID, author and time become
            // attributes, and the message becomes the element's text.
            foreach (string[] revision in revisions)
            {
                XmlElement element = (XmlElement)root.AppendChild(doc.CreateElement("Revision"));
                element.SetAttribute("ID", revision[0]);
                element.SetAttribute("Author", revision[1]);
                element.SetAttribute("Time", revision[2]);
                element.InnerText = revision[3];
            }
            doc.Save(file);
            return file;
        }

        private static void Write(string folder, string name, string text)
        {
            File.WriteAllText(Path.Combine(folder, name), text);
        }

        private static void Commit(string author, string message, params string[] actions)
        {
            // The six fixed options come first, followed by the caller's actions in order. For
            // example, two actions make an eight-item array.
            string[] args = new string[actions.Length + 6];
            new[] { "-U", Url, "-m", message, "--username", author }.CopyTo(args, 0);
            actions.CopyTo(args, 6);
            Run("svnmucc", args);
        }

        private static void SetDate(int revision, string date)
        {
            // One shared file is overwritten on every call, and svnadmin reads the property value
            // from it.
            string file = Path.Combine(Folder, "date");
            // svn:date values carry microseconds and a trailing Z, so six zero digits are
            // appended.
            File.WriteAllText(file, date + ".000000Z");
            Run("svnadmin", "setrevprop", Path.Combine(Folder, "repo"), "-r", revision.ToString(), "svn:date", file);
        }

        public static void Run(string program, params string[] args)
        {
            // Each argument is wrapped in double quotes, so paths and commit messages that contain
            // spaces stay single arguments.
            ProcessStartInfo info = new ProcessStartInfo(program, string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")));
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            info.RedirectStandardOutput = true;
            using (Process process = Process.Start(info))
            {
                process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                // The failure message carries the tool's standard error text.
                Assert.True(process.ExitCode == 0, program + ": " + error);
            }
        }
    }
}
