/*
 * A small dialog that lets the user choose a whole-number percentage from 0 to 100 with a track
 * bar. The caller passes a starting value, shows the dialog and, if it returns OK, reads the
 * chosen value back through GetPercentage. The label beside the bar follows the bar's value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RevisionAnalyser.Projects.RecoderProject
{
    public class SelectPercentageForm : Form
    {
        private TrackBar uxTrackBar;
        private Label uxIntroLabel;
        private Label uxPercentageLabel;
        private Button uxCancelButton;
        private Button uxOKButton;

        /// <summary>
        /// The constructor always overwrites this default.
        /// </summary>
        private double _percentage = 10;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SelectPercentageForm(double percentage)
        {
            _percentage = percentage;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region Button Events

        private void SelectPercentageForm_Load(object sender, EventArgs e)
        {
            // The value is floored, so 37.8 shows as 37. A value outside the bar's 0 to 100 range
            // makes the TrackBar setter throw. Setting a new value raises ValueChanged, which
            // updates the label; when the value is already 10, the designer's "10%" text is still
            // correct.
            uxTrackBar.Value = (int)Math.Floor(_percentage);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Meant to be read after ShowDialog returns OK; on Cancel, the bar keeps whatever the user
        /// last moved it to.
        /// </summary>
        public int GetPercentage()
        {
            return uxTrackBar.Value;
        }

        #endregion

        #region Events

        /// <summary>
        /// A Handler for the uxCancelButton Clickeevent
        /// </summary>
        /// <param name="sender">Object that spawns this event</param>
        /// <param name="e">event arguments</param>
        private void uxCancelButton_Click(object sender, EventArgs e)
        {
            //Close the form
            this.Close();
        }

        /// <summary>
        /// A Handler for the uxOKButton Clickeevent
        /// </summary>
        /// <param name="sender">Object that spawns this event</param>
        /// <param name="e">event arguments</param>
        private void uxOKButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;

            //Close the form
            this.Close();
        }

        private void uxTrackBar_ValueChanged(object sender, EventArgs e)
        {
            uxPercentageLabel.Text = uxTrackBar.Value + "%";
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

        private void InitializeComponent()
        {
            this.uxTrackBar = new System.Windows.Forms.TrackBar();
            this.uxIntroLabel = new System.Windows.Forms.Label();
            this.uxPercentageLabel = new System.Windows.Forms.Label();
            this.uxCancelButton = new System.Windows.Forms.Button();
            this.uxOKButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.uxTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // uxTrackBar
            // 
            this.uxTrackBar.LargeChange = 10;
            this.uxTrackBar.Location = new System.Drawing.Point(9, 57);
            this.uxTrackBar.Maximum = 100;
            this.uxTrackBar.Name = "uxTrackBar";
            this.uxTrackBar.Size = new System.Drawing.Size(296, 45);
            this.uxTrackBar.SmallChange = 5;
            this.uxTrackBar.TabIndex = 0;
            this.uxTrackBar.TickFrequency = 5;
            this.uxTrackBar.Value = 10;
            this.uxTrackBar.ValueChanged += new System.EventHandler(this.uxTrackBar_ValueChanged);
            // 
            // uxIntroLabel
            // 
            this.uxIntroLabel.Location = new System.Drawing.Point(13, 13);
            this.uxIntroLabel.Name = "uxIntroLabel";
            this.uxIntroLabel.Size = new System.Drawing.Size(339, 36);
            this.uxIntroLabel.TabIndex = 1;
            this.uxIntroLabel.Text = "Select the percentage of items you would like to evenly select from the list of " +
            "revisions. ";
            // 
            // uxPercentageLabel
            // 
            this.uxPercentageLabel.Location = new System.Drawing.Point(312, 60);
            this.uxPercentageLabel.Name = "uxPercentageLabel";
            this.uxPercentageLabel.Size = new System.Drawing.Size(45, 23);
            this.uxPercentageLabel.TabIndex = 2;
            this.uxPercentageLabel.Text = "10%";
            this.uxPercentageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancelButton.Location = new System.Drawing.Point(187, 112);
            this.uxCancelButton.Name = "uxCancelButton";
            this.uxCancelButton.Size = new System.Drawing.Size(78, 25);
            this.uxCancelButton.TabIndex = 6;
            this.uxCancelButton.Text = "&Cancel";
            this.uxCancelButton.UseVisualStyleBackColor = true;
            this.uxCancelButton.Click += new System.EventHandler(this.uxCancelButton_Click);
            // 
            // uxOKButton
            // 
            this.uxOKButton.Location = new System.Drawing.Point(103, 112);
            this.uxOKButton.Name = "uxOKButton";
            this.uxOKButton.Size = new System.Drawing.Size(78, 25);
            this.uxOKButton.TabIndex = 5;
            this.uxOKButton.Text = "&OK";
            this.uxOKButton.UseVisualStyleBackColor = true;
            this.uxOKButton.Click += new System.EventHandler(this.uxOKButton_Click);
            // 
            // SelectPercentageForm
            // 
            this.AcceptButton = this.uxOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancelButton;
            this.ClientSize = new System.Drawing.Size(369, 151);
            this.Controls.Add(this.uxCancelButton);
            this.Controls.Add(this.uxOKButton);
            this.Controls.Add(this.uxPercentageLabel);
            this.Controls.Add(this.uxIntroLabel);
            this.Controls.Add(this.uxTrackBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectPercentageForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Percentage";
            this.Load += new System.EventHandler(this.SelectPercentageForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uxTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
