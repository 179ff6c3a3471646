/*
 * Tests the main window through its UI: startup loads the Recoder type, Options edits global
 * variables, About lists the project types, the View menus expand and filter the hierarchy, bad
 * project files are reported, and the revision slider marks nodes. OpenHierarchyProject copies
 * Empty.db into Analysed/Dataset.db and fills it by direct SQL, so the tree tests need no analysis
 * run. Execute binds its values to @a, @b, … in order. Dialog handlers are registered with Ui.When
 * before the click that opens the dialog. Message-box answers are queued with Ui.AnswerMessage,
 * whose returned array receives the message text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using RevisionAnalyser.Controls;
using RevisionAnalyser.Global;
using Xunit;

namespace RevisionAnalyser.Tests
{
    public class MainProgramTests
    {
        [Fact]
        public void StartLoadsThePluginsAndExitCloses()
        {
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMainForm();

                Assert.True(main.Visible);
                // Once startup has loaded the plug-ins, the Recoder type can be found by name.
                Assert.Equal("Recoder", ProjectTypes.Instance.GetProjectType("Recoder").Name);

                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxExitMenu"));
                // Exit disposes the form instead of just hiding it.
                Assert.True(main.IsDisposed);
            });
        }

        [Fact]
        public void OptionsAddEditAndDeleteVariablesAndKeepThemOnOK()
        {
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMainForm();
                string[] duplicateWarning = null;
                string[] deleteQuestion = null;
                Ui.When("OptionsForm", options =>
                {
                    ListView view = Ui.Control<ListView>(options, "uxGlobalsView");
                    // Clearing drops variables saved earlier, such as JAVA_PATH, so only the
                    // variables added here are expected on OK.
                    view.Items.Clear();
                    AddVariable(options, "FIRST", "1");
                    AddVariable(options, "SECOND", "2");
                    // Queued before adding "first", which differs from FIRST only in case; the
                    // duplicate check ignores case and the entry is not added.
                    duplicateWarning = Ui.AnswerMessage(DialogResult.OK);
                    AddVariable(options, "first", "3");

                    // Row 0 is FIRST, whose value is edited to "edited".
                    view.Items[0].Selected = true;
                    Ui.When("GlobalVariableForm", edit =>
                    {
                        Ui.Control<TextBox>(edit, "uxValueField").Text = "edited";
                        Ui.Click(edit, "uxOKButton");
                    });
                    Ui.Click(options, "uxEditGlobalButton");

                    // Only SECOND is left selected, so the delete question names it.
                    view.Items[0].Selected = false;
                    view.Items[1].Selected = true;
                    deleteQuestion = Ui.AnswerMessage(DialogResult.Yes);
                    Ui.Click(options, "uxDeleteGlobalButton");
                    Ui.Click(options, "uxOKButton");
                });
                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxOptionsMenu"));

                Assert.Equal("The global variable 'first' already exists!", duplicateWarning[0]);
                Assert.Equal("Do you want to remove the global variable 'SECOND'?", deleteQuestion[0]);
                Dictionary<string, string> expected = new Dictionary<string, string> { { "FIRST", "edited" } };
                Assert.Equal(expected, GlobalVariables.Instance.GetVariables());
                // A new start reads the variables back from the saved file.
                GlobalVariables restarted = (GlobalVariables)Activator.CreateInstance(typeof(GlobalVariables), true);
                Assert.Equal(expected, restarted.GetVariables());

                Ui.When("OptionsForm", options =>
                {
                    AddVariable(options, "dropped", "x");
                    // Cancel discards the added "dropped" variable, and the saved set stays the
                    // same.
                    Ui.Click(options, "uxCancelButton");
                });
                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxOptionsMenu"));
                Assert.Equal(expected, GlobalVariables.Instance.GetVariables());
                main.Close();
            });
        }

        private static void AddVariable(Form options, string name, string value)
        {
            Ui.When("GlobalVariableForm", add =>
            {
                Ui.Control<TextBox>(add, "uxNameField").Text = name;
                Ui.Control<TextBox>(add, "uxValueField").Text = value;
                Ui.Click(add, "uxOKButton");
            });
            Ui.Click(options, "uxAddGlobalButton");
        }

        [Fact]
        public void AboutListsTheLoadedProjectTypes()
        {
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMainForm();
                List<string> types = null;
                Ui.When("AboutForm", about =>
                {
                    types = Ui.Control<ListView>(about, "uxPluginsView").Items.Cast<ListViewItem>().Select(item => item.Text).ToList();
                    Ui.Click(about, "uxOKButton");
                });
                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxAboutMenu"));
                Assert.Equal(new[] { "Recoder" }, types);
                main.Close();
            });
        }

        /// <summary>
        /// A project whose analysed database holds org (app: Main in r1 and r2, Extra in r2) and net
        /// (Old in r1), opened as File > Open Project does.
        /// </summary>
        private static MainForm OpenHierarchyProject()
        {
            // Two log entries, each with revision, author, UTC time and message. January 10 and
            // March 10, 2010 are the dates the slider test relies on.
            string file = TestRepository.CreateProject("Hierarchy", new string[0],
                new[] { "1", "alice", "2010-01-10T10:00:00.0000000Z", "one" },
                new[] { "2", "bob", "2010-03-10T10:00:00.0000000Z", "two" });
            // The project reads its analysis from Analysed/Dataset.db beside the project file.
            string database = Path.Combine(Path.GetDirectoryName(file), "Analysed", "Dataset.db");
            Directory.CreateDirectory(Path.GetDirectoryName(database));
            // Overwrite is true, so a copy left by an earlier run is replaced.
            File.Copy(Path.Combine(Application.StartupPath, "Empty.db"), database, true);
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                // Each row holds the id, the parent id (0 for top level), the name, the type and
                // the revisions that contain the node.
                object[][] nodes =
                {
                    new object[] { 1, 0, "org", "package", new[] { 1, 2 } },
                    new object[] { 2, 1, "app", "package", new[] { 1, 2 } },
                    new object[] { 3, 2, "Main", "class", new[] { 1, 2 } },
                    new object[] { 4, 2, "Extra", "class", new[] { 2 } },
                    new object[] { 5, 0, "net", "package", new[] { 1 } },
                    new object[] { 6, 5, "Old", "class", new[] { 1 } },
                };
                foreach (object[] node in nodes)
                {
                    Execute(connection, "INSERT INTO nodes(id, parent, name, type) VALUES (@a, @b, @c, @d)", node[0], node[1], node[2], node[3]);
                    // One node_revisions row for each revision that contains the node.
                    foreach (int revision in (int[])node[4])
                    {
                        Execute(connection, "INSERT INTO node_revisions(node, revision) VALUES (@a, @b)", node[0], revision);
                    }
                    // numberOfRevisions is stored as text and equals the count. For example, Extra
                    // gets "1" and Main gets "2", which the revision filters below go by.
                    Execute(connection, "INSERT INTO attributes(node, name, value) VALUES (@a, 'numberOfRevisions', @b)", node[0], ((int[])node[4]).Length.ToString());
                }
            }

            MainForm main = Ui.StartMainForm();
            Ui.Call(main, "OpenProject", file, false);
            return main;
        }

        private static void Execute(SqliteConnection connection, string sql, params object[] values)
        {
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // Parameters are named @a, @b, … by position, matching the placeholders in
                    // each SQL string, so at most 26 values fit.
                    command.Parameters.AddWithValue("@" + (char)('a' + i), values[i]);
                }
                command.ExecuteNonQuery();
            }
        }

        private static IEnumerable<TreeNode> Expanded(MainForm main)
        {
            // Leaves are skipped, since only nodes with children can show as expanded.
            return Ui.AllNodes(main).Where(node => node.Nodes.Count > 0 && node.IsExpanded);
        }

        [Fact]
        public void ViewMenusExpandCollapseAndFilterTheHierarchy()
        {
            Ui.Run(() =>
            {
                MainForm main = OpenHierarchyProject();
                Assert.Equal(new[] { "Extra", "Main", "Old", "app", "net", "org" }, Ui.Names(Ui.AllNodes(main)));

                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxExpandAllMenu"));
                // app, net and org are the only nodes with children.
                Assert.Equal(new[] { "app", "net", "org" }, Ui.Names(Expanded(main)));

                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxCollapseAllMenu"));
                Assert.Empty(Expanded(main));

                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxExpandLevel1Menu"));
                // Level 1 expands only the top-level nodes org and net, not app.
                Assert.Equal(new[] { "net", "org" }, Ui.Names(Expanded(main)));

                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxFilterRevision1Menu"));
                // Keeps nodes with numberOfRevisions 1 (Extra, Old) plus their ancestors (app,
                // org, net). Main, with 2, is dropped.
                Assert.Equal(new[] { "Extra", "Old", "app", "net", "org" }, Ui.Names(Ui.AllNodes(main)));
                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxFilterRevisions2Menu"));
                // Keeps Main, app and org, whose count is 2. Extra, Old and net, with 1, are
                // dropped.
                Assert.Equal(new[] { "Main", "app", "org" }, Ui.Names(Ui.AllNodes(main)));

                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxNodeFilterClear"));
                Assert.Equal(6, Ui.AllNodes(main).Count);
                main.Close();
            });
        }

        [Fact]
        public void AProjectThatCannotBeOpenedIsReportedAndClosed()
        {
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMainForm();
                // A real project file whose database file holds plain text.
                string foreign = TestRepository.CreateProject("Foreign", new string[0]);
                Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(foreign), "Analysed"));
                File.WriteAllText(Path.Combine(Path.GetDirectoryName(foreign), "Analysed", "Dataset.db"), "not a database");
                string unknown = Path.Combine(TestRepository.Folder, "Unknown.raproj");
                // A project file naming a type that no plug-in provides.
                File.WriteAllText(unknown, "<Project Type=\"Unknown\" />");

                List<string> errors = new List<string>();
                foreach (string file in new[] { foreign, unknown })
                {
                    // The answer is queued before each open, and the text it captures is read
                    // after.
                    string[] error = Ui.AnswerMessage(DialogResult.OK);
                    Ui.Call(main, "OpenProject", file, false);
                    errors.Add(error[0]);
                    // A failed open leaves no current project and hides the Project menu.
                    Assert.Null(CurrentProject.Instance.Project);
                    Assert.False(Ui.Control<ToolStripMenuItem>(main, "uxProjectMenu").Visible);
                }
                Assert.All(errors, error => Assert.StartsWith("Could not open the project file.", error));
                Assert.Contains("The project type 'Unknown' is not loaded.", errors[1]);
                main.Close();
            });
        }

        [Fact]
        public void SliderClickMarksTheNodesOfTheNearestRevision()
        {
            Ui.Run(() =>
            {
                MainForm main = OpenHierarchyProject();
                RevisionSlider slider = Ui.Control<RevisionSlider>(main, "uxRevisionSlider");
                // The two log entries give two revisions.
                Assert.Equal(2, main.GetRevisionSet().RevisionCount);

                // January 12 is 2 days from revision 1 (January 10) and 57 days from revision 2,
                // so the revision-1 nodes are marked.
                Ui.ClickSlider(slider, new DateTime(2010, 1, 12));
                Assert.Equal(new[] { "Main", "Old", "app", "net", "org" }, Ui.Names(Ui.AllNodes(main).Where(node => node.BackColor != Color.Empty)));

                // March 1 is 50 days from January 10 and 9 days from March 10, so the revision-2
                // nodes, including Extra, are marked.
                Ui.ClickSlider(slider, new DateTime(2010, 3, 1));
                Assert.Equal(new[] { "Extra", "Main", "app", "org" }, Ui.Names(Ui.AllNodes(main).Where(node => node.BackColor != Color.Empty)));
                main.Close();
            });
        }
    }
}
