using System.Drawing;
using System.Windows.Forms;

namespace RevisionAnalyser
{
    /// <summary>
    /// Asks for the name and value of a global variable.
    /// </summary>
    public class GlobalVariableForm : Form
    {
        private Label uxDescriptionLabel;
        private Label uxNameLabel;
        private TextBox uxNameField;
        private Label uxValueLabel;
        private TextBox uxValueField;
        private Button uxOKButton;
        private Button uxCancelButton;

        /// <param name="nameReadOnly">The name cannot be changed, as when editing.</param>
        /// <param name="upperCaseName">The name is typed in upper case.</param>
        public GlobalVariableForm(string description, string name, string value, bool nameReadOnly, bool upperCaseName)
        {
            this.uxDescriptionLabel = new Label { Location = new Point(12, 9), Size = new Size(360, 30), Text = description };
            this.uxNameLabel = new Label { Location = new Point(12, 48), AutoSize = true, Text = "&Name:" };
            this.uxNameField = new TextBox { Location = new Point(70, 45), Size = new Size(302, 20), Text = name, ReadOnly = nameReadOnly };
            this.uxValueLabel = new Label { Location = new Point(12, 74), AutoSize = true, Text = "&Value:" };
            this.uxValueField = new TextBox { Location = new Point(70, 71), Size = new Size(302, 20), Text = value };
            this.uxOKButton = new Button { Location = new Point(210, 104), Size = new Size(78, 25), Text = "&OK", DialogResult = DialogResult.OK };
            this.uxCancelButton = new Button { Location = new Point(294, 104), Size = new Size(78, 25), Text = "&Cancel", DialogResult = DialogResult.Cancel };
            if (upperCaseName)
            {
                this.uxNameField.CharacterCasing = CharacterCasing.Upper;
            }

            this.AcceptButton = this.uxOKButton;
            this.CancelButton = this.uxCancelButton;
            this.ClientSize = new Size(384, 141);
            this.Controls.AddRange(new Control[] { this.uxDescriptionLabel, this.uxNameLabel, this.uxNameField, this.uxValueLabel, this.uxValueField, this.uxOKButton, this.uxCancelButton });
            this.Font = new Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Global Variable";
        }

        public string GetName()
        {
            return this.uxNameField.Text;
        }

        public string GetValue()
        {
            return this.uxValueField.Text;
        }
    }
}
