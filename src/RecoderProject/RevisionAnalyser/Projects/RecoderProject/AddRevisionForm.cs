/*
 * Lets the user find Subversion revisions of the current project by date and tick the ones to add.
 * When the form is shown it reads the repository's last change and first revision to bound the
 * date pickers, and keeps the SvnClient it opened in a field. Simple and advanced search both
 * build SvnLogArgs with one or more date ranges and pass them to a shared Search, which refills
 * the list and tints revisions found in the analysed list given to the constructor. Row clicks and
 * the select buttons all act through each row's Checked state, and the ItemChecked handler keeps
 * colours and the Add button in step. GetSelectedRevisions turns the ticked rows back into
 * revisions, and the client is disposed when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RevisionAnalyser.Controls;
using RevisionAnalyser.Global;
using SharpSvn;

namespace RevisionAnalyser.Projects.RecoderProject
{
    /// <summary>
    /// The dialog closes with DialogResult.OK only through the Add button, which is enabled only
    /// while a row is checked; the Cancel button and Escape close it with Cancel.
    /// </summary>
    public class AddRevisionForm : LoadableForm
    {
        #region Private fields

        private Button uxCancelButton;
        private Button uxAddButton;
        private DBListView uxRevisionList;
        private ColumnHeader uxIconHeader;
        private ColumnHeader uxRevisionHeader;
        private ColumnHeader uxAuthorHeader;
        private ColumnHeader uxDateHeader;
        private ColumnHeader uxMessageHeader;
        private GroupBox uxSearchBox;
        private Label uxFromLabel;
        private DateTimePicker uxToField;
        private Label uxToLabel;
        private DateTimePicker uxFromField;
        private Button uxSelectNoneButton;
        private Button uxSelectPercentageButton;
        private Button uxSelectAllButton;
        private Button uxSearchButton;
        /// <summary>
        /// Revision numbers that were already analysed. Their rows are listed but cannot stay
        /// ticked. The list is kept by reference as passed in.
        /// </summary>
        private List<long> _analysed;
        private ComboBox uxLimitField;
        private Label uxLimitLabel;
        private Button uxAdvancedSearchButton;
        private IContainer components = null;
        /// <summary>
        /// The last percentage chosen, 10 at first. It seeds the percentage dialog.
        /// </summary>
        private double _percentage = 10;
        /// <summary>
        /// This reads whichever project is current at the moment the form is constructed.
        /// </summary>
        private RecoderProject _project = (RecoderProject)Global.CurrentProject.Instance.Project;
        /// <summary>
        /// This stays null until InitDateFields runs. If GetSvnClient fails it stays null, and a
        /// later Search then fails inside its try block and shows the connection error box.
        /// </summary>
        private SvnClient _svn;

        #endregion
        #region Constructors

        /// <summary>
        /// No SVN access happens here or in Load. Contact with the repository starts in the Shown
        /// handler.
        /// </summary>
        public AddRevisionForm(List<long> analysed)
        {
            _analysed = analysed;
            InitializeComponent();
        }

        #endregion
        #region Public functions

        /// <summary>
        /// Only the designer container is released here. The SVN client is disposed in FormClosing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds revisions from the text of the checked rows, in list order.
        /// </summary>
        public List<Global.Revision> GetSelectedRevisions()
        {
            var list = new List<Global.Revision>();

            // A row whose revision text fails long.Parse is dropped by the empty catch, so the
            // result can be shorter than CheckedItems.
            foreach (ListViewItem item in uxRevisionList.CheckedItems)
            {
                try
                {
                    // Subitem 0 belongs to the icon column, so the revision number is in subitem
                    // 1.
                    long rev = long.Parse(item.SubItems[1].Text);
                    string author = item.SubItems[2].Text;
                    DateTime date;
                    // If the date text does not parse, the date is left at DateTime.MinValue.
                    DateTime.TryParse(item.SubItems[3].Text, out date);
                    string message = item.SubItems[4].Text;

                    list.Add(new SvnRevision(rev, author, date, message));
                }
                catch { }
            }

            return list;
        }
        
        #endregion
        #region Private functions

        /// <summary>
        /// The column order set here (icon, revision, author, date, message) fixes the subitem
        /// indices that Search writes and GetSelectedRevisions reads.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxCancelButton = new System.Windows.Forms.Button();
            this.uxAddButton = new System.Windows.Forms.Button();
            this.uxRevisionList = new RevisionAnalyser.Controls.DBListView();
            this.uxIconHeader = new System.Windows.Forms.ColumnHeader();
            this.uxRevisionHeader = new System.Windows.Forms.ColumnHeader();
            this.uxAuthorHeader = new System.Windows.Forms.ColumnHeader();
            this.uxDateHeader = new System.Windows.Forms.ColumnHeader();
            this.uxMessageHeader = new System.Windows.Forms.ColumnHeader();
            this.uxSearchBox = new System.Windows.Forms.GroupBox();
            this.uxAdvancedSearchButton = new System.Windows.Forms.Button();
            this.uxLimitField = new System.Windows.Forms.ComboBox();
            this.uxLimitLabel = new System.Windows.Forms.Label();
            this.uxSearchButton = new System.Windows.Forms.Button();
            this.uxToField = new System.Windows.Forms.DateTimePicker();
            this.uxToLabel = new System.Windows.Forms.Label();
            this.uxFromField = new System.Windows.Forms.DateTimePicker();
            this.uxFromLabel = new System.Windows.Forms.Label();
            this.uxSelectNoneButton = new System.Windows.Forms.Button();
            this.uxSelectPercentageButton = new System.Windows.Forms.Button();
            this.uxSelectAllButton = new System.Windows.Forms.Button();
            this.uxSearchBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancelButton.Location = new System.Drawing.Point(692, 483);
            this.uxCancelButton.Name = "uxCancelButton";
            this.uxCancelButton.Size = new System.Drawing.Size(78, 25);
            this.uxCancelButton.TabIndex = 6;
            this.uxCancelButton.Text = "&Cancel";
            this.uxCancelButton.UseVisualStyleBackColor = true;
            // 
            // uxAddButton
            // 
            this.uxAddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxAddButton.Enabled = false;
            this.uxAddButton.Location = new System.Drawing.Point(608, 483);
            this.uxAddButton.Name = "uxAddButton";
            this.uxAddButton.Size = new System.Drawing.Size(78, 25);
            this.uxAddButton.TabIndex = 5;
            this.uxAddButton.Text = "&Add";
            this.uxAddButton.UseVisualStyleBackColor = true;
            this.uxAddButton.Click += new System.EventHandler(this.uxAddButton_Click);
            // 
            // uxRevisionList
            // 
            this.uxRevisionList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxRevisionList.CheckBoxes = true;
            this.uxRevisionList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.uxIconHeader,
            this.uxRevisionHeader,
            this.uxAuthorHeader,
            this.uxDateHeader,
            this.uxMessageHeader});
            this.uxRevisionList.FullRowSelect = true;
            this.uxRevisionList.Location = new System.Drawing.Point(14, 82);
            this.uxRevisionList.Name = "uxRevisionList";
            this.uxRevisionList.Size = new System.Drawing.Size(756, 382);
            this.uxRevisionList.TabIndex = 7;
            this.uxRevisionList.UseCompatibleStateImageBehavior = false;
            this.uxRevisionList.View = System.Windows.Forms.View.Details;
            this.uxRevisionList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.uxRevisionList_ItemChecked);
            this.uxRevisionList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.uxRevisionList_ItemSelectionChanged);
            // 
            // uxIconHeader
            // 
            this.uxIconHeader.Text = "";
            this.uxIconHeader.Width = 30;
            // 
            // uxRevisionHeader
            // 
            this.uxRevisionHeader.Text = "Revision";
            this.uxRevisionHeader.Width = 90;
            // 
            // uxAuthorHeader
            // 
            this.uxAuthorHeader.Text = "Author";
            this.uxAuthorHeader.Width = 90;
            // 
            // uxDateHeader
            // 
            this.uxDateHeader.Text = "Date";
            this.uxDateHeader.Width = 140;
            // 
            // uxMessageHeader
            // 
            this.uxMessageHeader.Text = "Message";
            this.uxMessageHeader.Width = 316;
            // 
            // uxSearchBox
            // 
            this.uxSearchBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxSearchBox.Controls.Add(this.uxAdvancedSearchButton);
            this.uxSearchBox.Controls.Add(this.uxLimitField);
            this.uxSearchBox.Controls.Add(this.uxLimitLabel);
            this.uxSearchBox.Controls.Add(this.uxSearchButton);
            this.uxSearchBox.Controls.Add(this.uxToField);
            this.uxSearchBox.Controls.Add(this.uxToLabel);
            this.uxSearchBox.Controls.Add(this.uxFromField);
            this.uxSearchBox.Controls.Add(this.uxFromLabel);
            this.uxSearchBox.Location = new System.Drawing.Point(14, 14);
            this.uxSearchBox.Name = "uxSearchBox";
            this.uxSearchBox.Size = new System.Drawing.Size(756, 53);
            this.uxSearchBox.TabIndex = 8;
            this.uxSearchBox.TabStop = false;
            this.uxSearchBox.Text = "Search Revisions";
            // 
            // uxAdvancedSearchButton
            // 
            this.uxAdvancedSearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxAdvancedSearchButton.Location = new System.Drawing.Point(653, 20);
            this.uxAdvancedSearchButton.Name = "uxAdvancedSearchButton";
            this.uxAdvancedSearchButton.Size = new System.Drawing.Size(90, 25);
            this.uxAdvancedSearchButton.TabIndex = 16;
            this.uxAdvancedSearchButton.Text = "&Advanced...";
            this.uxAdvancedSearchButton.UseVisualStyleBackColor = true;
            this.uxAdvancedSearchButton.Click += new System.EventHandler(this.uxAdvancedSearchButton_Click);
            // 
            // uxLimitField
            // 
            this.uxLimitField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxLimitField.FormattingEnabled = true;
            this.uxLimitField.Items.AddRange(new object[] {
            "10",
            "50",
            "100",
            "250",
            "500",
            "1000",
            "2000",
            "5000",
            "None"});
            this.uxLimitField.Location = new System.Drawing.Point(348, 22);
            this.uxLimitField.Name = "uxLimitField";
            this.uxLimitField.Size = new System.Drawing.Size(76, 21);
            this.uxLimitField.TabIndex = 15;
            // 
            // uxLimitLabel
            // 
            this.uxLimitLabel.AutoSize = true;
            this.uxLimitLabel.Location = new System.Drawing.Point(309, 26);
            this.uxLimitLabel.Name = "uxLimitLabel";
            this.uxLimitLabel.Size = new System.Drawing.Size(32, 13);
            this.uxLimitLabel.TabIndex = 14;
            this.uxLimitLabel.Text = "Limit:";
            // 
            // uxSearchButton
            // 
            this.uxSearchButton.Location = new System.Drawing.Point(434, 20);
            this.uxSearchButton.Name = "uxSearchButton";
            this.uxSearchButton.Size = new System.Drawing.Size(78, 25);
            this.uxSearchButton.TabIndex = 13;
            this.uxSearchButton.Text = "&Search";
            this.uxSearchButton.UseVisualStyleBackColor = true;
            this.uxSearchButton.Click += new System.EventHandler(this.uxSearchButton_Click);
            // 
            // uxToField
            // 
            this.uxToField.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.uxToField.Location = new System.Drawing.Point(196, 22);
            this.uxToField.Name = "uxToField";
            this.uxToField.Size = new System.Drawing.Size(104, 21);
            this.uxToField.TabIndex = 3;
            // 
            // uxToLabel
            // 
            this.uxToLabel.AutoSize = true;
            this.uxToLabel.Location = new System.Drawing.Point(168, 26);
            this.uxToLabel.Name = "uxToLabel";
            this.uxToLabel.Size = new System.Drawing.Size(23, 13);
            this.uxToLabel.TabIndex = 2;
            this.uxToLabel.Text = "To:";
            // 
            // uxFromField
            // 
            this.uxFromField.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.uxFromField.Location = new System.Drawing.Point(55, 22);
            this.uxFromField.Name = "uxFromField";
            this.uxFromField.Size = new System.Drawing.Size(104, 21);
            this.uxFromField.TabIndex = 1;
            // 
            // uxFromLabel
            // 
            this.uxFromLabel.AutoSize = true;
            this.uxFromLabel.Location = new System.Drawing.Point(14, 26);
            this.uxFromLabel.Name = "uxFromLabel";
            this.uxFromLabel.Size = new System.Drawing.Size(35, 13);
            this.uxFromLabel.TabIndex = 0;
            this.uxFromLabel.Text = "From:";
            // 
            // uxSelectNoneButton
            // 
            this.uxSelectNoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxSelectNoneButton.Enabled = false;
            this.uxSelectNoneButton.Location = new System.Drawing.Point(182, 483);
            this.uxSelectNoneButton.Name = "uxSelectNoneButton";
            this.uxSelectNoneButton.Size = new System.Drawing.Size(78, 25);
            this.uxSelectNoneButton.TabIndex = 11;
            this.uxSelectNoneButton.Text = "Select &None";
            this.uxSelectNoneButton.UseVisualStyleBackColor = true;
            this.uxSelectNoneButton.Click += new System.EventHandler(this.uxSelectNoneButton_Click);
            // 
            // uxSelectPercentageButton
            // 
            this.uxSelectPercentageButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxSelectPercentageButton.Enabled = false;
            this.uxSelectPercentageButton.Location = new System.Drawing.Point(98, 483);
            this.uxSelectPercentageButton.Name = "uxSelectPercentageButton";
            this.uxSelectPercentageButton.Size = new System.Drawing.Size(78, 25);
            this.uxSelectPercentageButton.TabIndex = 10;
            this.uxSelectPercentageButton.Text = "Select &%...";
            this.uxSelectPercentageButton.UseVisualStyleBackColor = true;
            this.uxSelectPercentageButton.Click += new System.EventHandler(this.uxSelectPercentageButton_Click);
            // 
            // uxSelectAllButton
            // 
            this.uxSelectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxSelectAllButton.Enabled = false;
            this.uxSelectAllButton.Location = new System.Drawing.Point(14, 483);
            this.uxSelectAllButton.Name = "uxSelectAllButton";
            this.uxSelectAllButton.Size = new System.Drawing.Size(78, 25);
            this.uxSelectAllButton.TabIndex = 9;
            this.uxSelectAllButton.Text = "&Select All";
            this.uxSelectAllButton.UseVisualStyleBackColor = true;
            this.uxSelectAllButton.Click += new System.EventHandler(this.uxSelectAllButton_Click);
            // 
            // AddRevisionForm
            // 
            this.AcceptButton = this.uxAddButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancelButton;
            this.ClientSize = new System.Drawing.Size(784, 522);
            this.Controls.Add(this.uxSelectNoneButton);
            this.Controls.Add(this.uxSelectPercentageButton);
            this.Controls.Add(this.uxSelectAllButton);
            this.Controls.Add(this.uxSearchBox);
            this.Controls.Add(this.uxRevisionList);
            this.Controls.Add(this.uxCancelButton);
            this.Controls.Add(this.uxAddButton);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(740, 400);
            this.Name = "AddRevisionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add SVN Revision(s)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddRevisionForm_FormClosing);
            this.Load += new System.EventHandler(this.AddRevisionForm_Load);
            this.Shown += new System.EventHandler(this.AddRevisionForm_Shown);
            this.SizeChanged += new System.EventHandler(this.AddRevisionForm_SizeChanged);
            this.uxSearchBox.ResumeLayout(false);
            this.uxSearchBox.PerformLayout();
            this.ResumeLayout(false);

        }
        private void AddRevisionForm_Load(object sender, EventArgs e)
        {
            // This sizes the message column before the first search fills the list.
            AddRevisionForm_SizeChanged(sender, e);
            // Index 2 is the "100" entry in the limit list.
            uxLimitField.SelectedIndex = 2;
        }

        private void InitDateFields()
        {
            // The load screen is always hidden by the finally block, even after a connection
            // error.
            ShowLoadScreen("Fetching first/last revision dates from SVN...");
            try
            {
                _svn = _project.GetSvnClient();
                SvnInfoEventArgs svnInfo;
                // GetInfo on the project URL gives the last change time. Only its date part is
                // used, so the time of day is dropped.
                _svn.GetInfo(new SvnUriTarget(_project.SvnUrl), out svnInfo);
                // The last change date becomes the default To value and the upper bound for both
                // pickers.
                uxToField.Value = uxToField.MaxDate = uxFromField.MaxDate = svnInfo.LastChangeTime.Date;

                try
                {
                    Collection<SvnLogEventArgs> firstLogs;
                    // The log of revision 0 gives the repository's creation time. That time
                    // becomes the default From value and the lower bound for both pickers.
                    _svn.GetLog(new Uri(_project.SvnUrl), new SvnLogArgs(new SvnRevisionRange(0, 0)), out firstLogs);
                    // The range 0 to 0 yields one log entry, so index 0 is that revision.
                    uxFromField.Value = uxFromField.MinDate = uxToField.MinDate = firstLogs[0].Time.Date;
                }
                catch
                {
                    // If the first revision cannot be read, the range falls back to the single
                    // last-change day.
                    uxFromField.Value = uxToField.Value;
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including one from GetSvnClient, only shows a message. The
                // pickers keep their earlier values and the form stays open.
                TopMostMessageBox.Show(String.Format("SVN connection error.\n\n{0}", ex.Message), "SVN connection error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                HideLoadScreen();
            }
        }

        /// <summary>
        /// The search buttons are disabled for the length of the request and re-enabled in finally,
        /// even when the request fails.
        /// </summary>
        private void Search(SvnLogArgs args)
        {
            ShowLoadScreen("Searching for revisions...");
            uxSearchButton.Enabled = false;
            uxAdvancedSearchButton.Enabled = false;

            try
            {
                // "None" leaves the log limit unset. Every other entry is a number.
                if (uxLimitField.Text.Equals("None") == false)
                {
                    // Load selects an entry, so the text here is one of the listed numbers.
                    args.Limit = int.Parse(uxLimitField.Text);
                }

                Collection<SvnLogEventArgs> revisions;
                _svn.GetLog(new Uri(_project.SvnUrl), args, out revisions);

                // The list is cleared only after GetLog returns, so a failed search leaves the
                // previous results in place.
                uxRevisionList.Items.Clear();

                foreach (SvnLogEventArgs rev in revisions)
                {
                    DateTime time = rev.Time.ToLocalTime();
                    foreach (var range in args.Ranges)
                    {
                        // Only entries whose local time falls strictly inside one of the requested
                        // ranges are listed. The log can return entries outside the date bounds,
                        // and this check drops them.
                        if (range.StartRevision.Time.CompareTo(time) < 0 && range.EndRevision.Time.CompareTo(time) > 0)
                        {
                            // Subitem 0 is the item's own empty text under the icon column, so the
                            // four added subitems land at indices 1 to 4.
                            ListViewItem item = new ListViewItem();
                            item.SubItems.Add(rev.Revision.ToString());
                            item.SubItems.Add(rev.Author);
                            // The time is written with the current culture, and
                            // GetSelectedRevisions reads it back with DateTime.TryParse under the
                            // same culture.
                            item.SubItems.Add(time.ToString());
                            item.SubItems.Add(rev.LogMessage);
                            // Revisions that were already analysed are still shown but tinted. The
                            // gray text is what ItemChecked relies on to refuse ticking them.
                            if (_analysed.Contains(rev.Revision))
                            {
                                item.BackColor = Constants.COLOR_GREEN;
                                item.ForeColor = Color.Gray;
                            }
                            uxRevisionList.Items.Add(item);
                            // The break stops a revision from being listed twice when ranges
                            // overlap.
                            break;
                        }
                    }
                }
                // The selection buttons stay disabled while the list is empty.
                uxSelectAllButton.Enabled = uxSelectNoneButton.Enabled = uxSelectPercentageButton.Enabled = uxRevisionList.Items.Count > 0;
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show(String.Format("SVN connection error.\n\n{0}", ex.Message), "SVN connection error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                uxSearchButton.Enabled = true;
                uxAdvancedSearchButton.Enabled = true;
                // SizeChanged ignores its arguments, so passing null is fine here.
                AddRevisionForm_SizeChanged(null, null);
                HideLoadScreen();
            }
        }

        /// <summary>
        /// Runs a single-range search from the From date through the whole of the To day.
        /// </summary>
        private void Search()
        {
            // A To date earlier than the From date is rejected before any request is made.
            if (uxToField.Value.Date.CompareTo(uxFromField.Value) < 0)
            {
                MessageBox.Show("Invalid date range.", "Invalid date range", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                SvnLogArgs args = new SvnLogArgs();
                // AddDays(1) moves the end bound to the midnight after the To day, so revisions
                // made on that day are included. For example, From day D and To day D+2 give a
                // range that ends at the start of day D+3.
                args.Range = new SvnRevisionRange(
                    Functions.GetSimpleUtcDate(uxFromField.Value),
                    Functions.GetSimpleUtcDate(uxToField.Value.AddDays(1))
                );
                Search(args);
            }
        }

        /// <summary>
        /// The dialog is seeded with the current From value, the newest allowed date and the
        /// current limit index. On OK, its limit replaces the one shown here, each date pair
        /// becomes one range, and the shared Search runs.
        /// </summary>
        private void AdvancedSearch()
        {
            MultiDateForm multiDateForm = new MultiDateForm(
                uxFromField.Value,
                uxToField.MaxDate,
                uxLimitField.SelectedIndex);
            if (multiDateForm.ShowDialog() == DialogResult.OK)
            {
                uxLimitField.SelectedIndex = multiDateForm.GetLimitIndex();
                SvnLogArgs args = new SvnLogArgs();
                var dates = multiDateForm.GetDates();
                foreach (var pair in dates)
                {
                    // This applies the same end-of-day shift as the simple search, once for each
                    // pair.
                    args.Ranges.Add(new SvnRevisionRange(
                        Functions.GetSimpleUtcDate(pair.Key),
                        Functions.GetSimpleUtcDate(pair.Value.AddDays(1))
                    ));
                }

                Search(args);
            }
            // The dialog is disposed whether or not the user confirmed.
            multiDateForm.Dispose();
        }

        /// <summary>
        /// Each assignment raises ItemChecked, which unticks analysed rows again and updates the
        /// colours and the Add button.
        /// </summary>
        private void SelectAll()
        {
            foreach (ListViewItem item in uxRevisionList.Items)
            {
                item.Checked = true;
            }
        }

        private void SelectPercentage(double percentage)
        {
            // The value is stored before the range check, so it becomes the default the next time
            // the percentage dialog opens.
            _percentage = percentage;

            // Values outside 0 to 100 change nothing apart from the stored default.
            if (percentage >= 0 && percentage <= 100)
            {
                if (percentage == 0)
                {
                    SelectNone();
                }
                else if (percentage == 100)
                {
                    SelectAll();
                }
                else
                {
                    // Clearing first means the result is exactly the spread selection, whatever
                    // was ticked before.
                    SelectNone();
                    double count = uxRevisionList.Items.Count;
                    // Rows are checked every k-th index, with k = 100 / percentage (the item count
                    // cancels out). For example, 25% of 40 rows gives k = 4 and checks rows 0, 4,
                    // …, 36, which is 10 rows. A fractional k such as 3.33 for 30% is floored, so
                    // it picks rows 0, 3, 6, 9, 13, and so on.
                    double k = count / ((percentage / 100) * count);
                    if (k == 0)
                    {
                        k = 1;
                    }
                    // With an empty list the loop does not run, so nothing is checked.
                    for (double i = 0; i < uxRevisionList.Items.Count; i += k)
                    {
                        // Flooring keeps n below Items.Count, because the loop already requires i
                        // to be smaller than the count.
                        int n = (int)Math.Floor(i);
                        uxRevisionList.Items[n].Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// The dialog opens with the last used value, and its result is applied only on OK.
        /// </summary>
        private void SelectPercentage()
        {
            SelectPercentageForm selPerForm = new SelectPercentageForm(_percentage);
            if (selPerForm.ShowDialog() == DialogResult.OK)
            {
                SelectPercentage(selPerForm.GetPercentage());
            }
        }

        /// <summary>
        /// Unchecking each row runs ItemChecked, which restores the background colours and disables
        /// Add once no row is left checked.
        /// </summary>
        private void SelectNone()
        {
            foreach (ListViewItem item in uxRevisionList.Items)
            {
                item.Checked = false;
            }
        }

        #endregion
        #region Control events

        /// <summary>
        /// Date initialisation contacts SVN, so it runs once the form is shown rather than in Load.
        /// </summary>
        private void AddRevisionForm_Shown(object sender, EventArgs e)
        {
            InitDateFields();
        }

        private void uxSearchButton_Click(object sender, EventArgs e)
        {
            Search();
        }

        private void uxAdvancedSearchButton_Click(object sender, EventArgs e)
        {
            AdvancedSearch();
        }

        /// <summary>
        /// The SVN client is created in InitDateFields and lives until the dialog closes.
        /// </summary>
        private void AddRevisionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The client is null if the form closes before Shown has run or if GetSvnClient
            // failed.
            if (_svn != null)
            {
                _svn.Dispose();
            }
        }

        private void uxSelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        private void uxSelectPercentageButton_Click(object sender, EventArgs e)
        {
            SelectPercentage();
        }

        private void uxSelectNoneButton_Click(object sender, EventArgs e)
        {
            SelectNone();
        }

        private void uxRevisionList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // A gray foreground is the only marker of an already analysed revision. Forcing
            // Checked back to false raises ItemChecked again, and that second pass restores the
            // plain green background.
            if (e.Item.ForeColor == Color.Gray)
            {
                e.Item.Checked = false;
            }
            // Checked rows get the dark green background. Unchecked rows go back to green if they
            // were analysed and to transparent otherwise.
            if (e.Item.Checked)
            {
                e.Item.BackColor = Constants.COLOR_DARK_GREEN;
            }
            else
            {
                if (e.Item.ForeColor == Color.Gray)
                {
                    e.Item.BackColor = Constants.COLOR_GREEN;
                }
                else
                {
                    e.Item.BackColor = Color.Transparent;
                }
            }
            // Add is usable only while at least one row is checked.
            uxAddButton.Enabled = uxRevisionList.CheckedItems.Count > 0;
        }

        /// <summary>
        /// Clicking a row toggles its check box. The row is then deselected, so no row ever stays
        /// highlighted.
        /// </summary>
        private void uxRevisionList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Toggling here raises ItemChecked, so the same colour and Add-button rules apply as
            // for a click on the check box.
            if (e.IsSelected)
            {
                e.Item.Checked = !e.Item.Checked;
            }
            // Clearing Selected raises this event again with IsSelected false, which does not
            // toggle, so one click flips the box only once.
            e.Item.Selected = false;
        }

        private void uxAddButton_Click(object sender, EventArgs e)
        {
            // FormClosing runs during Close and disposes the SVN client.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Load and Search also call this directly, because it reads neither argument. At the
        /// minimum form width of 740 the message column gets 315.
        /// </summary>
        private void AddRevisionForm_SizeChanged(object sender, EventArgs e)
        {
            // The message column takes whatever width the form has left after the four fixed
            // columns and the borders.
            uxMessageHeader.Width = Width - 425;
        }
        
        #endregion
    }
}
