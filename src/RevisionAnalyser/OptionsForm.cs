/*
 * This dialog edits the global variables. On load it fills a two-column list with the name and
 * value pairs from GlobalVariables.Instance. Add, Edit and Delete change only the list, and OK
 * writes the whole list back to the store, while Cancel just closes the dialog. The Edit and
 * Delete buttons are enabled only while a row is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RevisionAnalyser.Global;

namespace RevisionAnalyser
{
	public partial class OptionsForm : Form
	{
		public OptionsForm()
		{
			InitializeComponent();
		}

		private void LoadGlobalVariables()
		{
			uxGlobalsView.Items.Clear();

			Dictionary<String, String> globals = GlobalVariables.Instance.GetVariables();

			foreach(KeyValuePair<String, String> KVP in globals)
			{
				uxGlobalsView.Items.Add(new ListViewItem(new String[] { KVP.Key, KVP.Value }));
			}
		}

		private void SaveGlobalVariables()
		{
			// Deleting everything first means rows removed from the list also disappear from the
			// store.
			GlobalVariables.Instance.DeleteVariables();

			foreach(ListViewItem item in uxGlobalsView.Items)
			{
				GlobalVariables.Instance.SetVariable(item.Text, item.SubItems[1].Text);
			}
		}

		private Boolean DoesGlobalExist(String name)
		{
			// The upper-cased name is compared with each row's text using string.Equals, which is
			// ordinal and case-sensitive.
			name = name.ToUpper();

			foreach(ListViewItem item in uxGlobalsView.Items)
			{
				if(item.Text.Equals(name))
					return true;
			}

			return false;
		}

		private void AddGlobalVariable()
		{
			GlobalVariableForm form = new GlobalVariableForm(
				"Please enter the name and value for the global variable you would like to add.",
				String.Empty, String.Empty,
				false, true
			);

			if(form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				if(!DoesGlobalExist(form.GetName()))
				{
					uxGlobalsView.Items.Add(new ListViewItem(new String[] { form.GetName(), form.GetValue() }));
				}
				else
				{
					MessageBox.Show(
						String.Format("The global variable '{0}' already exists!", form.GetName()),
						"Duplicate variable",
						MessageBoxButtons.OK, MessageBoxIcon.Warning
					);
				}
			}
		}

		private void EditGlobalVariable(ListViewItem item)
		{
			GlobalVariableForm form = new GlobalVariableForm(
				String.Format("Please enter a new value for the global variable '{0}'.", item.Text),
				item.Text, item.SubItems[1].Text,
				true, true
			);

			if(form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// Only the value is updated, and the row's name is left unchanged.
				item.SubItems[1].Text = form.GetValue();
			}
		}

		private void DeleteGlobalVariable(ListViewItem item)
		{
			if(MessageBox.Show(
						String.Format("Do you want to remove the global variable '{0}'?", item.Text),
						"Remove variable", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				uxGlobalsView.Items.Remove(item);
				// Calling the selection handler again refreshes the Edit and Delete buttons after
				// the row is removed.
				uxGlobalsView_SelectedIndexChanged(null, null);
			}
		}

		private void OptionsForm_Load(object sender, EventArgs e)
		{
			LoadGlobalVariables();
		}

		private void uxAddGlobalButton_Click(object sender, EventArgs e)
		{
			AddGlobalVariable();
		}

		private void uxEditGlobalButton_Click(object sender, EventArgs e)
		{
			// Indexing the first selected item is safe here only because the button is disabled
			// while nothing is selected.
			EditGlobalVariable(uxGlobalsView.SelectedItems[0]);
		}

		private void uxGlobalsView_SelectedIndexChanged(object sender, EventArgs e)
		{
			uxEditGlobalButton.Enabled = uxGlobalsView.SelectedItems.Count > 0;
			uxDeleteGlobalButton.Enabled = uxEditGlobalButton.Enabled;
		}

		private void uxDeleteGlobalButton_Click(object sender, EventArgs e)
		{
			DeleteGlobalVariable(uxGlobalsView.SelectedItems[0]);
		}

		private void uxCancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void uxOKButton_Click(object sender, EventArgs e)
		{
			SaveGlobalVariables();

			// Setting DialogResult to OK lets a caller of ShowDialog see that the changes were
			// saved.
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}
	}
}
