// Part of the stand-in for RecoderAnalyser.jar: the classes that JAR files, class files and
// folders of them hold.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace RecoderAnalyser
{
    class Library
    {
        private readonly HashSet<string> _classes = new HashSet<string>();
        private readonly HashSet<string> _packages = new HashSet<string>();
        private readonly HashSet<string> _simpleNames = new HashSet<string>();

        public Library(string[] files, string[] folders)
        {
            foreach (string file in files)
            {
                if (file.EndsWith(".jar")) AddJar(file);
                else _simpleNames.Add(Path.GetFileNameWithoutExtension(file));
            }
            foreach (string folder in folders)
            {
                foreach (string jar in Directory.GetFiles(folder, "*.jar", SearchOption.AllDirectories)) AddJar(jar);
                foreach (string file in Directory.GetFiles(folder, "*.class", SearchOption.AllDirectories))
                {
                    AddClass(file.Substring(folder.TrimEnd(Path.DirectorySeparatorChar).Length + 1));
                }
            }
        }

        /// <summary>
        /// Whether an import names a type (or a member of one) or, with .*, a package of the sources
        /// or the libraries. A lone class file resolves an import by its simple name.
        /// </summary>
        public bool Resolves(string import, HashSet<string> types, HashSet<string> packages)
        {
            bool wildcard = import.EndsWith(".*");
            string name = wildcard ? import.Substring(0, import.Length - 2) : import;
            if (wildcard && (packages.Contains(name) || _packages.Contains(name))) return true;
            if (_simpleNames.Contains(name.Substring(name.LastIndexOf('.') + 1))) return true;
            for (; name.Length > 0; name = name.Substring(0, System.Math.Max(name.LastIndexOf('.'), 0)))
            {
                if (types.Contains(name) || _classes.Contains(name)) return true;
            }
            return false;
        }

        private void AddJar(string file)
        {
            using (ZipArchive jar = ZipFile.OpenRead(file))
            {
                foreach (ZipArchiveEntry entry in jar.Entries)
                {
                    if (entry.FullName.EndsWith(".class")) AddClass(entry.FullName);
                }
            }
        }

        /// <summary>
        /// A path such as com/lib/Tool$Inner.class adds com.lib.Tool.Inner and its package.
        /// </summary>
        private void AddClass(string path)
        {
            string name = path.Substring(0, path.Length - ".class".Length).Replace('\\', '/').Replace('/', '.').Replace('$', '.');
            _classes.Add(name);
            if (name.Contains(".")) _packages.Add(name.Substring(0, name.LastIndexOf('.')));
        }
    }
}
