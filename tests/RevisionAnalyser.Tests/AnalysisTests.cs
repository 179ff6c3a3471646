/*
 * Drives Recoder analysis end to end through the WinForms UI. Each test opens a project built by
 * TestRepository, queues handlers with Ui.When for the dialogs that a later click will open, then
 * clicks and checks the task log, the revision set and the hierarchy tree. RunManage and
 * AddRevisions nest these handlers so that Manage Revisions, Add Revision and the task log are
 * each answered as they appear. A handler must be registered before the click that shows its form.
 * The constructor points the JAVA_PATH global variable at the java folder beside the test
 * binaries, and one test swaps it for a java.exe that ends silently.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RevisionAnalyser.Global;
using Xunit;

namespace RevisionAnalyser.Tests
{
    /// <summary>
    /// Manage Revisions' tasks run through the java.exe stand-in, as the program runs them.
    /// </summary>
    public class AnalysisTests
    {
        public AnalysisTests()
        {
            // xUnit builds a new instance for each test, so every test starts with JAVA_PATH at
            // this folder, even after a test has replaced it. The value ends with a directory
            // separator, like the replacement value set later.
            GlobalVariables.Instance.SetVariable("JAVA_PATH", Path.Combine(Application.StartupPath, "java") + Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Opens Project > Manage Revisions, lets the change act on it, presses OK and waits for the
        /// task log to finish; returns the log rows (message and colour) once it is closed.
        /// </summary>
        private static List<KeyValuePair<string, Color>> RunManage(MainForm main, Action<Form> change, string html = null)
        {
            // Set only inside the TasksForm handler, so it stays null if the task log never opens.
            List<KeyValuePair<string, Color>> log = null;
            // The TasksForm handler is registered from inside this one, before OK is pressed,
            // because OK is what starts the tasks and opens the log.
            Ui.When("ManageForm", manage =>
            {
                change(manage);
                Ui.When("TasksForm", tasks =>
                {
                    // Waits for the label to read Finished and for Close to be enabled before
                    // anything is read from the log.
                    Ui.WaitUntil(() => Ui.Control<Label>(tasks, "uxTaskLabel").Text == "Finished" && Ui.Control<Button>(tasks, "uxCloseButton").Enabled);
                    // Also waits for the closing "Tasks finished" row, so the copy taken below
                    // includes it.
                    Ui.WaitUntil(() => Ui.Control<ListView>(tasks, "uxLogView").Items.Cast<ListViewItem>().Any(item => item.SubItems[1].Text == "Tasks finished"));
                    // Keeps each row's message text from the second column and its back colour,
                    // which callers compare with Constants.COLOR_RED to find errors.
                    log = Ui.Control<ListView>(tasks, "uxLogView").Items.Cast<ListViewItem>()
                        .Select(item => new KeyValuePair<string, Color>(item.SubItems[1].Text, item.BackColor)).ToList();
                    if (html != null)
                    {
                        // The save dialog is read from a private field so that the DialogForm
                        // handler can fill in its file-name box.
                        object dialog = Ui.Field(tasks, "uxSaveHtmlDialog");
                        Ui.When("DialogForm", save =>
                        {
                            Ui.Control<ComboBox>(dialog, "fileNameComboBox").Text = html;
                            Ui.Control<Button>(dialog, "openSaveButton").PerformClick();
                        });
                        // Queues No as the answer to a message box shown during the save.
                        Ui.AnswerMessage(DialogResult.No);
                        Ui.Click(tasks, "uxSaveHtmlButton");
                    }
                    // Close comes after the optional save, because the save button belongs to this
                    // form.
                    Ui.Click(tasks, "uxCloseButton");
                });
                // Pressing OK starts the task run that the nested handler waits on.
                Ui.Click(manage, "uxOKButton");
            });
            // The first item of the Project menu opens Manage Revisions.
            Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxProjectMenu").DropDownItems[0]);
            // Returns only once MainForm's private _load field is null, so callers check the tree
            // and revision set after it clears.
            Ui.WaitUntil(() => Ui.Field(main, "_load") == null);
            return log;
        }

        /// <summary>
        /// Adds every revision that Add... finds between the two dates.
        /// </summary>
        private static void AddRevisions(Form manage, DateTime from, DateTime to)
        {
            // Search lists the revisions between the dates, Select All checks them, and Add hands
            // them back to Manage Revisions.
            Ui.When("AddRevisionForm", add =>
            {
                Ui.Control<DateTimePicker>(add, "uxFromField").Value = from;
                Ui.Control<DateTimePicker>(add, "uxToField").Value = to;
                Ui.Click(add, "uxSearchButton");
                Ui.Click(add, "uxSelectAllButton");
                Ui.Click(add, "uxAddButton");
            });
            // This click opens the AddRevisionForm answered by the handler above.
            Ui.Click(manage, "uxAddButton");
        }

        private static long[] Revisions(MainForm main)
        {
            // IDs come in the order GetRevisionList gives them; the tests compare them with arrays
            // such as {1, 2, 3}.
            return main.GetRevisionSet().GetRevisionList().Select(revision => revision.ID).ToArray();
        }

        [Fact]
        public void ManagedRevisionsAreAnalysedShownAndRemoved()
        {
            Ui.Run(() =>
            {
                // The only library given is the test jar, so imports of its classes resolve.
                string file = TestRepository.CreateProject("Analysis", new[] { TestRepository.Jar });
                string html = Path.Combine(TestRepository.Folder, "log.html");
                MainForm main = Ui.StartMainForm();
                Ui.Call(main, "OpenProject", file, false);

                // January 1 to April 30, 2010 covers revisions 1 to 3, and passing a path also
                // saves the log as HTML.
                List<KeyValuePair<string, Color>> log = RunManage(main, manage => AddRevisions(manage, new DateTime(2010, 1, 1), new DateTime(2010, 4, 30)), html);
                // A red row marks an analysis error, so none may appear.
                Assert.DoesNotContain(log, row => row.Value == Constants.COLOR_RED);
                Assert.Contains(log, row => row.Key == "Added SVN revision 3");
                Assert.Contains("Added SVN revision 3", File.ReadAllText(html));
                Assert.Equal(new long[] { 1, 2, 3 }, Revisions(main));
                // The tree holds every node from the three revisions together.
                Assert.Equal(new[] { "Extra", "Helper", "Main", "app", "demo", "org", "util" }, Ui.Names(Ui.AllNodes(main)));

                // As in the hierarchy test, this filter keeps nodes whose numberOfRevisions is 1,
                // together with their ancestors.
                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxFilterRevision1Menu"));
                Assert.Equal(new[] { "Extra", "demo", "org", "util" }, Ui.Names(Ui.AllNodes(main)));
                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxNodeFilterClear"));
                // April 20 lies nearest revision 3, so the nodes of revision 3 get a back colour
                // and Extra does not.
                Ui.ClickSlider(Ui.Control<RevisionAnalyser.Controls.RevisionSlider>(main, "uxRevisionSlider"), new DateTime(2010, 4, 20));
                Assert.Equal(new[] { "Helper", "Main", "app", "demo", "org", "util" },
                    Ui.Names(Ui.AllNodes(main).Where(node => node.BackColor != Color.Empty)));

                // Selects revision 2 and deletes it; OK then runs the removal as tasks.
                log = RunManage(main, manage =>
                {
                    ListView list = Ui.Control<ListView>(manage, "uxRevisionList");
                    // Column 1 holds the revision number, and Single throws unless exactly one row
                    // matches.
                    list.Items.Cast<ListViewItem>().Single(item => item.SubItems[1].Text == "2").Selected = true;
                    Ui.Click(manage, "uxDeleteButton");
                });
                Assert.Contains(log, row => row.Key == "Removed SVN revision 2");
                Assert.Equal(new long[] { 1, 3 }, Revisions(main));
                // Extra is gone, so only revision 2 held it.
                Assert.Equal(new[] { "Helper", "Main", "app", "demo", "org", "util" }, Ui.Names(Ui.AllNodes(main)));

                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxCloseProjectMenu"));
                // Reopening shows that the removal was saved with the project.
                Ui.Call(main, "OpenProject", file, false);
                Assert.Equal(new long[] { 1, 3 }, Revisions(main));
                Assert.Equal(new[] { "Helper", "Main", "app", "demo", "org", "util" }, Ui.Names(Ui.AllNodes(main)));
                main.Close();
            });
        }

        /// <summary>
        /// A folder holding one Java file with the given text.
        /// </summary>
        private static string Sources(string name, string text)
        {
            string folder = Path.Combine(TestRepository.Folder, "sources", name);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "A.java"), text);
            return folder;
        }

        [Fact]
        public void AnAnalyserRunAgainAnswersForTheNewRun()
        {
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMainForm();
                Ui.Call(main, "OpenProject", TestRepository.CreateProject("Rerun", new string[0]), false);
                object project = CurrentProject.Instance.Project;
                // The task is created by its type name from the assembly that holds the project's
                // class.
                Task task = (Task)project.GetType().Assembly.CreateInstance("RevisionAnalyser.Projects.RecoderProject.Tasks.RecoderTask");
                // Attaches an empty TasksForm before the task is used.
                task.SetTasksForm(new TasksForm(new List<Task>(), false));
                string output = Path.Combine(TestRepository.Folder, "Rerun.bin");
                // java.util.List comes with Java, so this source resolves with no jar.
                string resolved = Sources("resolved", "package a;\n\nimport java.util.List;\n\npublic class A {\n}\n");
                // com.lib.Tool needs the test jar, which this project does not list, so this
                // source fails.
                string unresolved = Sources("unresolved", "package a;\n\nimport com.lib.Tool;\n\npublic class A {\n}\n");

                // The same analyser object answers both runs, and the second must report its own
                // failure, not the first run's success.
                object analyser = Ui.Call(task, "GetRecoderAnalyser", project);
                Assert.True((bool)Ui.Call(analyser, "AnalyseRevision", resolved, output, 1L, new List<string>(), false));
                Assert.False((bool)Ui.Call(analyser, "AnalyseRevision", unresolved, output, 2L, new List<string>(), false));

                // A java.exe that ends without an exit line, as a crashed one does.
                string silent = Path.Combine(TestRepository.Folder, "silent");
                Directory.CreateDirectory(silent);
                // A script holding only a shebang line ends with no output.
                File.WriteAllText(Path.Combine(silent, "java.exe"), "#!/bin/sh\n");
                TestRepository.Run("chmod", "+x", Path.Combine(silent, "java.exe"));
                // The analyser is fetched again after JAVA_PATH changes, so that it uses the new
                // folder.
                GlobalVariables.Instance.SetVariable("JAVA_PATH", silent + Path.DirectorySeparatorChar);
                analyser = Ui.Call(task, "GetRecoderAnalyser", project);
                // Run twice on the same revision; both runs must report false.
                Assert.False((bool)Ui.Call(analyser, "AnalyseRevision", resolved, output, 3L, new List<string>(), false));
                Assert.False((bool)Ui.Call(analyser, "AnalyseRevision", resolved, output, 3L, new List<string>(), false));
                main.Close();
            });
        }

        [Fact]
        public void AnImportResolvedNowhereIsLoggedInRedUntilItsLibraryFolderIsGiven()
        {
            Ui.Run(() =>
            {
                // A project with no JAR libraries.
                string file = TestRepository.CreateProject("NoJar", new string[0]);
                MainForm main = Ui.StartMainForm();
                Ui.Call(main, "OpenProject", file, false);

                // April holds only revision 3, whose Main.java imports com.lib.Tool.
                List<KeyValuePair<string, Color>> log = RunManage(main, manage => AddRevisions(manage, new DateTime(2010, 4, 1), new DateTime(2010, 4, 30)));
                // The error row is numbered, names the import and the file, and is coloured red.
                Assert.Contains(new KeyValuePair<string, Color>("Error 1: Cannot resolve the import com.lib.Tool in Main.java", Constants.COLOR_RED), log);
                // The failed revision is not added to the project.
                Assert.Empty(Revisions(main));

                // The folder holding the jar, given in Project > JAR Libraries, resolves the import.
                Ui.When("SettingsForm", settings =>
                {
                    // The settings of an existing project show a single tab.
                    Assert.Equal(1, Ui.Control<TabControl>(settings, "uxTabControl").TabCount);
                    // The folder is given rather than the jar itself. The cast to object passes
                    // the array as one argument instead of spreading it over params.
                    Ui.Call(settings, "AddLibraryLocations", (object)new[] { Path.GetDirectoryName(TestRepository.Jar) });
                    Ui.Click(settings, "uxOKButton");
                });
                // The fourth item of the Project menu opens the settings.
                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxProjectMenu").DropDownItems[3]);
                log = RunManage(main, manage => AddRevisions(manage, new DateTime(2010, 4, 1), new DateTime(2010, 4, 30)));
                Assert.DoesNotContain(log, row => row.Value == Constants.COLOR_RED);
                // With the folder listed, revision 3 analyses and is added.
                Assert.Equal(new long[] { 3 }, Revisions(main));
                main.Close();
            });
        }
    }
}
