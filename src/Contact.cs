/*
 * Maps one contact between the database and a plain object through the shared connection
 * frmMain.conn. GetByID runs a parameterized query and hands its first row to GetFromDataRow,
 * which copies each column into a field and turns b_day_known, custom_1 and custom_2 into
 * BirthDate, IsSender and AddressType. Save goes the other way. It builds one column list and one
 * value list in the same order, binds them as positional parameters, and chooses INSERT or UPDATE
 * by IsNew. GroupName and FullName are only read from CONTACT_LIST; Save never writes them.
 */
using System;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace EZContactBook
{
    /// <summary>
    /// Which of a contact's two addresses is meant. HomeAddress is another name for Personal.
    /// </summary>
    public enum AddressType
    {
        /// <summary>
        /// The default, used when custom_2 holds neither "Personal" nor "Business"; Save stores it
        /// back as an empty string.
        /// </summary>
        Unknown,
        Personal,
        Business,
        /// <summary>
        /// Has the same value as Personal, so a comparison with either name matches the same
        /// contacts.
        /// </summary>
        HomeAddress = Personal
    }

    /// <summary>
    /// frmEditContact.Initialize makes a blank contact for New and loads the stored one by ID for
    /// Edit.
    /// </summary>
    public enum EditorMode
    {
        New,
        Edit
    }

    /// <summary>
    /// One row of the contacts table. Text fields are never null; a contact without a birthday
    /// has BirthDate DateTime.MinValue.
    /// </summary>
    public class Contact
    {
        /// <summary>
        /// Stays -1 until Save inserts the row and reads the generated id back; IsNew, not this
        /// value, decides between INSERT and UPDATE.
        /// </summary>
        public int ID = -1;
        public int GroupID;
        public string GroupName = String.Empty;
        public bool IsNew = true;
        public string FirstName = String.Empty;
        public string LastName = String.Empty;
        public string HomePhoneNo = String.Empty;
        public string HomeCellNo = String.Empty;
        public string HomeEmail1 = String.Empty;
        public string HomeEmail2 = String.Empty;
        public string HomeWebPage = String.Empty;
        public string HomeStreetAddress1 = String.Empty;
        public string HomeStreetAddress2 = String.Empty;
        public string HomeCity = String.Empty;
        public string HomeStateProv = String.Empty;
        public string HomeZIPPostal = String.Empty;
        public string HomeCountry = String.Empty;
        public DateTime BirthDate = DateTime.MinValue;
        /// <summary>
        /// Save writes this as 1 or 0, and GetFromDataRow reads b_day only when it is set, so a
        /// stored b_day without the flag is ignored.
        /// </summary>
        public bool BirthDateKnown;
        /// <summary>
        /// frmEditContact keeps this within 0 to 365 before saving.
        /// </summary>
        public int RemindDays;
        public string WorkTitle = String.Empty;
        public string WorkCompany = String.Empty;
        public string WorkDepartment = String.Empty;
        public string WorkPhoneNo = String.Empty;
        public string WorkExt = String.Empty;
        public string WorkTollFree = String.Empty;
        public string WorkCellNo = String.Empty;
        public string WorkFax = String.Empty;
        public string WorkEmail = String.Empty;
        public string WorkWebPage = String.Empty;
        public string WorkStreetAddress1 = String.Empty;
        public string WorkStreetAddress2 = String.Empty;
        public string WorkCity = String.Empty;
        public string WorkStateProv = String.Empty;
        public string WorkZIPPostal = String.Empty;
        public string WorkCountry = String.Empty;
        public string Notes = String.Empty;
        /// <summary>
        /// Save never sends this field: each save writes DateTime.Now to last_modified, and a null
        /// column leaves this at MinValue.
        /// </summary>
        public DateTime LastModified = DateTime.MinValue;
        /// <summary>
        /// The stored address type (custom_2); Unknown when none was chosen.
        /// </summary>
        public AddressType AddressType = AddressType.Unknown;
        /// <summary>
        /// The contact's address is the sender's on envelopes (custom_1 holds its type then).
        /// </summary>
        public bool IsSender;

        /// <summary>
        /// Also true for HomeAddress, since it shares Personal's value.
        /// </summary>
        public bool IsPersonal
        {
            get { return AddressType == AddressType.Personal; }
        }

        /// <summary>
        /// First and last name in the order the name_format setting gives, as CONTACT_LIST forms
        /// them.
        /// </summary>
        public string FullName = String.Empty;

        public static Contact GetByID(int AContactID)
        {
            FbCommand cmd = new FbCommand("SELECT * FROM CONTACT_LIST WHERE id = ?", frmMain.conn);
            cmd.Parameters.Add("id", FbDbType.Integer).Value = AContactID;
            DataTable tbl = new DataTable();
            new FbDataAdapter(cmd).Fill(tbl);
            // Precondition: a row with this id must exist, because an empty table makes Rows[0]
            // throw rather than return null.
            return GetFromDataRow(tbl.Rows[0]);
        }

        /// <summary>
        /// Reads a row of CONTACT_LIST.
        /// </summary>
        public static Contact GetFromDataRow(DataRow ARow)
        {
            Contact c = new Contact();
            c.IsNew = false;
            c.ID = UUtils.GetIntValue(ARow["id"]);
            c.GroupID = UUtils.GetIntValue(ARow["category_id"]);
            c.GroupName = UUtils.GetStrValue(ARow["category"]).Trim();
            c.FirstName = UUtils.GetStrValue(ARow["first_name"]);
            c.LastName = UUtils.GetStrValue(ARow["last_name"]);
            // Any name_format other than exactly "first_name,last_name" picks last_first_name; for
            // example "last_name,first_name" reads that column.
            c.FullName = UUtils.GetStrValue(ARow[Properties.Settings.Default.name_format == "first_name,last_name" ? "first_last_name" : "last_first_name"]);
            c.HomePhoneNo = UUtils.GetStrValue(ARow["h_phone_no"]);
            c.HomeCellNo = UUtils.GetStrValue(ARow["h_cell_no"]);
            c.HomeEmail1 = UUtils.GetStrValue(ARow["h_email_1"]);
            c.HomeEmail2 = UUtils.GetStrValue(ARow["h_email_2"]);
            c.HomeWebPage = UUtils.GetStrValue(ARow["h_web_page"]);
            c.HomeStreetAddress1 = UUtils.GetStrValue(ARow["h_street_address1"]);
            c.HomeStreetAddress2 = UUtils.GetStrValue(ARow["h_street_address2"]);
            c.HomeCity = UUtils.GetStrValue(ARow["h_city"]);
            c.HomeStateProv = UUtils.GetStrValue(ARow["h_state_prov"]);
            c.HomeZIPPostal = UUtils.GetStrValue(ARow["h_zip_postal"]);
            c.HomeCountry = UUtils.GetStrValue(ARow["h_country"]);
            c.BirthDateKnown = UUtils.GetBoolValue(ARow["b_day_known"]);
            // The cast runs only when the flag is set, so an unknown birthday never reads b_day.
            c.BirthDate = c.BirthDateKnown ? (DateTime)ARow["b_day"] : DateTime.MinValue;
            c.RemindDays = UUtils.GetIntValue(ARow["b_day_remind_days"]);
            c.WorkTitle = UUtils.GetStrValue(ARow["w_title"]);
            c.WorkCompany = UUtils.GetStrValue(ARow["w_company"]);
            c.WorkDepartment = UUtils.GetStrValue(ARow["w_department"]);
            c.WorkPhoneNo = UUtils.GetStrValue(ARow["w_phone_no"]);
            c.WorkExt = UUtils.GetStrValue(ARow["w_extension"]);
            c.WorkTollFree = UUtils.GetStrValue(ARow["w_toll_free"]);
            c.WorkCellNo = UUtils.GetStrValue(ARow["w_cell_no"]);
            c.WorkFax = UUtils.GetStrValue(ARow["w_fax"]);
            c.WorkEmail = UUtils.GetStrValue(ARow["w_email"]);
            c.WorkWebPage = UUtils.GetStrValue(ARow["w_web_page"]);
            c.WorkStreetAddress1 = UUtils.GetStrValue(ARow["w_street_address_1"]);
            c.WorkStreetAddress2 = UUtils.GetStrValue(ARow["w_street_address_2"]);
            c.WorkCity = UUtils.GetStrValue(ARow["w_city"]);
            c.WorkStateProv = UUtils.GetStrValue(ARow["w_state_prov"]);
            c.WorkZIPPostal = UUtils.GetStrValue(ARow["w_zip_postal"]);
            c.WorkCountry = UUtils.GetStrValue(ARow["w_country"]);
            c.Notes = UUtils.GetStrValue(ARow["notes"]);
            // last_modified may be null, so it is cast only when a value is present.
            if (ARow["last_modified"] != DBNull.Value) c.LastModified = (DateTime)ARow["last_modified"];
            // Any non-empty custom_1 marks the sender, whatever text it holds.
            c.IsSender = UUtils.GetStrValue(ARow["custom_1"]).Length > 0;
            string addressType = UUtils.GetStrValue(ARow["custom_2"]);
            // Only the exact strings "Personal" and "Business" are recognized; anything else,
            // including other letter case, leaves AddressType Unknown.
            if (addressType == "Personal") c.AddressType = AddressType.Personal;
            else if (addressType == "Business") c.AddressType = AddressType.Business;
            return c;
        }

        /// <summary>
        /// Inserts a new contact and reads back its ID, or updates the stored one. Marking a
        /// sender takes the mark off any other contact.
        /// </summary>
        public void Save()
        {
            // This list must match values below item by item, because both INSERT and UPDATE bind
            // parameters by position.
            string[] columns = { "category_id", "first_name", "last_name", "h_phone_no", "h_cell_no",
                "h_email_1", "h_email_2", "h_web_page", "h_street_address1", "h_street_address2", "h_city",
                "h_state_prov", "h_zip_postal", "h_country", "b_day", "b_day_known", "b_day_remind_days",
                "w_title", "w_company", "w_department", "w_phone_no", "w_extension", "w_toll_free",
                "w_cell_no", "w_fax", "w_email", "w_web_page", "w_street_address_1", "w_street_address_2",
                "w_city", "w_state_prov", "w_zip_postal", "w_country", "notes", "custom_1", "custom_2",
                "last_modified" };
            // Unknown becomes an empty string so that GetFromDataRow reads it back as Unknown.
            string addressType = AddressType == AddressType.Unknown ? "" : AddressType.ToString();
            // custom_1 gets the address type only for the sender: a Business sender stores
            // "Business" in both custom_1 and custom_2, while a non-sender stores "" in custom_1.
            object[] values = { GroupID, FirstName, LastName, HomePhoneNo, HomeCellNo,
                HomeEmail1, HomeEmail2, HomeWebPage, HomeStreetAddress1, HomeStreetAddress2, HomeCity,
                HomeStateProv, HomeZIPPostal, HomeCountry, BirthDateKnown ? BirthDate : DateTime.MinValue, BirthDateKnown ? 1 : 0, RemindDays,
                WorkTitle, WorkCompany, WorkDepartment, WorkPhoneNo, WorkExt, WorkTollFree,
                WorkCellNo, WorkFax, WorkEmail, WorkWebPage, WorkStreetAddress1, WorkStreetAddress2,
                WorkCity, WorkStateProv, WorkZIPPostal, WorkCountry, Notes, IsSender ? addressType : "", addressType,
                DateTime.Now };
            FbCommand cmd = new FbCommand();
            cmd.Connection = frmMain.conn;
            // Clears the mark from every other row first, so at most one row keeps a non-empty
            // custom_1; for a new contact ID is still -1, so every row is cleared.
            if (IsSender)
            {
                cmd.CommandText = "UPDATE contacts SET custom_1 = '' WHERE id <> ?";
                cmd.Parameters.Add("id", FbDbType.Integer).Value = ID;
                cmd.ExecuteNonQuery();
                // The command is reused below, so this parameter must be removed before the main
                // statement adds its own.
                cmd.Parameters.Clear();
            }
            if (IsNew)
            {
                // Makes one ? per column, so 37 columns give 37 placeholders; RETURNING id makes
                // ExecuteScalar below return the new key.
                cmd.CommandText = "INSERT INTO contacts (" + string.Join(", ", columns) + ") VALUES ("
                    + string.Join(", ", Array.ConvertAll(columns, col => "?")) + ") RETURNING id";
            }
            else
            {
                // Each column becomes "name = ?", and the trailing WHERE id = ? takes the
                // parameter added last.
                cmd.CommandText = "UPDATE contacts SET " + string.Join(", ", Array.ConvertAll(columns, col => col + " = ?"))
                    + " WHERE id = ?";
            }
            foreach (object value in values)
            {
                cmd.Parameters.Add(new FbParameter() { Value = value });
            }
            if (IsNew)
            {
                // From here the object counts as stored, so a second Save updates the same row
                // instead of inserting again.
                ID = (int)cmd.ExecuteScalar();
                IsNew = false;
            }
            else
            {
                // Added after the column values because it binds to the final placeholder.
                cmd.Parameters.Add("id", FbDbType.Integer).Value = ID;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
