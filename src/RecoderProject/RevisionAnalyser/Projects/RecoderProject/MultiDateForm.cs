/*
 * Collects several date ranges and one result limit for an advanced search. Each Add copies the
 * From and To pickers' days into _dates and a matching row into the list view. Remove deletes by
 * selected index from both, so the two lists stay aligned entry for entry. The constructor bounds
 * both pickers by the given maximum and preselects the limit, and the caller reads GetDates and
 * GetLimitIndex after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RevisionAnalyser.Projects.RecoderProject
{
    /// <summary>
    /// Advanced search: several From/To date ranges and one limit for them all.
    /// </summary>
    public class MultiDateForm : Form
    {
        private DateTimePicker uxFromField;
        private DateTimePicker uxToField;
        private Button uxAddRangeButton;
        private ListView uxRangesView;
        private ColumnHeader uxFromHeader;
        private ColumnHeader uxToHeader;
        private Button uxRemoveRangeButton;
        private Label uxLimitLabel;
        private ComboBox uxLimitField;
        private Button uxOKButton;
        private Button uxCancelButton;

        /// <summary>
        /// Kept in step with uxRangesView.Items, so entry i is row i and removal can use one index
        /// for both. Adding the same range twice stores two entries.
        /// </summary>
        private readonly List<KeyValuePair<DateTime, DateTime>> _dates = new List<KeyValuePair<DateTime, DateTime>>();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <param name="from">The first From date offered.</param>
        /// <param name="max">The last date that can be chosen.</param>
        /// <param name="limitIndex">The index of the limit chosen in the search form.</param>
        public MultiDateForm(DateTime from, DateTime max, int limitIndex)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // MaxDate is set before Value so that Value is checked against the new bound; a from
            // later than max makes this assignment throw ArgumentOutOfRangeException.
            this.uxFromField.MaxDate = max;
            this.uxFromField.Value = from;
            this.uxToField.MaxDate = max;
            this.uxToField.Value = max;
            // Must be -1 or a valid index into the nine limit items (0 to 8), or the ComboBox
            // throws ArgumentOutOfRangeException.
            this.uxLimitField.SelectedIndex = limitIndex;
        }

        #region Methods

        /// <summary>
        /// The index of the chosen limit, as in the search form's list.
        /// </summary>
        public int GetLimitIndex()
        {
            return this.uxLimitField.SelectedIndex;
        }

        /// <summary>
        /// The From (Key) and To (Value) days of each range, in the order they were added.
        /// </summary>
        public List<KeyValuePair<DateTime, DateTime>> GetDates()
        {
            // Returns the live list rather than a copy, so a caller's changes affect the form's
            // own data.
            return _dates;
        }

        #endregion

        #region Button Events

        /// <summary>
        /// A Handler for the uxAddRangeButton Click event: adds the From/To range to the list.
        /// </summary>
        /// <param name="sender">Object that spawns this event</param>
        /// <param name="e">event arguments</param>
        private void uxAddRangeButton_Click(object sender, EventArgs e)
        {
            // .Date drops the time of day the pickers carry, so each range is stored as whole
            // days; the row shows the same days as short dates.
            _dates.Add(new KeyValuePair<DateTime, DateTime>(this.uxFromField.Value.Date, this.uxToField.Value.Date));
            this.uxRangesView.Items.Add(new ListViewItem(new string[] { this.uxFromField.Value.ToShortDateString(), this.uxToField.Value.ToShortDateString() }));
        }

        /// <summary>
        /// A Handler for the uxRemoveRangeButton Click event: removes the selected ranges.
        /// </summary>
        /// <param name="sender">Object that spawns this event</param>
        /// <param name="e">event arguments</param>
        private void uxRemoveRangeButton_Click(object sender, EventArgs e)
        {
            // Removing an item renumbers the selection, so each pass takes the first selected
            // index until none is left. With nothing selected the loop does nothing.
            while (this.uxRangesView.SelectedIndices.Count > 0)
            {
                int index = this.uxRangesView.SelectedIndices[0];
                _dates.RemoveAt(index);
                this.uxRangesView.Items.RemoveAt(index);
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The order of the limit items defines the indices exchanged through limitIndex and
        /// GetLimitIndex, so reordering them changes what those indices mean.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxFromField = new System.Windows.Forms.DateTimePicker();
            this.uxToField = new System.Windows.Forms.DateTimePicker();
            this.uxAddRangeButton = new System.Windows.Forms.Button();
            this.uxRangesView = new System.Windows.Forms.ListView();
            this.uxFromHeader = new System.Windows.Forms.ColumnHeader();
            this.uxToHeader = new System.Windows.Forms.ColumnHeader();
            this.uxRemoveRangeButton = new System.Windows.Forms.Button();
            this.uxLimitLabel = new System.Windows.Forms.Label();
            this.uxLimitField = new System.Windows.Forms.ComboBox();
            this.uxOKButton = new System.Windows.Forms.Button();
            this.uxCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxFromField
            // 
            this.uxFromField.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.uxFromField.Location = new System.Drawing.Point(12, 12);
            this.uxFromField.Name = "uxFromField";
            this.uxFromField.Size = new System.Drawing.Size(110, 20);
            this.uxFromField.TabIndex = 0;
            // 
            // uxToField
            // 
            this.uxToField.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.uxToField.Location = new System.Drawing.Point(128, 12);
            this.uxToField.Name = "uxToField";
            this.uxToField.Size = new System.Drawing.Size(110, 20);
            this.uxToField.TabIndex = 1;
            // 
            // uxAddRangeButton
            // 
            this.uxAddRangeButton.Location = new System.Drawing.Point(244, 10);
            this.uxAddRangeButton.Name = "uxAddRangeButton";
            this.uxAddRangeButton.Size = new System.Drawing.Size(78, 25);
            this.uxAddRangeButton.TabIndex = 2;
            this.uxAddRangeButton.Text = "&Add";
            this.uxAddRangeButton.Click += new System.EventHandler(this.uxAddRangeButton_Click);
            // 
            // uxRangesView
            // 
            this.uxRangesView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.uxFromHeader,
            this.uxToHeader});
            this.uxRangesView.FullRowSelect = true;
            this.uxRangesView.HideSelection = false;
            this.uxRangesView.Location = new System.Drawing.Point(12, 41);
            this.uxRangesView.Name = "uxRangesView";
            this.uxRangesView.Size = new System.Drawing.Size(226, 150);
            this.uxRangesView.TabIndex = 3;
            this.uxRangesView.View = System.Windows.Forms.View.Details;
            // 
            // uxFromHeader
            // 
            this.uxFromHeader.Text = "From";
            this.uxFromHeader.Width = 100;
            // 
            // uxToHeader
            // 
            this.uxToHeader.Text = "To";
            this.uxToHeader.Width = 100;
            // 
            // uxRemoveRangeButton
            // 
            this.uxRemoveRangeButton.Location = new System.Drawing.Point(244, 41);
            this.uxRemoveRangeButton.Name = "uxRemoveRangeButton";
            this.uxRemoveRangeButton.Size = new System.Drawing.Size(78, 25);
            this.uxRemoveRangeButton.TabIndex = 4;
            this.uxRemoveRangeButton.Text = "&Remove";
            this.uxRemoveRangeButton.Click += new System.EventHandler(this.uxRemoveRangeButton_Click);
            // 
            // uxLimitLabel
            // 
            this.uxLimitLabel.AutoSize = true;
            this.uxLimitLabel.Location = new System.Drawing.Point(12, 203);
            this.uxLimitLabel.Name = "uxLimitLabel";
            this.uxLimitLabel.Size = new System.Drawing.Size(40, 13);
            this.uxLimitLabel.TabIndex = 5;
            this.uxLimitLabel.Text = "Limit:";
            // 
            // uxLimitField
            // 
            this.uxLimitField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
            this.uxLimitField.Location = new System.Drawing.Point(58, 200);
            this.uxLimitField.Name = "uxLimitField";
            this.uxLimitField.Size = new System.Drawing.Size(80, 21);
            this.uxLimitField.TabIndex = 6;
            // 
            // uxOKButton
            // 
            this.uxOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxOKButton.Location = new System.Drawing.Point(160, 234);
            this.uxOKButton.Name = "uxOKButton";
            this.uxOKButton.Size = new System.Drawing.Size(78, 25);
            this.uxOKButton.TabIndex = 7;
            this.uxOKButton.Text = "&Search";
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancelButton.Location = new System.Drawing.Point(244, 234);
            this.uxCancelButton.Name = "uxCancelButton";
            this.uxCancelButton.Size = new System.Drawing.Size(78, 25);
            this.uxCancelButton.TabIndex = 8;
            this.uxCancelButton.Text = "&Cancel";
            // 
            // MultiDateForm
            // 
            this.AcceptButton = this.uxOKButton;
            this.CancelButton = this.uxCancelButton;
            this.ClientSize = new System.Drawing.Size(334, 271);
            this.Controls.Add(this.uxFromField);
            this.Controls.Add(this.uxToField);
            this.Controls.Add(this.uxAddRangeButton);
            this.Controls.Add(this.uxRangesView);
            this.Controls.Add(this.uxRemoveRangeButton);
            this.Controls.Add(this.uxLimitLabel);
            this.Controls.Add(this.uxLimitField);
            this.Controls.Add(this.uxOKButton);
            this.Controls.Add(this.uxCancelButton);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiDateForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Advanced Search";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
