/*
 * Imports contacts from a CSV file into the contact database, exports the loaded contacts to CSV,
 * and runs the birthday reminder popups, along with several grid, search and envelope helpers of
 * the main window. Import reads the header row, matches headers to FieldMap keys by exact text,
 * and may open a mapping dialog. It then passes each record to ImportSpreadsheetRow, which
 * resolves duplicate names and calls WriteArrayContact to save. slSourceFields and slImportMap are
 * filled by ImportFromExcelOrCSV and read by WriteArrayContact, so rows can only be written after
 * the mapping step. Each birthday check first clears outdated stop flags and then lists contacts
 * inside their reminder window in the taskbar popup, whose click handlers set DoNotShowReminder or
 * DoNotNotify.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace EZContactBook
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using Crad.Windows.Forms.Actions;
    using VCLClasses;

    /// <summary>
    /// The program's main window.
    /// </summary>
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// bExcel chooses the file dialog's title and filter; the header fields and records are
        /// read through a CsvReader only when it is false. Any return inside the second try block
        /// still runs its finally block, which disposes the reader and restores the grid and
        /// cursor.
        /// </summary>
        private void ImportFromExcelOrCSV(bool bExcel)
        {
            int catID = 0;
            int catIndex;
            string targetField;
            int totalGroupsAdded = 0, totalImported = 0, totalUpdated = 0, totalIgnored = 0, 
                fnameIndex, lnameIndex;
            bool bIgnoreAll = false, bOverwriteAll = false;
            string mapping;
            bool cancelImport = false;
            bool bNewCatAdded;
            int colcount;
            string fileName = string.Empty;

            string thisName = string.Empty;
            string[] fieldHeaders = null;
            LumenWorks.Framework.IO.Csv.CsvReader csvr = null;

            // Default row width; for CSV it is replaced by the header's field count, which sets
            // the length of every value array built below.
            colcount = 1;

            string msg;

            // These lists are form-level and are read later by WriteArrayContact, so they are
            // emptied first to keep a previous import's columns and mappings from leaking into
            // this one.
            slDetailData.Clear();
            slSourceFields.Clear();
            slTargetFields.Clear();
            slNotLinkedTargetFields.Clear();
            slImportMap.Clear();
            slNotLinkedSourceFields.Clear();

            if (bExcel) 
            {
                openFileDialog1.Title = "Open Excel file";
                openFileDialog1.Filter = "MS Excel Workbook (*.xls)|*.xls";
            }
            else 
            {
                openFileDialog1.Title = "Open CSV file";
                openFileDialog1.Filter = "Comma-separated file (*.csv)|*.csv";
            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    fileName = openFileDialog1.FileName;

                    if (!bExcel)
                    {
                        // The second argument tells the reader the first record holds the headers,
                        // so GetFieldHeaders returns column names and ReadNextRecord starts at the
                        // first data row.
                        csvr = new LumenWorks.Framework.IO.Csv.CsvReader( new StreamReader(fileName), true );
                        // A row with fewer fields than the header yields null for the missing ones
                        // instead of raising an error; the group lookup below turns such a null
                        // into an empty name.
                        csvr.MissingFieldAction = LumenWorks.Framework.IO.Csv.MissingFieldAction.ReplaceByNull;

                        colcount = csvr.FieldCount;
                        fieldHeaders = csvr.GetFieldHeaders();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }

                try
                {
                    //-- Fetch the columns in the file --//
                    if (!bExcel)
                    {
                        // Source field positions follow the file's column order, which lets
                        // WriteArrayContact pair value i with slSourceFields[i].
                        for (int i = 0; i < fieldHeaders.Length; i++)
                            slSourceFields.Add(fieldHeaders[i]);
                    }

                    //-- Detect if the "Group" column exists --//
                    catIndex = slSourceFields.IndexOf("Group");
                    // Without a Group column, a single group ID chosen by the user is used for
                    // every new contact; -1 from the prompt aborts the import.
                    if (catIndex == -1)
                    {
                        catID = PromptEnterGroup();
                        if (catID == -1) return;
                    }

                    //-- Fetching the target fields --//
                    foreach (KeyValuePair<string, string> entry in FieldMap)
                    {
                        // Targets are the FieldMap keys; the matching values are the database
                        // column names that WriteArrayContact switches on.
                        slTargetFields.Add( entry.Key );
                    }

                    //-- Mapping Source Fields to Target Fields --//
                    for (int i = 0; i < slSourceFields.Count; i++)
                    {
                        // The Group column only selects the group per row, so it is never mapped
                        // to a contact field.
                        if (catIndex > -1 && slSourceFields[i].ToUpper() == "GROUP")
                            continue;

                        targetField = slSourceFields[i];
                        // Matching is by exact header text, so a header "First Name" maps only if
                        // "First Name" is a FieldMap key; the result is stored as "First
                        // Name=First Name", source before target.
                        int targetIndex = slTargetFields.IndexOf(targetField);
                        if (targetIndex > -1)
                        {
                            slImportMap.Add(slSourceFields[i] + '=' + slTargetFields[targetIndex]);
                        }
                        else
                        {
                            // This field was not found in the target fields, could be mapped manually
                            slNotLinkedSourceFields.Add(slSourceFields[i]);
                        }
                    }
                    
                    //-- Detecting fields which are not mapped --//
                    for (int i = 0; i < slTargetFields.Count; i++)
                    {
                        thisName = slTargetFields[i];
                        // Automatic entries have identical source and target text, so looking up a
                        // target by entry name finds it; the "NAME" target is never reported as
                        // unlinked.
                        if ((slImportMap.IndexOfName(thisName) == -1) && (thisName.ToUpper() != "NAME"))
                        {
                            slNotLinkedTargetFields.Add(thisName);
                        }
                    }

                    //-- Open mapping dialog in case of unmapped fields --//
                    if ((slNotLinkedSourceFields.Count > 0) && (slNotLinkedTargetFields.Count > 0))
                    {
                        // The dialog is shown only when both a source column and a target field
                        // are left over; cancelling it ends the import with nothing written.
                        using (frmImportMapping FrmImportMapping = new frmImportMapping())
                        {
                            if (FrmImportMapping.ShowDialog(this) != DialogResult.OK)
                            {
                                return;
                            }
                        }
                    }
                    //-- Initializing counters --//
                    cancelImport = false;
                    totalImported = 0;
                    totalGroupsAdded = 0;
                    totalIgnored = 0;
                    totalUpdated = 0;
                    bIgnoreAll = false;
                    bOverwriteAll = false;

                    // With no mapping at all no row could set any contact field, so the import
                    // stops here.
                    if (slImportMap.Count == 0)
                    {
                        MessageBox.Show("Source was not mapped to Target - import is not possible", 
                            "Error", 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Warning);
                        return;
                    }

                    // Looks up the source column mapped to First Name. Both name columns must
                    // resolve to source indexes because duplicate detection matches on first and
                    // last name. The map holds "source=target", so the source is the entry's name.
                    mapping = slImportMap.NameOfValue("First Name");
                    // An index of -1 means the name given back for First Name is not one of the
                    // file's columns, which the check below rejects.
                    fnameIndex = slSourceFields.IndexOf(mapping);

                    mapping = slImportMap.NameOfValue("Last Name");
                    lnameIndex = slSourceFields.IndexOf(mapping);

                    if (fnameIndex == -1)
                    {
                        MessageBox.Show("First Name is not mapped - cannot import", 
                            "Error", 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Warning);
                        return;
                    }
                    if (lnameIndex == -1)
                    {
                        MessageBox.Show("Last Name is not mapped - cannot import", 
                            "Error", 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Warning);
                        return;
                    }

                    // The grid is hidden and the wait cursor shown for the whole write loop; the
                    // finally block reverses both even when an error escapes.
                    dataGridView1.Visible = false;
                    Cursor.Current = Cursors.WaitCursor;

                    if (!bExcel)
                    {
                        //-- Reading data from CSV file
                        while (csvr.ReadNextRecord())
                        {
                            // cancelImport is set through ImportSpreadsheetRow when the user picks
                            // Cancel in the duplicate dialog, so the loop stops before reading the
                            // next record.
                            if (cancelImport) break;

                            // A fresh array per row holds the fields in header order; with the
                            // missing-field setting above, absent trailing fields arrive as null.
                            string[] vals = new string[colcount];
                            for (int i = 0; i < colcount; i++)
                            {
                                vals[i] = csvr[i];
                            }

                            if (catIndex > -1)  // "Group" column exists in the file
                            {
                                bNewCatAdded = false;
                                // Each distinct group name is resolved per row. An unknown name
                                // creates the group once, after which the reloaded list finds it.
                                // A short row lacks the field; it counts as an empty one.
                                catID = GetCategoryID(vals[catIndex] ?? "", ref bNewCatAdded);
                                // GetCategoryID only ever sets the flag, so it is cleared before
                                // each call to count each created group once.
                                if (bNewCatAdded) totalGroupsAdded++;
                            }

                            // The counters and the two "all" flags are passed by reference, so an
                            // answer such as Yes to All given on one row carries over to every
                            // later row.
                            ImportSpreadsheetRow(vals, catID, ref totalUpdated, ref totalImported, ref totalIgnored, ref bIgnoreAll, ref bOverwriteAll, ref cancelImport, fnameIndex, lnameIndex);
                        }
                    }
                }
                finally
                {
                    // The reader is disposed here rather than in the first block, because the loop
                    // above still reads from it.
                    if (csvr != null) csvr.Dispose();
                    ProgressBarStop();
                    dataGridView1.Visible = true;
                    Cursor.Current = Cursors.Default;
                }
                //-- Show information messagebox --//

                if ((totalImported > 0) || (totalUpdated > 0))
                {
                    // we need to reopen contacts anyway - to refresh user-defined fields
                    ReopenContacts();
                    msg = "Import result:\r\n\r\n - Imported " + totalImported.ToString() +
                          " new records\r\n - Updated " + totalUpdated.ToString() +
                          " records\r\n - Ignored " + totalIgnored.ToString() + " records";
                    // New groups were inserted during the loop, so the group list and tree are
                    // rebuilt before the count is reported.
                    if (totalGroupsAdded > 0)
                    {
                        // reload groups
                        GetGroupList(); 
                        // display groups
                        BuildTreeView("");
                        msg = msg + "\r\n - Added new groups: " + totalGroupsAdded.ToString();
                    }
                    MessageBox.Show(msg);
                }
            }
        }

        /// <summary>
        /// Looks up the name in groupsUpper, keyed by upper-cased group names, so "friends" and
        /// "Friends" both resolve to the same group. An unknown name inserts a new group, sets
        /// aNewAdded and reloads the list, so the next row with the same name finds the existing
        /// entry. The return value is the group's ID.
        /// </summary>
        private int GetCategoryID(string aGroupName, ref bool aNewAdded)
        {
            int catIndexIfFound = groupsUpper.IndexOfKey(aGroupName.ToUpper());
            if (catIndexIfFound > -1)
            {
                return groupsUpper.Values[catIndexIfFound];
            }
            else
            {
                Group lGroup = new Group();
                lGroup.Name = aGroupName;
                aNewAdded = true;
                int result = InsertNewGroup(lGroup);
                GetGroupList();  // reload group list, so new group is available
                return result;
            }
        }

        /// <summary>
        /// An existing contact is loaded by ID and keeps its current group, because ACategoryID is
        /// applied only to new contacts. Each value is routed by its source column's mapping to a
        /// database column name from FieldMap and truncated to that column's length; phone, cell,
        /// fax and extension values go through UUtils.NumbersOnly first. Unmapped columns are
        /// skipped, and the contact is saved once after all columns are applied.
        /// </summary>
        private void WriteArrayContact(bool ANew, int ACategoryID, int AContactID, string[] AInputArray)
        {
            Contact lContact;

            if (ANew)
            {
                lContact = new Contact();
                lContact.IsNew = true;
                lContact.GroupID = ACategoryID;
            }
            else
            {
                lContact = Contact.GetByID(AContactID);
                lContact.IsNew = false;
            }

            string mapping, sourceField, strDataValue;
            
            // AInputArray was built with one slot per header, so index i is also valid in
            // slSourceFields.
            for (int i = 0; i < AInputArray.Length; i++)
            {
                sourceField = slSourceFields[i];
                mapping = slImportMap.ValueFromIndex(slImportMap.IndexOfName(sourceField));
                // Only targets that are FieldMap keys are written, and the switch below then acts
                // on the column name stored as that key's value.
                if (FieldMap.ContainsKey(mapping))
                {
                    string fn = "";
                    FieldMap.TryGetValue(mapping, out fn);
                    strDataValue = UUtils.GetStrValue(AInputArray[i]);
                    switch (fn)
                    {
                        case "first_name":
                            lContact.FirstName = u.TruncateStr(strDataValue, 50);
                            break;
                        case "last_name":
                            lContact.LastName = u.TruncateStr(strDataValue, 50);
                            break;
                        case "h_phone_no":
                            lContact.HomePhoneNo = u.TruncateStr(UUtils.NumbersOnly(strDataValue), 20);
                            break;
                        case "h_cell_no":
                            lContact.HomeCellNo = u.TruncateStr(UUtils.NumbersOnly(strDataValue), 20);
                            break;
                        case "h_email_1":
                            lContact.HomeEmail1 = u.TruncateStr(strDataValue, 50);
                            break;
                        case "h_email_2":
                            lContact.HomeEmail2 = u.TruncateStr(strDataValue, 50);
                            break;
                        case "h_web_page":
                            lContact.HomeWebPage = u.TruncateStr(strDataValue, 100);
                            break;
                        case "h_street_address1":
                            lContact.HomeStreetAddress1 = u.TruncateStr(strDataValue, 50);
                            break;
                        case "h_street_address2":
                            lContact.HomeStreetAddress2 = u.TruncateStr(strDataValue, 50);
                            break;
                        case "h_city":
                            lContact.HomeCity = u.TruncateStr(strDataValue, 50);
                            break;
                        case "h_state_prov":
                            // State or province values are cut to 3 characters and postal codes to
                            // 10, so longer input is shortened without warning.
                            lContact.HomeStateProv = u.TruncateStr(strDataValue, 3);
                            break;
                        case "h_zip_postal":
                            lContact.HomeZIPPostal = u.TruncateStr(strDataValue, 10);
                            break;
                        case "h_country":
                            lContact.HomeCountry = u.TruncateStr(strDataValue, 50);
                            break;
                        case "b_day":
                            // A value that does not parse to a date after DateTime.MinValue leaves
                            // the birthday marked unknown.
                            lContact.BirthDate = u.StringToDateTime(strDataValue);
                            if (lContact.BirthDate > DateTime.MinValue)
                            {
                                lContact.BirthDateKnown = true;
                                // A parsed date in the current year is stored with year 1
                                // (DateTime.MinValue.Year), for example the 14th of March of this
                                // year becomes the 14th of March of year 1. CheckBirthdays treats
                                // year 1 as an unknown year and leaves out the age.
                                if (lContact.BirthDate.Year == DateTime.Now.Year)
                                {
                                    lContact.BirthDate = new DateTime(DateTime.MinValue.Year, lContact.BirthDate.Month, lContact.BirthDate.Day);
                                }
                            }
                            else
                                lContact.BirthDateKnown = false;
                            break;
                        case "w_title":
                            lContact.WorkTitle = u.TruncateStr(strDataValue, 50);
                            break;
                        case "w_company":
                            lContact.WorkCompany = u.TruncateStr(strDataValue, 50);
                            break;
                        case "w_department":
                            lContact.WorkDepartment = u.TruncateStr(strDataValue, 50);
                            break;
                        case "w_phone_no":
                            lContact.WorkPhoneNo = u.TruncateStr(UUtils.NumbersOnly(strDataValue), 20);
                            break;
                        case "w_extension":
                            lContact.WorkExt = u.TruncateStr(UUtils.NumbersOnly(strDataValue), 10);
                            break;
                        case "w_toll_free":
                            lContact.WorkTollFree = u.TruncateStr(UUtils.NumbersOnly(strDataValue), 20);
                            break;
                        case "w_cell_no":
                            lContact.WorkCellNo = u.TruncateStr(UUtils.NumbersOnly(strDataValue), 20);
                            break;
                        case "w_fax":
                            lContact.WorkFax = u.TruncateStr(UUtils.NumbersOnly(strDataValue), 20);
                            break;
                        case "w_email":
                            lContact.WorkEmail = u.TruncateStr(strDataValue, 50);
                            break;
                        case "w_web_page":
                            lContact.WorkWebPage = u.TruncateStr(strDataValue, 100);
                            break;
                        case "w_street_address_1":
                            lContact.WorkStreetAddress1 = u.TruncateStr(strDataValue, 50);
                            break;
                        case "w_street_address_2":
                            lContact.WorkStreetAddress2 = u.TruncateStr(strDataValue, 50);
                            break;
                        case "w_city":
                            lContact.WorkCity = u.TruncateStr(strDataValue, 50);
                            break;
                        case "w_state_prov":
                            lContact.WorkStateProv = u.TruncateStr(strDataValue, 3);
                            break;
                        case "w_zip_postal":
                            lContact.WorkZIPPostal = u.TruncateStr(strDataValue, 10);
                            break;
                        case "w_country":
                            lContact.WorkCountry = u.TruncateStr(strDataValue, 50);
                            break;
                        
                        case "notes":
                            // Notes are the one field stored without truncation.
                            lContact.Notes = strDataValue;
                            break;
                    }
                }
            }
            // IsNew was set above according to ANew, so the same Save call is used for both new
            // and updated contacts.
            lContact.Save();
        }

        /// <summary>
        /// A row counts as a duplicate when IsNameExists finds the same first and last name, and it
        /// then returns that contact's ID. Duplicates are ignored, updated, or trigger a cancel,
        /// based on the dialog answer or an earlier "all" choice. Rows with no duplicate are always
        /// added under ACategoryID.
        /// </summary>
        private void ImportSpreadsheetRow(string[] AInputArray, int ACategoryID, 
            ref int AUpdatedCount, ref int AImportedCount, ref int AIgnoredCount, 
            ref bool AIgnoreAll, ref bool AOverwriteAll, ref bool ACancelImport, 
            int AFirstNameIndex, int ALastNameIndex)
        {

            string fname, lname;
            fname = AInputArray[AFirstNameIndex];
            lname = AInputArray[ALastNameIndex];
            string updateDialogPrompt;

            int AContactID = -1;
            bool lContactExists = IsNameExists(fname, lname, ref AContactID);
            if (lContactExists)  // already in the database
            {
                // The dialog appears only until the user picks Yes to All or No to All; after
                // that, every later duplicate takes the same action without asking.
                if (!AIgnoreAll && !AOverwriteAll)
                {
                    // show the dialog
                    updateDialogPrompt = "Database already contains a contact '" + (fname + " " + lname).Trim() +
                                                    "'.\r\n\r\nWould you like to update it?";

                    SelriLix.MemoryBox lMemoryBox = new SelriLix.MemoryBox();
                    SelriLix.MemoryBoxResult mbResult =
                        lMemoryBox.ShowMemoryDialog(updateDialogPrompt, "Select update action");
                    switch (mbResult)
                    {
                        // Cancel counts the row nowhere and only raises the flag; the caller's
                        // loop checks it before reading the next record.
                        case SelriLix.MemoryBoxResult.Cancel:
                            ACancelImport = true;
                            break;
                        case SelriLix.MemoryBoxResult.No:
                            AIgnoredCount += 1;
                            break;
                        case SelriLix.MemoryBoxResult.Yes:
                            // Updates pass group 0 because WriteArrayContact ignores the group for
                            // existing contacts.
                            WriteArrayContact(false, 0, AContactID, AInputArray);
                            AUpdatedCount += 1;
                            break;
                        case SelriLix.MemoryBoxResult.YesToAll:
                            AOverwriteAll = true;
                            WriteArrayContact(false, 0, AContactID, AInputArray);
                            AUpdatedCount += 1;
                            break;
                        case SelriLix.MemoryBoxResult.NoToAll:
                            AIgnoreAll = true;
                            AIgnoredCount += 1;
                            break;
                    } // switch

                } //if (!AIgnoreAll && !AOverwriteAll)
                else
                {
                    // AIgnoreAll is tested first, though the dialog can set only one of the two
                    // flags.
                    if (AIgnoreAll)
                        AIgnoredCount += 1;
                    else
                        if (AOverwriteAll)
                        {
                            WriteArrayContact(false, 0, AContactID, AInputArray);
                            AUpdatedCount += 1;
                        }
                } // if (!AIgnoreAll && !AOverwriteAll)

            }
            else // AContactID does not exist
            {
                WriteArrayContact(true, ACategoryID, -1, AInputArray);
                AImportedCount += 1;
            }

            // The import runs on the UI thread, so the form is repainted after each row to keep
            // the progress bar moving.
            progressBar1.PerformStep();
            this.Update();
        }

        /// <summary>
        /// Writes a header line of column titles, then one CSV line for each row currently in
        /// tblContacts, and saves all lines to the chosen file. The suggested file name includes
        /// the window title, so a window titled "Contacts" suggests "Export from Contacts.csv".
        /// </summary>
        private void actExportToText_Execute(object sender, EventArgs e)
        {
            string Line;
            TStringList ExportedList = new TStringList();
            ContactExport export;
            Contact lContact;

            saveFileDialog1.DefaultExt = "csv";
            saveFileDialog1.Title = "Save Exported Data to a Comma-delimited Text File...";
            saveFileDialog1.FileName = "Export from " + this.Text + ".csv";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                export = new ContactExport();
                export.GetColumnTitles();
                Line = export.GetCsvString();
                ExportedList.Add(Line);

                foreach (DataRow lRow in tblContacts.Rows)
                {
                    lContact = Contact.GetFromDataRow(lRow);

                    export = new ContactExport();
                    export.CopyFrom(lContact);
                    Line = export.GetCsvString();
                    ExportedList.Add(Line);

                }
                ExportedList.SaveToFile(saveFileDialog1.FileName);
            }
        }

        private void actImportFromText_Execute(object sender, EventArgs e)
        {
            // The menu action always uses the CSV path.
            ImportFromExcelOrCSV(false);
        }

        private void tvCategories_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            RenameGroupNode(tvCategories.SelectedNode);
        }


        private void miOtherOptions_Click(object sender, EventArgs e)
        {
            using (frmOptions lOptionsDialog = new frmOptions())
            {
                DialogResult lResult = lOptionsDialog.ShowDialog(this);
                if (lResult == DialogResult.OK)
                {
                    EZContactBook.Properties.Settings settings =
                        EZContactBook.Properties.Settings.Default;

                    // Only the phone-as-link option is read back here; the contacts are then
                    // reopened so the grid reflects the changed options.
                    ShowPhoneAsUrl = settings.show_phone_url;
                    int selectedRow = 0;
                    // The selection is restored by row position, not by contact; row 0 is
                    // deselected first so only the restored row stays selected.
                    if (dataGridView1.SelectedRows.Count > 0)
                        selectedRow = dataGridView1.SelectedRows[0].Index;
                    ReopenContacts();
                    if (dataGridView1.RowCount > 0)
                    {
                        dataGridView1.Rows[0].Selected = false;
                        dataGridView1.Rows[selectedRow].Selected = true;
                    }
                }
            }

        }

        /// <summary>
        /// triggered by key down event on Ctrl+F key - focuses on the search box
        /// </summary>
        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F && e.Control)
            {
                this.edtSearch.Focus();
                // Moves the caret to the end of the current search text so typing continues it
                // instead of replacing it.
                this.edtSearch.SelectionStart = this.edtSearch.Text.Length;
            }
        }

        /// <summary>
        /// Resets b_day_remind_stop flags from TRUE to FALSE, if b_day is higher than today for more than b_day_remind_days
        /// </summary>
        private void ResetOutdatedFlags()
        {
            // Reads only contacts whose stop flag is set and re-arms those whose birthday now lies
            // outside the reminder window. A positive day count means the birthday is ahead and a
            // negative one means it has passed. With b_day_remind_days 7: 10 days ahead resets, 3
            // ahead keeps, 3 days past keeps and 6 days past resets. A stopped reminder therefore
            // stays silent for the rest of the current window and is re-armed for the next
            // birthday.
            List<string> dayStopFlagResetIDs = new List<string>();

            string sql;
            sql = "SELECT id, first_name, last_name, b_day, b_day_remind_days, b_day_remind_stop";
            sql += " FROM contacts";
            sql += " WHERE b_day_known = 1";
            sql += " AND b_day_remind_stop = 1";
            cmdQuery.CommandText = sql;

            tblTemp.Clear();
            da.Fill(tblTemp);

            int curr_id;
            DateTime bDay;
            int remindDays;
            int daysToBirthday;

            foreach (DataRow lRow in tblTemp.Rows)
            {
                curr_id = (int)lRow["id"];
                bDay = (DateTime)lRow["b_day"];
                remindDays = UUtils.GetIntValue(lRow["b_day_remind_days"]);

                daysToBirthday = u.GetDaysBetween(bDay, DateTime.Today);
                // The window matches CheckBirthdays: from 5 days past up to remindDays ahead.
                if ( ( ( ( daysToBirthday > 0) && (daysToBirthday > remindDays))) || ( ( (daysToBirthday < 0) && (daysToBirthday < -5)) ) )
                {
                    dayStopFlagResetIDs.Add(curr_id.ToString());
                }
            }
            if (dayStopFlagResetIDs.Count > 0)
            {
                // IDs come from the integer id column, joined as in "4,17,23".
                cmdQuery.CommandText = "UPDATE contacts SET b_day_remind_stop = 0 WHERE id IN (" + u.JoinWithSeparator(dayStopFlagResetIDs, ",") + ")";
                cmdQuery.ExecuteNonQuery();
            }

        }

        private void StopReminders(string ACommaSeparatedContactIDs)
        {
            // Sets the stop flag for every listed contact; ResetOutdatedFlags clears it again once
            // each birthday leaves its window.
            cmdQuery.CommandText = "UPDATE contacts SET b_day_remind_stop = 1 WHERE id IN (" + ACommaSeparatedContactIDs + ")";
            cmdQuery.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs from the timer and once more after the user confirms DoNotNotifyDialog. Outdated
        /// flags are reset even while popups are switched off, so the stored flags stay current.
        /// </summary>
        private void CheckBirthdays()
        {
            ResetOutdatedFlags();

            if (DoNotShowReminder)
                return;

            // NotifyListNames holds the names from the latest check only; DoNotNotifyDialog lists
            // them in its question.
            NotifyListNames.Clear();
            List<string> messageLines = new List<string>();
            List<string> dayStopFlagIDs = new List<string>();

            string sql;
            sql = "SELECT id, " + GetFullNameDefinition() + " AS fullname, b_day, b_day_remind_days, b_day_remind_stop";
            sql += " FROM CONTACT_LIST C";
            sql += " WHERE b_day_known = 1";
            // Contacts already stopped for this birthday are left out, so each birthday is
            // announced until the user stops it.
            sql += " AND b_day_remind_stop = 0";
            cmdQuery.CommandText = sql;

            tblTemp.Clear();
            da.Fill(tblTemp);

            string birthdayAge;
            int curr_id;
            DateTime bDay;
            int remindDays;
            int daysToBirthday;
            foreach (DataRow lRow in tblTemp.Rows)
            {
                birthdayAge = "";
                curr_id = (int)lRow["id"];
                bDay = (DateTime)lRow["b_day"];

                // An age is shown only when the birth year is known, meaning it is not year 1. The
                // age is the difference in calendar years, so someone born 30 years before the
                // current year gets "(30 years) ", and 1 gives the singular "(1 year) ".
                if (bDay.Year > DateTime.MinValue.Year)
                {
                    int difAge = DateTime.Now.Year - bDay.Year;
                    if (difAge > 0)
                    {
                        if (difAge == 1)
                            birthdayAge = " year) ";
                        else
                            birthdayAge = " years) ";

                        birthdayAge = "(" + difAge.ToString() + birthdayAge;
                    }
                }
                remindDays = UUtils.GetIntValue(lRow["b_day_remind_days"]);

                daysToBirthday = u.GetDaysBetween(bDay, DateTime.Today);
                string fname = (string)lRow["fullname"];
                // Three exclusive cases place a contact in the message: 1 to 5 days past, today,
                // or 1 to remindDays days ahead. Each listed contact is also recorded for a
                // possible stop and for the confirmation question.
                if (daysToBirthday < 0 && daysToBirthday >= -5)       // -5 days max back (see ResetOutdatedFlags)
                {
                    if (daysToBirthday == -1)
                        messageLines.Add("  " + fname + " birthday " + birthdayAge + "was yesterday");
                    else
                        messageLines.Add("  " + fname + " birthday " + birthdayAge + "was " + Math.Abs(daysToBirthday) + " days ago");
                    dayStopFlagIDs.Add(curr_id.ToString());
                    NotifyListNames.Add(fname);
                }
                else if (daysToBirthday == 0)      //today
                {
                    messageLines.Add("  " + fname + " birthday " + birthdayAge + "is TODAY");
                    dayStopFlagIDs.Add(curr_id.ToString());
                    NotifyListNames.Add(fname);
                }
                else if (daysToBirthday > 0 && daysToBirthday <= remindDays)        //tomorrow and the future (not today) + reminder flag
                {
                    // The date the birthday falls on this time, so the weekday in the message is right.
                    bDay = DateTime.Today.AddDays(daysToBirthday);
                    // Shows the full weekday name, full month name and day number, in the current
                    // culture's language.
                    string bdate = String.Format("{0:dddd, MMMM d}", bDay);
                    if ( daysToBirthday == 1)
                        messageLines.Add("  " + fname + " birthday " + birthdayAge + "is tomorrow, " + bdate);
                    else
                        messageLines.Add("  " + fname + " birthday " + birthdayAge + "in " + daysToBirthday.ToString() + " days - on " + bdate);    
                    dayStopFlagIDs.Add(curr_id.ToString());
                    NotifyListNames.Add(fname);
                }
            }   
            if (messageLines.Count > 0)
            {
                // DoNotNotify is set by DoNotNotifyDialog just before it calls this method again.
                // That second pass marks the same contacts as stopped instead of showing the
                // popup, then clears the flag so later checks notify normally.
                if (DoNotNotify)
                {
                    StopReminders(u.JoinWithSeparator(dayStopFlagIDs, ","));
                    DoNotNotify = false;
                    return;
                }
                // taskbarNotifier stays null when InitializeTaskbarNotifier could not find its
                // bitmaps, and the popup is then skipped.
                if (taskbarNotifier != null)
                {
                    taskbarNotifier.Show("E-Z ContactBook Reminder", u.JoinWithSeparator(messageLines, Environment.NewLine), 400, 3000, 400);
                }
            }
        }

        private void timBDays_Tick(object sender, EventArgs e)
        {
            CheckBirthdays();
        }

        private void ReminderTitleClick(object obj, EventArgs ea)
        {
            // Clicking the title or the close button offers to hide popups for this session, while
            // clicking the content offers to stop reminders for the listed contacts.
            ShowReminderDialog();
        }

        private void ReminderContentClick(object obj, EventArgs ea)
        {
            DoNotNotifyDialog();
        }

        private void ReminderCloseClick(object obj, EventArgs ea)
        {
            ShowReminderDialog();
        }
            
        /// <summary>
        /// Both bitmaps must be in the program's startup folder; if either is missing the user is
        /// told and the method returns before creating the notifier.
        /// </summary>
        private void InitializeTaskbarNotifier()
        {
            string skin = Path.Combine(Application.StartupPath, "skin.bmp");
            string closebmp = Path.Combine(Application.StartupPath, "close.bmp");
            if (!File.Exists(closebmp))
            {
                MessageBox.Show("Required image file " + closebmp + " to display popup reminders not found. Reminders will not work.");
                return;
            }
            if (!File.Exists(skin))
            {
                MessageBox.Show("Required image file " + skin + " to display popup reminders not found. Reminders will not work.");
                return;
            }

            // The skin's width positions the close button and sets the text width, and the bitmap
            // is disposed right away because only its size is needed. A 300-pixel skin puts the
            // close button at x 280 and makes the text areas 285 wide.
            Bitmap bmpSkin = new Bitmap(skin);
            int bmpWidth = bmpSkin.Width;
            bmpSkin.Dispose();
            int closeX = bmpWidth - 20;
            int txtW = bmpWidth - 15;

            taskbarNotifier = new TaskbarNotifier();
            taskbarNotifier.TitleClickable = true;
            // Magenta is passed as the key colour for both the skin and the close bitmap.
            taskbarNotifier.SetBackgroundBitmap(skin, Color.Magenta);
            taskbarNotifier.SetCloseBitmap(closebmp, Color.Magenta, new Point(closeX, 8)); //close button
            taskbarNotifier.TitleRectangle = new Rectangle(15, 9, txtW, 25);
            taskbarNotifier.ContentRectangle = new Rectangle(8, 41, txtW, 68);
            taskbarNotifier.TitleClick += new System.EventHandler(ReminderTitleClick);
            taskbarNotifier.ContentClick += new System.EventHandler(ReminderContentClick);
            taskbarNotifier.CloseClick += new System.EventHandler(ReminderCloseClick);
        }

        private void ShowReminderDialog()
        {
            DialogResult result = MessageBox.Show("Stop showing popup notification?" +
                Environment.NewLine + Environment.NewLine + "(It will be shown again after the program is restarted)", "Confirm", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                // DoNotShowReminder is a form field that CheckBirthdays tests on every run, so it
                // stops the popups for the rest of this run.
                DoNotShowReminder = true;
            }
        }

        private void DoNotNotifyDialog()
        {
            DialogResult result = MessageBox.Show
            ("Stop notifying on birthday of "+ u.JoinWithSeparator(NotifyListNames, ", ") + "?" + 
                Environment.NewLine + Environment.NewLine + 
              "It will reset a notification flag, and you won't see this notification until next year", "Confirm", MessageBoxButtons.YesNo,
              MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                // CheckBirthdays is re-run at once so the flag it reads takes effect on the
                // contacts just shown.
                DoNotNotify = true;
                CheckBirthdays();
            }
        }

        private void GridViewRowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Each row is sized to its content just before it is painted.
            dataGridView1.AutoResizeRow(e.RowIndex);
        }

        private void dataGridView1_Layout(object sender, LayoutEventArgs e)
        {
            // Row height is three times the font size, rounded to the nearest pixel: a size of
            // 8.25 gives 24.75, truncated to 24 and raised to 25 because the fraction is above
            // 0.5. A fraction of exactly 0.5 is not rounded up.
            int height = (int)Math.Truncate(this.Font.Size * 3);
            if ((this.Font.Size * 3 - height) > 0.5)
                height += 1;
            dataGridView1.RowTemplate.Height = height;
        }

        /// <summary>
        /// Fills AContactDataList with the home or work address lines of AContact and leaves out
        /// empty fields. City, state and postal code share one line joined by spaces, so
        /// "Springfield", "IL" and an empty code give "Springfield IL ". With ACompleteData the
        /// full name comes first, the upper-cased country is added when AInternational is set, and
        /// the list is padded to 7 lines.
        /// </summary>
        private void CollectAddressData(TStringList AContactDataList, Contact AContact, bool AInternational, AddressType AAddressType, bool ACompleteData)
        {
            string lCountry;
            AContactDataList.Clear();
            if (AAddressType == AddressType.HomeAddress)
                lCountry = AContact.HomeCountry.ToUpper();
            else
                lCountry = AContact.WorkCountry.ToUpper();

            if (ACompleteData)
            {
                AContactDataList.Add(AContact.FullName);
            }

            if (AAddressType == AddressType.HomeAddress)
            {
                if (u.NotEmpty(AContact.HomeStreetAddress1))
                    AContactDataList.Add(AContact.HomeStreetAddress1);
                if (u.NotEmpty(AContact.HomeStreetAddress2))
                    AContactDataList.Add(AContact.HomeStreetAddress2);
                if (u.NotEmpty(AContact.HomeCity) || u.NotEmpty(AContact.HomeStateProv) || u.NotEmpty(AContact.HomeZIPPostal))
                    AContactDataList.Add(AContact.HomeCity + " " + AContact.HomeStateProv + " " + AContact.HomeZIPPostal);
            }
            else
            {
                if (u.NotEmpty(AContact.WorkCompany))
                    AContactDataList.Add(AContact.WorkCompany);
                if (u.NotEmpty(AContact.WorkDepartment))
                    AContactDataList.Add(AContact.WorkDepartment);
                if (u.NotEmpty(AContact.WorkStreetAddress1))
                    AContactDataList.Add(AContact.WorkStreetAddress1);
                if (u.NotEmpty(AContact.WorkStreetAddress2))
                    AContactDataList.Add(AContact.WorkStreetAddress2);
                if (u.NotEmpty(AContact.WorkCity) || u.NotEmpty(AContact.WorkStateProv) || u.NotEmpty(AContact.WorkZIPPostal))
                    AContactDataList.Add(AContact.WorkCity + " " + AContact.WorkStateProv + " " + AContact.WorkZIPPostal);
            }

            // final stages: pad until we have the correct number of address lines
            if (ACompleteData)
            {
                if (AInternational)
                    AContactDataList.Add(lCountry);
                // The list is only padded, never trimmed; a work address with every field filled,
                // plus name and country, already has exactly 7 lines.
                while (AContactDataList.Count < 7)
                    AContactDataList.Add("");
            }
        }

        private void PrintEnvelope(TStringList ASenderData, TStringList ARecipientData)
        {
            using (frmRichView lfrmRichView = new frmRichView())
            {
                lfrmRichView.listSenderData = ASenderData;
                lfrmRichView.listRecipientData = ARecipientData;
                // The form is only created to hand the two lists over and print, and the using
                // block disposes it after printing.
                lfrmRichView.PrintEnvelope();
            }
        }

        /// <summary>
        /// modified to reset the search box to an empty string
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape clears the search. Every other key goes to the base method, which handles
            // the form's other command keys.
            if (keyData == Keys.Escape)
            {
                ResetSearch();
                this.edtSearch.Focus();
                // Returning true marks Escape as handled so it goes no further.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void edtSearch_TextChanged(object sender, EventArgs e)
        {
            // The sender is cast to ToolStripTextBox, so this handler suits only that kind of
            // control; trimming means extra spaces at either end do not change the filter.
            strSearch = ((ToolStripTextBox)sender).TextBox.Text.Trim();
            SetSearchFilter();
        }

        private void edtSearchTextChanged(object sender, EventArgs e)
        {
            strSearch = this.edtSearch.Text.Trim();
            SetSearchFilter();
        }

        private void edtSearch_TextChanged_1(object sender, EventArgs e)
        {
            strSearch = this.edtSearch.Text.Trim();
            SetSearchFilter();
        }

        // special formatter: b_day is shown in a human-readable form
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the b_day column is reformatted, and only for a non-null value that is not
            // DateTime.MinValue; other values keep the grid's default formatting.
            if (dataGridView1.Columns[e.ColumnIndex].DataPropertyName == "b_day")
            {
                if (e.Value != null)
                {
                    if ((DateTime)e.Value != DateTime.MinValue)
                    {
                        DateTime dVal = (DateTime)e.Value;
                        e.Value = GetHumanReadableBirthDate(dVal);
                        e.FormattingApplied = true;

                    }
                }
            }
        }
    }
}
