/*
 * A small modal dialog that takes a group name of up to 20 characters and a business flag; the OK
 * and Cancel buttons set DialogResult, and FormClosing copies it into ResultDialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace EZContactBook
{
	/// <summary>
	/// Asks for a group name and whether the group is a business one. ResultDialog keeps the
	/// button the user closed it with, so it can be read after Close.
	/// </summary>
	public class InputBoxDialog : Form
	{
		private IContainer components;
		private Label lblPrompt;
		private TextBox txtInput;
		private CheckBox chkBusiness;
		private Button btnOK;
		private Button btnCancel;
		public DialogResult ResultDialog = DialogResult.None;
		
		public InputBoxDialog()
		{
			this.InitializeComponent();
		}
		
		public string FormCaption
		{
			get { return this.Text; }
			set { this.Text = value; }
		}
		
		/// <summary>
		/// Reads and writes the same text box as InputResponse, so a preset value comes back
		/// unchanged if the user just presses OK.
		/// </summary>
		public string DefaultValue
		{
			get { return this.txtInput.Text; }
			set { this.txtInput.Text = value; }
		}
		
		public string InputResponse
		{
			get { return this.txtInput.Text; }
		}
		
		public bool IsBusiness
		{
			get { return this.chkBusiness.Checked; }
			set { this.chkBusiness.Checked = value; }
		}
		
		private void InputBoxDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.ResultDialog = this.DialogResult;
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
			this.lblPrompt = new Label();
			this.txtInput = new TextBox();
			this.chkBusiness = new CheckBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			base.SuspendLayout();
			this.lblPrompt.AutoSize = true;
			this.lblPrompt.Location = new System.Drawing.Point(12, 12);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.Text = "Group Name :";
			this.txtInput.Location = new System.Drawing.Point(12, 30);
			this.txtInput.MaxLength = 20;
			this.txtInput.Name = "txtInput";
			this.txtInput.Size = new System.Drawing.Size(260, 20);
			this.txtInput.TabIndex = 0;
			this.chkBusiness.AutoSize = true;
			this.chkBusiness.Location = new System.Drawing.Point(12, 58);
			this.chkBusiness.Name = "chkBusiness";
			this.chkBusiness.TabIndex = 1;
			this.chkBusiness.Text = "Business group";
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(116, 88);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "&OK";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(197, 88);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			base.AcceptButton = this.btnOK;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new System.Drawing.Size(284, 123);
			base.Controls.Add(this.lblPrompt);
			base.Controls.Add(this.txtInput);
			base.Controls.Add(this.chkBusiness);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.btnCancel);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "InputBoxDialog";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			base.FormClosing += new FormClosingEventHandler(this.InputBoxDialog_FormClosing);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
