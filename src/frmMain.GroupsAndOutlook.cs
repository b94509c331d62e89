/*
 * Manages contact groups, moves contacts between groups, imports from and exports to Outlook, sets
 * which grid columns show, and hides the window to the tray. Adding, renaming and deleting a group
 * all write to the category table through the shared cmdQuery command. Each then calls
 * GetGroupList and BuildTreeView, so the in-memory group lists and the tree are rebuilt from the
 * database, and later lookups in groups, groupsUpper and slGroups depend on that refresh. Every
 * method here that uses cmdQuery clears its parameters and sets its own command text before
 * running it, because the command object is shared. Outlook import walks the default Contacts
 * folder and matches each item by name against the database before creating or updating a Contact.
 * Export adds one Outlook item per grid row, and both directions drive the progress bar through
 * ProgressBarStart and ProgressBarStop.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Crad.Windows.Forms.Actions;
using EZContactBook;
using FirebirdSql.Data.FirebirdClient;
using Outlook = Microsoft.Office.Interop.Outlook;
using LumenWorks.Framework.IO.Csv;


namespace EZContactBook
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// The proposed file name comes from the current row's fullname cell, trimmed, so
        /// CurrentRow must be set; a fullname of " X Y " gives "Card for X Y.html". The detail HTML
        /// is rebuilt into slDetailData only after the user confirms, then written to the chosen
        /// path, so cancelling leaves slDetailData as it was.
        /// </summary>
        private void actCardSaveToFile_Execute(object sender, EventArgs e)
        {
            saveFileDialog1.DefaultExt = "html";
            saveFileDialog1.Title = "Save Card to a File...";
            saveFileDialog1.FileName = "Card for " + UUtils.GetStrValue(CurrentRow.Cells["fullname"].Value).Trim() + ".html";
            DialogResult res = saveFileDialog1.ShowDialog();
            if (res == DialogResult.OK)
            {
                BuildDetailsHTML(slDetailData, true, false);
                slDetailData.SaveToFile(saveFileDialog1.FileName);
            }

        }

        /// <summary>
        /// The sender action is enabled only while the details browser holds document text, so card
        /// actions are not offered for an empty card.
        /// </summary>
        private void actCardPopupMenu_Update(object sender, EventArgs e)
        {
            (sender as global::Crad.Windows.Forms.Actions.Action).Enabled = u.NotEmpty(wbDetails.DocumentText);
        }

        private void actCopyToClipboard_Execute(object sender, EventArgs e)
        {
            // Copies the rendered text of the details page body, not its HTML markup, with MsgLF
            // appended.
            Clipboard.SetText(wbDetails.Document.Body.InnerText + MsgLF);
        }

        private void actAddGroup_Execute(object sender, EventArgs e)
        {
            AddNewGroup();
        }
        /// <summary>
        /// Returns the new category id, or -1 when the dialog is not confirmed, the name is blank
        /// or the name already exists. PromptEnterGroup passes this value straight on as the chosen
        /// group.
        /// </summary>
        private int AddNewGroup()
        {
            int result = -1;
            DialogResult res = DialogResult.None;
            bool business = false;
            // The business checkbox state and the dialog result come back through the ref
            // arguments, so both are read only after this call.
            string sInp = InputBox(" Add new group", "", ref business, ref res).Trim();
            if (res == DialogResult.OK)
            {

                if (sInp.Trim().Length == 0)
                {
                    MessageBox.Show("Group Name cannot be blank", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return result;
                }

                // groupsUpper is keyed by upper-cased names, so the duplicate test ignores case:
                // "Friends" is rejected when "FRIENDS" exists.
                int grpIndx = groupsUpper.IndexOfKey(sInp.ToUpper());
                if (grpIndx > -1)
                {
                    MessageBox.Show(
                        "Group " + sInp + " already exists - duplicates not allowed",
                        "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return result;

                }

                Group g = new Group();
                g.Name = sInp;
                g.IsBusiness = business;
                // The insert happens before GetGroupList, so the reloaded lists and the rebuilt
                // tree already contain the new group.
                result = InsertNewGroup(g);

                GetGroupList();
                BuildTreeView(g.Name);


            }
            return result;
        }

        /// <summary>
        /// The new ID is read back by name and business flag. This relies on callers having already
        /// rejected duplicate names, so the pair matches a single row. If no row comes back,
        /// Rows[0] throws.
        /// </summary>
        private int InsertNewGroup(Group AGroup)
        {


            cmdQuery.Parameters.Clear();
            cmdQuery.CommandText = "INSERT INTO category (category, is_business) VALUES (?, ?)";

            cmdQuery.Parameters.Add("category", FbDbType.VarChar, 20,
            "category").Value = AGroup.Name;
            cmdQuery.Parameters.Add("is_business", FbDbType.SmallInt, 1,
            "is_business").Value = AGroup.IsBusiness;
            cmdQuery.ExecuteNonQuery();


            // The shared command is cleared and rebuilt for the lookup because the insert's
            // parameters are still attached to it.
            cmdQuery.Parameters.Clear();
            cmdQuery.CommandText = "SELECT id FROM category WHERE category=? AND is_business=?";
            cmdQuery.Parameters.Add("category", FbDbType.VarChar, 20,
            "category").Value = AGroup.Name;
            cmdQuery.Parameters.Add("is_business", FbDbType.SmallInt, 1,
            "is_business").Value = AGroup.IsBusiness;


            FbDataAdapter tempAdapter = new FbDataAdapter(cmdQuery);
            DataSet tempSet = new DataSet();
            tempAdapter.Fill(tempSet, "temp");

            return (int)tempSet.Tables["temp"].Rows[0]["id"];

        }

        private void actRenameGroup_Execute(object sender, EventArgs e)
        {
            RenameGroupNode(tvCategories.SelectedNode);
        }
        /// <summary>
        /// Level 0 is the root node, so only child nodes, which are groups, can be renamed. The
        /// group name is read from tvCategories.SelectedNode; Node is only checked for null and
        /// level. Names not found in slGroups, or entries holding a null object, are ignored
        /// without a message.
        /// </summary>
        private void RenameGroupNode(TreeNode Node)
        {

            if (Node != null && Node.Level > 0)
            {
                string grpName = tvCategories.SelectedNode.Text;
                int grpIndx = slGroups.IndexOf(grpName);
                if (grpIndx > -1)
                {
                    Group g = (Group)slGroups.Objects(grpIndx);
                    if (g != null)
                    {
                        RenameGroup(g);
                    }
                }
            }


        }
        /// <summary>
        /// The dialog opens with the current name and business flag. A new name clashes only if it
        /// exists and is not the group's own entry, so a case-only rename such as "work" to "Work"
        /// passes. That test compares an index from groups with an index from groupsUpper, so both
        /// lists must hold the same groups in the same order.
        /// </summary>
        private void RenameGroup(Group AGroup)
        {
            DialogResult res = DialogResult.None;
            bool business = AGroup.IsBusiness;
            int businessValue = 0;
            string sInp = (InputBox(" Rename group", AGroup.Name, ref business, ref res)).Trim();
            if (res == DialogResult.OK)
            {
                if (sInp.Length == 0)
                {
                    MessageBox.Show("Group Name cannot be blank", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                int indxOldName = groups.IndexOfKey(AGroup.Name);
                int indxNewName = groupsUpper.IndexOfKey(sInp.ToUpper());
                bool exists = (indxNewName > -1) && (indxNewName != indxOldName);
                if (exists)
                {
                    MessageBox.Show(
                        "Group " + sInp + " already exists - duplicates not allowed",
                        "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;

                }

                cmdQuery.Parameters.Clear();
                cmdQuery.CommandText = "UPDATE category SET category = ?, is_business = ? WHERE id = ?";
                cmdQuery.Parameters.Add("category", FbDbType.VarChar, 20, "category").Value = sInp;

                // The bool flag is turned into 0 or 1 for the SmallInt column.
                if (business)
                {
                    businessValue = 1;
                }

                cmdQuery.Parameters.Add("is_business", FbDbType.SmallInt, 1, "is_business").Value = businessValue;
                cmdQuery.Parameters.Add("id", FbDbType.Integer, 4, "id").Value = AGroup.ID;

                cmdQuery.ExecuteNonQuery();

                // Lists are reloaded before the tree is rebuilt so the tree sees the new name.
                GetGroupList();
                BuildTreeView(sInp);
            }

        }

        /// <summary>
        /// Enables the tree actions only when the selected node has a parent, which excludes the
        /// root.
        /// </summary>
        private void actTreeViewPopupMenu_Update(object sender, EventArgs e)
        {
            (sender as global::Crad.Windows.Forms.Actions.Action).Enabled = tvCategories.SelectedNode != null
            && tvCategories.SelectedNode.Parent != null;

        }
        /// <summary>
        /// The id is found by exact name in groups, and an unknown name does nothing.
        /// CurrentGroupID is overwritten as a side effect. With aAll, the group's contacts are
        /// deleted first by a direct DELETE, then DELETE_CATEGORY removes the category. Only the
        /// procedure call is inside the try block, so its errors are shown in a message box, while
        /// a failing contact delete raises to the caller.
        /// </summary>
        private void DeleteGroup(string aGroupName, bool aAll)
        {
            int grpIndx = groups.IndexOfKey(aGroupName);
            if (grpIndx > -1)
            {
                CurrentGroupID = groups.Values[grpIndx];
                if (aAll)
                {
                    cmdQuery.CommandText = "DELETE FROM contacts WHERE category_id = ?";
                    cmdQuery.Parameters.Clear();
                    cmdQuery.Parameters.Add("category_id", FbDbType.Integer, 4, "id").Value = CurrentGroupID;
                    cmdQuery.ExecuteNonQuery();
                }

                // The procedure runs on its own command over conn, with the group id as its single
                // parameter.
                FbCommand cmdStoredProc = new FbCommand("DELETE_CATEGORY", conn);
                cmdStoredProc.CommandType = CommandType.StoredProcedure;

                cmdStoredProc.Parameters.Add("@CAT_ID", CurrentGroupID);
                try
                {
                    cmdStoredProc.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

            }

        }
        /// <summary>
        /// dataGridView1.RowCount is taken as the number of contacts in the selected group. With
        /// rows present, the group and all its contacts are deleted only on Yes, while No and
        /// Cancel both return without changes. With no rows, only the group is deleted. Afterwards
        /// the tree is rebuilt and a neighbouring node is reselected.
        /// </summary>
        private void actRemoveGroup_Execute(object sender, EventArgs e)
        {
            // indxNext is the sibling just before the removed node: removing the third child
            // (Index 2) gives 1, so the second child is selected afterwards, and removing the
            // first child gives -1, which selects the root.
            int indxNext = tvCategories.SelectedNode != null ? tvCategories.SelectedNode.Index - 1 : -1;

            if (tvCategories.SelectedNode != null)
            {

                string grpName = tvCategories.SelectedNode.Text;
                int n = dataGridView1.RowCount;
                if (n > 0)
                {
                    string s;

                    if (n == 1)
                        s = "There is one record";
                    else
                        s = "There are " + n + " records";

                    DialogResult res = MessageBox.Show(s +
                        " in this group. Are you sure to delete group " + grpName + " with all the records?", "Confirm",
                       MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (res == DialogResult.Yes)
                    {
                        DeleteGroup(grpName, true);

                    }
                    else
                    {
                        return;
                    }

                }
                else
                {
                    DeleteGroup(grpName, false);
                }

                GetGroupList();
                BuildTreeView("");
                // When indxNext is at or past the new child count, the selection is left as
                // BuildTreeView set it.
                if (indxNext < 0)
                {
                    tvCategories.SelectedNode = tvCategories.Nodes[0];
                }
                else
                    if (indxNext < tvCategories.Nodes[0].Nodes.Count)
                    {
                        tvCategories.SelectedNode = tvCategories.Nodes[0].Nodes[indxNext];
                    }


                // Contacts are reopened after the selection change so the grid matches the node
                // now selected.
                ReopenContacts();
            }

        }

        /// <summary>
        /// The stored flag follows the toolbar, so optionsToolStripMenuItem_DropDownOpening shows
        /// the new check state the next time the menu opens.
        /// </summary>
        private void miShowHints_Click(object sender, EventArgs e)
        {
            Properties.Settings set = Properties.Settings.Default;
            toolStripMain.ShowItemToolTips = !toolStripMain.ShowItemToolTips;
            set.show_tool_tips = toolStripMain.ShowItemToolTips;
        }

        private void optionsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            Properties.Settings set = Properties.Settings.Default;
            miShowHints.Checked = set.show_tool_tips;
        }


        /// <summary>
        /// Hides every column, then walks the comma-separated visible_columns setting from left to
        /// right. The loop ends only because u.CutStrToken shortens columns through its ref
        /// argument. Each token is mapped through FieldMap to a data property name, and the column
        /// with that DataPropertyName is shown, given width 150 and the next DisplayIndex, so the
        /// setting's order becomes the display order. With "A,B", A's column gets index 0 and B's
        /// gets 1. Tokens absent from FieldMap show nothing. AutoResizeColumns then replaces the
        /// fixed widths.
        /// </summary>
        private void SetVisibleColumns()
        {
            string token = "";
            string temp = "";
            int n;
            for (n = 0; n < dataGridView1.Columns.Count; n++)
            {
                dataGridView1.Columns[n].Visible = false;
            }

            Properties.Settings set = Properties.Settings.Default;
            string columns = set.visible_columns;

            int indxCol = 0;
            while (columns.Length > 0)
            {
                token = u.CutStrToken(ref columns, ref temp, ",");
                for (int i = 0; i < dataGridView1.Columns.Count; i++)
                {
                    // The map lookup is repeated for every column, but only the one column whose
                    // property name equals the mapped value is changed.
                    if (FieldMap.ContainsKey(token))
                    {
                        string value = "";
                        FieldMap.TryGetValue(token, out value);
                        if (dataGridView1.Columns[i].DataPropertyName == value)
                        {
                            dataGridView1.Columns[i].DisplayIndex = indxCol;
                            indxCol += 1;
                            dataGridView1.Columns[i].Visible = true;
                            dataGridView1.Columns[i].Width = 150;
                        }
                    }
                }
            }
            dataGridView1.AutoResizeColumns();
        }

        /// <summary>
        /// After OK, contacts are reopened only when name_format changed while the dialog was open;
        /// then the column layout is reapplied. The selected row index is saved first and
        /// reselected afterwards. This needs the grid to still have a row at that index.
        /// </summary>
        private void miSetColumns_Click(object sender, EventArgs e)
        {
            using (frmColumnSetup frm = new frmColumnSetup())
            {
                Properties.Settings set = Properties.Settings.Default;
                string oldSort = set.name_format;
                DialogResult res = frm.ShowDialog(this);
                if (res == DialogResult.OK)
                {
                    int indxRow = 0;

                    if (dataGridView1.SelectedRows.Count > 0)
                    {
                        indxRow = dataGridView1.SelectedRows[0].Index;
                    }
                    if (oldSort != set.name_format)
                    {
                        // Refresh
                        // Comment : there is one truly annoying thing about doing Refresh 
                        // is that it reselects first row in the datagird
                        ReopenContacts();

                    }
                    SetVisibleColumns();
                    if (dataGridView1.RowCount > 0)
                    {
                        // Row 0 is cleared first, because a reopen selects it, and then the saved
                        // row is selected.
                        dataGridView1.Rows[0].Selected = false;
                        dataGridView1.Rows[indxRow].Selected = true;
                    }

                    wbDetails.Invalidate();
                }
            }
        }
        /// <summary>
        /// Enables and captions the move, envelope and map items from the number of selected grid
        /// rows. It then rebuilds both move submenus, one on the main menu and one on the grid
        /// menu, with an item per group except the group shown in the tree. Each item keeps the
        /// group id in Tag for miGroupItem_Click. With 3 rows selected, the captions read "Move 3
        /// contacts to..." and "Print 3 envelopes".
        /// </summary>
        private void BuildMoveMenuItems()
        {
            // move and print envelope buttons
            bool enabled = dataGridView1.SelectedRows.Count > 0;

            miMoveContacts.Enabled = enabled;
            miPrintEnvelope.Enabled = enabled;
            miGridPrintEnvelope.Enabled = enabled;
            miGoogleMaps.Enabled = enabled;

            
            miPrintEnvelope.Text = "Print envelope";
            if (dataGridView1.SelectedRows.Count == 1)
            {
                miMoveContacts.Text = "Move contact to...";
            }
            else 
                if (dataGridView1.SelectedRows.Count > 1)
                {
                    miMoveContacts.Text = "Move " + dataGridView1.SelectedRows.Count.ToString() + " contacts to...";
                    miPrintEnvelope.Text = "Print " + dataGridView1.SelectedRows.Count.ToString() + " envelopes";

                }

            miGridMoveContacts.Text = miMoveContacts.Text;
            miGridPrintEnvelope.Text = miPrintEnvelope.Text;


            miMoveContacts.DropDownItems.Clear();
            miGridMoveContacts.DropDownItems.Clear();



            // The submenus were already cleared above, so with no tree selection they stay empty.
            if (tvCategories.SelectedNode == null)
            {
                // if no group is selected - exit
                return;
            }




            

            for (int i = 0; i < slGroups.Count; i++)
            {
                Group g = (Group)slGroups.Objects(i);
                // Business groups use a different image from imageListTreeView than other groups.
                int imageIndx = 1;
                if (g.IsBusiness)
                {
                    imageIndx = 3;
                }

                string grpName = "";
                // we don't want the one the treeview currently shows
                if (tvCategories.SelectedNode.Level > 0)
                {
                    grpName = tvCategories.SelectedNode.Text;
                }
                if (g.Name != grpName)
                {
                    // Group menu item
                    ToolStripMenuItem menuItem = new ToolStripMenuItem();
                    menuItem.Image = imageListTreeView.Images[imageIndx];
                    menuItem.ImageTransparentColor = Color.White;
                    menuItem.Click += new EventHandler(miGroupItem_Click);
                    menuItem.Text = g.Name;
                    menuItem.Tag = g.ID;


                    // A second item is built for the grid menu because a ToolStripItem can sit in
                    // only one owner's collection at a time.
                    ToolStripMenuItem gridMenuItem = new ToolStripMenuItem();
                    gridMenuItem.Image = imageListTreeView.Images[imageIndx];
                    gridMenuItem.ImageTransparentColor = Color.White;
                    gridMenuItem.Click += new EventHandler(miGroupItem_Click);
                    gridMenuItem.Text = g.Name;
                    gridMenuItem.Tag = g.ID;


                    miMoveContacts.DropDownItems.Add(menuItem);
                    miGridMoveContacts.DropDownItems.Add(gridMenuItem);

                }
            }


        }



        private void cmGrid_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {





            // The submenus are rebuilt on each opening so they follow the current row selection
            // and group list.
            BuildMoveMenuItems();


        }

        /// <summary>
        /// Moves every selected row into the group whose id is in the clicked item's Tag. One
        /// positional placeholder is built per row, and parameters are added in the same order:
        /// category_id first, then each row id in SelectedRows order.
        /// </summary>
        private void miGroupItem_Click(object sender, EventArgs e)
        {

            // Returning here also keeps the Substring below from running on an empty string, which
            // would throw.
            if (dataGridView1.SelectedRows.Count == 0)
            {
                return;
            }
            int grpId = (int)((ToolStripMenuItem)sender).Tag;
            string ids = "";
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                ids += "?,";


            }

            // Cuts the trailing comma: three rows give "?,?,?," and then "id IN (?,?,?)".
            ids = ids.Substring(0, ids.Length - 1);
            cmdQuery.CommandText = "UPDATE contacts SET category_id = ? WHERE id IN (" + ids + ")";
            cmdQuery.Parameters.Clear();

            cmdQuery.Parameters.Add("category_id", FbDbType.Integer, 4,
                "category_id").Value = grpId;

            int idIndx = 0;
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                cmdQuery.Parameters.Add("id" + idIndx, FbDbType.Integer, 4, "id").Value = row.Cells["id"].Value;
                idIndx += 1;
            }

            cmdQuery.ExecuteNonQuery();
            ReopenContacts();
        }

        /// <summary>
        /// Imports the items of the default Outlook Contacts folder into a group chosen up front.
        /// Unknown names are inserted into that group. Names already in the database are updated in
        /// place after asking, and their group is not changed. YesToAll and NoToAll set flags that
        /// answer later duplicates without asking. Cancel sets cancelled, which returns before the
        /// next item. The finally block hides the progress bar and reports the counts whether the
        /// loop finishes, returns or throws.
        /// </summary>
        private void actImportFromOutlook_Execute(object sender, EventArgs e)
        {

            int nNew = 0;
            int nUpdated = 0;
            int nIgnored = 0;
            int contactID = -1;
            bool skipAll = false;
            bool overwriteAll = false;
            bool cancelled = false;
            string msg = "";


            DialogResult result;
            if (!u.IsOutlookInstalled())
            {
                result = MessageBox.Show(
                    "MS Outlook doesn't seem to be installed on this computer." +
                    Environment.NewLine + "Are you sure you want to try import data from MS Outlook?", "Confirm",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (result != DialogResult.Yes)
                {
                    return;
                }
            }

            // -1 means the group choice was cancelled or adding a first group failed, so nothing
            // is imported.
            int groupID = PromptEnterGroup();

            if (groupID == -1)
            {
                return;
            }

            try
            {

                // Outlook item collections are 1-based, which is why the loop runs from 1 to Count
                // inclusive.
                Outlook._Application outlookApp = new Outlook.ApplicationClass();
                Outlook.MAPIFolder contactsFolder = outlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
                Outlook.Items outlookItems = contactsFolder.Items;

                ProgressBarStart(outlookItems.Count);
                for (int i = 1; i <= outlookItems.Count; i++)
                {
                    if (cancelled)
                    {
                        return;
                    }


                    // Any item in the folder that is not a contact makes this cast throw, which
                    // ends the import through the finally block.
                    Outlook._ContactItem oContact = (Outlook._ContactItem)outlookItems.Item(i);


                    // contactID receives the matched id here and is passed on as the contact to
                    // update.
                    if (IsNameExists(oContact.FirstName, oContact.LastName, ref contactID))
                    {

                        msg =
                            "Database already contains a contact '" + (oContact.FirstName + " " + oContact.LastName).Trim() + "'." + "\r\n\r\n" +
                            "Would you like to update it?";

                        if (!skipAll && !overwriteAll)
                        {
                            SelriLix.MemoryBox mb = new SelriLix.MemoryBox();
                            SelriLix.MemoryBoxResult mbResult = mb.ShowMemoryDialog(msg, "Select update action");
                            switch (mbResult)
                            {
                                case SelriLix.MemoryBoxResult.Cancel: cancelled = true; break;
                                case SelriLix.MemoryBoxResult.No: nIgnored += 1; break;
                                case SelriLix.MemoryBoxResult.Yes:
                                    {
                                        SaveOutlookContact(false, 0, contactID, oContact);
                                        nUpdated += 1;
                                        break;
                                    }
                                case SelriLix.MemoryBoxResult.YesToAll:
                                    {
                                        overwriteAll = true;
                                        SaveOutlookContact(false, 0, contactID, oContact);
                                        nUpdated += 1;
                                        break;
                                    }
                                case SelriLix.MemoryBoxResult.NoToAll:
                                    { skipAll = true; nIgnored += 1; break; }

                            }
                        }
                        else
                        {
                            if (skipAll)
                            {
                                nIgnored += 1;
                            }
                            else
                                if (overwriteAll)
                                {
                                    SaveOutlookContact(false, 0, contactID, oContact);
                                    nUpdated += 1;
                                }
                        }
                    }
                    else
                    {
                        SaveOutlookContact(true, groupID, -1, oContact);
                        nNew += 1;
                    }

                    progressBar1.PerformStep();
                    this.Update();


                }

            }
            finally
            {


                progressBar1.Visible = false;

                if (cancelled)
                {
                    msg = "Import canceled" + "\r\n";
                }
                else
                {
                    msg = "";
                }

                // Contacts are reloaded only when a record was inserted or updated.
                if (nNew > 0 || nUpdated > 0)
                {
                    ReopenContacts();
                }

                msg = msg + "Import result:" + "\r\n\r\n" +
                    " - Imported " + nNew + " new records" + "\r\n" +
                    " - Updated " + nUpdated + " records" + "\r\n" +
                    " - Ignored " + nIgnored + " records";

                if (u.NotEmpty(msg))
                {
                    MessageBox.Show(msg, "Import result", MessageBoxButtons.OK, MessageBoxIcon.Information);

                }


            }
        }

        /// <summary>
        /// Matches CONTACT_LIST rows on trimmed first and last name and passes the first row's id
        /// out through contactID, or -1 with false when no row matches. When several contacts share
        /// a name, only the first returned row is used, so updates go to that one.
        /// </summary>
        private bool IsNameExists(string aFirstName, string aLastName, ref int contactID)
        {
            string SQL = "SELECT * FROM CONTACT_LIST";
            SQL += " WHERE first_name = ?";
            SQL += " AND last_name = ?";

            cmdQuery.CommandText = SQL;
            cmdQuery.Parameters.Clear();

            cmdQuery.Parameters.Add("first_name", FbDbType.VarChar, 50, "first_name").Value = UUtils.GetStrValue(aFirstName).Trim();
            cmdQuery.Parameters.Add("last_name", FbDbType.VarChar, 50, "last_name").Value = UUtils.GetStrValue(aLastName).Trim();

            // tblTemp is shared, so it is cleared before filling; otherwise rows from an earlier
            // query would be counted as matches.
            tblTemp.Clear();
            da.Fill(tblTemp);
            if (tblTemp.Rows.Count > 0)
            {
                DataRow row = tblTemp.Rows[0];
                contactID = (int)row["id"];
                return true;
            }
            else
            {
                contactID = -1;
                return false;
            }



        }

        /// <summary>
        /// Either creates a Contact in ACategoryID or loads AContactID, then copies Outlook fields
        /// onto it and saves. Values are cut to fixed lengths: 50 for names, email, address and
        /// work text, 20 for phones, 100 for web pages, 3 for state or province and 10 for postal
        /// code. Fields set here overwrite an existing contact's values, while fields not mapped
        /// here, including GroupID on update, keep what was loaded.
        /// </summary>
        private void SaveOutlookContact(bool ANew, int ACategoryID, int AContactID, Outlook._ContactItem AContact)
        {
            Contact c;
            if (ANew)
            {
                c = new Contact();
                c.IsNew = true;
                c.GroupID = ACategoryID;
            }
            else
            {
                c = Contact.GetByID(AContactID);
                c.IsNew = false;

            }

            c.FirstName = u.TruncateStr(AContact.FirstName, 50);
            c.LastName = u.TruncateStr(AContact.LastName, 50);

            c.HomePhoneNo = u.TruncateStr(UUtils.NumbersOnly(AContact.HomeTelephoneNumber), 20);
            c.HomeCellNo = u.TruncateStr(UUtils.NumbersOnly(AContact.MobileTelephoneNumber), 20);

            c.HomeEmail1 = u.TruncateStr(AContact.Email1Address, 50);
            c.HomeEmail2 = u.TruncateStr(AContact.Email2Address, 50);

            // The home web page prefers PersonalHomePage and falls back to WebPage only when that
            // is empty.
            if (u.NotEmpty(AContact.PersonalHomePage))
            {
                // For some reason outlook sometimes puts web address in PersonalHomePage property
                c.HomeWebPage = u.TruncateStr(AContact.PersonalHomePage, 100);
            }
            else
            {
                c.HomeWebPage = u.TruncateStr(AContact.WebPage, 100);
            }

            c.HomeStreetAddress1 = u.TruncateStr(AContact.HomeAddressStreet, 50);
            c.HomeCity = u.TruncateStr(AContact.HomeAddressCity, 50);
            c.HomeStateProv = u.TruncateStr(AContact.HomeAddressState, 3);
            c.HomeZIPPostal = u.TruncateStr(AContact.HomeAddressPostalCode, 10);
            c.HomeCountry = u.TruncateStr(AContact.HomeAddressCountry, 50);

            // The company main number, when present, takes precedence over the business number.
            if (u.NotEmpty(AContact.CompanyMainTelephoneNumber))
            {
                c.WorkPhoneNo = u.TruncateStr(UUtils.NumbersOnly(AContact.CompanyMainTelephoneNumber), 20);

            }
            else
            {
                c.WorkPhoneNo = u.TruncateStr(UUtils.NumbersOnly(AContact.BusinessTelephoneNumber), 20);
            }

            c.WorkTollFree = u.TruncateStr(UUtils.NumbersOnly(AContact.Business2TelephoneNumber), 20);
            c.WorkFax = u.TruncateStr(UUtils.NumbersOnly(AContact.BusinessFaxNumber), 20);

            c.WorkTitle = u.TruncateStr(AContact.JobTitle, 50);
            c.WorkCompany = u.TruncateStr(AContact.CompanyName, 50);
            c.WorkDepartment = u.TruncateStr(AContact.Department, 50);

            c.WorkStreetAddress1 = u.TruncateStr(AContact.BusinessAddressStreet, 50);
            c.WorkCity = u.TruncateStr(AContact.BusinessAddressCity, 50);
            c.WorkStateProv = u.TruncateStr(AContact.BusinessAddressState, 3);
            c.WorkZIPPostal = u.TruncateStr(AContact.BusinessAddressPostalCode, 10);
            c.WorkCountry = u.TruncateStr(AContact.BusinessAddressCountry, 50);
            c.WorkWebPage = u.TruncateStr(AContact.BusinessHomePage, 100);

            c.Save();




        }

        /// <summary>
        /// Also records dtStart, which ProgressBarStop measures from, so each Stop must follow a
        /// Start.
        /// </summary>
        private void ProgressBarStart(int maxRecords)
        {
            progressBar1.Visible = true;
            progressBar1.Maximum = maxRecords;
            progressBar1.Step = 1;
            progressBar1.Minimum = 1;

            dtStart = DateTime.Now;
        }

        /// <summary>
        /// Hides the bar and returns the elapsed time as text: 150 seconds gives "2 min, 30 sec",
        /// while 90 seconds gives "90 sec".
        /// </summary>
        private string ProgressBarStop()
        {
            progressBar1.Visible = false;
            DateTime dtEnd = DateTime.Now;
            TimeSpan ts = dtEnd - dtStart;
            string result = "";
            // The minutes part is added only when at least two whole minutes have passed; the
            // seconds are then those left over.
            if ((int)ts.TotalMinutes > 1)
            {
                result += (int)ts.TotalMinutes + " min, " + ts.Seconds + " sec";
            }
            else
            {
                result += (int)ts.TotalSeconds + " sec";
            }
            return result;

        }

        /// <summary>
        /// Adds a new item to the default Outlook Contacts folder for every grid row, without
        /// looking for matching Outlook entries, so running it twice adds the rows twice. Cells are
        /// read with Value.ToString(): a DBNull cell becomes an empty string, but a null Value
        /// throws. A failed save shows a message and stops the export, and the finally block still
        /// reports n, the number saved before the failure.
        /// </summary>
        private void actExportToOutlook_Execute(object sender, EventArgs e)
        {
            DialogResult result;
            if (!u.IsOutlookInstalled())
            {
                result = MessageBox.Show(
                    "MS Outlook doesn't seem to be installed on this computer." +
                    Environment.NewLine + "Are you sure you want to try export data to MS Outlook?", "Confirm",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result != DialogResult.Yes)
                {
                    return;
                }
            }


            // The progress bar starts before the try block, so ProgressBarStop in finally always
            // has a start time.
            ProgressBarStart(dataGridView1.RowCount);
            int n = 0;

            try
            {
                Outlook._Application outlookApp = new Outlook.ApplicationClass();
                Outlook.MAPIFolder contactsFolder = outlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);

                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    Outlook.ContactItem contactItem = (Outlook.ContactItem)(contactsFolder.Items.
                        Add(Outlook.OlItemType.olContactItem));

                    contactItem.FirstName = row.Cells["first_name"].Value.ToString();
                    contactItem.LastName = row.Cells["last_name"].Value.ToString();

                    //home
                    contactItem.HomeTelephoneNumber = (UUtils.FormatPhoneNo(row.Cells["h_phone_no"].Value.ToString()));
                    contactItem.MobileTelephoneNumber = (UUtils.FormatPhoneNo(row.Cells["h_cell_no"].Value.ToString()));
                    contactItem.Email1Address = row.Cells["h_email_1"].Value.ToString();
                    contactItem.Email2Address = row.Cells["h_email_2"].Value.ToString();
                    contactItem.WebPage = row.Cells["h_web_page"].Value.ToString();


                    contactItem.HomeAddressStreet = row.Cells["h_street_address1"].Value.ToString();
                    contactItem.HomeAddressCity = row.Cells["h_city"].Value.ToString();
                    contactItem.HomeAddressState = row.Cells["h_state_prov"].Value.ToString();
                    contactItem.HomeAddressPostalCode = row.Cells["h_zip_postal"].Value.ToString();
                    contactItem.HomeAddressCountry = row.Cells["h_country"].Value.ToString();





                    //Office
                    string wPhoneNo = UUtils.FormatPhoneNo(row.Cells["w_phone_no"].Value.ToString());
                    // A non-empty extension is appended to the formatted number: an extension of
                    // 123 adds " x123".
                    if (u.NotEmpty(row.Cells["w_extension"].Value.ToString()))
                    {
                        wPhoneNo += " x" + row.Cells["w_extension"].Value.ToString();
                    }
                    contactItem.BusinessTelephoneNumber = wPhoneNo;
                    contactItem.Business2TelephoneNumber = UUtils.FormatPhoneNo(row.Cells["w_toll_free"].Value.ToString());
                    contactItem.BusinessFaxNumber = (UUtils.FormatPhoneNo(row.Cells["w_fax"].Value.ToString()));
                    contactItem.CarTelephoneNumber = (UUtils.FormatPhoneNo(row.Cells["w_cell_no"].Value.ToString()));
                    contactItem.Email3Address = row.Cells["w_email"].Value.ToString();

                    contactItem.JobTitle = row.Cells["w_title"].Value.ToString();
                    contactItem.CompanyName = row.Cells["w_company"].Value.ToString();
                    contactItem.Department = row.Cells["w_department"].Value.ToString();

                    contactItem.BusinessAddressStreet = row.Cells["w_street_address_1"].Value.ToString();
                    contactItem.BusinessAddressCity = row.Cells["w_city"].Value.ToString();
                    contactItem.BusinessAddressState = row.Cells["w_state_prov"].Value.ToString();
                    contactItem.BusinessAddressPostalCode = row.Cells["w_zip_postal"].Value.ToString();
                    contactItem.BusinessAddressCountry = row.Cells["w_country"].Value.ToString();


                    try
                    {
                        contactItem.Save();
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                        // Errors mentioning "WAB DLL" get a message that points to the help page;
                        // other errors are reported with their details.
                        if (msg.IndexOf("WAB DLL") > -1)
                        {
                            msg = "Compatibility error exporting to Outlook - see help page for solution. Error details : " + msg;
                        }
                        else
                        {
                            msg = "Error exporting to Outlook, details : " + msg;
                        }
                        MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    n += 1;
                    progressBar1.PerformStep();
                    this.Update();
                }
            }
            finally
            {
                string msg = n.ToString() + " contacts have been exported in " + ProgressBarStop();
                MessageBox.Show(msg);
            }

        }

        /// <summary>
        /// A close started by the user is cancelled and the window is hidden to the tray with a
        /// balloon tip. Other close reasons, such as system shutdown or Application.Exit, are let
        /// through, so those are the ways the program actually quits.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
                ShowBalloonText();
            }
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            actToggleWindowState_Execute(this, null);
        }

        /// <summary>
        /// Hides the form when it is visible and not minimized. Otherwise it shows the form,
        /// restores it from minimized, puts it back in the taskbar and focuses the search box, so a
        /// window that is visible but minimized is restored rather than hidden.
        /// </summary>
        private void actToggleWindowState_Execute(object sender, EventArgs e)
        {
            if (Visible && WindowState != FormWindowState.Minimized)
            {
                this.Hide();
                ShowBalloonText();
            }
            else
            {
                Show();
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
                if (!ShowInTaskbar)
                {
                    ShowInTaskbar = true;
                }
                edtSearch.Focus();
            }
        }

        /// <summary>
        /// The balloon text is set each time before showing it, with a requested timeout of 1000
        /// ms.
        /// </summary>
        private void ShowBalloonText()
        {
            notifyIcon1.BalloonTipText = "Program is still running, it has just been minimized." + Environment.NewLine
                + "Double click to bring it back to normal size";
            notifyIcon1.ShowBalloonTip(1000);
        }

        /// <summary>
        /// The open item and its separator show only while the window is hidden or minimized, the
        /// same states in which actToggleWindowState_Execute restores the window.
        /// </summary>
        private void cmNotifyIcon_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool visible = WindowState == FormWindowState.Minimized || !Visible;
            miOpenProgram.Visible = visible;
            separator1.Visible = visible;

        }

        private void actExportToExcel_Execute(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// With no groups, the user goes straight to AddNewGroup and its id or -1 is returned.
        /// Otherwise the name picked in frmSelectGroup is looked up in groups, and a cancelled
        /// dialog returns -1. The picked name must be an existing key, because IndexOfKey returning
        /// -1 would make Values[-1] throw.
        /// </summary>
        private int PromptEnterGroup()
        {
            int result = -1;
            if (groups.Count == 0)
            {
                result = AddNewGroup();
            }
            else
            {
                using (frmSelectGroup frm = new frmSelectGroup())
                {
                    DialogResult res = frm.ShowDialog(this);
                    if (res == DialogResult.OK)
                    {
                        result = groups.Values[groups.IndexOfKey(frm.GroupName)];
                    }
                }
            }
            return result;
        }
        private void actImportFromExcel_Execute(object sender, EventArgs e)
        {
            ImportFromExcelOrCSV(true);
        }
    }
}
