/*
 * Builds one text box for each editable text column listed in frmMain.FieldMap, and moves a
 * Contact's fields in and out of these boxes by reflection through the column-to-field table
 * ContactFields. Initialize must run before the form is shown: it picks or creates currContact and
 * fills every control. The OK handler reads the controls back and normalizes phone numbers,
 * birthday year and reminder days. It then saves the contact and only after that sets
 * DialogResult, while Cancel closes through its own DialogResult without saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace EZContactBook
{
	/// <summary>
	/// Edits one contact. Initialize loads (Edit) or makes (New) currContact; OK copies the
	/// controls into it and saves it, Cancel leaves it and the database as they were.
	/// </summary>
	public class frmEditContact : Form
	{
		private IContainer components;
		private Label lblGroup;
		private ComboBox cbGroup;
		private CheckBox chkBirthdayKnown;
		private DateTimePicker dtpBirthday;
		private Label lblRemind;
		private NumericUpDown nudRemindDays;
		private Label lblRemindDays;
		private Label lblAddressType;
		private RadioButton rbPersonal;
		private RadioButton rbBusiness;
		private CheckBox chkSender;
		private Label lblNotes;
		private TextBox txtNotes;
		private Button btnOK;
		private Button btnCancel;
		// One box per FieldMap column that is edited as plain text, keyed by column name.
		private Dictionary<string, TextBox> fieldBoxes = new Dictionary<string, TextBox>();
		public Contact currContact;

		// Column name -> Contact field for the text boxes.
		private static readonly Dictionary<string, string> ContactFields = new Dictionary<string, string>
		{
			{ "first_name", "FirstName" }, { "last_name", "LastName" },
			{ "h_phone_no", "HomePhoneNo" }, { "h_cell_no", "HomeCellNo" },
			{ "h_email_1", "HomeEmail1" }, { "h_email_2", "HomeEmail2" }, { "h_web_page", "HomeWebPage" },
			{ "h_street_address1", "HomeStreetAddress1" }, { "h_street_address2", "HomeStreetAddress2" },
			{ "h_city", "HomeCity" }, { "h_state_prov", "HomeStateProv" }, { "h_zip_postal", "HomeZIPPostal" },
			{ "h_country", "HomeCountry" },
			{ "w_title", "WorkTitle" }, { "w_company", "WorkCompany" }, { "w_department", "WorkDepartment" },
			{ "w_phone_no", "WorkPhoneNo" }, { "w_extension", "WorkExt" }, { "w_toll_free", "WorkTollFree" },
			{ "w_cell_no", "WorkCellNo" }, { "w_fax", "WorkFax" }, { "w_email", "WorkEmail" },
			{ "w_web_page", "WorkWebPage" },
			{ "w_street_address_1", "WorkStreetAddress1" }, { "w_street_address_2", "WorkStreetAddress2" },
			{ "w_city", "WorkCity" }, { "w_state_prov", "WorkStateProv" }, { "w_zip_postal", "WorkZIPPostal" },
			{ "w_country", "WorkCountry" }
		};

		public frmEditContact()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// The font of the text the user types (text boxes, notes and the group list).
		/// </summary>
		public Font EditorFont
		{
			// Walks only the form's direct children; this reaches every text box and the group
			// list because all of them are added straight to the form.
			set
			{
				foreach (Control c in this.Controls)
				{
					if (c is TextBox || c is ComboBox) c.Font = value;
				}
			}
		}

		/// <summary>
		/// groupId is used only for New, and contactId only for Edit, where it must name an
		/// existing row.
		/// </summary>
		public void Initialize(EditorMode mode, int contactId, int groupId)
		{
			if (mode == EditorMode.New)
			{
				this.currContact = new Contact();
				this.currContact.GroupID = groupId;
				this.Text = "New Contact";
			}
			else
			{
				this.currContact = Contact.GetByID(contactId);
				this.Text = "Edit Contact";
			}
			Contact c = this.currContact;
			foreach (KeyValuePair<string, TextBox> kvp in this.fieldBoxes)
			{
				// The field named in ContactFields must exist on Contact and hold a string, or
				// GetValue or this cast fails.
				string value = (string)typeof(Contact).GetField(ContactFields[kvp.Key]).GetValue(c);
				kvp.Value.Text = frmMain.u.IsFieldPhoneNo(kvp.Key) ? UUtils.FormatPhoneNo(value) : value;
			}
			this.cbGroup.Items.Clear();
			for (int i = 0; i < frmMain.slGroups.Count; i++)
			{
				Group g = (Group)frmMain.slGroups.Objects(i);
				this.cbGroup.Items.Add(g.Name);
				// Combo index i matches slGroups index i because items are added in that order,
				// and btnOK_Click relies on this to map the selection back to a group; with no
				// match nothing is selected after Items.Clear.
				if (g.ID == c.GroupID) this.cbGroup.SelectedIndex = i;
			}
			this.chkBirthdayKnown.Checked = c.BirthDateKnown;
			if (c.BirthDateKnown)
			{
				// The picker cannot show year 1 (year unknown); such a date is shown in this year.
				DateTime d = c.BirthDate;
				// For example, a stored 0001-03-15 is shown as March 15 of this year; Math.Min
				// caps the day at the month's length, so a 29 February becomes the 28th in a
				// non-leap year.
				if (d < this.dtpBirthday.MinDate)
					d = new DateTime(DateTime.Today.Year, d.Month, Math.Min(d.Day, DateTime.DaysInMonth(DateTime.Today.Year, d.Month)));
				this.dtpBirthday.Value = d;
			}
			// Clamped into the control's 0 to 365 range, since setting Value outside Minimum and
			// Maximum throws.
			this.nudRemindDays.Value = Math.Max(0, Math.Min(365, c.RemindDays));
			this.rbPersonal.Checked = c.AddressType == AddressType.Personal;
			this.rbBusiness.Checked = c.AddressType == AddressType.Business;
			this.chkSender.Checked = c.IsSender;
			this.txtNotes.Text = c.Notes;
			// Called directly because setting Checked to the value it already has raises no
			// CheckedChanged, which would leave the picker and days box enabled for an unknown
			// birthday.
			this.chkBirthdayKnown_CheckedChanged(this, EventArgs.Empty);
		}

		private void chkBirthdayKnown_CheckedChanged(object sender, EventArgs e)
		{
			this.dtpBirthday.Enabled = this.chkBirthdayKnown.Checked;
			this.nudRemindDays.Enabled = this.chkBirthdayKnown.Checked;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			Contact c = this.currContact;
			foreach (KeyValuePair<string, TextBox> kvp in this.fieldBoxes)
			{
				string value = kvp.Value.Text.Trim();
				// Phone numbers are stored as digits only, as the import stores them.
				if (frmMain.u.IsFieldPhoneNo(kvp.Key)) value = UUtils.NumbersOnly(value);
				typeof(Contact).GetField(ContactFields[kvp.Key]).SetValue(c, value);
			}
			if (this.cbGroup.SelectedIndex > -1)
			{
				Group g = (Group)frmMain.slGroups.Objects(this.cbGroup.SelectedIndex);
				c.GroupID = g.ID;
				c.GroupName = g.Name;
			}
			c.BirthDateKnown = this.chkBirthdayKnown.Checked;
			// An unknown birthday gets MinValue, whose year 1 never equals the current year, so
			// the step below leaves it alone. A known date of 4 May this year is stored as
			// 0001-05-04, while 4 May 1990 is kept as it is.
			c.BirthDate = c.BirthDateKnown ? this.dtpBirthday.Value.Date : DateTime.MinValue;
			// As the import does: a date in the current year means the year was not given, and it
			// is stored with year 1 (year unknown).
			if (c.BirthDate.Year == DateTime.Now.Year)
				c.BirthDate = new DateTime(DateTime.MinValue.Year, c.BirthDate.Month, c.BirthDate.Day);
			// Mono's NumericUpDown can leave typed digits out of Value, so the shown text is read.
			int days;
			// For example, typed "400" gives 365, "-3" gives 0, and text that is not a number
			// falls back to Value.
			c.RemindDays = int.TryParse(this.nudRemindDays.Text, out days) ? Math.Max(0, Math.Min(365, days)) : (int)this.nudRemindDays.Value;
			c.Notes = this.txtNotes.Text;
			if (this.rbPersonal.Checked)
				c.AddressType = AddressType.Personal;
			else if (this.rbBusiness.Checked)
				c.AddressType = AddressType.Business;
			else
				c.AddressType = AddressType.Unknown;
			c.IsSender = this.chkSender.Checked;
			// A sender needs an address type; custom_1 holds it.
			if (c.IsSender && c.AddressType == AddressType.Unknown) c.AddressType = AddressType.Personal;
			// Saving comes before DialogResult is set, so an exception from Save leaves the dialog
			// open with the user's input still in it.
			c.Save();
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The phone test comes first, so a phone column always gets 20 whatever its name ends
		/// with. Otherwise w_web_page gets 100, h_state_prov 3, w_zip_postal and w_extension 10,
		/// and every other column 50.
		/// </summary>
		private static int MaxLengthOf(string AColumn)
		{
			if (frmMain.u.IsFieldPhoneNo(AColumn)) return 20;
			if (AColumn.EndsWith("web_page")) return 100;
			if (AColumn.EndsWith("state_prov")) return 3;
			if (AColumn.EndsWith("zip_postal") || AColumn == "w_extension") return 10;
			return 50;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each text row is 26 pixels tall, so the nth personal field sits at y = 44 + 26 * (n -
		/// 1). If FieldMap lists all 13 personal columns, the last box sits at 356, above the
		/// birthday row at 382. The generated boxes take tab indexes from 1, and the fixed controls
		/// start at 40.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblGroup = new Label();
			this.cbGroup = new ComboBox();
			this.chkBirthdayKnown = new CheckBox();
			this.dtpBirthday = new DateTimePicker();
			this.lblRemind = new Label();
			this.nudRemindDays = new NumericUpDown();
			this.lblRemindDays = new Label();
			this.lblAddressType = new Label();
			this.rbPersonal = new RadioButton();
			this.rbBusiness = new RadioButton();
			this.chkSender = new CheckBox();
			this.lblNotes = new Label();
			this.txtNotes = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			((ISupportInitialize)this.nudRemindDays).BeginInit();
			base.SuspendLayout();
			this.lblGroup.Location = new Point(12, 15);
			this.lblGroup.Name = "lblGroup";
			this.lblGroup.AutoSize = true;
			this.lblGroup.Text = "Group :";
			this.cbGroup.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbGroup.Location = new Point(140, 12);
			this.cbGroup.Name = "cbGroup";
			this.cbGroup.Size = new Size(220, 21);
			this.cbGroup.TabIndex = 0;
			base.Controls.Add(this.lblGroup);
			base.Controls.Add(this.cbGroup);
			// Text fields from FieldMap: personal ones in the left column, business (w_) ones in the
			// right, one row of 26 pixels each, in FieldMap's order.
			int tab = 1;
			int rowLeft = 0, rowRight = 0;
			foreach (KeyValuePair<string, string> kvp in frmMain.FieldMap)
			{
				if (!ContactFields.ContainsKey(kvp.Value)) continue;
				bool business = kvp.Value.StartsWith("w_");
				int x = business ? 380 : 12;
				int y = 44 + 26 * (business ? rowRight++ : rowLeft++);
				Label lbl = new Label();
				lbl.Location = new Point(x, y + 3);
				lbl.Name = "lbl_" + kvp.Value;
				lbl.AutoSize = true;
				lbl.Text = kvp.Key + " :";
				TextBox txt = new TextBox();
				txt.Location = new Point(x + (business ? 160 : 128), y);
				txt.MaxLength = MaxLengthOf(kvp.Value);
				txt.Name = "txt_" + kvp.Value;
				txt.Size = new Size(business ? 208 : 220, 20);
				txt.TabIndex = tab++;
				base.Controls.Add(lbl);
				base.Controls.Add(txt);
				this.fieldBoxes.Add(kvp.Value, txt);
			}
			this.chkBirthdayKnown.Location = new Point(12, 382);
			this.chkBirthdayKnown.Name = "chkBirthdayKnown";
			this.chkBirthdayKnown.Size = new Size(125, 20);
			this.chkBirthdayKnown.TabIndex = 40;
			this.chkBirthdayKnown.Text = "Birthday known";
			this.chkBirthdayKnown.CheckedChanged += new EventHandler(this.chkBirthdayKnown_CheckedChanged);
			this.dtpBirthday.Format = DateTimePickerFormat.Long;
			this.dtpBirthday.Location = new Point(140, 382);
			this.dtpBirthday.Name = "dtpBirthday";
			this.dtpBirthday.Size = new Size(220, 20);
			this.dtpBirthday.TabIndex = 41;
			this.lblRemind.Location = new Point(12, 411);
			this.lblRemind.Name = "lblRemind";
			this.lblRemind.AutoSize = true;
			this.lblRemind.Text = "Remind";
			this.nudRemindDays.Location = new Point(140, 408);
			this.nudRemindDays.Maximum = 365;
			this.nudRemindDays.Name = "nudRemindDays";
			this.nudRemindDays.Size = new Size(60, 20);
			this.nudRemindDays.TabIndex = 42;
			this.lblRemindDays.Location = new Point(206, 411);
			this.lblRemindDays.Name = "lblRemindDays";
			this.lblRemindDays.AutoSize = true;
			this.lblRemindDays.Text = "days before";
			this.lblAddressType.Location = new Point(12, 467);
			this.lblAddressType.Name = "lblAddressType";
			this.lblAddressType.AutoSize = true;
			this.lblAddressType.Text = "Address type :";
			this.rbPersonal.Location = new Point(140, 464);
			this.rbPersonal.Name = "rbPersonal";
			this.rbPersonal.Size = new Size(90, 20);
			this.rbPersonal.TabIndex = 43;
			this.rbPersonal.Text = "Personal";
			this.rbBusiness.Location = new Point(240, 464);
			this.rbBusiness.Name = "rbBusiness";
			this.rbBusiness.Size = new Size(90, 20);
			this.rbBusiness.TabIndex = 44;
			this.rbBusiness.Text = "Business";
			this.chkSender.Location = new Point(380, 464);
			this.chkSender.Name = "chkSender";
			this.chkSender.Size = new Size(368, 20);
			this.chkSender.TabIndex = 45;
			this.chkSender.Text = "Use this address as a Sender address in envelopes";
			this.lblNotes.Location = new Point(12, 494);
			this.lblNotes.Name = "lblNotes";
			this.lblNotes.AutoSize = true;
			this.lblNotes.Text = "Notes :";
			this.txtNotes.AcceptsReturn = true;
			this.txtNotes.Location = new Point(12, 512);
			this.txtNotes.MaxLength = 4000;
			this.txtNotes.Multiline = true;
			this.txtNotes.Name = "txtNotes";
			this.txtNotes.ScrollBars = ScrollBars.Vertical;
			this.txtNotes.Size = new Size(736, 90);
			this.txtNotes.TabIndex = 46;
			this.btnOK.Location = new Point(592, 614);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 47;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(673, 614);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 48;
			this.btnCancel.Text = "&Cancel";
			base.AcceptButton = this.btnOK;
			base.CancelButton = this.btnCancel;
			base.ClientSize = new Size(760, 649);
			base.Controls.Add(this.chkBirthdayKnown);
			base.Controls.Add(this.dtpBirthday);
			base.Controls.Add(this.lblRemind);
			base.Controls.Add(this.nudRemindDays);
			base.Controls.Add(this.lblRemindDays);
			base.Controls.Add(this.lblAddressType);
			base.Controls.Add(this.rbPersonal);
			base.Controls.Add(this.rbBusiness);
			base.Controls.Add(this.chkSender);
			base.Controls.Add(this.lblNotes);
			base.Controls.Add(this.txtNotes);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.btnCancel);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmEditContact";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Contact";
			((ISupportInitialize)this.nudRemindDays).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
