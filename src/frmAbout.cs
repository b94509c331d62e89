/*
 * A fixed about box whose label shows the program name and the version of the assembly that holds
 * frmAbout; its one OK button both accepts and cancels.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace EZContactBook
{
	/// <summary>
	/// The about box: the program's name and version.
	/// </summary>
	public class frmAbout : Form
	{
		private IContainer components;
		private Label lblName;
		private Button btnOK;
		
		public frmAbout()
		{
			this.InitializeComponent();
			this.lblName.Text = "E-Z Contact Book" + Environment.NewLine + Environment.NewLine
				+ "Version " + typeof(frmAbout).Assembly.GetName().Version.ToString();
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
			this.lblName = new Label();
			this.btnOK = new Button();
			base.SuspendLayout();
			this.lblName.Location = new System.Drawing.Point(12, 12);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(260, 60);
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(105, 84);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "&OK";
			base.AcceptButton = this.btnOK;
			base.CancelButton = this.btnOK;
			base.ClientSize = new System.Drawing.Size(284, 119);
			base.Controls.Add(this.lblName);
			base.Controls.Add(this.btnOK);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmAbout";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
			base.ResumeLayout(false);
		}
	}
}
