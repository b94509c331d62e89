/*
 * Offers the keys of frmMain.groups in a combo box with the first one preselected, and on close
 * copies the combo box text into GroupName for the caller to read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
namespace EZContactBook
{
	public class frmSelectGroup : Form
	{
		private IContainer components;
		private Button btnOK;
		private ComboBox cbGroups;
		/// <summary>
		/// Set only in FormClosed, so it stays null until the form closes. The combo box can be
		/// typed into, so the value may not match any listed group.
		/// </summary>
		public string GroupName;
		
		public frmSelectGroup()
		{
			this.InitializeComponent();
		}
		
		private void frmSelectGroup_Load(object sender, EventArgs e)
		{
			this.cbGroups.Items.Clear();
			foreach (KeyValuePair<string, int> current in frmMain.groups)
			{
				this.cbGroups.Items.Add(current.Key);
			}
			if (this.cbGroups.Items.Count > 0)
			{
				this.cbGroups.SelectedIndex = 0;
			}
		}
		
		private void frmSelectGroup_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.GroupName = this.cbGroups.Text;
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
			this.btnOK = new Button();
			this.cbGroups = new ComboBox();
			base.SuspendLayout();
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(152, 55);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.cbGroups.FormattingEnabled = true;
			this.cbGroups.Location = new System.Drawing.Point(13, 12);
			this.cbGroups.Name = "cbGroups";
			this.cbGroups.Size = new System.Drawing.Size(214, 21);
			this.cbGroups.TabIndex = 1;
			base.AcceptButton = this.btnOK;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(239, 89);
			base.Controls.Add(this.cbGroups);
			base.Controls.Add(this.btnOK);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmSelectGroup";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Select group for import";
			base.FormClosed += new FormClosedEventHandler(this.frmSelectGroup_FormClosed);
			base.Load += new EventHandler(this.frmSelectGroup_Load);
			base.ResumeLayout(false);
		}
	}
}
