/*
 * Shows the email addresses or web pages that were set before it opened, and once it is closed
 * with OK it passes the chosen one to frmMain.u.StartProcessSafely. Load keeps the full values in
 * urls, in the same order as the visible rows, so a row's index finds its link.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace EZContactBook
{
	/// <summary>
	/// Lists the contact's non-empty email addresses (MailMode) or web pages and opens the chosen
	/// one with the system's handler.
	/// </summary>
	public class frmSelectHyperlink : frmSelectItem
	{
		/// <summary>
		/// Must be set before the form is shown. In mail mode each non-empty value is displayed
		/// without its first seven characters, the length of "mailto:".
		/// </summary>
		public bool MailMode;
		public string PersonalURL = "";
		public string AdditionalURL = "";
		public string BusinessURL = "";
		/// <summary>
		/// Holds the full, unstripped values in the same order as the rows of lbItems.
		/// </summary>
		private List<string> urls = new List<string>();
		
		public frmSelectHyperlink()
		{
			base.Load += new EventHandler(this.frmSelectHyperlink_Load);
			base.FormClosed += new FormClosedEventHandler(this.frmSelectHyperlink_FormClosed);
		}
		
		private void frmSelectHyperlink_Load(object sender, EventArgs e)
		{
			this.Text = this.MailMode ? "Select email address" : "Select web page";
			foreach (string url in new string[] { this.PersonalURL, this.AdditionalURL, this.BusinessURL })
			{
				if (frmMain.u.NotEmpty(url))
				{
					this.urls.Add(url);
					this.lbItems.Items.Add(this.MailMode ? url.Substring("mailto:".Length) : url);
				}
			}
			// Row 0 is preselected so that pressing OK or Enter opens the first link.
			this.lbItems.SelectedIndex = 0;
		}
		
		private void frmSelectHyperlink_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Only an OK close opens a link, and urls[i] holds the full value behind row i,
			// including any mailto: prefix.
			if (this.DialogResult == DialogResult.OK && this.lbItems.SelectedIndex > -1)
			{
				frmMain.u.StartProcessSafely(this.urls[this.lbItems.SelectedIndex]);
			}
		}
	}
}
