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
        private Button uxRemoveRangeButton;
        private Label uxLimitLabel;
        private ComboBox uxLimitField;
        private Button uxOKButton;
        private Button uxCancelButton;

        private readonly List<KeyValuePair<DateTime, DateTime>> _dates = new List<KeyValuePair<DateTime, DateTime>>();

        /// <param name="from">The first From date offered.</param>
        /// <param name="max">The last date that can be chosen.</param>
        /// <param name="limitIndex">The index of the limit chosen in the search form.</param>
        public MultiDateForm(DateTime from, DateTime max, int limitIndex)
        {
            this.uxFromField = new DateTimePicker { Location = new Point(12, 12), Size = new Size(110, 20), Format = DateTimePickerFormat.Short, MaxDate = max, Value = from };
            this.uxToField = new DateTimePicker { Location = new Point(128, 12), Size = new Size(110, 20), Format = DateTimePickerFormat.Short, MaxDate = max, Value = max };
            this.uxAddRangeButton = new Button { Location = new Point(244, 10), Size = new Size(78, 25), Text = "&Add" };
            this.uxAddRangeButton.Click += this.uxAddRangeButton_Click;
            this.uxRangesView = new ListView { Location = new Point(12, 41), Size = new Size(226, 150), View = View.Details, FullRowSelect = true, HideSelection = false };
            this.uxRangesView.Columns.Add("From", 100);
            this.uxRangesView.Columns.Add("To", 100);
            this.uxRemoveRangeButton = new Button { Location = new Point(244, 41), Size = new Size(78, 25), Text = "&Remove" };
            this.uxRemoveRangeButton.Click += this.uxRemoveRangeButton_Click;
            this.uxLimitLabel = new Label { Location = new Point(12, 203), Size = new Size(40, 13), Text = "Limit:" };
            this.uxLimitField = new ComboBox { Location = new Point(58, 200), Size = new Size(80, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            this.uxLimitField.Items.AddRange(new object[] { "10", "50", "100", "250", "500", "1000", "2000", "5000", "None" });
            this.uxLimitField.SelectedIndex = limitIndex;
            this.uxOKButton = new Button { Location = new Point(160, 234), Size = new Size(78, 25), Text = "&Search", DialogResult = DialogResult.OK };
            this.uxCancelButton = new Button { Location = new Point(244, 234), Size = new Size(78, 25), Text = "&Cancel", DialogResult = DialogResult.Cancel };

            this.AcceptButton = this.uxOKButton;
            this.CancelButton = this.uxCancelButton;
            this.ClientSize = new Size(334, 271);
            this.Controls.AddRange(new Control[] { this.uxFromField, this.uxToField, this.uxAddRangeButton, this.uxRangesView, this.uxRemoveRangeButton, this.uxLimitLabel, this.uxLimitField, this.uxOKButton, this.uxCancelButton });
            this.Font = new Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Advanced Search";
        }

        public int GetLimitIndex()
        {
            return this.uxLimitField.SelectedIndex;
        }

        /// <summary>
        /// The From (Key) and To (Value) days of each range, in the order they were added.
        /// </summary>
        public List<KeyValuePair<DateTime, DateTime>> GetDates()
        {
            return _dates;
        }

        private void uxAddRangeButton_Click(object sender, EventArgs e)
        {
            _dates.Add(new KeyValuePair<DateTime, DateTime>(this.uxFromField.Value.Date, this.uxToField.Value.Date));
            this.uxRangesView.Items.Add(new ListViewItem(new string[] { this.uxFromField.Value.ToShortDateString(), this.uxToField.Value.ToShortDateString() }));
        }

        private void uxRemoveRangeButton_Click(object sender, EventArgs e)
        {
            while (this.uxRangesView.SelectedIndices.Count > 0)
            {
                int index = this.uxRangesView.SelectedIndices[0];
                _dates.RemoveAt(index);
                this.uxRangesView.Items.RemoveAt(index);
            }
        }
    }
}
