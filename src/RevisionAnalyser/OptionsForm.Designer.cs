namespace RevisionAnalyser
{
	partial class OptionsForm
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
			this.uxTabControl = new System.Windows.Forms.TabControl();
			this.uxTabGlobals = new System.Windows.Forms.TabPage();
			this.uxDeleteGlobalButton = new System.Windows.Forms.Button();
			this.uxEditGlobalButton = new System.Windows.Forms.Button();
			this.uxAddGlobalButton = new System.Windows.Forms.Button();
			this.uxGlobalsView = new System.Windows.Forms.ListView();
			this.uxNameColumn = new System.Windows.Forms.ColumnHeader();
			this.uxValueColumn = new System.Windows.Forms.ColumnHeader();
			this.uxCancelButton = new System.Windows.Forms.Button();
			this.uxOKButton = new System.Windows.Forms.Button();
			this.uxTabControl.SuspendLayout();
			this.uxTabGlobals.SuspendLayout();
			this.SuspendLayout();
			// 
			// uxTabControl
			// 
			this.uxTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.uxTabControl.Controls.Add(this.uxTabGlobals);
			this.uxTabControl.Location = new System.Drawing.Point(12, 12);
			this.uxTabControl.Name = "uxTabControl";
			this.uxTabControl.SelectedIndex = 0;
			this.uxTabControl.Size = new System.Drawing.Size(550, 298);
			this.uxTabControl.TabIndex = 0;
			// 
			// uxTabGlobals
			// 
			this.uxTabGlobals.Controls.Add(this.uxDeleteGlobalButton);
			this.uxTabGlobals.Controls.Add(this.uxEditGlobalButton);
			this.uxTabGlobals.Controls.Add(this.uxAddGlobalButton);
			this.uxTabGlobals.Controls.Add(this.uxGlobalsView);
			this.uxTabGlobals.Location = new System.Drawing.Point(4, 22);
			this.uxTabGlobals.Name = "uxTabGlobals";
			this.uxTabGlobals.Padding = new System.Windows.Forms.Padding(3);
			this.uxTabGlobals.Size = new System.Drawing.Size(542, 272);
			this.uxTabGlobals.TabIndex = 0;
			this.uxTabGlobals.Text = "Global Variables";
			this.uxTabGlobals.UseVisualStyleBackColor = true;
			// 
			// uxDeleteGlobalButton
			// 
			this.uxDeleteGlobalButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.uxDeleteGlobalButton.Enabled = false;
			this.uxDeleteGlobalButton.Location = new System.Drawing.Point(452, 73);
			this.uxDeleteGlobalButton.Name = "uxDeleteGlobalButton";
			this.uxDeleteGlobalButton.Size = new System.Drawing.Size(78, 25);
			this.uxDeleteGlobalButton.TabIndex = 3;
			this.uxDeleteGlobalButton.Text = "&Delete";
			this.uxDeleteGlobalButton.UseVisualStyleBackColor = true;
			this.uxDeleteGlobalButton.Click += new System.EventHandler(this.uxDeleteGlobalButton_Click);
			// 
			// uxEditGlobalButton
			// 
			this.uxEditGlobalButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.uxEditGlobalButton.Enabled = false;
			this.uxEditGlobalButton.Location = new System.Drawing.Point(452, 42);
			this.uxEditGlobalButton.Name = "uxEditGlobalButton";
			this.uxEditGlobalButton.Size = new System.Drawing.Size(78, 25);
			this.uxEditGlobalButton.TabIndex = 2;
			this.uxEditGlobalButton.Text = "&Edit...";
			this.uxEditGlobalButton.UseVisualStyleBackColor = true;
			this.uxEditGlobalButton.Click += new System.EventHandler(this.uxEditGlobalButton_Click);
			// 
			// uxAddGlobalButton
			// 
			this.uxAddGlobalButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.uxAddGlobalButton.Location = new System.Drawing.Point(452, 11);
			this.uxAddGlobalButton.Name = "uxAddGlobalButton";
			this.uxAddGlobalButton.Size = new System.Drawing.Size(78, 25);
			this.uxAddGlobalButton.TabIndex = 1;
			this.uxAddGlobalButton.Text = "&Add...";
			this.uxAddGlobalButton.UseVisualStyleBackColor = true;
			this.uxAddGlobalButton.Click += new System.EventHandler(this.uxAddGlobalButton_Click);
			// 
			// uxGlobalsView
			// 
			this.uxGlobalsView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.uxGlobalsView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.uxNameColumn,
            this.uxValueColumn});
			this.uxGlobalsView.FullRowSelect = true;
			this.uxGlobalsView.HideSelection = false;
			this.uxGlobalsView.Location = new System.Drawing.Point(9, 11);
			this.uxGlobalsView.MultiSelect = false;
			this.uxGlobalsView.Name = "uxGlobalsView";
			this.uxGlobalsView.Size = new System.Drawing.Size(429, 249);
			this.uxGlobalsView.TabIndex = 0;
			this.uxGlobalsView.UseCompatibleStateImageBehavior = false;
			this.uxGlobalsView.View = System.Windows.Forms.View.Details;
			this.uxGlobalsView.SelectedIndexChanged += new System.EventHandler(this.uxGlobalsView_SelectedIndexChanged);
			// 
			// uxNameColumn
			// 
			this.uxNameColumn.Text = "Name";
			this.uxNameColumn.Width = 161;
			// 
			// uxValueColumn
			// 
			this.uxValueColumn.Text = "Value";
			this.uxValueColumn.Width = 241;
			// 
			// uxCancelButton
			// 
			this.uxCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxCancelButton.Location = new System.Drawing.Point(484, 325);
			this.uxCancelButton.Name = "uxCancelButton";
			this.uxCancelButton.Size = new System.Drawing.Size(78, 25);
			this.uxCancelButton.TabIndex = 6;
			this.uxCancelButton.Text = "&Cancel";
			this.uxCancelButton.UseVisualStyleBackColor = true;
			this.uxCancelButton.Click += new System.EventHandler(this.uxCancelButton_Click);
			// 
			// uxOKButton
			// 
			this.uxOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.uxOKButton.Location = new System.Drawing.Point(400, 325);
			this.uxOKButton.Name = "uxOKButton";
			this.uxOKButton.Size = new System.Drawing.Size(78, 25);
			this.uxOKButton.TabIndex = 5;
			this.uxOKButton.Text = "&OK";
			this.uxOKButton.UseVisualStyleBackColor = true;
			this.uxOKButton.Click += new System.EventHandler(this.uxOKButton_Click);
			// 
			// OptionsForm
			// 
			this.AcceptButton = this.uxOKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.uxCancelButton;
			this.ClientSize = new System.Drawing.Size(574, 362);
			this.Controls.Add(this.uxCancelButton);
			this.Controls.Add(this.uxOKButton);
			this.Controls.Add(this.uxTabControl);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(590, 400);
			this.Name = "OptionsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.Load += new System.EventHandler(this.OptionsForm_Load);
			this.uxTabControl.ResumeLayout(false);
			this.uxTabGlobals.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl uxTabControl;
		private System.Windows.Forms.TabPage uxTabGlobals;
		private System.Windows.Forms.Button uxDeleteGlobalButton;
		private System.Windows.Forms.Button uxEditGlobalButton;
		private System.Windows.Forms.Button uxAddGlobalButton;
		private System.Windows.Forms.ListView uxGlobalsView;
		private System.Windows.Forms.ColumnHeader uxNameColumn;
		private System.Windows.Forms.ColumnHeader uxValueColumn;
		private System.Windows.Forms.Button uxCancelButton;
		private System.Windows.Forms.Button uxOKButton;
	}
}
