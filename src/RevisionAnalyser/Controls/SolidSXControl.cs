using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using RevisionAnalyser.Global;

namespace RevisionAnalyser.Controls
{
    /// <summary>
    /// Stands in for the SolidSX renderer, which is not part of this project: shows the hierarchy
    /// of an analysed dataset as a plain tree. The dataset is an SQLite database with
    /// the tables nodes(id, parent, name, type), node_revisions(node, revision) and
    /// attributes(node, name, value); a top node has parent 0.
    /// </summary>
    public class SolidSXControl : UserControl
    {
        private static readonly Color SELECTED_COLOR = Color.FromArgb(255, 153, 153);

        private class Node
        {
            public long Id;
            public long Parent;
            public string Name;
            public string Type;
            public HashSet<long> Revisions = new HashSet<long>();
            public Dictionary<string, string> Attributes = new Dictionary<string, string>();
        }

        public event EventHandler Loaded;

        private readonly TreeView _tree = new TreeView();
        private readonly Dictionary<long, List<Node>> _children = new Dictionary<long, List<Node>>();
        private Func<Node, bool> _filter = node => true;
        private long _selectedRevision = -1;

        public SolidSXControl()
        {
            _tree.Dock = DockStyle.Fill;
            _tree.HideSelection = false;
            Controls.Add(_tree);
        }

        /// <summary>
        /// Reads the database and shows all its nodes, then raises Loaded. Throws when the file is
        /// missing or is not such a database.
        /// </summary>
        public void OpenSolidSX(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The dataset does not exist.", path);
            }

            Dictionary<long, Node> nodes = new Dictionary<long, Node>();
            using (SqliteConnection connection = new SqliteConnection(String.Format("Data Source={0};Read Only=True", path)))
            {
                connection.Open();
                using (SqliteCommand command = new SqliteCommand("SELECT id, parent, name, type FROM nodes ORDER BY id", connection))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Node node = new Node { Id = reader.GetInt64(0), Parent = reader.GetInt64(1), Name = reader.GetString(2), Type = reader.GetString(3) };
                        nodes[node.Id] = node;
                    }
                }
                using (SqliteCommand command = new SqliteCommand("SELECT node, revision FROM node_revisions", connection))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        nodes[reader.GetInt64(0)].Revisions.Add(reader.GetInt64(1));
                    }
                }
                using (SqliteCommand command = new SqliteCommand("SELECT node, name, value FROM attributes", connection))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        nodes[reader.GetInt64(0)].Attributes[reader.GetString(1)] = reader.GetString(2);
                    }
                }
            }

            _children.Clear();
            foreach (Node node in nodes.Values)
            {
                if (!_children.ContainsKey(node.Parent))
                {
                    _children[node.Parent] = new List<Node>();
                }
                _children[node.Parent].Add(node);
            }
            _filter = node => true;
            _selectedRevision = -1;
            FillTree();

            if (Loaded != null)
            {
                Loaded(this, EventArgs.Empty);
            }
        }

        public void CloseSolidSX()
        {
            _children.Clear();
            _tree.Nodes.Clear();
        }

        public void ExpandAll()
        {
            _tree.ExpandAll();
        }

        public void CollapseAll()
        {
            _tree.CollapseAll();
        }

        /// <summary>
        /// Expands the nodes above the given depth, so level 1 shows the top nodes' children.
        /// </summary>
        public void ExpandLevel(byte level)
        {
            ExpandLevel(_tree.Nodes, level);
        }

        private void ExpandLevel(TreeNodeCollection treeNodes, byte level)
        {
            foreach (TreeNode treeNode in treeNodes)
            {
                if (treeNode.Level < level)
                {
                    treeNode.Expand();
                    ExpandLevel(treeNode.Nodes, level);
                }
            }
        }

        /// <summary>
        /// Shows the nodes whose attribute has the given value, with their ancestors.
        /// </summary>
        public void SetNodeInclusionFilter(string name, object value)
        {
            string text = value.ToString();
            _filter = node => node.Attributes.ContainsKey(name) && node.Attributes[name] == text;
            FillTree();
        }

        /// <summary>
        /// Shows the nodes present in any of the given revisions, with their ancestors.
        /// </summary>
        public void ShowRevisionFilter(List<Revision> revisions)
        {
            HashSet<long> ids = new HashSet<long>(revisions.Select(revision => revision.ID));
            _filter = node => node.Revisions.Overlaps(ids);
            FillTree();
        }

        /// <summary>
        /// Marks the nodes present in the given revision; -1 clears the marks.
        /// </summary>
        public void SelectRevision(long revision)
        {
            _selectedRevision = revision;
            MarkNodes(_tree.Nodes);
        }

        private void MarkNodes(TreeNodeCollection treeNodes)
        {
            foreach (TreeNode treeNode in treeNodes)
            {
                treeNode.BackColor = ((Node)treeNode.Tag).Revisions.Contains(_selectedRevision) ? SELECTED_COLOR : Color.Empty;
                MarkNodes(treeNode.Nodes);
            }
        }

        private void FillTree()
        {
            _tree.BeginUpdate();
            _tree.Nodes.Clear();
            AddTreeNodes(_tree.Nodes, 0);
            MarkNodes(_tree.Nodes);
            _tree.EndUpdate();
        }

        /// <summary>
        /// Adds the shown children of a node; returns whether any was shown.
        /// </summary>
        private bool AddTreeNodes(TreeNodeCollection treeNodes, long parent)
        {
            List<Node> children;
            if (!_children.TryGetValue(parent, out children))
            {
                return false;
            }

            bool shown = false;
            foreach (Node node in children)
            {
                TreeNode treeNode = new TreeNode(node.Name) { Tag = node, ToolTipText = node.Type };
                if (AddTreeNodes(treeNode.Nodes, node.Id) || _filter(node))
                {
                    treeNodes.Add(treeNode);
                    shown = true;
                }
            }
            return shown;
        }
    }
}
