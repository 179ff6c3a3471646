// Part of the stand-in for RecoderAnalyser.jar: the dataset file (Dataset.bin) keeps, for each
// analysed revision, the full names of the types present in it.
using System.Collections.Generic;
using System.IO;

namespace RecoderAnalyser
{
    class Dataset
    {
        public SortedDictionary<long, SortedSet<string>> Revisions = new SortedDictionary<long, SortedSet<string>>();

        public static Dataset Read(string path)
        {
            Dataset dataset = new Dataset();
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                for (int revisions = reader.ReadInt32(); revisions > 0; revisions--)
                {
                    long id = reader.ReadInt64();
                    SortedSet<string> types = new SortedSet<string>();
                    for (int count = reader.ReadInt32(); count > 0; count--) types.Add(reader.ReadString());
                    dataset.Revisions[id] = types;
                }
            }
            return dataset;
        }

        public void Write(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(Revisions.Count);
                foreach (KeyValuePair<long, SortedSet<string>> revision in Revisions)
                {
                    writer.Write(revision.Key);
                    writer.Write(revision.Value.Count);
                    foreach (string type in revision.Value) writer.Write(type);
                }
            }
        }
    }
}
