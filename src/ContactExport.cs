/*
 * Turns one contact into a comma-separated text row, and can fill the same fields with the header
 * row instead. A caller fills an instance either with GetColumnTitles for the header or with
 * CopyFrom for a contact, then calls GetCsvString to join the fields. All three methods share only
 * the public string fields. GetCsvString reads them in one fixed order, so header and data rows
 * line up because both fill methods set the same fields.
 */
using System;

namespace EZContactBook {
    #region ContactExport class

    /// <summary>
    /// Each field holds one ready-to-write CSV cell. The class does no escaping of its own when
    /// joining, so anything placed in a field directly, rather than through CopyFrom, goes into the
    /// row as written.
    /// </summary>
    class ContactExport {

        #region Declaration(s)

        /// <summary>
        /// The 33 fields start as empty strings, so a field never set by a fill method still yields
        /// an empty cell rather than the text "null".
        /// </summary>
        public string GroupName = String.Empty;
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
        /// <summary>
        /// Stays empty on a fresh instance when the contact has no birth date, because CopyFrom
        /// sets it only for dates other than DateTime.MinValue.
        /// </summary>
        public string BirthDate = String.Empty;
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
        /// Filled by CopyFrom in every case, with no empty-date check like the one on BirthDate.
        /// </summary>
        public string LastModified = String.Empty;

        #endregion

        #region CopyFrom

        /// <summary>
        /// Text fields go through UUtils.EscapeCsvString and phone, cell, toll-free and fax fields
        /// through UUtils.FormatPhoneNo. The results are stored as they come back, and GetCsvString
        /// later joins them unchanged. The assignment order here differs from the column order,
        /// which is set only by GetCsvString.
        /// </summary>
        public void CopyFrom(Contact cont) {
            this.GroupName = UUtils.EscapeCsvString(cont.GroupName);
            this.FirstName = UUtils.EscapeCsvString(cont.FirstName);
            this.LastName = UUtils.EscapeCsvString(cont.LastName);
            // Phone-type fields are passed to UUtils.FormatPhoneNo rather than EscapeCsvString, so
            // whatever that helper returns is written into the row as is.
            this.HomePhoneNo = UUtils.FormatPhoneNo(cont.HomePhoneNo);
            this.HomeCellNo = UUtils.FormatPhoneNo(cont.HomeCellNo);
            this.HomeEmail1 = UUtils.EscapeCsvString(cont.HomeEmail1);
            this.HomeEmail2 = UUtils.EscapeCsvString(cont.HomeEmail2);
            this.HomeWebPage = UUtils.EscapeCsvString(cont.HomeWebPage);
            this.HomeStreetAddress1 = UUtils.EscapeCsvString(cont.HomeStreetAddress1);
            this.HomeStreetAddress2 = UUtils.EscapeCsvString(cont.HomeStreetAddress2);
            this.HomeStateProv = UUtils.EscapeCsvString(cont.HomeStateProv);
            this.HomeZIPPostal = UUtils.EscapeCsvString(cont.HomeZIPPostal);
            this.HomeCity = UUtils.EscapeCsvString(cont.HomeCity);
            this.HomeCountry = UUtils.EscapeCsvString(cont.HomeCountry);
            // DateTime.MinValue marks a missing birthday, and then the field is left as it was. On
            // an instance that already held the "Birthday" title or another contact's date, that
            // old text stays in the row.
            if (cont.BirthDate != DateTime.MinValue)
                this.BirthDate = cont.BirthDate.ToShortDateString();
            this.WorkTitle = UUtils.EscapeCsvString(cont.WorkTitle);
            this.WorkCompany = UUtils.EscapeCsvString(cont.WorkCompany);
            this.WorkDepartment = UUtils.EscapeCsvString(cont.WorkDepartment);
            this.WorkPhoneNo = UUtils.FormatPhoneNo(cont.WorkPhoneNo);
            this.WorkExt = UUtils.EscapeCsvString(cont.WorkExt);
            this.WorkTollFree = UUtils.FormatPhoneNo(cont.WorkTollFree);
            this.WorkCellNo = UUtils.FormatPhoneNo(cont.WorkCellNo);
            this.WorkFax = UUtils.FormatPhoneNo(cont.WorkFax);
            this.WorkEmail = UUtils.EscapeCsvString(cont.WorkEmail);
            this.WorkWebPage = UUtils.EscapeCsvString(cont.WorkWebPage);
            this.WorkStreetAddress1 = UUtils.EscapeCsvString(cont.WorkStreetAddress1);
            this.WorkStreetAddress2 = UUtils.EscapeCsvString(cont.WorkStreetAddress2);
            this.WorkCity = UUtils.EscapeCsvString(cont.WorkCity);
            this.WorkStateProv = UUtils.EscapeCsvString(cont.WorkStateProv);
            this.WorkZIPPostal = UUtils.EscapeCsvString(cont.WorkZIPPostal);
            this.WorkCountry = UUtils.EscapeCsvString(cont.WorkCountry);
            this.Notes = UUtils.EscapeCsvString(cont.Notes);
            // ToShortDateString uses the current culture's short date pattern, so the same date
            // may be written differently on machines with other regional settings.
            this.LastModified = cont.LastModified.ToShortDateString();
        }
        #endregion

