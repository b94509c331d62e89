/*
 * Lets the user pair file columns that are still unlinked with contact fields that are still
 * unlinked, ahead of an import. The constructor copies frmMain's static lists into the three list
 * boxes, so those lists must be filled before the form is built. Each link is written to
 * frmMain.slImportMap the moment it is made, not when OK is pressed, and the caller reads the
 * choice from the buttons' DialogResult.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace EZContactBook
{
	/// <summary>
	/// Pairs the source columns left unmapped with contact fields: each link adds "source=target"
	/// to frmMain.slImportMap. OK goes on with the import; Cancel stops it.
	/// </summary>
	public class frmImportMapping : Form
	{
		private IContainer components;
		private Label lblSource;
		private Label lblTarget;
		private ListBox lbSource;
		private ListBox lbTarget;
		private ListBox lbMap;
		private Button btnLink;
		private Button btnOK;
		private Button btnCancel;
		
		public frmImportMapping()
		{
			this.InitializeComponent();
			for (int i = 0; i < frmMain.slNotLinkedSourceFields.Count; i++)
			{
				this.lbSource.Items.Add(frmMain.slNotLinkedSourceFields[i]);
			}
			for (int i = 0; i < frmMain.slNotLinkedTargetFields.Count; i++)
			{
				this.lbTarget.Items.Add(frmMain.slNotLinkedTargetFields[i]);
			}
			// Pairs that are already mapped are listed too, so the bottom list matches
			// frmMain.slImportMap from the start.
			for (int i = 0; i < frmMain.slImportMap.Count; i++)
			{
				this.lbMap.Items.Add(frmMain.slImportMap[i]);
			}
		}
		
		private void btnLink_Click(object sender, EventArgs e)
		{
			// A column and a field must both be picked, otherwise the click does nothing.
			if (this.lbSource.SelectedIndex == -1 || this.lbTarget.SelectedIndex == -1)
			{
				return;
			}
			// For example, the column "E-mail" and the field h_email_1 give "E-mail=h_email_1".
			string pair = this.lbSource.SelectedItem + "=" + this.lbTarget.SelectedItem;
			frmMain.slImportMap.Add(pair);
			this.lbMap.Items.Add(pair);
			// Removing both picked items lets each column and each field be linked at most once.
			// The two lists are separate, so removing from one does not shift the other's selected
			// index.
			this.lbSource.Items.RemoveAt(this.lbSource.SelectedIndex);
			this.lbTarget.Items.RemoveAt(this.lbTarget.SelectedIndex);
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
			this.lblSource = new Label();
			this.lblTarget = new Label();
			this.lbSource = new ListBox();
			this.lbTarget = new ListBox();
			this.lbMap = new ListBox();
			this.btnLink = new Button();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			base.SuspendLayout();
			this.lblSource.AutoSize = true;
			this.lblSource.Location = new System.Drawing.Point(12, 9);
			this.lblSource.Text = "Columns in the file :";
			this.lblTarget.AutoSize = true;
			this.lblTarget.Location = new System.Drawing.Point(222, 9);
			this.lblTarget.Text = "Contact fields :";
			this.lbSource.Location = new System.Drawing.Point(12, 27);
			this.lbSource.Name = "lbSource";
			this.lbSource.Size = new System.Drawing.Size(200, 199);
			this.lbSource.TabIndex = 0;
			this.lbTarget.Location = new System.Drawing.Point(222, 27);
			this.lbTarget.Name = "lbTarget";
			this.lbTarget.Size = new System.Drawing.Size(200, 199);
			this.lbTarget.TabIndex = 1;
			this.btnLink.Location = new System.Drawing.Point(12, 234);
			this.btnLink.Name = "btnLink";
			this.btnLink.Size = new System.Drawing.Size(410, 23);
			this.btnLink.TabIndex = 2;
			this.btnLink.Text = "&Link the selected column to the selected field";
			this.btnLink.Click += new EventHandler(this.btnLink_Click);
			this.lbMap.Location = new System.Drawing.Point(12, 265);
			this.lbMap.Name = "lbMap";
			this.lbMap.Size = new System.Drawing.Size(410, 95);
			this.lbMap.TabIndex = 3;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(266, 370);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "&OK";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(347, 370);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "&Cancel";
			base.AcceptButton = this.btnOK;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new System.Drawing.Size(434, 405);
			base.Controls.Add(this.lblSource);
			base.Controls.Add(this.lblTarget);
			base.Controls.Add(this.lbSource);
			base.Controls.Add(this.lbTarget);
			base.Controls.Add(this.btnLink);
			base.Controls.Add(this.lbMap);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.btnCancel);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmImportMapping";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Map the columns to contact fields";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
