using System.Windows.Forms;

namespace RevisionAnalyser
{
    partial class TasksForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uxTopPanel = new System.Windows.Forms.Panel();
            this.uxTitleLabel = new System.Windows.Forms.Label();
            this.uxDescriptionLabel = new System.Windows.Forms.Label();
            this.uxSaveHtmlButton = new System.Windows.Forms.Button();
            this.uxAutoCloseField = new System.Windows.Forms.CheckBox();
            this.uxProgressBar = new System.Windows.Forms.ProgressBar();
            this.uxTaskLabel = new System.Windows.Forms.Label();
            this.uxCloseButton = new System.Windows.Forms.Button();
            this.uxLogTimer = new System.Windows.Forms.Timer(this.components);
            this.uxSaveHtmlDialog = new System.Windows.Forms.SaveFileDialog();
            this.uxSubProgressBar = new System.Windows.Forms.ProgressBar();
            this.uxLogView = new RevisionAnalyser.Controls.DBListView();
            this.uxTimeHeader = new System.Windows.Forms.ColumnHeader();
            this.uxEventHeader = new System.Windows.Forms.ColumnHeader();
            this.uxTopPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxTopPanel
            // 
            this.uxTopPanel.BackColor = System.Drawing.Color.White;
            this.uxTopPanel.Controls.Add(this.uxTitleLabel);
            this.uxTopPanel.Controls.Add(this.uxDescriptionLabel);
            this.uxTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.uxTopPanel.Location = new System.Drawing.Point(0, 0);
            this.uxTopPanel.Name = "uxTopPanel";
            this.uxTopPanel.Size = new System.Drawing.Size(784, 63);
            this.uxTopPanel.TabIndex = 4;
            // 
            // uxTitleLabel
            // 
            this.uxTitleLabel.AutoSize = true;
            this.uxTitleLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxTitleLabel.Location = new System.Drawing.Point(12, 16);
            this.uxTitleLabel.Name = "uxTitleLabel";
            this.uxTitleLabel.Size = new System.Drawing.Size(57, 13);
            this.uxTitleLabel.TabIndex = 2;
            this.uxTitleLabel.Text = "Task Log";
            // 
            // uxDescriptionLabel
            // 
            this.uxDescriptionLabel.AutoSize = true;
            this.uxDescriptionLabel.Location = new System.Drawing.Point(12, 34);
            this.uxDescriptionLabel.Name = "uxDescriptionLabel";
            this.uxDescriptionLabel.Size = new System.Drawing.Size(616, 13);
            this.uxDescriptionLabel.TabIndex = 1;
            this.uxDescriptionLabel.Text = "This window shows a log of the tasks that have to be processed. After the tasks a" +
                "re finished, you may export it to a HTML file.";
            // 
            // uxSaveHtmlButton
            // 
            this.uxSaveHtmlButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxSaveHtmlButton.Enabled = false;
            this.uxSaveHtmlButton.Location = new System.Drawing.Point(586, 483);
            this.uxSaveHtmlButton.Name = "uxSaveHtmlButton";
            this.uxSaveHtmlButton.Size = new System.Drawing.Size(100, 25);
            this.uxSaveHtmlButton.TabIndex = 16;
            this.uxSaveHtmlButton.Text = "&Save to HTML...";
            this.uxSaveHtmlButton.UseVisualStyleBackColor = true;
            this.uxSaveHtmlButton.Click += new System.EventHandler(this.uxSaveHtmlButton_Click);
            // 
            // uxAutoCloseField
            // 
            this.uxAutoCloseField.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxAutoCloseField.AutoSize = true;
            this.uxAutoCloseField.Checked = true;
            this.uxAutoCloseField.CheckState = System.Windows.Forms.CheckState.Checked;
            this.uxAutoCloseField.Location = new System.Drawing.Point(16, 491);
            this.uxAutoCloseField.Name = "uxAutoCloseField";
            this.uxAutoCloseField.Size = new System.Drawing.Size(352, 17);
            this.uxAutoCloseField.TabIndex = 15;
            this.uxAutoCloseField.Text = "Automatically close this dialog after the tasks have been processed.";
            this.uxAutoCloseField.UseVisualStyleBackColor = true;
            // 
            // uxProgressBar
            // 
            this.uxProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxProgressBar.Location = new System.Drawing.Point(159, 78);
            this.uxProgressBar.Name = "uxProgressBar";
            this.uxProgressBar.Size = new System.Drawing.Size(611, 23);
            this.uxProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.uxProgressBar.TabIndex = 14;
            // 
            // uxTaskLabel
            // 
            this.uxTaskLabel.AutoSize = true;
            this.uxTaskLabel.Location = new System.Drawing.Point(13, 83);
            this.uxTaskLabel.Name = "uxTaskLabel";
            this.uxTaskLabel.Size = new System.Drawing.Size(107, 13);
            this.uxTaskLabel.TabIndex = 13;
            this.uxTaskLabel.Text = "Working on task 1/1:";
            // 
            // uxCloseButton
            // 
            this.uxCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxCloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCloseButton.Enabled = false;
            this.uxCloseButton.Location = new System.Drawing.Point(692, 483);
            this.uxCloseButton.Name = "uxCloseButton";
            this.uxCloseButton.Size = new System.Drawing.Size(78, 25);
            this.uxCloseButton.TabIndex = 17;
            this.uxCloseButton.Text = "&Close";
            this.uxCloseButton.UseVisualStyleBackColor = true;
            this.uxCloseButton.Click += new System.EventHandler(this.uxCloseButton_Click);
            // 
            // uxLogTimer
            // 
            this.uxLogTimer.Enabled = true;
            this.uxLogTimer.Interval = 250;
            this.uxLogTimer.Tick += new System.EventHandler(this.uxLogTimer_Tick);
            // 
            // uxSaveHtmlDialog
            // 
            this.uxSaveHtmlDialog.Filter = "HTML files|*.html";
            // 
            // uxSubProgressBar
            // 
            this.uxSubProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxSubProgressBar.Location = new System.Drawing.Point(159, 107);
            this.uxSubProgressBar.Name = "uxSubProgressBar";
            this.uxSubProgressBar.Size = new System.Drawing.Size(611, 23);
            this.uxSubProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.uxSubProgressBar.TabIndex = 19;
            this.uxSubProgressBar.Visible = false;
            // 
            // uxLogView
            // 
            this.uxLogView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxLogView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.uxTimeHeader,
            this.uxEventHeader});
            this.uxLogView.FullRowSelect = true;
            this.uxLogView.Location = new System.Drawing.Point(13, 107);
            this.uxLogView.MultiSelect = false;
            this.uxLogView.Name = "uxLogView";
            this.uxLogView.Size = new System.Drawing.Size(757, 359);
            this.uxLogView.TabIndex = 18;
            this.uxLogView.UseCompatibleStateImageBehavior = false;
            this.uxLogView.View = System.Windows.Forms.View.Details;
            // 
            // uxTimeHeader
            // 
            this.uxTimeHeader.Text = "Time";
            this.uxTimeHeader.Width = 98;
            // 
            // uxEventHeader
            // 
            this.uxEventHeader.Text = "Event";
            this.uxEventHeader.Width = 630;
            // 
            // TasksForm
            // 
            this.AcceptButton = this.uxCloseButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCloseButton;
            this.ClientSize = new System.Drawing.Size(784, 522);
            this.Controls.Add(this.uxLogView);
            this.Controls.Add(this.uxCloseButton);
            this.Controls.Add(this.uxSaveHtmlButton);
            this.Controls.Add(this.uxAutoCloseField);
            this.Controls.Add(this.uxProgressBar);
            this.Controls.Add(this.uxTaskLabel);
            this.Controls.Add(this.uxTopPanel);
            this.Controls.Add(this.uxSubProgressBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(650, 440);
            this.Name = "TasksForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Task Log";
            this.Load += new System.EventHandler(this.TasksForm_Load);
            this.SizeChanged += new System.EventHandler(this.TasksForm_SizeChanged);
            this.uxTopPanel.ResumeLayout(false);
            this.uxTopPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Panel uxTopPanel;
        private Label uxTitleLabel;
        private Label uxDescriptionLabel;
        private Button uxSaveHtmlButton;
        private CheckBox uxAutoCloseField;
        private ProgressBar uxProgressBar;
        private Label uxTaskLabel;
        private Button uxCloseButton;
        private RevisionAnalyser.Controls.DBListView uxLogView;
        private Timer uxLogTimer;
        private ColumnHeader uxTimeHeader;
        private ColumnHeader uxEventHeader;
        private SaveFileDialog uxSaveHtmlDialog;
        private ProgressBar uxSubProgressBar;
    }
}
