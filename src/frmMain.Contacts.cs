/*
 * Backs the contact list of the main form. It keeps a map from display captions to contact
 * columns, and it renders the current contact, or every grid row, as HTML for the details pane,
 * printing and preview. It also paints grid cells so that text matching the search is marked.
 * Details flow as ShowDetails → BuildDetailsHTML → AddDetailsHTMLBody and AddNotes →
 * HighlightSearchToken, and the result lands in wbDetails. Clicks in that pane are caught by
 * wbDetails_Navigating. After a new, edit or delete action, ReopenContacts reloads the grid and
 * the affected row is selected again. strSearch, FieldMap, slDetailData, groups and CurrentRow are
 * the state these methods share.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Resources;
using VCLClasses;

namespace EZContactBook
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Fills FieldMap with caption → column pairs and sets the comma-separated caption lists
        /// used for grid columns. AddDetailsHTMLBody walks FieldMap in its enumeration order, so
        /// the order of these Add calls is the order in which fields appear in the details HTML.
        /// </summary>
        void CreateFieldMap()
        {
            // Cleared first, so a second call rebuilds the map instead of adding the same keys
            // again.
            FieldMap.Clear();
            FieldMap.Add("Name", "fullname");
            FieldMap.Add("First Name", "first_name");
            FieldMap.Add("Last Name", "last_name");
            FieldMap.Add("Phone No", "h_phone_no");
            FieldMap.Add("Cell", "h_cell_no");
            FieldMap.Add("Email", "h_email_1");
            FieldMap.Add("Add.Email", "h_email_2");
            FieldMap.Add("Web Page", "h_web_page");
            FieldMap.Add("Address 1", "h_street_address1");
            FieldMap.Add("Address 2", "h_street_address2");
            FieldMap.Add("City", "h_city");
            FieldMap.Add("State/Province", "h_state_prov");
            FieldMap.Add("ZIP/Postal Code", "h_zip_postal");
            FieldMap.Add("Country", "h_country");
            FieldMap.Add("Birthday", "b_day");
            FieldMap.Add("Title", "w_title");
            FieldMap.Add("Company", "w_company");
            FieldMap.Add("Department", "w_department");
            FieldMap.Add("Bus. Phone No", "w_phone_no");
            FieldMap.Add("Ext.", "w_extension");
            FieldMap.Add("Toll Free", "w_toll_free");
            FieldMap.Add("Bus. Cell", "w_cell_no");
            FieldMap.Add("Fax", "w_fax");
            FieldMap.Add("Bus. Email", "w_email");
            FieldMap.Add("Company Web Page", "w_web_page");
            FieldMap.Add("Company Address 1", "w_street_address_1");
            FieldMap.Add("Company Address 2", "w_street_address_2");
            FieldMap.Add("Company City", "w_city");
            FieldMap.Add("Company State/Province", "w_state_prov");
            FieldMap.Add("Company ZIP/Postal Code", "w_zip_postal");
            FieldMap.Add("Company Country", "w_country");
            FieldMap.Add("Notes", "notes");
            FieldMap.Add("Last Modified", "last_modified");

            // AvailableColumns omits First Name, Last Name, Notes and Last Modified, so those are
            // never offered as grid columns. Each caption here must match a FieldMap key, and the
            // list ends with a trailing comma.
            AvailableColumns = "Name,Phone No,Cell,Email,Add.Email,Web Page,Address 1,";
            AvailableColumns += "Address 2,City,State/Province,ZIP/Postal Code,Country,";
            AvailableColumns += "Birthday,Title,Company,Department,Bus. Phone No,Ext.,";
            AvailableColumns += "Toll Free,Bus. Cell,Fax,Bus. Email,";
            AvailableColumns += "Company Web Page,Company Address 1,Company Address 2,";
            AvailableColumns += "Company City,Company State/Province,Company ZIP/Postal Code,Company Country,";
            // DefaultColumns is a subset of AvailableColumns in the same trailing-comma form.
            DefaultColumns = "Name,Phone No,Cell,";
        }
        
        /// <summary>
        /// Returns ALine with search matches wrapped in markers. When forHTML is true the marker is
        /// a yellow-background span; otherwise it is startTag/endTag for the grid painter. Every
        /// piece of the line goes through EncodeForOutput, so in HTML mode the only markup in the
        /// result comes from the markers.
        /// </summary>
        private string HighlightSearchToken(string ALine, bool forHTML, int AFromPos, int ALength)
        {
            string res = "";
            string s1 = "";
            string found = "";
            string startD, endD;
            if (forHTML)
            {
                startD = "<span style='background-color: #FFFF00'>";
                endD = "</span>";
            }
            else
            {
                startD = startTag;
                endD = endTag;
            }
            // An explicit position and length mark exactly one span. For example, ALine
            // "555-1234", AFromPos 4, ALength 3 gives the prefix "555-", the marked "123" and the
            // suffix "4" (length 8-4-3=1). The caller must keep AFromPos+ALength within the line,
            // or Substring throws.
            if (AFromPos > -1 && ALength > 0)
            {
                res = EncodeForOutput(ALine.Substring(0, AFromPos), forHTML) + startD + EncodeForOutput(ALine.Substring(AFromPos, ALength), forHTML) + endD + EncodeForOutput(ALine.Substring(AFromPos + ALength, ALine.Length - AFromPos - ALength), forHTML);
            }
            else
            {
                // With no explicit span, strSearch is matched case-insensitively, since both sides
                // are upper-cased, and every occurrence is marked.
                if (u.NotEmpty(strSearch) && ALine.ToUpper().IndexOf(strSearch.ToUpper()) > -1)
                {
                    // ALine is passed by ref to u.CutStrToken, and the loop ends only once ALine
                    // no longer contains strSearch. Whatever is left in ALine is then appended
                    // after the last marker.
                    while (ALine.ToUpper().IndexOf(strSearch.ToUpper()) > -1)
                    {
                        s1 = u.CutStrToken(ref ALine, ref found, strSearch);
                        res += EncodeForOutput(s1, forHTML) + startD + EncodeForOutput(found, forHTML) + endD;
                    }
                    res += EncodeForOutput(ALine, forHTML);
                }
                else
                {
                    res = EncodeForOutput(ALine, forHTML);
                }
            }
            return res;
        }

        /// <summary>
        /// HTML-encodes only for HTML output. Grid text is left raw so the start/end tags survive
        /// for drawing.
        /// </summary>
        private static string EncodeForOutput(string AText, bool forHTML)
        {
            return forHTML ? WebUtility.HtmlEncode(AText) : AText;
        }
        
        /// <summary>
        /// Adds one indented "caption : bold value" line. aValue is inserted as-is, so callers must
        /// pass it already encoded or highlighted.
        /// </summary>
        private void AddHTMLLine(TStringList aList, string aName, string aValue)
        {
            aList.Add(strHTMLIndent + aName + " : <b> " + aValue + "</b><br>");
        }
        
        /// <summary>
        /// Blanks the details browser before new content is built, so an invalid row leaves an
        /// empty pane rather than the previous contact.
        /// </summary>
        private void ResetDetails()
        {
            this.wbDetails.Navigate("about:blank");
        }
        
        /// <summary>
        /// Writes the HTML for one contact row into AList: the name as a heading, then one line per
        /// non-empty field, grouped under Personal and Business labels. AExternalHTML is true for
        /// print and preview output, where the font is 2 points larger and phone numbers are never
        /// links.
        /// </summary>
        private void AddDetailsHTMLBody(TStringList AList, bool AExternalHTML, DataGridViewRow dr)
        {
            int scl = 0;
            if (AExternalHTML) scl = 2;
            string fldName, fldVal;
            string start ="";
            // Font sizes derive from the grid font height. For example, a height of 15 with
            // external output gives fSize 17, so the name heading uses 16pt.
            int fSize = this.dataGridView1.Font.Height + scl;
            
            bool HasPersonal = false;
            bool HasBusiness = false;
            // Phone numbers become callto: links only in the on-screen pane, and only when both
            // the install flag and the user setting are on.
            bool phoneLinks = SkypeInstalled && this.ShowPhoneAsUrl && !AExternalHTML;
            // First pass: decides whether the Personal and Business labels are needed. A field
            // counts when its column name contains "h_" or "w_" and its value is non-empty.
            foreach (KeyValuePair<string, string> kvp in FieldMap)
            {
                fldName = kvp.Value;
                fldVal = UUtils.GetStrValue(dr.Cells[fldName].Value);
                if (u.NotEmpty(fldVal))
                {
                    if (fldName.IndexOf("h_") > -1)
                    {
                        HasPersonal = true;
                    }
                    if (fldName.IndexOf("w_") > -1)
                    {
                        HasBusiness = true;
                    }
                }
            }
            
            string ln = UUtils.GetStrValue(dr.Cells["fullname"].Value);
            AList.Add("<div style='font-family:" + this.dataGridView1.Font.Name + ";font-weight:bold;font-size:" + (fSize - 1).ToString() + "pt;color:#800000'>" + HighlightSearchToken(ln, true, -1, 0) + "</div>");
            if (HasPersonal)
            {
                AList.Add("<span style='color:#FF0000'><i>(Personal)</i></span><br>");
            }
            // b_day_known is compared as the text "1". b_day is used only when this flag is set.
            bool birthKnown = dr.Cells["b_day_known"].Value.ToString() == "1";
            bool IsPhoneNo;
            int sPos, sLen;
            DateTime dt;
            foreach (KeyValuePair<string, string> kvp in FieldMap)
            {
                fldName = kvp.Value;
                // These fields are skipped here because the name is already the heading and notes
                // are written afterwards by AddNotes.
                if (fldName == "notes" || fldName == "first_name"
                    || fldName == "last_name" || fldName == "fullname")
                {
                    continue;
                }
                fldVal = "";
                IsPhoneNo = u.IsFieldPhoneNo(fldName);
                
                if (fldName == "b_day")
                {
                    if (!birthKnown) continue;
                    // Direct cast: b_day must hold a DateTime whenever b_day_known is "1".
                    dt = (DateTime)dr.Cells[fldName].Value;
                    fldVal = this.GetHumanReadableBirthDate(dt);
                }
                else if (IsPhoneNo)
                {
                    // Phone values are formatted before display, so search positions for them are
                    // found in the formatted text.
                    fldVal = UUtils.FormatPhoneNo(UUtils.GetStrValue(dr.Cells[fldName].Value));
                }
                else
                {
                    fldVal = UUtils.GetStrValue(dr.Cells[fldName].Value);
                }

                // The Business label is written just before w_title, the first business column in
                // FieldMap. It appears whenever any business field is filled, even if the title
                // itself is empty.
                if (fldName == "w_title")
                {
                    if (HasBusiness)
                    {
                        AList.Add("<span style='color:#FF0000'><i>(Business)</i></span><br>");
                    }
                }

                if (u.NotEmpty(fldVal))
                {
                    if (fldName.IndexOf("web_page") > -1)
                    {
                        // The href uses the raw encoded value, while the visible text carries the
                        // search highlight, so highlighting never changes the link target.
                        fldVal = "<a href='" + WebUtility.HtmlEncode(fldVal) + "'><b>" + HighlightSearchToken(fldVal, true, -1, 0) + "</b></a>";
                        this.AddHTMLLine(AList, kvp.Key, fldVal);
                    }
                    else if (fldName.IndexOf("email") > -1)
                    {
                        fldVal = "<a href='mailto:" + WebUtility.HtmlEncode(fldVal) + "'><b>" + HighlightSearchToken(fldVal, true, -1, 0) + "</b></a>";
                        this.AddHTMLLine(AList, kvp.Key, fldVal);
                    }
                    else if (IsPhoneNo)
                    {
                        sPos = -1;
                        sLen = 0;
                        // Search position and length come from u.GetSearchStringParams on the
                        // formatted number. If the call leaves them at -1/0, HighlightSearchToken
                        // falls back to its plain search matching.
                        u.GetSearchStringParams(fldVal, strSearch, ref sPos, ref sLen);
                        if (phoneLinks)
                        {
                            // The link target is built from the number before highlighting,
                            // because fldVal is overwritten with marked-up HTML on the next step.
                            start = "<a href='callto:"+WebUtility.HtmlEncode(fldVal)+"'><b>";
                        }
                        fldVal = this.HighlightSearchToken(fldVal, true, sPos, sLen);
                        if (phoneLinks)
                        {
                            fldVal = start+fldVal+"</b></a>";
                        }
                        this.AddHTMLLine(AList, kvp.Key, fldVal);
                    }
                    else
                    {
                        this.AddHTMLLine(AList, kvp.Key, HighlightSearchToken(fldVal, true, -1, 0));
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds "&lt;month name&gt; &lt;day&gt;" and appends ", &lt;year&gt;" only when the year
        /// is later than DateTime.MinValue's year. A birthday stored with year 1, such as
        /// 0001-03-05, therefore shows as "&lt;month name&gt; 5" with no year.
        /// </summary>
        private string GetHumanReadableBirthDate(DateTime dt)
        {
            string res = UUtils.GetMonthName(dt.Month, false)+" "+dt.Day.ToString();
            if (dt.Year > DateTime.MinValue.Year)
            {
                return res+", "+dt.Year.ToString();
            }
            else
            {
                return res;   
            }
        }
        
        /// <summary>
        /// Rebuilds AList from scratch as a complete HTML page. When AAllData is true it holds
        /// every grid row, each followed by its notes and a rule; otherwise it holds only the
        /// current row. For external output with a font height of 15, the body text is 17-5 = 12pt.
        /// </summary>
        private void BuildDetailsHTML(TStringList AList, bool AExternalHTML, bool AAllData)
        {
            int scl = 0;
            if (AExternalHTML) scl = 2;
            int fSize = this.dataGridView1.Font.Height + scl;
            AList.Clear();
            AList.Add("<html>");
            AList.Add("<head>");
            AList.Add("<title>E-Z Contact Book print preview</title>");
            AList.Add("<meta http-equiv='Content-Type' content='text/html; charset=UTF-8'></head>");
            AList.Add("<body style='background-color: GhostWhite; font-family:"+this.dataGridView1.Font.Name+";font-weight:normal;font-size:" + (fSize - 5).ToString() + "pt'>");
            if (AAllData)
            {
                // Only rows present in the grid are written, so the output follows the current
                // group and filter.
                foreach (DataGridViewRow dr in this.dataGridView1.Rows)
                {
                    this.AddDetailsHTMLBody(AList, AExternalHTML, dr);
                    this.AddNotes(AList, dr, false);
                    AList.Add("<hr>");
                }
            }
            else
            {
                this.AddDetailsHTMLBody(AList, AExternalHTML, this.CurrentRow);
                // Single-card mode puts a rule before the notes. In all-data mode, the rule after
                // each contact separates the entries instead.
                this.AddNotes(AList, this.CurrentRow, true);
            }
            AList.Add("</body></html>");
        }

        /// <summary>
        /// Appends a Notes section when the row's notes are non-empty. Each line is written
        /// separately with highlighting, because HTML would otherwise collapse the line breaks.
        /// </summary>
        private void AddNotes(TStringList AList, DataGridViewRow ARow, bool AddSeparator)
        {
            if (ARow.Cells["notes"].Value != null)
            {
                string s = ARow.Cells["notes"].Value.ToString();
                if (u.NotEmpty(s))
                {
                    if (AddSeparator) AList.Add("<hr>");
                    AList.Add("<span style='color:#FF0000'><i>(Notes)</i></span><br>");
                    // Stored notes use MsgLF as the line break, which is normalised to "\n" before
                    // splitting.
                    s = s.Replace(MsgLF, "\n");
                    string s1;
                    string token = "";
                    // Each pass hands s to u.CutStrToken by ref, and the loop stops once s has no
                    // "\n" left. Text after the last break is written below, only if non-empty.
                    while (s.IndexOf("\n") > -1)
                    {
                        s1 = u.CutStrToken(ref s, ref token, "\n");
                        AList.Add(strHTMLIndent + HighlightSearchToken(s1, true, -1, 0) + "<br>");
                    }
                    if (u.NotEmpty(s))
                    {
                        AList.Add(strHTMLIndent + HighlightSearchToken(s, true, -1, 0) + "<br>");
                    }
                }
            }
        }
        
        /// <summary>
        /// Refreshes the details pane for the current row. It requires a bound data source, loaded
        /// columns and a current row backed by data; otherwise the pane stays blank.
        /// </summary>
        private void ShowDetails()
        {
            this.ResetDetails();
            bool fl = (this.dataGridView1.DataSource != null) && (this.tblContacts.Columns.Count > 0) && (this.CurrentRow != null) && (this.CurrentRow.DataBoundItem != null);
            if (!fl) return;
            this.BuildDetailsHTML(this.slDetailData, false, false);
            this.wbDetails.DocumentText = this.slDetailData.Text;
        }
        
        /// <summary>
        /// Custom-paints a grid cell when it is a phone column, so the formatted number is shown,
        /// or when its text contains the search string. Other cells keep default painting. Header
        /// cells (RowIndex -1) and null values are skipped.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1 || e.Value == null)
            {
                return;
            }
            int spos = -1;
            int slen = 0;
            string value;
            bool IsPhoneNo = u.IsFieldPhoneNo(this.dataGridView1.Columns[e.ColumnIndex].DataPropertyName);
            if (IsPhoneNo) 
            {
                value = UUtils.FormatPhoneNo(e.Value.ToString());
            }
            else
            {
                value = e.Value.ToString();
            }
            if (strSearch.Length > 0)
            {
                if (IsPhoneNo)
                {
                    u.GetSearchStringParams(value, strSearch, ref spos, ref slen);
                }
                else
                {
                    // Non-phone matches are case-insensitive and use only the position.
                    // HighlightSearchToken is later called without a span and finds every
                    // occurrence itself.
                    spos = value.ToUpper().IndexOf(strSearch.ToUpper());
                }
            }
            // A phone cell with no match is still painted here, so it shows the formatted number
            // rather than the stored text.
            bool doCustom = strSearch.Length > 0 && spos > -1;
            if (doCustom || IsPhoneNo)
            {
                var cellBounds = new System.Drawing.Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                // Selection is read from SelectedRows instead of the paint state, so the whole
                // selected row gets the selection colour and white text.
                bool isSelected = this.dataGridView1.SelectedRows.Contains(this.dataGridView1.Rows[e.RowIndex]);
                using (var gridcellBrush = new SolidBrush(this.dataGridView1.GridColor))
                using (var backBrush = new SolidBrush(e.CellStyle.BackColor))
                using (var gridcellPen = new Pen(gridcellBrush))
                using (Brush newBrush1 = new SolidBrush(isSelected ? this.dataGridView1.RowsDefaultCellStyle.SelectionBackColor : this.dataGridView1.DefaultCellStyle.BackColor))
                using (Brush newBrush = new SolidBrush(isSelected ? Color.White : this.dataGridView1.ForeColor))
                using (StringFormat format = new StringFormat())
                {
                    e.Graphics.FillRectangle(newBrush1, cellBounds);
                    // Grid lines are redrawn by hand because default painting is suppressed: the
                    // bottom and right edges of every cell, and the left edge only for the first
                    // column.
                    e.Graphics.DrawLine(gridcellPen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                    if (e.ColumnIndex == 0) { e.Graphics.DrawLine(gridcellPen, e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Left, e.CellBounds.Bottom); }
                    e.Graphics.DrawLine(gridcellPen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom);

                    if (IsPhoneNo)
                    {
                        value = HighlightSearchToken(value, false, spos, slen);
                    }
                    else
                    {
                        value = HighlightSearchToken(value, false, -1, 0);
                    }
                    // Centres the text vertically with integer division. For example, a cell 22
                    // high with a font height of 15 gives ypos 3.
                    int ypos = (e.CellBounds.Height - this.dataGridView1.Font.Height) / 2;
                    var textBounds = new RectangleF(e.CellBounds.X + 1, e.CellBounds.Y + ypos, e.CellBounds.Width, e.CellBounds.Height);
                    u.DrawTaggedString(e.Graphics, value, e.CellStyle.Font, newBrush, textBounds, format, isSelected);
                    // Marks the cell as handled so the grid does not paint over the custom
                    // drawing.
                    e.Handled = true;
                }
            }
        }
        
        /// <summary>
        /// Returns the id of the current row, or -1 when there is no current row or it is not bound
        /// to data. Callers test for &gt; -1 before editing.
        /// </summary>
        private int GetContactID()
        {
            if (this.CurrentRow != null && this.CurrentRow.DataBoundItem != null) 
            {
                return (int)this.CurrentRow.Cells["id"].Value;
            }
            return -1;
        }
        
        /// <summary>
        /// Ctrl+Delete runs the delete action. Enter opens the editor, and marking the key handled
        /// stops the grid from processing it further.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.Delete)
            {
                this.actDelete_Execute(this, null);
            }
            else if (e.KeyCode == Keys.Return)
            {
                this.EditContact();
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Fires once: the handler disables its own timer, then fills the details pane and the row
        /// count if the grid has rows. frmMain_Shown starts it.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.timer1.Enabled = false;
            if (this.dataGridView1.Rows.Count > 0) 
            {
                this.ShowDetails();
                this.ShowRowCount();
            }
        }
        
        /// <summary>
        /// Applies the saved settings before the timers start. The birthday check is run once
        /// directly so it happens at once, rather than after the first timer interval.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            this.ApplySettings();
            this.tvCategories.Select();
            this.timer1.Enabled = true;
            this.timBDays_Tick(this, null);
            this.timBDays.Enabled = true;
            this.edtSearch.Focus();
        }
        
        /// <summary>
        /// Any navigation other than about:blank is cancelled in finally, even when the handler
        /// throws, so the pane keeps the generated HTML. callto: links go to UUtils.CallSkype, and
        /// every other URL goes to u.StartProcessSafely.
        /// </summary>
        private void wbDetails_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.ToString().CompareTo("about:blank") != 0)
            {
                string url = e.Url.ToString();
                bool isCallLink = url.IndexOf("callto:") == 0;
                try
                {
                    if (isCallLink)
                    {
                        UUtils.CallSkype(url);
                    }
                    else
                    {
                        u.StartProcessSafely(url);
                    }
                }
                finally
                {
                    e.Cancel = true;
                }
            }
        }
        
        /// <summary>
        /// The dialog starts from the grid font. Details are rebuilt after a change because the
        /// HTML takes its font name and size from the grid.
        /// </summary>
        private void miSetFont_Click(object sender, EventArgs e)
        {
            this.fontDialog1.Font = this.dataGridView1.Font;
            DialogResult res = this.fontDialog1.ShowDialog();
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                this.ApplyFont(this.fontDialog1.Font);
                this.ShowDetails();
            }
        }
        
        /// <summary>
        /// Sets the font on the form and its top-level controls, and gives the category tree the
        /// same family and size in a style the family supports: Bold first, else Regular, else
        /// Italic. It then re-lays out the search row so the reset button stays square and sits
        /// right after the edit box.
        /// </summary>
        private void ApplyFont(Font AFont)
        {
            this.Font = AFont;
            foreach (Control ctrl in this.Controls)
            {
                ctrl.Font = AFont;
            }
            FontFamily fam = AFont.FontFamily;
            float sz = AFont.Size;
            if (this.Font.Name != AFont.Name || this.Font.Size != AFont.Size || this.Font.Italic != AFont.Italic || this.Font.Bold != AFont.Bold)
            {
                this.SaveSettings();
            }
            FontStyle stl = FontStyle.Regular;
            if (fam.IsStyleAvailable(FontStyle.Bold))
            {
                stl = FontStyle.Bold;
            }
            else if (!fam.IsStyleAvailable(FontStyle.Regular))
            {
                stl = FontStyle.Italic;    
            }
            this.tvCategories.Font = new Font(fam, sz, stl);
            // The edit box sits 2 pixels right of the label. The button sits at the edit box's
            // right edge and takes its height as both width and height.
            this.edtSearch.Left = this.lblSearch.Location.X + this.lblSearch.Width + 2;
            this.btnResetSearch.Left = this.edtSearch.Left + this.edtSearch.Width;
            this.btnResetSearch.Height = this.edtSearch.Height;
            this.btnResetSearch.Width = this.btnResetSearch.Height;
        }
        
        /// <summary>
        /// Works out the target group from the tree selection and opens the editor in New mode.
        /// With no group resolved, CurrentGroupID stays 0 and the method returns without a dialog.
        /// </summary>
        private void actNew_Execute(object sender, EventArgs e)
        {
            this.CurrentGroupID = 0;
            TreeNode snode;
            if (this.tvCategories.SelectedNode != null)
            {
                snode = this.tvCategories.SelectedNode;
                // The root "All Contacts" stands for its first group.
                if (snode.Level == 0 && this.tvCategories.SelectedNode.Nodes.Count > 0)
                {
                    snode = this.tvCategories.SelectedNode.Nodes[0];
                    this.tvCategories.SelectedNode = snode;
                }
                if (snode != null)
                {
                    string sname = snode.Text;
                    // Group ids are looked up by node text in groups, so node captions must match
                    // the group names exactly.
                    int gindx = groups.IndexOfKey(sname);
                    if (gindx > -1)
                    {
                        this.CurrentGroupID = groups.Values[gindx];
                    }
                }
            }
            if (this.CurrentGroupID == 0) return;
            DialogResult res = DialogResult.None;
            using (frmEditContact f = new frmEditContact())
            {
                f.Initialize(EditorMode.New, -1, this.CurrentGroupID);
                res = f.ShowDialog(this);
                // Any result other than Cancel selects the new contact in the group it was saved
                // to.
                if (res != DialogResult.Cancel)
                {
                    this.SelectContactInGroup(f.currContact.GroupID, f.currContact.ID);
                }
            }
        }

        /// <summary>
        /// Changes the tree selection only when a child (group) node is selected. While the root is
        /// selected, the reloaded list still shows all contacts. It then reloads, selects the
        /// contact and scrolls it to the top.
        /// </summary>
        void SelectContactInGroup(int AGroupID, int AContactID)
        {
            if (this.tvCategories.Nodes.Count > 0 && this.tvCategories.SelectedNode != null && this.tvCategories.SelectedNode.Level > 0) 
            {
                this.SelectGroupByID(AGroupID);
            }
            this.ReopenContacts();
            int indx = this.SelectContactByID(AContactID);
            if (indx > -1)
            {
                this.dataGridView1.FirstDisplayedScrollingRowIndex = indx;
            }
        }
        
        /// <summary>
        /// Clears the selection on every row and selects the rows whose id equals AContactID. It
        /// returns the index of the last match, or 0 when none matches.
        /// </summary>
        private int SelectContactByID(int AContactID)
        {
            int Res = 0;
            foreach (DataGridViewRow drow in this.dataGridView1.Rows)
            {
                drow.Selected = false;
                if (UUtils.GetIntValue(drow.Cells["id"].Value) == AContactID) 
                {
                    drow.Selected = true;
                    Res = drow.Index;
                }
            }
            return Res;
        }
        
        /// <summary>
        /// Looks up the group name by id in groups and selects the first child of the root whose
        /// text equals that name. Nothing changes when the id is unknown.
        /// </summary>
        private void SelectGroupByID(int AGroupID)
        {
            int ind = groups.IndexOfValue(AGroupID);
            if (ind > -1)
            {
                string gname = groups.Keys[ind];
                TreeNodeCollection tnc = this.tvCategories.Nodes;
                if (tnc.Count > 0)
                {
                    // The groups are the root's children.
                    if (tnc[0].Level == 0) 
                    {
                        tnc = tnc[0].Nodes;
                    }
                    foreach (TreeNode tn in tnc)
                    {
                        if (tn.Text == gname)
                        {
                            this.tvCategories.SelectedNode = tn;
                            break;
                        }
                    }
                }
            }
        }
        
        private void actEdit_Execute(object sender, EventArgs e)
        {
            this.EditContact();
        }
        
        /// <summary>
        /// Opens the editor for the current contact. When the saved group differs from the one
        /// shown, it jumps to that group. Otherwise it reloads in place and restores the scroll
        /// position and row.
        /// </summary>
        private void EditContact()
        {
            DialogResult res = DialogResult.None;
            int ID = this.GetContactID();
            if (ID > -1)
            {
                // Row index and top row are captured before the dialog, because ReopenContacts
                // rebuilds the rows.
                int ind = this.CurrentRow.Index;
                int topRow = this.dataGridView1.FirstDisplayedScrollingRowIndex;
                using (frmEditContact f = new frmEditContact())
                {
                    f.Initialize(EditorMode.Edit, (int)this.CurrentRow.Cells["id"].Value, (int)this.CurrentRow.Cells["category_id"].Value);
                    f.EditorFont = this.Font;
                    res = f.ShowDialog(this);
                    if (res != DialogResult.Cancel)
                    {
                        if (f.currContact.GroupID != this.CurrentGroupID)
                        {
                            this.SelectContactInGroup(f.currContact.GroupID, f.currContact.ID);
                        }
                        else
                        {
                            this.ReopenContacts();
                            if (this.dataGridView1.FirstDisplayedScrollingRowIndex > -1)
                            {
                                this.dataGridView1.FirstDisplayedScrollingRowIndex = topRow;
                            }
                            // The row is clamped to the reloaded count. For example, if ind was 9
                            // and only 9 rows remain, the current cell moves to row 8.
                            if (ind < this.dataGridView1.RowCount)
                            {
                                this.dataGridView1.CurrentCell = this.dataGridView1[0, ind];
                            }
                            else if (this.dataGridView1.RowCount > 0)
                            {
                                this.dataGridView1.CurrentCell = this.dataGridView1[0, this.dataGridView1.RowCount - 1];
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Deletes every selected contact after confirmation; only Yes proceeds, with No as the
        /// default button. The prompt names the contact when one row is selected and gives the
        /// count otherwise.
        /// </summary>
        private void actDelete_Execute(object sender, EventArgs e)
        {
            if (this.CurrentRow == null || this.CurrentRow.DataBoundItem == null) return;

            DialogResult res = DialogResult.None;
            string msg;
            if (this.dataGridView1.SelectedRows.Count == 1)
            {
                msg = "Are you sure you want to delete record (" + UUtils.GetStrValue(this.CurrentRow.Cells["fullname"].Value) + ")?";
            }
            else
            {
                msg = "Are you sure you want to delete " + this.dataGridView1.SelectedRows.Count.ToString() + " contacts ?";
            }
            res = MessageBox.Show(msg, "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (res == System.Windows.Forms.DialogResult.Yes)
            {
                string idList = "";
                int rownum = 0;
                foreach (DataGridViewRow dr in this.dataGridView1.SelectedRows)
                {
                    // Ids are written with the invariant culture and joined as "3,7,12,". The
                    // trailing comma is removed on the next step to give "3,7,12" for the IN list.
                    idList += UUtils.GetIntValue(dr.Cells["id"].Value).ToString(CultureInfo.InvariantCulture)+",";
                    // rownum ends as the index of the last row in SelectedRows enumeration order.
                    // After the reload, that position is selected again if it still exists.
                    rownum = dr.Index;
                }
                idList = idList.Substring(0, idList.Length - 1);
                cmdQuery.CommandText = "DELETE FROM contacts " + " WHERE id IN (" + idList + ")";
                cmdQuery.ExecuteNonQuery();
                this.ReopenContacts();
                if (this.dataGridView1.RowCount > 0 && rownum < this.dataGridView1.RowCount)
                {
                    this.dataGridView1.Rows[0].Selected = false;
                    dataGridView1.Rows[rownum].Selected = true;
                }
            }
        }
        
        /// <summary>
        /// Enables actions from the current state. Email, URL, call and edit need exactly one
        /// selected row, and each of the first three also needs at least one non-blank value in its
        /// columns. Print, export and delete need only a loaded table with rows, and New needs at
        /// least one group.
        /// </summary>
        private void actUpdate_AllActions(object sender, EventArgs e)
        {
            bool fl = (this.tblContacts.Columns.Count > 0) && (this.dataGridView1.SelectedRows.Count == 1);
            this.actEmail.Enabled = fl && (UUtils.GetStrValue(this.CurrentRow.Cells["h_email_1"].Value).Trim().Length > 0
                                         || UUtils.GetStrValue(this.CurrentRow.Cells["h_email_2"].Value).Trim().Length > 0
                                         || UUtils.GetStrValue(this.CurrentRow.Cells["w_email"].Value).Trim().Length > 0);
            this.actOpenURL.Enabled = fl && (UUtils.GetStrValue(this.CurrentRow.Cells["w_web_page"].Value).Trim().Length > 0
                                         || UUtils.GetStrValue(this.CurrentRow.Cells["h_web_page"].Value).Trim().Length > 0);
            this.actCallPhone.Enabled = fl && (UUtils.GetStrValue(this.CurrentRow.Cells["h_phone_no"].Value).Trim().Length > 0
                                         || UUtils.GetStrValue(this.CurrentRow.Cells["h_cell_no"].Value).Trim().Length > 0
                                         || UUtils.GetStrValue(this.CurrentRow.Cells["w_phone_no"].Value).Trim().Length > 0
                                         || UUtils.GetStrValue(this.CurrentRow.Cells["w_toll_free"].Value).Trim().Length > 0
                                         || UUtils.GetStrValue(this.CurrentRow.Cells["w_cell_no"].Value).Trim().Length > 0);
            this.actEdit.Enabled = fl;
            fl = (this.tblContacts.Columns.Count > 0) && (this.tblContacts.Rows.Count > 0);
            this.actBookPrintPreview.Enabled = fl;
            this.actBookPrint.Enabled = fl;
            this.actDelete.Enabled = fl;
            this.actExportToText.Enabled = fl;
            this.actExportToExcel.Enabled = fl;
            this.actExportToOutlook.Enabled = fl;
            this.actResetSearch.Enabled = this.strSearch.Length > 0;
            this.actNew.Enabled = groups.Count > 0;
        }
        
        private void actExit_Execute(object sender, EventArgs e)
        {
            Application.Exit();
        }
        
        private void actResetSearch_Execute(object sender, EventArgs e)
        {
            this.ResetSearch();
        }
        
        /// <summary>
        /// With two or more non-blank addresses, frmSelectHyperlink is shown with a mailto: link
        /// for each one and an empty string for the blanks. With exactly one, that address is
        /// opened directly. With none, nothing happens.
        /// </summary>
        private void actEmail_Execute(object sender, EventArgs e)
        {
            string mail1 = UUtils.GetStrValue(this.CurrentRow.Cells["h_email_1"].Value).Trim();
            string mail2 = UUtils.GetStrValue(this.CurrentRow.Cells["h_email_2"].Value).Trim();
            string mail3 = UUtils.GetStrValue(this.CurrentRow.Cells["w_email"].Value).Trim();
            string fmail = "";
            bool hasMail1 = mail1.Length > 0;
            bool hasMail2 = mail2.Length > 0;
            bool hasMail3 = mail3.Length > 0;
            if ((hasMail1 && hasMail3) || (hasMail1 && hasMail2) || (hasMail2 && hasMail3))
            {
                using (frmSelectHyperlink f = new frmSelectHyperlink())
                {
                    f.MailMode = true;
                    if (string.IsNullOrEmpty(mail1))
                    {
                        f.PersonalURL = "";
                    }
                    else
                    {
                        f.PersonalURL = "mailto:" + mail1;
                    }
                    if (string.IsNullOrEmpty(mail2))
                    {
                        f.AdditionalURL = "";
                    }
                    else
                    {
                        f.AdditionalURL = "mailto:" + mail2;
                    }
                    if (string.IsNullOrEmpty(mail3))
                    {
                        f.BusinessURL = "";
                    }
                    else
                    {
                        f.BusinessURL = "mailto:" + mail3;
                    }
                    f.ShowDialog(this);
                }
            }
            else
            {
                if (hasMail1)
                {
                    fmail = "mailto:" + mail1;
                }
                else if (hasMail2)
                {
                    fmail = "mailto:" + mail2;
                }
                else if (hasMail3)
                {
                    fmail = "mailto:" + mail3;
                }
                if (u.NotEmpty(fmail))
                {
                    u.StartProcessSafely(fmail);
                }
            }
        }
        
        /// <summary>
        /// When both web pages are set, the user picks in frmSelectHyperlink, with h_web_page as
        /// the personal link and w_web_page as the business link. When only one is set, it is
        /// opened directly.
        /// </summary>
        private void actOpenURL_Execute(object sender, EventArgs e)
        {
            string url1 = UUtils.GetStrValue(this.CurrentRow.Cells["w_web_page"].Value).Trim();
            string url2 = UUtils.GetStrValue(this.CurrentRow.Cells["h_web_page"].Value).Trim();
            string furl = "";
            if (url1.Length > 0 && url2.Length > 0)
            {
                using (frmSelectHyperlink f = new frmSelectHyperlink())
                {
                    f.MailMode = false;
                    f.PersonalURL = url2;
                    f.AdditionalURL = "";
                    f.BusinessURL = url1;
                    f.ShowDialog(this);
                }
            }
            else
            {
                if (url1.Length > 0 && url2.Length == 0)
                {
                    furl = url1;
                }
                else if (url1.Length == 0 && url2.Length > 0)
                {
                    furl = url2;
                }
                if (u.NotEmpty(furl))
                {
                    u.StartProcessSafely(furl);
                }
            }
        }
        
        /// <summary>
        /// Collects each non-empty phone column into slPhones as a "column=number" entry. With one
        /// entry its value is dialled at once; with several, frmSelectPhone is shown, and nothing
        /// is passed to it from here.
        /// </summary>
        private void actCallPhone_Execute(object sender, EventArgs e)
        {
            slPhones.Clear();
            if (u.NotEmpty(UUtils.GetStrValue(this.CurrentRow.Cells["h_phone_no"].Value)))
            {
                slPhones.Add("h_phone_no="+UUtils.GetStrValue(this.CurrentRow.Cells["h_phone_no"].Value));
            }
            if (u.NotEmpty(UUtils.GetStrValue(this.CurrentRow.Cells["h_cell_no"].Value)))
            {
                slPhones.Add("h_cell_no="+UUtils.GetStrValue(this.CurrentRow.Cells["h_cell_no"].Value));
            }
            if (u.NotEmpty(UUtils.GetStrValue(this.CurrentRow.Cells["w_phone_no"].Value)))
            {
                slPhones.Add("w_phone_no="+UUtils.GetStrValue(this.CurrentRow.Cells["w_phone_no"].Value));
            }
            if (u.NotEmpty(UUtils.GetStrValue(this.CurrentRow.Cells["w_cell_no"].Value)))
            {
                slPhones.Add("w_cell_no="+UUtils.GetStrValue(this.CurrentRow.Cells["w_cell_no"].Value));
            }
            if (u.NotEmpty(UUtils.GetStrValue(this.CurrentRow.Cells["w_toll_free"].Value)))
            {
                slPhones.Add("w_toll_free="+UUtils.GetStrValue(this.CurrentRow.Cells["w_toll_free"].Value));
            }
            switch (slPhones.Count)
            {
                case 0:
                    return;
                case 1:
                    UUtils.CallSkype(slPhones.ValueFromIndex(0));
                    return;
                default:
                    using (frmSelectPhone f = new frmSelectPhone())
                    {
                        f.ShowDialog(this);
                    }
                    break;
            }
        }

        private void actPrint_Execute(object sender, EventArgs e)
        {
            this.BuildDetailsHTML(this.slDetailData, true, true);
            PrintFromBrowser(this.slDetailData.Text);
        }
        
        /// <summary>
        /// Loads the HTML into a new WebBrowser through Document.Write and runs the browser's Print
        /// command on it.
        /// </summary>
        private void PrintFromBrowser(string aText)
        {
            WebBrowser wb = new WebBrowser();
            wb.Navigate("about:blank");
            wb.Document.Write(aText);
            wb.Document.ExecCommand("Print", false, null);
        }
        
        private void miCardPrint_Click(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Writes the all-contacts HTML to TempPrint.html in the temp folder and opens it with
        /// u.StartProcessSafely. The card preview uses the same file name, so each preview
        /// overwrites the last one.
        /// </summary>
        private void actPrintPreview_Execute(object sender, EventArgs e)
        {
            this.BuildDetailsHTML(this.slDetailData, true, true);
            string fn = Path.Combine(Path.GetTempPath(), "TempPrint.html");
            this.slDetailData.SaveToFile(fn);
            u.StartProcessSafely(fn);
        }
        
        /// <summary>
        /// Same as the book preview, but only the current contact is written, with its notes
        /// preceded by a rule.
        /// </summary>
        private void actCardPrintPreview_Execute(object sender, EventArgs e)
        {
            this.BuildDetailsHTML(this.slDetailData, true, false);
            string fn = Path.Combine(Path.GetTempPath(), "TempPrint.html");
            this.slDetailData.SaveToFile(fn);
            u.StartProcessSafely(fn);
        }
        
        /// <summary>
        /// Prints only the current contact through the same browser path as the full book print.
        /// </summary>
        private void actCardPrint_Execute(object sender, EventArgs e)
        {
            this.BuildDetailsHTML(this.slDetailData, true, false);
            this.PrintFromBrowser(this.slDetailData.Text);
        }
    }
}
