/*
 * Draws the category tree and handles the Google Maps, menu and envelope actions for the main
 * form. The tree's owner-draw handler picks colours and icons from each node's level, Tag and
 * selection state. The maps action joins a contact's home or work address parts into a query and
 * opens it in Google Maps. If both addresses exist, frmSelectAddress asks which one to use.
 * Envelope printing finds one sender contact through the tblTemp query, then loops over the
 * selected grid rows, picks each recipient's address type, fills address lists through
 * CollectAddressData and hands them to PrintEnvelope.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;

using FirebirdSql.Data.FirebirdClient;
using VCLClasses;



namespace EZContactBook
{
    public partial class frmMain : Form
    {


        #region TreeView

        /// <summary>
        /// Chooses colours from the selection state and an icon index from the node kind, then
        /// paints the background, an extra image for child nodes, the icon and the text. Example:
        /// an unselected child whose Tag is "business" gets a GhostWhite background, black text and
        /// icon 3.
        /// </summary>
        private void tvCategories_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            Int32 IcoIdx = 0; // default icon
            bool IsSelected = ((e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected);

            // A null Tag counts as not business; any other Tag is compared through ToString.
            bool isBusinessGroup = e.Node.Tag != null && e.Node.Tag.ToString() == "business";
            // Root-level nodes count as categories whatever their Tag holds.
            bool isCategory = e.Node.Level == 0;

            Brush BackBrush;
            Color ForeColor;

            if (IsSelected)
            {
                BackBrush = Brushes.DodgerBlue;
                ForeColor = Color.White;
            }
            else
            {
                BackBrush = Brushes.GhostWhite;
                ForeColor = Color.Black;
            }

            // Icon indices: 0 for a category, 3 or 4 for a business child, 1 or 2 for any other
            // child; the higher number is used when the node is selected.
            if (isCategory)
                IcoIdx = 0;
            else if (isBusinessGroup)
            {
                if (IsSelected)
                    IcoIdx = 4;
                else
                    IcoIdx = 3;
            }
            else
            {
                if (IsSelected)
                    IcoIdx = 2;
                else
                    IcoIdx = 1;
            }

            // When the image list is empty this handler paints nothing for the node.
            if (imageListTreeView.Images.Count > 0)
            {
                // Only the label's bounds are filled, not the full row given by e.Bounds.
                e.Graphics.FillRectangle(BackBrush, e.Node.Bounds);

                Font fnt = ((TreeView)sender).Font;
                if (!isCategory)
                {
                    int n;
                    // Child nodes get image 6 when they are the last sibling (NextNode is null)
                    // and image 5 otherwise, drawn 7 px from the left edge of the row.
                    if (e.Node.NextNode == null)
                        n = 6;
                    else
                        n = 5;
                    imageListTreeView.Draw(e.Graphics, e.Bounds.X + 7, e.Node.Bounds.Y, n);
                }

                // The icon sits left of the label, one image width plus a 4 px gap before the
                // label's X.
                imageListTreeView.Draw(e.Graphics, e.Node.Bounds.X - imageListTreeView.ImageSize.Width - 4, e.Node.Bounds.Y, IcoIdx);
                TextRenderer.DrawText(e.Graphics, e.Node.Text, fnt, e.Node.Bounds, ForeColor);
            }
        }


        #endregion



        #region Google Maps and main menu

        /// <summary>
        /// Loads the contact for the current ID, builds a '+'-joined work string and home string,
        /// and picks one of them. Example: WorkCity "Oslo" and WorkCountry "Norway" with the other
        /// work fields empty give "Oslo+Norway". The chosen string is then opened as a Google Maps
        /// search.
        /// </summary>
        private void actGoogleMaps_Execute(Object sender, EventArgs e)
        {
            int ContactID = GetContactID();

            string Url = "";
            string homeAddress = "", workAddress = "";

            Contact contact = Contact.GetByID(ContactID);
            Group activeGroup = ((Group)slGroups.Objects(slGroups.IndexOf(contact.GroupName)));

            // Each address has its non-empty parts joined by '+' for the map query.
            if (u.NotEmpty(contact.WorkStreetAddress1)) workAddress = contact.WorkStreetAddress1 + "+";
            if (u.NotEmpty(contact.WorkCity)) workAddress = workAddress + contact.WorkCity + "+";
            if (u.NotEmpty(contact.WorkStateProv)) workAddress = workAddress + contact.WorkStateProv + "+";
            if (u.NotEmpty(contact.WorkZIPPostal)) workAddress = workAddress + contact.WorkZIPPostal + "+";
            if (u.NotEmpty(contact.WorkCountry)) workAddress = workAddress + contact.WorkCountry;
            // A trailing '+' remains when the country is empty but an earlier part is set, e.g.
            // "Main St+Oslo+" becomes "Main St+Oslo".
            if (workAddress.EndsWith("+")) workAddress = workAddress.Remove(workAddress.Length - 1);

            if (u.NotEmpty(contact.HomeStreetAddress1)) homeAddress = contact.HomeStreetAddress1 + "+";
            if (u.NotEmpty(contact.HomeCity)) homeAddress = homeAddress + contact.HomeCity + "+";
            if (u.NotEmpty(contact.HomeStateProv)) homeAddress = homeAddress + contact.HomeStateProv + "+";
            if (u.NotEmpty(contact.HomeZIPPostal)) homeAddress = homeAddress + contact.HomeZIPPostal + "+";
            if (u.NotEmpty(contact.HomeCountry)) homeAddress = homeAddress + contact.HomeCountry;
            if (homeAddress.EndsWith("+")) homeAddress = homeAddress.Remove(homeAddress.Length - 1);

            // When both strings are empty, only an information message is shown.
            if (u.NotEmpty(homeAddress) || u.NotEmpty(workAddress))
            {
                if (u.Empty(homeAddress) && u.NotEmpty(workAddress))
                {
                    Url = workAddress;
                }
                else if (u.NotEmpty(homeAddress) && u.Empty(workAddress))
                {
                    Url = homeAddress;
                }
                else
                {
                    // With both addresses present, the dialog receives each address's non-empty
                    // parts as separate list entries, not the joined strings.
                    using (frmSelectAddress frmSelectAddress = new frmSelectAddress())
                    {

                        TStringList listRecipientDataPersonal = new TStringList();
                        TStringList listRecipientDataBusiness = new TStringList();

                        if (u.NotEmpty(contact.HomeStreetAddress1))
                            listRecipientDataPersonal.Add(contact.HomeStreetAddress1);
                        if (u.NotEmpty(contact.HomeCity))
                            listRecipientDataPersonal.Add(contact.HomeCity);
                        if (u.NotEmpty(contact.HomeStateProv))
                            listRecipientDataPersonal.Add(contact.HomeStateProv);
                        if (u.NotEmpty(contact.HomeZIPPostal))
                            listRecipientDataPersonal.Add(contact.HomeZIPPostal);
                        if (u.NotEmpty(contact.HomeCountry))
                            listRecipientDataPersonal.Add(contact.HomeCountry);

                        if (u.NotEmpty(contact.WorkStreetAddress1))
                            listRecipientDataBusiness.Add(contact.WorkStreetAddress1);
                        if (u.NotEmpty(contact.WorkCity))
                            listRecipientDataBusiness.Add(contact.WorkCity);
                        if (u.NotEmpty(contact.WorkStateProv))
                            listRecipientDataBusiness.Add(contact.WorkStateProv);
                        if (u.NotEmpty(contact.WorkZIPPostal))
                            listRecipientDataBusiness.Add(contact.WorkZIPPostal);
                        if (u.NotEmpty(contact.WorkCountry))
                            listRecipientDataBusiness.Add(contact.WorkCountry);

                        frmSelectAddress.listRecipientDataPersonal = listRecipientDataPersonal;
                        frmSelectAddress.listRecipientDataBusiness = listRecipientDataBusiness;
                        frmSelectAddress.Text = "Which address to show in the Map?";

                        DialogResult dr = frmSelectAddress.ShowDialog(this);

                        if (dr == DialogResult.OK)
                        {
                            // The dialog's IsPersonal flag picks the already joined home string;
                            // otherwise the work string is used.
                            if (frmSelectAddress.IsPersonal)
                            {
                                Url = homeAddress;
                            }
                            else
                            {
                                Url = workAddress;
                            }
                        }
                        else
                        {
                            // Any result other than OK leaves without opening a map.
                            return;
                        }
                    }
                }

                // The chosen address string is placed as is between the query prefix and the
                // ie=UTF-8 parameter.
                Url = "http://maps.google.com/maps?q=" + Url + "&ie=UTF-8";
                // Opening the URL is left to u.StartProcessSafely.
                u.StartProcessSafely(Url);
            }
            else
            {
                MessageBox.Show("Insufficient Address - can not show location in Google Maps", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Only a click on miContacts is forwarded to base.OnClick with the item-click arguments;
        /// clicks on other items are ignored here.
        /// </summary>
        private void menuStripMain_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == miContacts)
            {
                base.OnClick(e);
            }
        }


        /// <summary>
        /// The move menu items are rebuilt through BuildMoveMenuItems on every click of the menu
        /// strip.
        /// </summary>
        private void menuStripMain_Click(object sender, EventArgs e)
        {
            BuildMoveMenuItems();
        }



        #endregion


        #region Print Envelopes



        /// <summary>
        /// Prints one envelope per selected grid row, all with the same sender. Nothing happens
        /// without a current row bound to data, and the template file must exist.
        /// </summary>
        private void actPrintEnvelope_Execute(Object sender, EventArgs e)
        {
            if (CurrentRow == null || CurrentRow.DataBoundItem == null)
                return;

            
            // The template is looked up beside the executable; only its existence is checked here.
            string rtfFile = Path.Combine(Application.StartupPath, "Envelope.rtf");

            if (!File.Exists(rtfFile))
            {
                MessageBox.Show("Required template file '" + rtfFile + "' not found." + System.Environment.NewLine,
                    "Can not print envelope.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            // find sender in tblTemp
            cmdQuery.CommandText = "SELECT * FROM CONTACT_LIST WHERE custom_1 = 'Personal' OR custom_1 = 'Business'";

            tblTemp.Clear();
            da.Fill(tblTemp);

            if (tblTemp.Rows.Count == 0)
            {
                string message = "Sender address not specified, please setup one." + System.Environment.NewLine + System.Environment.NewLine ;
                       message += "To do that, select desired Sender contact, open Contact editor, and check 'Use this address as a Sender address in envelopes' box.";
                MessageBox.Show(message, "Can not print envelope", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            // If several contacts match, the first returned row is the sender.
            DataRow dr = tblTemp.Rows[0];
            int senderId = (int)dr["id"];

            Contact senderContact = Contact.GetByID(senderId);

            bool IsAddressOk;
            if (senderContact.IsPersonal)
            {
                IsAddressOk = (u.NotEmpty(senderContact.HomeStreetAddress1) || u.NotEmpty(senderContact.HomeStreetAddress2)) && u.NotEmpty(senderContact.HomeCity);
            }
            else
            {
                IsAddressOk = (u.NotEmpty(senderContact.WorkStreetAddress1) || u.NotEmpty(senderContact.WorkStreetAddress2)) && u.NotEmpty(senderContact.WorkCity);
            };

            // An incomplete sender address only warns; answering Yes goes on printing.
            if (!IsAddressOk)
            {
                DialogResult result = MessageBox.Show("Sender " + senderContact.FullName + " address is insufficient - Street Address or City is blank." + Environment.NewLine + Environment.NewLine +
                    "Are you sure you want to print envelope?", "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result != DialogResult.Yes)
                    return;
            }

            TStringList senderData = new TStringList();
            TStringList recipientDataPersonal = new TStringList();
            TStringList recipientDataBusiness = new TStringList();

            // Countries are upper-cased, so the later comparison with the recipient's country
            // ignores case.
            string SenderCountry; // country for sender
            if (senderContact.IsPersonal)
                SenderCountry = senderContact.HomeCountry.ToUpper();
            else
                SenderCountry = senderContact.WorkCountry.ToUpper();


            // A skipped recipient (empty address, cancel, or No at a warning) moves on to the next
            // row; the loop itself never stops early.
            foreach (DataGridViewRow dataGridRow in this.dataGridView1.SelectedRows) // selected row in DataGridView
            {
                if (dataGridRow.Selected)
                {
                    int contactId = (int)dataGridRow.Cells["id"].Value;
                    Contact recipient = Contact.GetByID(contactId);

                    AddressType AddressTypeToPrint = AddressType.Unknown;

                    // A grid category of "BUSINESS", in any case, forces the business address;
                    // otherwise the contact's stored AddressType is used.
                    if (UUtils.GetStrValue(dataGridRow.Cells["category"].Value).ToUpper() == "BUSINESS")
                    {
                        AddressTypeToPrint = AddressType.Business;
                    }
                    else
                    {
                        AddressTypeToPrint = recipient.AddressType;
                    }

                    // Both address lists are filled before the choice, so they can be tested for
                    // emptiness and shown in the dialog.
                    CollectAddressData(recipientDataPersonal, recipient, true, AddressType.Personal, false);
                    CollectAddressData(recipientDataBusiness, recipient, true, AddressType.Business, false);

                    if (recipientDataPersonal.Count == 0 && recipientDataBusiness.Count == 0)
                    {
                        MessageBox.Show("Recipient " + recipient.FullName + " address is empty." + Environment.NewLine + "Envelope can not be printed.");
                        continue; // recipient has empty address
                    }

                    // Only a contact with an Unknown stored type has its type inferred here, even
                    // if its grid category is Business. A lone non-empty list decides; with both
                    // filled the user chooses.
                    if (recipient.AddressType == AddressType.Unknown)
                    {
                        if (recipientDataPersonal.Count == 0 && recipientDataBusiness.Count > 0)
                        {
                            AddressTypeToPrint = AddressType.Business;
                        }
                        else if (recipientDataPersonal.Count > 0 && recipientDataBusiness.Count == 0)
                        {
                            AddressTypeToPrint = AddressType.Personal;
                        }
                        else
                        {
                            using (frmSelectAddress frmSelectAddress = new frmSelectAddress())
                            {
                                frmSelectAddress.listRecipientDataPersonal = recipientDataPersonal;
                                frmSelectAddress.listRecipientDataBusiness = recipientDataBusiness;
                                frmSelectAddress.Text = "Which address for " + recipient.FullName + " to print?"; 

                                DialogResult frmDialogResult = frmSelectAddress.ShowDialog(this);

                                if (frmDialogResult == DialogResult.OK)
                                {
                                    AddressTypeToPrint = frmSelectAddress.IsPersonal ? AddressType.Personal :  AddressType.Business;
                                }
                                else
                                {
                                    // Cancelling the dialog skips only this recipient.
                                    continue; // cancel
                                }
                            }
                        }
                    }

                    if (AddressTypeToPrint == AddressType.Unknown)
                    {
                        MessageBox.Show("Recipient " + recipient.FullName + " address type (Personal/Business) undefined."); // never occur, just in case
                        continue; 
                    }
                    else
                    {
                        if (AddressTypeToPrint == AddressType.Business)
                        {
                            // The recipient check uses the same rule as the sender: a street line
                            // and a city in the chosen address.
                            IsAddressOk = (u.NotEmpty(recipient.WorkStreetAddress1) || u.NotEmpty(recipient.WorkStreetAddress2)) && u.NotEmpty(recipient.WorkCity);
                        }
                        else
                        {
                            IsAddressOk = (u.NotEmpty(recipient.HomeStreetAddress1) || u.NotEmpty(recipient.HomeStreetAddress2)) && u.NotEmpty(recipient.HomeCity);
                        };
                    

                        if (!IsAddressOk)
                        {
                            DialogResult result = MessageBox.Show("Recipient " + recipient.FullName + " address is insufficient - Street Address or City is blank." + Environment.NewLine + Environment.NewLine +
                                "Are you sure you want to print envelope?", "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result != DialogResult.Yes)
                                continue; // next
                        }

                        string RecipientCountry; // country for recipient;
                        if (AddressTypeToPrint == AddressType.Business)
                            RecipientCountry = recipient.WorkCountry.ToUpper();
                        else
                            RecipientCountry = recipient.HomeCountry.ToUpper();

                        // The country is printed only when both countries are known and differ.
                        // Example: "NORWAY" and "SWEDEN" give true; an empty sender country gives
                        // false.
                        bool printCountry = u.NotEmpty(SenderCountry) && u.NotEmpty(RecipientCountry) && SenderCountry != RecipientCountry;
                        
                        // Sender lines use the sender's stored AddressType, with the printCountry
                        // flag of the current recipient.
                        CollectAddressData(senderData, senderContact, printCountry, senderContact.AddressType, true);

                        TStringList recipientData;

                        // The chosen list is collected again, with the country flag and a final
                        // argument of true, before it goes to PrintEnvelope together with
                        // senderData.
                        if (AddressTypeToPrint == AddressType.Business)
                        {
                            CollectAddressData(recipientDataBusiness, recipient, printCountry, AddressTypeToPrint, true);
                            recipientData = recipientDataBusiness;
                        }
                        else
                        {
                            CollectAddressData(recipientDataPersonal, recipient, printCountry, AddressTypeToPrint, true);
                            recipientData = recipientDataPersonal;
                        }
                        PrintEnvelope(senderData, recipientData);
                    }
                }
            }
        }


        

        private void dataGridView1_Click(object sender, EventArgs e)
        {
        }
        #endregion


        /// <summary>
        /// The components container is disposed only when disposing is true; base.Dispose is called
        /// in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
