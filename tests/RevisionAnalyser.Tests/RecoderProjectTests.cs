/*
 * Tests the Recoder project type's own dialogs. The new-project wizard's settings test the SVN
 * connection and keep a JAR library list, and they are checked by closing and reopening the saved
 * .raproj. The Add Revision search uses one or several date ranges, a result limit and helpers
 * that select all, none or a percentage. The expected revision numbers follow the commit dates in
 * TestRepository's SVN repository. As in the other tests, handlers are queued with Ui.When before
 * the click that opens each dialog.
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
    public class RecoderProjectTests
    {
        [Fact]
        public void NewProjectWizardMakesARecoderProjectWhoseSettingsSurviveReopening()
        {
            Ui.Run(() =>
            {
                MainForm main = Ui.StartMainForm();
                string libraryFolder = Path.GetDirectoryName(TestRepository.Jar);
                string[] types = null, noName = null, failure = null, success = null;
                List<string> libraries = null;
                Ui.When("NewProjectForm", wizard =>
                {
                    // The list of project types is read before anything is chosen.
                    types = Ui.Control<ListView>(wizard, "uxTypesView").Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
                    // Pressing OK with no name entered gives a warning and keeps the wizard open.
                    noName = Ui.AnswerMessage(DialogResult.OK);
                    Ui.Click(wizard, "uxOKButton");
                    Ui.Control<TextBox>(wizard, "uxNameField").Text = "Wizard";
                    Ui.Control<TextBox>(wizard, "uxLocationField").Text = TestRepository.Folder;
                    Ui.When("SettingsForm", settings =>
                    {
                        TextBox url = Ui.Control<TextBox>(settings, "uxUrlField");
                        // A path under the repository that does not exist; the failure message
                        // names it.
                        url.Text = TestRepository.Url + "/missing";
                        failure = Ui.AnswerMessage(DialogResult.OK);
                        Ui.Click(settings, "uxTestConnectionButton");
                        url.Text = TestRepository.Url;
                        success = Ui.AnswerMessage(DialogResult.OK);
                        Ui.Click(settings, "uxTestConnectionButton");

                        // The second tab holds the JAR library list.
                        Ui.Control<TabControl>(settings, "uxTabControl").SelectedIndex = 1;
                        Ui.Call(settings, "AddLibraryLocations", (object)new[] { TestRepository.Jar });
                        // The jar is offered twice, yet only two rows result, so a location
                        // already listed is not added again.
                        Ui.Call(settings, "AddLibraryLocations", (object)new[] { TestRepository.Jar, libraryFolder });
                        ListView view = Ui.Control<ListView>(settings, "uxLibraryView");
                        Assert.Equal(2, view.Items.Count);
                        // Deletes row 1, the folder, leaving only the jar.
                        view.Items[1].Selected = true;
                        Ui.Click(settings, "uxLibraryDeleteButton");
                        libraries = (List<string>)Ui.Call(settings, "GetLibraryLocations");
                        Ui.Click(settings, "uxOKButton");
                    });
                    // OK creates the project and opens it, so the Project menu shows.
                    Ui.Click(wizard, "uxOKButton");
                });
                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxNewProjectMenu"));

                Assert.Equal(new[] { "Recoder" }, types);
                Assert.Equal("Please choose a project type and enter a name.", noName[0]);
                Assert.StartsWith("Could not connect to the SVN server.", failure[0]);
                Assert.Contains("missing", failure[0]);
                Assert.Equal("Connection succeeded.", success[0]);
                Assert.Equal(new[] { TestRepository.Jar }, libraries);
                Assert.True(Ui.Control<ToolStripMenuItem>(main, "uxProjectMenu").Visible);

                // The wizard saves the project as Location/Name/Name.raproj.
                string file = Path.Combine(TestRepository.Folder, "Wizard", "Wizard.raproj");
                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxCloseProjectMenu"));
                Assert.Null(CurrentProject.Instance.Project);
                Ui.Call(main, "OpenProject", file, false);
                // The URL and library list are read back from the reopened project.
                Assert.Equal(TestRepository.Url, Ui.Property(CurrentProject.Instance.Project, "SvnUrl"));
                Assert.Equal(new[] { TestRepository.Jar }, (List<string>)Ui.Property(CurrentProject.Instance.Project, "JarLocations"));
                main.Close();
            });
        }

        [Fact]
        public void AddRevisionsSearchesByDatesAndSelects()
        {
            Ui.Run(() =>
            {
                // The project starts with revision 1 already in its list.
                string file = TestRepository.CreateProject("Search", new string[0],
                    new[] { "1", "alice", "2010-01-10T10:00:00.0000000Z", "First classes" });
                MainForm main = Ui.StartMainForm();
                Ui.Call(main, "OpenProject", file, false);
                List<string> manageRows = null;
                Ui.When("ManageForm", manage =>
                {
                    Ui.When("AddRevisionForm", add =>
                    {
                        DateTimePicker from = Ui.Control<DateTimePicker>(add, "uxFromField");
                        DateTimePicker to = Ui.Control<DateTimePicker>(add, "uxToField");
                        ComboBox limit = Ui.Control<ComboBox>(add, "uxLimitField");
                        // Checks the default From and To dates before any change.
                        Assert.Equal(new DateTime(2010, 1, 1), from.Value.Date);
                        Assert.Equal(new DateTime(2010, 5, 14), to.Value.Date);

                        from.Value = new DateTime(2010, 5, 1);
                        limit.SelectedItem = "None";
                        Ui.Click(add, "uxSearchButton");
                        // From May 1 with no limit lists revisions 4 to 14, 11 rows in all.
                        Assert.Equal(Enumerable.Range(4, 11).Select(i => i.ToString()), Rows(add));
                        limit.SelectedItem = "10";
                        Ui.Click(add, "uxSearchButton");
                        // With the limit set to 10, the list holds revisions 4 to 12.
                        Assert.Equal(Enumerable.Range(4, 9).Select(i => i.ToString()), Rows(add));

                        to.Value = new DateTime(2010, 4, 30);
                        string[] warning = Ui.AnswerMessage(DialogResult.OK);
                        // A To date before From is refused with a warning.
                        Ui.Click(add, "uxSearchButton");
                        Assert.Equal("Invalid date range.", warning[0]);

                        Ui.When("MultiDateForm", dates =>
                        {
                            // January 5 to 20 finds revision 1 and April finds revision 3.
                            // Revision 2, from February 15, lies in neither range.
                            AddRange(dates, new DateTime(2010, 1, 5), new DateTime(2010, 1, 20));
                            AddRange(dates, new DateTime(2010, 4, 1), new DateTime(2010, 4, 30));
                            Ui.Click(dates, "uxOKButton");
                        });
                        Ui.Click(add, "uxAdvancedSearchButton");
                        Assert.Equal(new[] { "1", "3" }, Rows(add));

                        from.Value = new DateTime(2010, 1, 1);
                        // From January 1 to April 30 lists revisions 1 to 3.
                        Ui.Click(add, "uxSearchButton");
                        Assert.Equal(new[] { "1", "2", "3" }, Rows(add));
                        ListViewItem second = Ui.Control<ListView>(add, "uxRevisionList").Items[1];
                        // Columns 2 to 4 hold author, time and message; the time is stored in UTC
                        // and shown in local time.
                        Assert.Equal(new[] { "bob", new DateTime(2010, 2, 15, 11, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString(), "Add Extra" },
                            new[] { second.SubItems[2].Text, second.SubItems[3].Text, second.SubItems[4].Text });
                        Ui.Click(add, "uxSelectAllButton");
                        // Select All leaves revision 1 unchecked, because it is already in the
                        // project.
                        Assert.Equal(new[] { "2", "3" }, Checked(add));
                        Ui.Click(add, "uxSelectNoneButton");
                        Assert.Empty(Checked(add));
                        Ui.When("SelectPercentageForm", percentage =>
                        {
                            Ui.Control<TrackBar>(percentage, "uxTrackBar").Value = 50;
                            Ui.Click(percentage, "uxOKButton");
                        });
                        Ui.Click(add, "uxSelectPercentageButton");
                        // 50 percent of the two selectable revisions checks one of them, revision
                        // 3.
                        Assert.Equal(new[] { "3" }, Checked(add));
                        Ui.Click(add, "uxAddButton");
                    });
                    Ui.Click(manage, "uxAddButton");
                    // Each row is turned into revision number and image index.
                    manageRows = Ui.Control<ListView>(manage, "uxRevisionList").Items.Cast<ListViewItem>()
                        .Select(item => item.SubItems[1].Text + ":" + item.ImageIndex).ToList();
                    // Cancel leaves Manage Revisions without running any task.
                    Ui.Click(manage, "uxCancelButton");
                });
                Ui.Click(Ui.Control<ToolStripMenuItem>(main, "uxProjectMenu").DropDownItems[0]);

                // The existing revision 1 has no image (-1); the newly added revision 3 has image
                // 0.
                Assert.Equal(new[] { "1:-1", "3:0" }, manageRows);
                main.Close();
            });
        }

        private static void AddRange(Form dates, DateTime from, DateTime to)
        {
            Ui.Control<DateTimePicker>(dates, "uxFromField").Value = from;
            Ui.Control<DateTimePicker>(dates, "uxToField").Value = to;
            Ui.Click(dates, "uxAddRangeButton");
        }

        private static IEnumerable<string> Rows(Form add)
        {
            // Column 1 holds the revision number.
            return Ui.Control<ListView>(add, "uxRevisionList").Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToArray();
        }

        private static IEnumerable<string> Checked(Form add)
        {
            return Ui.Control<ListView>(add, "uxRevisionList").CheckedItems.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToArray();
        }
    }
}
