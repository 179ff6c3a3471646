/*
 * A dialog that edits one name and value pair. The constructor fills the fields and sets their
 * behaviour, and the caller reads GetName and GetValue once ShowDialog returns OK. Nothing is
 * checked here: OK closes the dialog with whatever was typed.
 */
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

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <param name="nameReadOnly">The name cannot be changed, as when editing.</param>
        /// <param name="upperCaseName">The name is typed in upper case.</param>
        public GlobalVariableForm(string description, string name, string value, bool nameReadOnly, bool upperCaseName)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.uxDescriptionLabel.Text = description;
            this.uxNameField.Text = name;
            // A read-only field can still be selected and copied, but not edited.
            this.uxNameField.ReadOnly = nameReadOnly;
            this.uxValueField.Text = value;
            if (upperCaseName)
            {
                // Typed characters are converted to upper case as they are entered.
                this.uxNameField.CharacterCasing = CharacterCasing.Upper;
            }
        }

        #region Methods

        /// <summary>
        /// The name as typed; read after ShowDialog returns OK.
        /// </summary>
        public string GetName()
        {
            // Returned untrimmed, so leading or trailing spaces reach the caller.
            return this.uxNameField.Text;
        }

        /// <summary>
        /// The value as typed; read after ShowDialog returns OK.
        /// </summary>
        public string GetValue()
        {
            return this.uxValueField.Text;
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null in this form, since InitializeComponent never creates a
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// uxOKButton has DialogResult.OK and is the AcceptButton, so Enter or a click closes the
        /// dialog with OK; Escape maps to Cancel through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxDescriptionLabel = new System.Windows.Forms.Label();
            this.uxNameLabel = new System.Windows.Forms.Label();
            this.uxNameField = new System.Windows.Forms.TextBox();
            this.uxValueLabel = new System.Windows.Forms.Label();
            this.uxValueField = new System.Windows.Forms.TextBox();
            this.uxOKButton = new System.Windows.Forms.Button();
            this.uxCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxDescriptionLabel
            // 
            this.uxDescriptionLabel.Location = new System.Drawing.Point(12, 9);
            this.uxDescriptionLabel.Name = "uxDescriptionLabel";
            this.uxDescriptionLabel.Size = new System.Drawing.Size(360, 30);
            this.uxDescriptionLabel.TabIndex = 0;
            // 
            // uxNameLabel
            // 
            this.uxNameLabel.AutoSize = true;
            this.uxNameLabel.Location = new System.Drawing.Point(12, 48);
            this.uxNameLabel.Name = "uxNameLabel";
            this.uxNameLabel.TabIndex = 1;
            this.uxNameLabel.Text = "&Name:";
            // 
            // uxNameField
            // 
            this.uxNameField.Location = new System.Drawing.Point(70, 45);
            this.uxNameField.Name = "uxNameField";
            this.uxNameField.Size = new System.Drawing.Size(302, 20);
            this.uxNameField.TabIndex = 2;
            // 
            // uxValueLabel
            // 
            this.uxValueLabel.AutoSize = true;
            this.uxValueLabel.Location = new System.Drawing.Point(12, 74);
            this.uxValueLabel.Name = "uxValueLabel";
            this.uxValueLabel.TabIndex = 3;
            this.uxValueLabel.Text = "&Value:";
            // 
            // uxValueField
            // 
            this.uxValueField.Location = new System.Drawing.Point(70, 71);
            this.uxValueField.Name = "uxValueField";
            this.uxValueField.Size = new System.Drawing.Size(302, 20);
            this.uxValueField.TabIndex = 4;
            // 
            // uxOKButton
            // 
            this.uxOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxOKButton.Location = new System.Drawing.Point(210, 104);
            this.uxOKButton.Name = "uxOKButton";
            this.uxOKButton.Size = new System.Drawing.Size(78, 25);
            this.uxOKButton.TabIndex = 5;
            this.uxOKButton.Text = "&OK";
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancelButton.Location = new System.Drawing.Point(294, 104);
            this.uxCancelButton.Name = "uxCancelButton";
            this.uxCancelButton.Size = new System.Drawing.Size(78, 25);
            this.uxCancelButton.TabIndex = 6;
            this.uxCancelButton.Text = "&Cancel";
            // 
            // GlobalVariableForm
            // 
            this.AcceptButton = this.uxOKButton;
            this.CancelButton = this.uxCancelButton;
            this.ClientSize = new System.Drawing.Size(384, 141);
            this.Controls.Add(this.uxDescriptionLabel);
            this.Controls.Add(this.uxNameLabel);
            this.Controls.Add(this.uxNameField);
            this.Controls.Add(this.uxValueLabel);
            this.Controls.Add(this.uxValueField);
            this.Controls.Add(this.uxOKButton);
            this.Controls.Add(this.uxCancelButton);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GlobalVariableForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Global Variable";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
