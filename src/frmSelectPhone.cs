/*
 * Builds one row for each entry of frmMain.slPhones in the constructor, and after an OK close
 * passes the chosen row's number to UUtils.CallSkype. Row i matches slPhones entry i, which is how
 * the choice finds its number.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace EZContactBook
{
	/// <summary>
	/// Lists the contact's numbers from frmMain.slPhones ("field=number") and calls the chosen one.
	/// </summary>
	public class frmSelectPhone : frmSelectItem
	{
		public frmSelectPhone()
		{
			this.Text = "Select number to call";
			for (int i = 0; i < frmMain.slPhones.Count; i++)
			{
				// The field is the text before the first '=', so every entry must contain one.
				string field = frmMain.slPhones[i].Substring(0, frmMain.slPhones[i].IndexOf('='));
				// The column name is replaced by its FieldMap key. If nothing matches, the column
				// name stays, and if several keys match, the last one wins.
				foreach (KeyValuePair<string, string> kvp in frmMain.FieldMap)
				{
					if (kvp.Value == field)
					{
						field = kvp.Key;
					}
				}
				// For example, an entry "h_phone_no=5551234567" shows its mapped label followed by
				// the number as FormatPhoneNo formats it.
				this.lbItems.Items.Add(field + " : " + UUtils.FormatPhoneNo(frmMain.slPhones.ValueFromIndex(i)));
			}
			this.lbItems.SelectedIndex = 0;
			base.FormClosed += new FormClosedEventHandler(this.frmSelectPhone_FormClosed);
		}
		
		private void frmSelectPhone_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK && this.lbItems.SelectedIndex > -1)
			{
				// ValueFromIndex gives the raw number after '=', not the formatted text shown in
				// the row.
				UUtils.CallSkype(frmMain.slPhones.ValueFromIndex(this.lbItems.SelectedIndex));
			}
		}
	}
}
