/*
 * Base picker dialog. Subclasses fill lbItems and read its SelectedIndex, while OK and Cancel
 * close the form through their DialogResult values. A double click is routed to OK's click.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace EZContactBook
{
	/// <summary>
	/// A list to pick one entry from, with OK and Cancel; the pickers for a phone number, a link
	/// and an address build on it. A double click picks too.
	/// </summary>
	public class frmSelectItem : Form
	{
		private IContainer components;
		/// <summary>
		/// Protected so that subclasses can fill the list and read the choice.
		/// </summary>
		protected ListBox lbItems;
		private Button btnOK;
		private Button btnCancel;
		
		public frmSelectItem()
		{
			this.InitializeComponent();
		}
		
		private void lbItems_DoubleClick(object sender, EventArgs e)
		{
			// PerformClick goes through the button, so its DialogResult of OK closes the form just
			// as a real click would.
			this.btnOK.PerformClick();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.lbItems = new ListBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			base.SuspendLayout();
			this.lbItems.Location = new System.Drawing.Point(12, 12);
			this.lbItems.Name = "lbItems";
			this.lbItems.Size = new System.Drawing.Size(360, 95);
			this.lbItems.TabIndex = 0;
			this.lbItems.DoubleClick += new EventHandler(this.lbItems_DoubleClick);
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(216, 116);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(297, 116);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			base.AcceptButton = this.btnOK;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new System.Drawing.Size(384, 151);
			base.Controls.Add(this.lbItems);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.btnCancel);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmSelectItem";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			base.ResumeLayout(false);
		}
	}
}