        #region GetColumnTitles

        /// <summary>
        /// Puts the column captions into the same fields a contact would use, so the header row
        /// passed through GetCsvString comes out with one caption per column in the data order.
        /// </summary>
        public void GetColumnTitles() {
            this.GroupName = "Group";
            this.FirstName = "First Name";
            this.LastName = "Last Name";
            this.HomePhoneNo = "Phone No";
            this.HomeCellNo = "Cell";
            this.HomeEmail1 = "Email";
            this.HomeEmail2 = "Add.Email";
            this.HomeWebPage = "Web Page";
            this.HomeStreetAddress1 = "Address 1";
            this.HomeStreetAddress2 = "Address 2";
            this.HomeCity = "City";
            this.HomeStateProv = "State/Province";
            this.HomeZIPPostal = "ZIP/Postal Code";
            this.HomeCountry = "Country";
            this.BirthDate = "Birthday";
            this.WorkTitle = "Title";
            this.WorkCompany = "Company";
            this.WorkDepartment = "Department";
            this.WorkPhoneNo = "Bus. Phone No";
            this.WorkExt = "Ext.";
            this.WorkTollFree = "Toll Free";
            this.WorkCellNo = "Bus. Cell";
            this.WorkFax = "Fax";
            this.WorkEmail = "Bus. Email";
            this.WorkWebPage = "Company Web Page";
            this.WorkStreetAddress1 = "Company Address 1";
            this.WorkStreetAddress2 = "Company Address 2";
            this.WorkCity = "Company City";
            this.WorkStateProv = "Company State/Province";
            this.WorkZIPPostal = "Company ZIP/Postal Code";
            this.WorkCountry = "Company Country";
            this.Notes = "Notes";
            this.LastModified = "Last Modified";
        }
        #endregion

        #region GetCsvString

        /// <summary>
        /// Joins all 33 fields with a comma before each field after the first, giving 32 commas and
        /// no line ending. For example, a fresh instance with only GroupName set to "A" yields "A"
        /// followed by 32 commas.
        /// </summary>
        public string GetCsvString() {
            // The group name is the first column and gets no leading comma. Every field after it
            // is appended with one.
            string cont = this.GroupName;
            cont += "," + this.FirstName;
            cont += "," + this.LastName;
            cont += "," + this.HomePhoneNo;
            cont += "," + this.HomeCellNo;
            cont += "," + this.HomeEmail1;
            cont += "," + this.HomeEmail2;
            cont += "," + this.HomeWebPage;
            cont += "," + this.HomeStreetAddress1;
            cont += "," + this.HomeStreetAddress2;
            cont += "," + this.HomeCity;
            cont += "," + this.HomeStateProv;
            cont += "," + this.HomeZIPPostal;
            cont += "," + this.HomeCountry;
            cont += "," + this.BirthDate;
            cont += "," + this.WorkTitle;
            cont += "," + this.WorkCompany;
            cont += "," + this.WorkDepartment;
            cont += "," + this.WorkPhoneNo;
            cont += "," + this.WorkExt;
            cont += "," + this.WorkTollFree;
            cont += "," + this.WorkCellNo;
            cont += "," + this.WorkFax;
            cont += "," + this.WorkEmail;
            cont += "," + this.WorkWebPage;
            cont += "," + this.WorkStreetAddress1;
            cont += "," + this.WorkStreetAddress2;
            cont += "," + this.WorkCity;
            cont += "," + this.WorkStateProv;
            cont += "," + this.WorkZIPPostal;
            cont += "," + this.WorkCountry;
            cont += "," + this.Notes;
            cont += "," + this.LastModified;
            // The caller adds any line ending needed between rows.
            return cont;
        }
        #endregion
    }
    #endregion
}
