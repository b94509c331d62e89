/*
 * Lets the user choose which grid columns are visible, in what order, and how names are shown, and
 * keeps the result in Settings.Default. On load, frmMain's column list is split between Available
 * and Visible. The two list boxes then trade entries by drag and drop: hovering a list removes the
 * dragged text from it, and dropping inserts it at the item under the cursor. Save writes back the
 * Visible order and the name format, and Reset refills both lists from the defaults without
 * storing them.
 */
using Crad.Windows.Forms.Actions;
using EZContactBook.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace EZContactBook
{
	public class frmColumnSetup : Form
	{
		private IContainer components;
		private TableLayoutPanel tableLayoutPanel2;
		private Button btnCancel;
		private Button btnSave;
		private TableLayoutPanel tableLayoutPanelMain;
		private GroupBox gbNameFormat;
		private RadioButton rbtnNameFirst;
		private RadioButton rbtnNameLast;
		private Label label1;
		private SplitContainer splitContainer1;
		private GroupBox groupBoxRight;
		private ListBox lbAvailable;
		private GroupBox groupBoxLeft;
		private ListBox lbVisible;
		private ActionList actionList1;
		private Crad.Windows.Forms.Actions.Action actSave;
		private ImageList imageList1;
		private Panel panel1;
		private LinkLabel lblSetDefault;
		
		public frmColumnSetup()
		{
			this.InitializeComponent();
		}
		
		private void frmColumnSetup_Load(object sender, EventArgs e)
		{
			this.LoadColumnsAndNameFormat();
		}
		
		/// <summary>
		/// Only adds items, so callers start from empty lists. Relies on visible_columns ending in
		/// a comma, as actSave_Execute writes it: with "Name,Phone," the search text is
		/// ",Name,Phone," and ",Phone," is found in it.
		/// </summary>
		private void LoadColumnsAndNameFormat()
		{
			string column = "";
			string found = string.Empty;
			string columns = frmMain.AvailableColumns;
			Settings settings = Settings.Default;
			while (columns.Length > 0)
			{
				column = frmMain.u.CutStrToken(ref columns, ref found, ",");
				// Columns already visible stay out of Available, so each name sits in one list
				// only. Whole entries are compared, so "City" is not taken for "Company City".
				if (("," + settings.visible_columns).IndexOf("," + column + ",") == -1)
				{
					this.lbAvailable.Items.Add(column);
				}
			}
			columns = settings.visible_columns;
			while (columns.Length > 0)
			{
				column = frmMain.u.CutStrToken(ref columns, ref found, ",");
				this.lbVisible.Items.Add(column);
			}
			// Any stored format other than exactly "first_name,last_name" shows as Last + First.
			this.rbtnNameFirst.Checked = (settings.name_format == "first_name,last_name");
			this.rbtnNameLast.Checked = !this.rbtnNameFirst.Checked;
		}
		
		private void actSave_Execute(object sender, EventArgs e)
		{
			Settings settings = Settings.Default;
			if (this.rbtnNameFirst.Checked)
			{
				settings.name_format = "first_name,last_name";
			}
			else
			{
				settings.name_format = "last_name,first_name";
			}
			// Every entry gets a trailing comma, so Name then Phone is stored as "Name,Phone,";
			// the check on load depends on that last comma.
			settings.visible_columns = "";
			for (int i = 0; i < this.lbVisible.Items.Count; i++)
			{
				settings.visible_columns += this.lbVisible.Items[i] + ",";
			}
			settings.Save();
		}
		
		/// <summary>
		/// The two handlers keep the buttons opposite. The second assignment finds the value
		/// already set and raises no further event.
		/// </summary>
		private void rbtnNameFirst_CheckedChanged(object sender, EventArgs e)
		{
			this.rbtnNameLast.Checked = !this.rbtnNameFirst.Checked;
		}
		
		private void rbtnNameLast_CheckedChanged(object sender, EventArgs e)
		{
			this.rbtnNameFirst.Checked = !this.rbtnNameLast.Checked;
		}
		
		private void ListBox_MouseDown(object sender, MouseEventArgs e)
		{
			ListBox listBox = (ListBox)sender;
			// IndexFromPoint gives -1 below the last item, so a press on empty space starts no
			// drag.
			int index = listBox.IndexFromPoint(e.X, e.Y);
			if (index >= 0 && index < listBox.Items.Count)
			{
				string data = listBox.Items[index].ToString();
				base.DoDragDrop(data, DragDropEffects.Move);
			}
		}
		
		private void ListBox_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.Text))
			{
				e.Effect = DragDropEffects.Move;
				return;
			}
			e.Effect = DragDropEffects.None;
		}
		
		private void ListBox_DragDrop(object sender, DragEventArgs e)
		{
			ListBox listBox = (ListBox)sender;
			if (e.Data.GetDataPresent(DataFormats.StringFormat) && e.Effect == DragDropEffects.Move)
			{
				string column = (string)e.Data.GetData(DataFormats.StringFormat);
				// Only an item of exactly this text counts as present and blocks the drop.
				bool present = listBox.FindStringExact(column) > -1;
				// Drag coordinates are screen coordinates, unlike the mouse-down ones, so they are
				// converted to list coordinates first.
				Point client = listBox.PointToClient(new System.Drawing.Point(e.X, e.Y));
				int index = listBox.IndexFromPoint(client);
				if (!present && column != "Name")
				{
					if (index > -1)
					{
						listBox.Items.Insert(index, column);
						return;
					}
					listBox.Items.Add(column);
				}
			}
		}
		
		/// <summary>
		/// Hovering a list removes the dragged text from it. This is how an entry leaves its source
		/// list, and how a reorder within Visible gets past the presence check on drop.
		/// </summary>
		private void lbAvailable_DragOver(object sender, DragEventArgs e)
		{
			ListBox listBox = (ListBox)sender;
			if (e.Effect == DragDropEffects.Move)
			{
				listBox.Items.Remove((string)e.Data.GetData(DataFormats.Text));
			}
		}
		
		private void lbVisible_DragOver(object sender, DragEventArgs e)
		{
			ListBox listBox = (ListBox)sender;
			string column = (string)e.Data.GetData(DataFormats.StringFormat);
			// Name is never removed from Visible, and ListBox_DragDrop never adds it elsewhere, so
			// it stays visible.
			if (e.Effect == DragDropEffects.Move && column != "Name")
			{
				listBox.Items.Remove((string)e.Data.GetData(DataFormats.Text));
			}
		}
		
		private void lblSetDefault_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.lbAvailable.Items.Clear();
			this.lbVisible.Items.Clear();
			Settings settings = Settings.Default;
			string visibleColumns = settings.visible_columns;
			string nameFormat = settings.name_format;
			// The defaults sit in the settings only long enough for LoadColumnsAndNameFormat to
			// read them.
			settings.visible_columns = frmMain.DefaultColumns;
			settings.name_format = "first_name,last_name";
			this.LoadColumnsAndNameFormat();
			// The defaults only fill the lists: Save stores them, Cancel keeps the settings as
			// they were.
			settings.visible_columns = visibleColumns;
			settings.name_format = nameFormat;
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
			this.components = new Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmColumnSetup));
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.btnCancel = new Button();
			this.imageList1 = new ImageList(this.components);
			this.btnSave = new Button();
			this.panel1 = new Panel();
			this.lblSetDefault = new LinkLabel();
			this.tableLayoutPanelMain = new TableLayoutPanel();
			this.gbNameFormat = new GroupBox();
			this.rbtnNameFirst = new RadioButton();
			this.rbtnNameLast = new RadioButton();
			this.label1 = new Label();
			this.splitContainer1 = new SplitContainer();
			this.groupBoxRight = new GroupBox();
			this.lbAvailable = new ListBox();
			this.groupBoxLeft = new GroupBox();
			this.lbVisible = new ListBox();
			this.actionList1 = new ActionList();
			this.actSave = new Crad.Windows.Forms.Actions.Action();
			this.tableLayoutPanel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tableLayoutPanelMain.SuspendLayout();
			this.gbNameFormat.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.groupBoxRight.SuspendLayout();
			this.groupBoxLeft.SuspendLayout();
			((ISupportInitialize)this.actionList1).BeginInit();
			base.SuspendLayout();
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 57.64706f));
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 42.35294f));
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 94f));
			TableLayoutPanelCellPosition position = new TableLayoutPanelCellPosition(2, 0);
			this.tableLayoutPanel2.Controls.Add(this.btnCancel, position.Column, position.Row);
			position = new TableLayoutPanelCellPosition(1, 0);
			this.tableLayoutPanel2.Controls.Add(this.btnSave, position.Column, position.Row);
			this.tableLayoutPanel2.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel2.Dock = DockStyle.Bottom;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 501);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(342, 32);
			this.tableLayoutPanel2.TabIndex = 9;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCancel.ImageIndex = 2;
			this.btnCancel.ImageList = this.imageList1;
			this.btnCancel.Location = new System.Drawing.Point(250, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(85, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "  &Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = Color.Magenta;
			this.imageList1.Images.SetKeyName(0, "save16_d.bmp");
            this.imageList1.Images.SetKeyName(1, "save16_h.bmp");
            this.imageList1.Images.SetKeyName(2, "CancelNew1.bmp");
			this.actionList1.SetAction(this.btnSave, this.actSave);
			this.btnSave.DialogResult = DialogResult.OK;
			this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSave.ImageIndex = 1;
			this.btnSave.ImageList = this.imageList1;
			this.btnSave.Location = new System.Drawing.Point(145, 3);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(85, 23);
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "  &Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new EventHandler(this.actSave_Execute);
			this.panel1.Controls.Add(this.lblSetDefault);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(136, 26);
			this.panel1.TabIndex = 4;
			this.lblSetDefault.AutoSize = true;
			this.lblSetDefault.Location = new System.Drawing.Point(6, 5);
			this.lblSetDefault.Name = "lblSetDefault";
			this.lblSetDefault.Size = new System.Drawing.Size(82, 13);
			this.lblSetDefault.TabIndex = 0;
			this.lblSetDefault.TabStop = true;
			this.lblSetDefault.Text = "Reset to default";
			this.lblSetDefault.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblSetDefault_LinkClicked);
			this.tableLayoutPanelMain.ColumnCount = 1;
			this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			position = new TableLayoutPanelCellPosition(0, 0);
			this.tableLayoutPanelMain.Controls.Add(this.gbNameFormat, position.Column, position.Row);
			position = new TableLayoutPanelCellPosition(0, 1);
			this.tableLayoutPanelMain.Controls.Add(this.label1, position.Column, position.Row);
			this.tableLayoutPanelMain.Dock = DockStyle.Top;
			this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
			this.tableLayoutPanelMain.RowCount = 2;
			this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 50f));
			this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 64f));
			this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
			this.tableLayoutPanelMain.Size = new System.Drawing.Size(342, 117);
			this.tableLayoutPanelMain.TabIndex = 10;
			this.gbNameFormat.Controls.Add(this.rbtnNameFirst);
			this.gbNameFormat.Controls.Add(this.rbtnNameLast);
			this.gbNameFormat.Dock = DockStyle.Fill;
			this.gbNameFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.gbNameFormat.ForeColor = System.Drawing.Color.Blue;
			this.gbNameFormat.Location = new System.Drawing.Point(3, 3);
			this.gbNameFormat.Name = "gbNameFormat";
			this.gbNameFormat.Size = new System.Drawing.Size(336, 44);
			this.gbNameFormat.TabIndex = 1;
			this.gbNameFormat.TabStop = false;
			this.gbNameFormat.Text = " Show Name as : ";
			this.rbtnNameFirst.AutoSize = true;
			this.rbtnNameFirst.Checked = true;
			this.rbtnNameFirst.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.rbtnNameFirst.ForeColor = SystemColors.ControlText;
			this.rbtnNameFirst.Location = new System.Drawing.Point(9, 19);
			this.rbtnNameFirst.Name = "rbtnNameFirst";
			this.rbtnNameFirst.Size = new System.Drawing.Size(82, 17);
			this.rbtnNameFirst.TabIndex = 3;
			this.rbtnNameFirst.TabStop = true;
			this.rbtnNameFirst.Text = "(First + Last)";
			this.rbtnNameFirst.UseVisualStyleBackColor = true;
			this.rbtnNameFirst.CheckedChanged += new EventHandler(this.rbtnNameFirst_CheckedChanged);
			this.rbtnNameLast.AutoSize = true;
			this.rbtnNameLast.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.rbtnNameLast.ForeColor = SystemColors.ControlText;
			this.rbtnNameLast.Location = new System.Drawing.Point(126, 19);
			this.rbtnNameLast.Name = "rbtnNameLast";
			this.rbtnNameLast.Size = new System.Drawing.Size(82, 17);
			this.rbtnNameLast.TabIndex = 2;
			this.rbtnNameLast.Text = "(Last + First)";
			this.rbtnNameLast.UseVisualStyleBackColor = true;
			this.rbtnNameLast.CheckedChanged += new EventHandler(this.rbtnNameLast_CheckedChanged);
			this.label1.AutoSize = true;
			this.label1.Dock = DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(3, 50);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(336, 67);
			this.label1.TabIndex = 2;
			this.label1.Text = "To set up visible columns, drag and drop column names between two lists. You may also rearrange order of columns within list of Visible Columns.\nNote: column \"Name\" is not allowed to remove";
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 117);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.groupBoxRight);
			this.splitContainer1.Panel2.Controls.Add(this.groupBoxLeft);
			this.splitContainer1.Size = new System.Drawing.Size(342, 384);
			this.splitContainer1.SplitterDistance = 170;
			this.splitContainer1.TabIndex = 11;
			this.groupBoxRight.Controls.Add(this.lbAvailable);
			this.groupBoxRight.Dock = DockStyle.Fill;
			this.groupBoxRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.groupBoxRight.ForeColor = System.Drawing.Color.Blue;
			this.groupBoxRight.Location = new System.Drawing.Point(0, 0);
			this.groupBoxRight.Name = "groupBoxRight";
			this.groupBoxRight.Size = new System.Drawing.Size(170, 384);
			this.groupBoxRight.TabIndex = 5;
			this.groupBoxRight.TabStop = false;
			this.groupBoxRight.Text = " Available Columns : ";
			this.lbAvailable.AllowDrop = true;
			this.lbAvailable.Dock = DockStyle.Fill;
			this.lbAvailable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.lbAvailable.FormattingEnabled = true;
			this.lbAvailable.Location = new System.Drawing.Point(3, 16);
			this.lbAvailable.Name = "lbAvailable";
			this.lbAvailable.Size = new System.Drawing.Size(164, 355);
			this.lbAvailable.TabIndex = 0;
			this.lbAvailable.DragOver += new DragEventHandler(this.lbAvailable_DragOver);
			this.lbAvailable.DragDrop += new DragEventHandler(this.ListBox_DragDrop);
			this.lbAvailable.MouseDown += new MouseEventHandler(this.ListBox_MouseDown);
			this.lbAvailable.DragEnter += new DragEventHandler(this.ListBox_DragEnter);
			this.groupBoxLeft.Controls.Add(this.lbVisible);
			this.groupBoxLeft.Dock = DockStyle.Fill;
			this.groupBoxLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.groupBoxLeft.ForeColor = System.Drawing.Color.Blue;
			this.groupBoxLeft.Location = new System.Drawing.Point(0, 0);
			this.groupBoxLeft.Name = "groupBoxLeft";
			this.groupBoxLeft.Size = new System.Drawing.Size(168, 384);
			this.groupBoxLeft.TabIndex = 2;
			this.groupBoxLeft.TabStop = false;
			this.groupBoxLeft.Text = " Visible Columns : ";
			this.lbVisible.AllowDrop = true;
			this.lbVisible.Dock = DockStyle.Fill;
			this.lbVisible.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
			this.lbVisible.FormattingEnabled = true;
			this.lbVisible.Location = new System.Drawing.Point(3, 16);
			this.lbVisible.Name = "lbVisible";
			this.lbVisible.Size = new System.Drawing.Size(162, 355);
			this.lbVisible.TabIndex = 1;
			this.lbVisible.DragOver += new DragEventHandler(this.lbVisible_DragOver);
			this.lbVisible.DragDrop += new DragEventHandler(this.ListBox_DragDrop);
			this.lbVisible.MouseDown += new MouseEventHandler(this.ListBox_MouseDown);
			this.lbVisible.DragEnter += new DragEventHandler(this.ListBox_DragEnter);
			this.actionList1.Actions.Add(this.actSave);
			this.actionList1.ContainerControl = this;
			this.actSave.Text = "  &Save";
			this.actSave.ToolTipText = "Save";
			this.actSave.Execute += new EventHandler(this.actSave_Execute);
			base.AcceptButton = this.btnSave;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new System.Drawing.Size(342, 533);
			base.Controls.Add(this.splitContainer1);
			base.Controls.Add(this.tableLayoutPanelMain);
			base.Controls.Add(this.tableLayoutPanel2);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmColumnSetup";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Set Grid Columns";
			base.Load += new EventHandler(this.frmColumnSetup_Load);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tableLayoutPanelMain.ResumeLayout(false);
			this.tableLayoutPanelMain.PerformLayout();
			this.gbNameFormat.ResumeLayout(false);
			this.gbNameFormat.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.groupBoxRight.ResumeLayout(false);
			this.groupBoxLeft.ResumeLayout(false);
			((ISupportInitialize)this.actionList1).EndInit();
			base.ResumeLayout(false);
		}
	}
}
