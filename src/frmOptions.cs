/*
 * Edits two user settings in Settings.Default. The constructor copies the stored values into the
 * controls, and the OK click handler copies them back and calls Save, which keeps them for later
 * runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using EZContactBook.Properties;
namespace EZContactBook
{
	/// <summary>
	/// Other options: phone numbers on the card as call links, and the minutes between birthday
	/// checks (used from the next start). OK saves them; Cancel leaves them.
	/// </summary>
	public class frmOptions : Form
	{
		private IContainer components;
		private CheckBox chkPhoneAsUrl;
		private Label lblInterval;
		private NumericUpDown numInterval;
		private Button btnOK;
		private Button btnCancel;
		
		public frmOptions()
		{
			this.InitializeComponent();
			Settings defaultInstance = Settings.Default;
			this.chkPhoneAsUrl.Checked = defaultInstance.show_phone_url;
			// The stored interval is clamped to the spinner's 1 to 1440 range first, because
			// setting a NumericUpDown value outside Minimum and Maximum throws. A stored 0 shows
			// as 1, and 5000 as 1440.
			this.numInterval.Value = Math.Max(1, Math.Min(1440, defaultInstance.reminder_interval));
		}
		
		private void btnOK_Click(object sender, EventArgs e)
		{
			Settings defaultInstance = Settings.Default;
			defaultInstance.show_phone_url = this.chkPhoneAsUrl.Checked;
			// The spinner keeps the value within 1 to 1440, so the cast to int cannot overflow.
			defaultInstance.reminder_interval = (int)this.numInterval.Value;
			defaultInstance.Save();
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
			this.chkPhoneAsUrl = new CheckBox();
			this.lblInterval = new Label();
			this.numInterval = new NumericUpDown();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			((ISupportInitialize)this.numInterval).BeginInit();
			base.SuspendLayout();
			this.chkPhoneAsUrl.AutoSize = true;
			this.chkPhoneAsUrl.Location = new System.Drawing.Point(12, 12);
			this.chkPhoneAsUrl.Name = "chkPhoneAsUrl";
			this.chkPhoneAsUrl.TabIndex = 0;
			this.chkPhoneAsUrl.Text = "Show phone numbers on the card as links to call";
			this.lblInterval.AutoSize = true;
			this.lblInterval.Location = new System.Drawing.Point(12, 46);
			this.lblInterval.Name = "lblInterval";
			this.lblInterval.Text = "Check birthdays every (minutes) :";
			this.numInterval.Location = new System.Drawing.Point(268, 44);
			this.numInterval.Maximum = 1440;
			this.numInterval.Minimum = 1;
			this.numInterval.Name = "numInterval";
			this.numInterval.Size = new System.Drawing.Size(60, 20);
			this.numInterval.TabIndex = 1;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(172, 80);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(253, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			base.AcceptButton = this.btnOK;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new System.Drawing.Size(340, 115);
			base.Controls.Add(this.chkPhoneAsUrl);
			base.Controls.Add(this.lblInterval);
			base.Controls.Add(this.numInterval);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.btnCancel);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmOptions";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Other options";
			((ISupportInitialize)this.numInterval).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
