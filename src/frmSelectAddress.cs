/*
 * Fills the inherited picker list with one row per address of a contact when the form loads.
 */
using System;
using System.Windows.Forms;
using VCLClasses;
namespace EZContactBook
{
	/// <summary>
	/// Offers a contact's personal and business address; IsPersonal tells the choice after OK.
	/// </summary>
	public class frmSelectAddress : frmSelectItem
	{
		/// <summary>
		/// The caller must set both lists before the form is shown, because Load reads their Text.
		/// </summary>
		public TStringList listRecipientDataPersonal;
		public TStringList listRecipientDataBusiness;
		
		public frmSelectAddress()
		{
			base.Load += new EventHandler(this.frmSelectAddress_Load);
		}
		
		public bool IsPersonal
		{
			// Index 0 is the personal row because Load adds it first. Any other index, including
			// -1 for no selection, counts as business.
			get { return this.lbItems.SelectedIndex == 0; }
		}
		
		private void frmSelectAddress_Load(object sender, EventArgs e)
		{
			// The multi-line address is trimmed and its line breaks are replaced with commas so it
			// fits in one list row.
			this.lbItems.Items.Add("Personal : " + this.listRecipientDataPersonal.Text.Trim().Replace("\r\n", ", "));
			this.lbItems.Items.Add("Business : " + this.listRecipientDataBusiness.Text.Trim().Replace("\r\n", ", "));
			this.lbItems.SelectedIndex = 0;
		}
	}
}
