// Part of the stand-in for RecoderAnalyser.jar: writes the dataset as the hierarchy database that
// the main program shows, nodes(id, parent, name, type), node_revisions(node, revision) and
// attributes(node, name, value). Packages are split at dots into nested nodes, each type sits under
// its package, and a node is present in a revision when a type at or below it is.
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace RecoderAnalyser
{
    static class Database
    {
        private class Node
        {
            public long Id;
            public long Parent;
            public string Name;
            public string Type;
            public SortedSet<long> Revisions = new SortedSet<long>();
        }

        public static void Write(Dataset dataset, string path)
        {
            Dictionary<string, Node> nodes = new Dictionary<string, Node>();
            foreach (KeyValuePair<long, SortedSet<string>> revision in dataset.Revisions)
            {
                foreach (string type in revision.Value)
                {
                    string[] parts = type.Split('.');
                    long parent = 0;
                    for (int i = 0; i < parts.Length; i++)
                    {
                        string key = string.Join(".", parts, 0, i + 1);
                        Node node;
                        if (!nodes.TryGetValue(key, out node))
                        {
                            node = new Node { Id = nodes.Count + 1, Parent = parent, Name = parts[i], Type = i + 1 == parts.Length ? "class" : "package" };
                            nodes[key] = node;
                        }
                        node.Revisions.Add(revision.Key);
                        parent = node.Id;
                    }
                }
            }

            File.Delete(path);
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + path))
            {
                connection.Open();
                using (SqliteTransaction transaction = connection.BeginTransaction())
                {
                    Execute(connection, "CREATE TABLE nodes(id INTEGER PRIMARY KEY, parent INTEGER, name TEXT, type TEXT)");
                    Execute(connection, "CREATE TABLE node_revisions(node INTEGER, revision INTEGER)");
                    Execute(connection, "CREATE TABLE attributes(node INTEGER, name TEXT, value TEXT)");
                    foreach (Node node in nodes.Values)
                    {
                        Execute(connection, "INSERT INTO nodes(id, parent, name, type) VALUES (@id, @parent, @name, @type)",
                            "@id", node.Id, "@parent", node.Parent, "@name", node.Name, "@type", node.Type);
                        foreach (long revision in node.Revisions)
                        {
                            Execute(connection, "INSERT INTO node_revisions(node, revision) VALUES (@node, @revision)",
                                "@node", node.Id, "@revision", revision);
                        }
                        Execute(connection, "INSERT INTO attributes(node, name, value) VALUES (@node, 'numberOfRevisions', @value)",
                            "@node", node.Id, "@value", node.Revisions.Count.ToString());
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Runs a statement with the given parameter names and values, in pairs.
        /// </summary>
        private static void Execute(SqliteConnection connection, string sql, params object[] parameters)
        {
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                for (int i = 0; i < parameters.Length; i += 2)
                {
                    command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
                }
                command.ExecuteNonQuery();
            }
        }
    }
}
