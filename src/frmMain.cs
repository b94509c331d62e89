/*
 * Main contact-book window. On load it makes sure a per-user Firebird embedded database file
 * exists, copying a template from the program folder on first run, and opens one shared
 * connection. It then adds a missing category column if needed and loads the groups into a tree
 * view. Selecting a tree node reruns the contacts query into a DataTable bound through a
 * BindingSource, and the search box narrows that table in memory with a filter instead of a new
 * query. cmdQuery and the adapter da that wraps it are static and reused by every query, so each
 * caller sets CommandText just before filling. Window size, place and font are saved to user
 * settings when the form closes and are restored by ApplySettings.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Data;
using System.Globalization;
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;
using VCLClasses;

namespace EZContactBook
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Shows the modal input dialog preloaded with the caption, default text and business flag,
        /// and returns whatever text it holds once closed, whichever button was used. The button
        /// result goes back through res. IsBusiness is overwritten only on OK, so a cancelled
        /// dialog leaves the caller's flag as it was. The dialog is read before Dispose because its
        /// properties are no longer needed after that.
        /// </summary>
        public static string InputBox(string title, string defaultValue, ref bool IsBusiness, ref DialogResult res)
        {
            InputBoxDialog dialog = new InputBoxDialog();
            dialog.FormCaption = title;
            dialog.DefaultValue = defaultValue;
            dialog.IsBusiness = IsBusiness;
            // Display dialog and return input value.
            dialog.ShowDialog();
            // Read the response before Close and Dispose so the text is taken from a live dialog.
            string result = dialog.InputResponse;
            dialog.Close();

            res = dialog.ResultDialog;
            if (res == DialogResult.OK)
            {
                // Only an accepted dialog may change the caller's business flag.
                IsBusiness = dialog.IsBusiness;
            }
            dialog.Dispose();
            return result;
        }


        /// <summary>
        /// Windows message code for a key-down event.
        /// </summary>
        const int WM_KEYDOWN = 0x100;
        const string AppName = "E-Z Contact Book";
        const string OnlineHelpURL = "http://manual.example/online-manual";
        const string SupportEmail = "support@mail.example";
        /// <summary>
        /// Carriage return plus line feed, used to break lines in message text.
        /// </summary>
        const string MsgLF = "\r\n";
        const string startTag = "<h>";
        const string endTag = "</h>";
        /// <summary>
        /// Three non-breaking spaces and a normal space, giving an indent that HTML will not
        /// collapse.
        /// </summary>
        const string strHTMLIndent = "&nbsp;&nbsp;&nbsp; ";
        TStringList slDetailData = new TStringList();
        /// <summary>
        /// Static so that static helpers such as GetGroupList can reach the shared database objects
        /// without a form instance.
        /// </summary>
        public static FbConnectionStringBuilder csb;
        public static FbConnection conn;
        /// <summary>
        /// Reused for every query, including the one wrapped by da, so setting CommandText here
        /// changes what the next da.Fill runs.
        /// </summary>
        public static FbCommand cmdQuery;
        FbCommand cmdInsert;
        /// <summary>
        /// Built over cmdQuery in frmMain_Load, so it always executes cmdQuery's current text and
        /// parameters.
        /// </summary>
        public static FbDataAdapter da;
        /// <summary>
        /// Holds the contact rows of the current group and is the data source of bindingSource1. It
        /// is refilled in place, so the binding never needs to be reattached.
        /// </summary>
        DataTable tblContacts;
        /// <summary>
        /// Scratch table for one-off lookups such as the column-existence check.
        /// </summary>
        DataTable tblTemp;
        /// <summary>
        /// Category rows loaded by GetGroupList, sorted by name. It feeds the group lookups and the
        /// tree view.
        /// </summary>
        public static DataTable tblCategories;
        /// <summary>
        /// First selected grid row, or null when nothing is selected. It is kept current by the
        /// SelectionChanged handler.
        /// </summary>
        DataGridViewRow CurrentRow;
        /// <summary>
        /// Current search text. An empty string means no filter is applied.
        /// </summary>
        string strSearch;
        /// <summary>
        /// Set by KeyDown when the key would type a quote, percent or asterisk, so the following
        /// KeyPress can drop the character.
        /// </summary>
        bool ForbiddenKeyEntered;
        /// <summary>
        /// Id of the last group whose contacts were queried. It changes only when a group node with
        /// a known name is opened.
        /// </summary>
        int CurrentGroupID;
        bool DoNotShowReminder;
        bool DoNotNotify;
        bool SkypeInstalled;
        bool ShowPhoneAsUrl;
        DateTime dtStart;
        TStringList slSourceFields = new TStringList();
        TStringList slTargetFields = new TStringList();
        public TaskbarNotifier taskbarNotifier;
        private List<string> NotifyListNames = new List<string>();

        private System.ComponentModel.IContainer components;
        private MenuStrip menuStripMain;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem miPrintPreview;
        private ToolStripMenuItem miPrint;
        private ToolStripMenuItem miContacts;
        private ToolStripMenuItem miNewContact;
        private ToolStripMenuItem miEditContact;
        private ToolStripMenuItem miDeleteContact;
        private ToolStripMenuItem miCall;
        private ToolStripMenuItem miSendEmail;
        private ToolStripMenuItem miOpenWebPage;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem miShowHints;
        private ToolStripMenuItem miSetFont;
        private ToolStripMenuItem miSetColumns;
        private ToolStripMenuItem miHelp;
        private ToolStripMenuItem miAboutProgram;
        private BindingSource bindingSource1;
        private Label label1;
        private Label label2;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel statusLbl1;
        private ToolStripStatusLabel statusLbl2;
        private ToolStripStatusLabel statusLbl3;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem miExit;
        private ToolTip toolTip1;
        private ImageList imageListSmall;
        private ImageList imageListLarge;
        private ToolStripMenuItem dataToolStripMenuItem;
        private ToolStripMenuItem miImport;
        private ToolStripMenuItem miExportToExcel;
        private ToolStripMenuItem miExport;
        private ToolStripMenuItem miImportFromExcel;
        private ToolStripMenuItem miImportFromTextFile;
        private ContextMenuStrip cmGrid;
        private System.Windows.Forms.Timer timer1;
        private FontDialog fontDialog1;
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actNew;
        private Crad.Windows.Forms.Actions.Action actEdit;
        private Crad.Windows.Forms.Actions.Action actDelete;
        private Crad.Windows.Forms.Actions.Action actCallPhone;
        private Crad.Windows.Forms.Actions.Action actEmail;
        private Crad.Windows.Forms.Actions.Action actOpenURL;
        private Crad.Windows.Forms.Actions.Action actBookPrintPreview;
        private Crad.Windows.Forms.Actions.Action actBookPrint;
        private Crad.Windows.Forms.Actions.Action actExit;
        private Crad.Windows.Forms.Actions.Action actResetSearch;
        private ContextMenuStrip cmBrowser;
        private ToolStripMenuItem miCardPrint;
        private ContextMenuStrip cmTreeView;
        private Crad.Windows.Forms.Actions.Action actCardPrintPreview;
        private Crad.Windows.Forms.Actions.Action actCardPrint;
        private ToolStripMenuItem miCardPrintPreview;
        private Crad.Windows.Forms.Actions.Action actCardSaveToFile;
        private Crad.Windows.Forms.Actions.Action actCopyToClipboard;
        private ToolStripMenuItem miCardSaveToFile;
        private ToolStripMenuItem miCardCopyToClipboard;
        private SaveFileDialog saveFileDialog1;
        private ToolStripMenuItem miAddGroup;
        private ToolStripMenuItem miRenameGroup;
        private ToolStripMenuItem miRemoveGroup;
        private Crad.Windows.Forms.Actions.Action actAddGroup;
        private Crad.Windows.Forms.Actions.Action actRenameGroup;
        private Crad.Windows.Forms.Actions.Action actRemoveGroup;
        private ToolStripMenuItem newContactToolStripMenuItem;
        private ToolStripMenuItem miMoveContacts;
        private ToolStripProgressBar progressBar1;
        private NotifyIcon notifyIcon1;
        private ContextMenuStrip cmNotifyIcon;
        private ToolStripMenuItem miQuitProgram;
        private Crad.Windows.Forms.Actions.Action actToggleWindowState;
        private ToolStripMenuItem miOpenProgram;
        private ToolStripSeparator separator1;
        private Crad.Windows.Forms.Actions.Action actExportToOutlook;
        private Crad.Windows.Forms.Actions.Action actImportFromOutlook;
        private ToolStripMenuItem miExportToOutlook;
        private ToolStripMenuItem miImportFromOutlook;
        private ToolStripMenuItem miExportToText;
        private Crad.Windows.Forms.Actions.Action actExportToExcel;
        private Crad.Windows.Forms.Actions.Action actImportFromExcel;
        private OpenFileDialog openFileDialog1;
        private Crad.Windows.Forms.Actions.Action actExportToText;
        private Crad.Windows.Forms.Actions.Action actImportFromText;
        private ToolStripMenuItem miOtherOptions;
        private System.Windows.Forms.Timer timBDays;
        private ToolStripMenuItem miPrintEnvelope;
        private Crad.Windows.Forms.Actions.Action actPrintEnvelope;
        private ToolStripMenuItem miAddNewGroup;
        private SplitContainer splitContainerToolBarTop;
        private ToolStrip toolStripMain;
        private ToolStripButton btnNew;
        private ToolStripButton btnEdit;
        private ToolStripButton btnDelete;
        private ToolStripButton btnCall;
        private ToolStripButton btnEmail;
        private ToolStripButton btnOpenURL;
        private ToolStripButton btnPrintPreview;
        private ToolStripButton btnPrint;
        private TextBox edtSearch;
        private Button btnResetSearch;
        private Label lblSearch;
        private TableLayoutPanel tableLayoutPanel1;
        private MyTreeView tvCategories;
        private SplitContainer splitContainer1;
        private MyDataGridView dataGridView1;
        private Panel panelLeft;
        private WebBrowser wbDetails;
        private Panel panelTitleLeft;
        private Label label3;
        private ImageList imageListTreeView;
        private Crad.Windows.Forms.Actions.Action actGoogleMaps;
        private ToolStripMenuItem miGoogleMaps;
        private DataGridViewTextBoxColumn fullname;
        private DataGridViewTextBoxColumn first_name;
        private DataGridViewTextBoxColumn last_name;
        private DataGridViewTextBoxColumn h_phone_no;
        private DataGridViewTextBoxColumn b_day;
        private DataGridViewTextBoxColumn category;
        private DataGridViewTextBoxColumn h_cell_no;
        private DataGridViewTextBoxColumn h_email_1;
        private DataGridViewTextBoxColumn w_company;
        private DataGridViewTextBoxColumn w_phone_no;
        private DataGridViewTextBoxColumn w_extension;
        private DataGridViewTextBoxColumn w_email;
        private DataGridViewTextBoxColumn category_id;
        private DataGridViewTextBoxColumn id;
        private DataGridViewTextBoxColumn h_email_2;
        private DataGridViewTextBoxColumn h_street_address1;
        private DataGridViewTextBoxColumn h_street_address2;
        private DataGridViewTextBoxColumn h_city;
        private DataGridViewTextBoxColumn h_state_prov;
        private DataGridViewTextBoxColumn h_zip_postal;
        private DataGridViewTextBoxColumn h_country;
        private DataGridViewTextBoxColumn h_web_page;
        private DataGridViewTextBoxColumn w_title;
        private DataGridViewTextBoxColumn w_department;
        private DataGridViewTextBoxColumn w_toll_free;
        private DataGridViewTextBoxColumn w_cell_no;
        private DataGridViewTextBoxColumn w_fax;
        private DataGridViewTextBoxColumn w_web_page;
        private DataGridViewTextBoxColumn w_street_address_1;
        private DataGridViewTextBoxColumn w_street_address_2;
        private DataGridViewTextBoxColumn w_city;
        private DataGridViewTextBoxColumn w_state_prov;
        private DataGridViewTextBoxColumn w_zip_postal;
        private DataGridViewTextBoxColumn w_country;
        private DataGridViewTextBoxColumn notes;
        private DataGridViewTextBoxColumn b_day_known;
        private DataGridViewTextBoxColumn last_modified;
        private ToolStripMenuItem miGridNewContact;
        private ToolStripMenuItem miGridEditContact;
        private ToolStripMenuItem miGridDeleteContact;
        private ToolStripMenuItem miGridCall;
        private ToolStripMenuItem miGridOpenWebPage;
        private ToolStripMenuItem miGridMoveContacts;
        private ToolStripMenuItem miGridPrintEnvelope;
        private ToolStripMenuItem miGridGoogleMaps;
        private ToolStripMenuItem miGridSendEmail;

        /// <summary>
        /// Gives the toolbar buttons their large icons and the menu items their small icons by
        /// index. The main menu and the grid context menu use the same indices, so both menus show
        /// the same picture for the same action. The taskbar notifier is set up last, once the
        /// designer controls exist.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();

            strSearch = "";
            toolStripMain.ImageList = imageListLarge;
            btnNew.ImageIndex = 0;
            btnEdit.ImageIndex = 1;
            btnDelete.ImageIndex = 2;
            btnCall.ImageIndex = 3;
            btnEmail.ImageIndex = 4;
            btnOpenURL.ImageIndex = 5;
            btnPrintPreview.ImageIndex = 6;
            btnPrint.ImageIndex = 7;
            btnResetSearch.ImageIndex = 8;

            tvCategories.Nodes.Clear();

            cmBrowser.ImageList = imageListSmall;

            miCardPrint.Image = imageListSmall.Images[9];
            miNewContact.Image = imageListSmall.Images[14];
            miEditContact.Image = imageListSmall.Images[2];
            miDeleteContact.Image = imageListSmall.Images[3];
            miCall.Image = imageListSmall.Images[4];
            miSendEmail.Image = imageListSmall.Images[5];
            miOpenWebPage.Image = imageListSmall.Images[6];
            miMoveContacts.Image = imageListSmall.Images[10];
            // Magenta, and white for the map item below, is drawn as transparent, so those bitmap
            // backgrounds do not show.
            miMoveContacts.ImageTransparentColor = Color.Magenta;
            miPrintEnvelope.Image = imageListSmall.Images[11];
            miGoogleMaps.ImageTransparentColor = Color.White;
            miGoogleMaps.Image = imageListSmall.Images[15];

            miExit.Image = imageListSmall.Images[7];
            miPrintPreview.Image = imageListSmall.Images[8];
            miPrint.Image = imageListSmall.Images[9];

            miExport.Image = imageListSmall.Images[12];
            miImport.Image = imageListSmall.Images[13];

            miGridNewContact.Image = imageListSmall.Images[14];
            miGridEditContact.Image = imageListSmall.Images[2];
            miGridDeleteContact.Image = imageListSmall.Images[3];
            miGridCall.Image = imageListSmall.Images[4];
            miGridSendEmail.Image = imageListSmall.Images[5];
            miGridOpenWebPage.Image = imageListSmall.Images[6];
            miGridMoveContacts.Image = imageListSmall.Images[10];
            miGridMoveContacts.ImageTransparentColor = Color.Magenta;
            miGridPrintEnvelope.Image = imageListSmall.Images[11];
            miGridGoogleMaps.ImageTransparentColor = Color.White;
            miGridGoogleMaps.Image = imageListSmall.Images[15];

            InitializeTaskbarNotifier();
        }

        /// <summary>
        /// Runs the start-up sequence in the order the later steps need. The database file must
        /// exist before the connection opens. The connection must be open before the commands and
        /// adapter are used. The schema check must come before GetGroupList reads is_business. If
        /// any step fails, Application.Exit is followed by return so that no later step runs
        /// without a database.
        /// </summary>
        [STAThread()]
        private void frmMain_Load(object sender, EventArgs e)
        {           
            // The first argument is the program path, so only a literal argument equal to
            // minimized hides the window and its taskbar button.
            foreach (string arg in Environment.GetCommandLineArgs())
            {
                if (arg == "minimized")
                {
                    WindowState = FormWindowState.Minimized;
                    this.Visible = false;
                    ShowInTaskbar = false;
                }
            }

            string userAppFolder = GetUserAppFolder();
            SkypeInstalled = UUtils.IsSkypeInstalled();

            string strDBPath = Path.Combine(userAppFolder, "CONTACTS.FDB");
            // On first run the per-user database does not exist yet, so the empty template shipped
            // beside the program is copied in. The folder is created first, because File.Copy will
            // not create it.
            if ( ! File.Exists(strDBPath))
            {
                string TemplateDBPath = Path.Combine(Application.StartupPath, "CONTACTS.FDB");
                if (!File.Exists(TemplateDBPath))
                {
                    MessageBox.Show("Database template file " + TemplateDBPath + " not found - program can not start",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    return;
                }
                if (!Directory.Exists(userAppFolder)){
                    Directory.CreateDirectory(userAppFolder);
                }
                File.Copy(TemplateDBPath, strDBPath);
            }

            miExportToExcel.Visible = false;
            miImportFromExcel.Visible = false;
            dataGridView1.AutoGenerateColumns = false;


            // build connection string
            FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
            cs.ServerType = FbServerType.Embedded;
            cs.Database = strDBPath;
            cs.UserID = "SYSDBA";
            cs.Password = "masterkey";
            // Only the connection string text is kept, which is why cs is not needed after this
            // point.
            conn = new FbConnection(cs.ToString());
            try
            {
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Error connecting to database, details : " + exc.Message,
                "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Application.Exit();
                return;
            }

            // Field-name lists compare without regard to case, so imported headers match database
            // fields however they are capitalised.
            slSourceFields.CaseSensitive = false;
            slTargetFields.CaseSensitive = false;
            slNotLinkedTargetFields.CaseSensitive = false;
            slImportMap.CaseSensitive = false;
            slNotLinkedSourceFields.CaseSensitive = false;

            cmdQuery = new FbCommand();
            cmdQuery.Connection = conn;
            cmdInsert = new FbCommand();
            cmdInsert.Connection = conn;
            da = new FbDataAdapter(cmdQuery);

            // An invariant locale keeps the sorting and filter comparisons of these tables the
            // same on every machine.
            tblContacts = new DataTable("contacts");
            tblTemp = new DataTable("temp");
            tblCategories = new DataTable("category");
            tblContacts.Locale = CultureInfo.InvariantCulture;
            tblCategories.Locale = CultureInfo.InvariantCulture;
            bindingSource1.DataSource = tblContacts;

            CreateFieldMap();
            // Older databases lack the is_business column on category. It is added with a default
            // of false before GetGroupList reads it, so existing groups are treated as
            // non-business.
            if (IsBusinessColumnExist() == false)
            {
                cmdQuery.CommandText =
                    "ALTER TABLE category ADD is_business BOOLEAN DEFAULT '0'";
                cmdQuery.ExecuteNonQuery();
            }
            GetGroupList();
            // An empty name matches no group node, so no group is selected here.
            BuildTreeView("");
        }

        /// <summary>
        /// Per-user application data folder with the program name appended. It is where the working
        /// copy of the database lives.
        /// </summary>
        private string GetUserAppFolder()
        {
            string userAppFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(userAppFolder, AppName);
        }

        /// <summary>
        /// Loads user settings into the window. The saved position is clamped so at least 400
        /// pixels of the form lie on the primary screen: on a 1920-pixel-wide screen a saved left
        /// of 1800 becomes 1520, and a negative left becomes 0. The clamped values are written back
        /// into the settings object and are saved with the next SaveSettings.
        /// </summary>
        public void ApplySettings()
        {
            EZContactBook.Properties.Settings sets = EZContactBook.Properties.Settings.Default;

            toolStripMain.ShowItemToolTips = sets.show_tool_tips;
            ClientSize = new Size(sets.form_width, sets.form_height);
            if (sets.form_left < 0) sets.form_left = 0;
            if (sets.form_top < 0) sets.form_top = 0;
            if (sets.form_left > Screen.PrimaryScreen.Bounds.Size.Width - 400) sets.form_left = Screen.PrimaryScreen.Bounds.Size.Width - 400;
            if (sets.form_top > Screen.PrimaryScreen.Bounds.Size.Height - 400) sets.form_top = Screen.PrimaryScreen.Bounds.Size.Height - 400;
            // The reminder interval is stored in minutes and the timer needs milliseconds. Values
            // of 0 or below are raised to 1 minute, so 0 becomes 60000 ms and 5 becomes 300000 ms.
            timBDays.Interval = Math.Max(1, sets.reminder_interval) * 60000;
            this.DesktopLocation = new Point(sets.form_left, sets.form_top);
            ShowPhoneAsUrl = sets.show_phone_url;

            Font newFont = new Font(sets.font_name, sets.font_size);
            ApplyFont(newFont);

            SetVisibleColumns();
        }

        /// <summary>
        /// Builds the contacts query from the tree selection. The root node, at level 0, or no
        /// selection gives every contact. A group node adds a WHERE on its id, looked up by node
        /// text in groups. If the name is not found, the query falls back to all contacts and
        /// CurrentGroupID keeps its old value. The same full-name expression is returned as the
        /// fullname column and is used for sorting.
        /// </summary>
        private void ReopenContacts()
        {
            string strFullName = GetFullNameDefinition();

            string strQuery = "SELECT C.*, " + strFullName + " AS fullname FROM CONTACT_LIST C ";
            if (tvCategories.Nodes.Count > 0
            && tvCategories.SelectedNode != null
            && tvCategories.SelectedNode.Level > 0)
            {
                string strGroup = tvCategories.SelectedNode.Text;
                int index = groups.IndexOfKey(strGroup);
                if (index > -1)
                {
                    CurrentGroupID = groups.Values[index];
                    // The id is an int from groups, so it is concatenated into the SQL as a number
                    // rather than passed as a parameter.
                    strQuery = strQuery + " WHERE C.category_id = " + CurrentGroupID.ToString();
                }
            }
            strQuery = strQuery + " ORDER BY " + strFullName;
            RunContactsQuery(strQuery);
            ShowDetails();
            ShowRowCount();
        }

        /// <summary>
        /// Selects which precomputed name column of CONTACT_LIST is used for the display name and
        /// for sorting. Any setting other than exactly first_name,last_name gives last-name-first.
        /// </summary>
        private string GetFullNameDefinition()
        {
            EZContactBook.Properties.Settings sets = EZContactBook.Properties.Settings.Default;
            if (sets.name_format == "first_name,last_name")
                return "(C.first_last_name)";
            else
                return "(C.last_first_name)";
        }

        /// <summary>
        /// Runs any SELECT into tblContacts through the shared adapter. Clear keeps the columns, so
        /// the grid's fixed columns stay bound. On an error the full exception is shown and the
        /// table stays empty. The wait cursor is restored in finally whether the query worked or
        /// failed.
        /// </summary>
        public void RunContactsQuery(string aSQL)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                cmdQuery.CommandText = aSQL;
                tblContacts.Clear();   // works just like Reset but keep DataTable schema 
                da.Fill(tblContacts);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Asks the Firebird system table RDB$RELATION_FIELDS whether category has an is_business
        /// column, returning true if any row comes back. The names are passed in upper case because
        /// Firebird stores unquoted identifiers that way. The two positional ? markers take the
        /// parameters in the order they are added.
        /// </summary>
        private bool IsBusinessColumnExist()
        {
            bool bResult = false;
            cmdQuery.CommandText = "SELECT RDB$RELATION_FIELDS.RDB$FIELD_NAME ";
            cmdQuery.CommandText += "FROM RDB$RELATION_FIELDS ";
            cmdQuery.CommandText += "WHERE RDB$RELATION_FIELDS.RDB$RELATION_NAME = ? ";
            cmdQuery.CommandText += "AND RDB$RELATION_FIELDS.RDB$FIELD_NAME = ?";
            cmdQuery.Parameters.Clear();

            cmdQuery.Parameters.Add("@RELATION_NAME", "CATEGORY");
            cmdQuery.Parameters.Add("@FIELD_NAME", "IS_BUSINESS");
            
            // tblTemp is cleared first, so rows from an earlier lookup cannot make the answer
            // true.
            tblTemp.Clear();           
            da.Fill(tblTemp);

            if (tblTemp.Rows.Count > 0)
                bResult = true;
            return bResult;
        }


        /// <summary>
        /// Reloads tblCategories and rebuilds three lookups from it: groups maps a trimmed name to
        /// its id, groupsUpper maps the upper-cased name to the id for case-blind lookups, and
        /// slGroups maps the name to a Group object carrying the business flag. All three are
        /// emptied first so that they always describe the same rows. frmMain_Load must have created
        /// tblCategories, cmdQuery and da before this is called.
        /// </summary>
        public static void GetGroupList()
        {
            tblCategories.Clear();
            cmdQuery.CommandText = "SELECT * FROM category ORDER BY category";
            da.Fill(tblCategories);
            string strName;
            int iID;
            Group grp;
            groups.Clear();
            groupsUpper.Clear();
            UUtils.ClearObjects(slGroups);

            foreach (DataRow Row in tblCategories.Rows)
            {
                strName = Row["category"].ToString().Trim();
                iID = (int)Row["id"];
                groups.Add(strName, iID);
                grp = new Group();
                grp.ID = iID;
                grp.Name = strName;
                grp.IsBusiness = UUtils.GetBoolValue(Row["is_business"]);
                slGroups.AddObject(strName, grp);
                groupsUpper.Add(strName.ToUpper(), iID);
            }
        }

        /// <summary>
        /// Rebuilds the tree with one All Contacts root at level 0 and one child per group in
        /// slGroups order. Business groups are marked by the tag business. A child whose text
        /// equals SelectedGroupName becomes selected, which raises AfterSelect and so reloads the
        /// contacts. Entries whose object is null are skipped.
        /// </summary>
        private void BuildTreeView(string SelectedGroupName)
        {
            tvCategories.Nodes.Clear();
            TreeNode root = tvCategories.Nodes.Add("All Contacts");
            root.ToolTipText = "All Contacts";
            TreeNode nd;

            for (int i = 0; i < slGroups.Count; i++)
            {
                Group grp = (Group)slGroups.Objects(i);
                if (grp != null)
                {
                    nd = root.Nodes.Add(grp.Name);
                    nd.ToolTipText = "Group : " + grp.Name;
                    if (grp.IsBusiness)
                        nd.Tag = "business";

                    if (nd.Text == SelectedGroupName)
                    {
                        tvCategories.SelectedNode = nd;
                    }
                }
            }
            tvCategories.ExpandAll();
        }


        /// <summary>
        /// The connection is closed only if it was created and is still open, then the window
        /// layout is saved.
        /// </summary>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (null != conn && conn.State != ConnectionState.Closed)
                conn.Close();

            SaveSettings();
        }

        /// <summary>
        /// Writes layout and font to user settings. The font size is clamped to the range 8 to 12,
        /// so 14 is saved as 12, 7 as 8, and 10 stays 10.
        /// </summary>
        public void SaveSettings()
        {
            EZContactBook.Properties.Settings sets = EZContactBook.Properties.Settings.Default;
            // A minimized window has no size or place worth keeping, so those it had stay saved.
            if (this.WindowState != FormWindowState.Minimized)
            {
                sets.form_width = this.ClientSize.Width;
                sets.form_height = this.ClientSize.Height;
                sets.form_left = this.DesktopLocation.X;
                sets.form_top = this.DesktopLocation.Y;
            }
            sets.font_name = this.Font.Name;
            if (this.Font.Size > 12)
                sets.font_size = 12;
            else if (this.Font.Size < 8)
            {
                sets.font_size = 8;
            }
            else
            {
                sets.font_size = this.Font.Size;
            }

            sets.Save();
        }

        /// <summary>
        /// Shows the grid's row count with the singular form for exactly one row, then adds the
        /// number of selected rows when there are any. For example, 5 rows with 2 selected reads "
        /// 5 rows, selected 2 rows".
        /// </summary>
        private void ShowRowCount()
        {
            statusLbl2.Text = "";
            if (dataGridView1.RowCount == 1)
            {
                statusLbl2.Text = " 1 row";
            }
            else
            {
                statusLbl2.Text = " " + dataGridView1.RowCount.ToString() + " rows";
            }
            if (dataGridView1.SelectedRows.Count > 0)
            {
                if (dataGridView1.SelectedRows.Count == 1)
                {
                    statusLbl2.Text += ", selected 1 row";
                }
                else
                {
                    statusLbl2.Text += ", selected " + dataGridView1.SelectedRows.Count.ToString() + " rows";
                }
            }
        }

        /// <summary>
        /// Shows the hovered toolbar item's tool tip in the status bar. Only buttons, combo boxes
        /// and text boxes are handled, and other senders leave the text as it was.
        /// </summary>
        void ButtonMouseEnter(object sender, EventArgs e)
        {
            if (sender is ToolStripButton)
            {
                statusLbl3.Text = " " + (sender as ToolStripButton).ToolTipText;
            }
            else if (sender is ToolStripComboBox)
            {
                statusLbl3.Text = " " + (sender as ToolStripComboBox).ToolTipText;
            }
            else if (sender is ToolStripTextBox)
            {
                statusLbl3.Text = " " + (sender as ToolStripTextBox).ToolTipText;
            }
        }

        private void ButtonMouseLeave(object sender, EventArgs e)
        {
            statusLbl3.Text = "";
        }

        /// <summary>
        /// Ctrl+F moves focus to the search box.
        /// </summary>
        private void GoToSearch(object sender, KeyEventArgs e)
        {            
            if (e.Control && e.KeyCode == Keys.F)
            {                
                {
                    edtSearch.Focus();
                }
            }
        }

        private void miHelp_Click(object sender, EventArgs e)
        {
            u.StartProcessSafely(OnlineHelpURL);
        }

        /// <summary>
        /// The using block disposes the About dialog after it closes, and the grid is repainted
        /// afterwards.
        /// </summary>
        private void miAboutProgram_Click(object sender, EventArgs e)
        {
            using (frmAbout f = new frmAbout())
            {
                f.ShowDialog(this);
            }
            dataGridView1.Refresh();
        }

        /// <summary>
        /// Rebuilds the in-memory filter from strSearch as one LIKE per searchable column, joined
        /// with OR, so a contact matches if any of those columns contains the text. Any old filter
        /// is removed first, so an empty search shows every row. The row count is refreshed in both
        /// cases.
        /// </summary>
        private void SetSearchFilter()
        {
            string strFilter = "";

            bindingSource1.RemoveFilter();
            if (strSearch.Length > 0)
            {
                // Single quotes are doubled because the DataView filter wraps the text in quotes,
                // and the LIKE wildcards and brackets are bracketed to stand for themselves. For
                // example, O'Brien becomes O''Brien and 50% becomes 50[%].
                string strEscapedSearch = System.Text.RegularExpressions.Regex.Replace(strSearch, @"[*%\[\]]", "[$0]").Replace("'", "''");
                // Columns are skipped when their name followed by a comma occurs in the list
                // below. The lookup is an ordinal substring search, so names must match the list's
                // upper case.
                for (int j = 0; j < tblContacts.Columns.Count; j++)
                {
                    if (("ID" + "," +
                       "CATEGORY" + "," +
                       "CATEGORY_ID" + "," +
                       "FIRST_NAME" + "," +
                       "LAST_NAME" + "," +
                       "FIRST_LAST_NAME" + "," +
                       "LAST_FIRST_NAME" + "," +
                       "NICKNAME" + "," +
                       "W_PAGER" + "," +
                       "CUSTOM_1" + "," +
                       "CUSTOM_2" + "," +
                       "CUSTOM_3" + "," +
                       "CUSTOM_4" + "," +
                       "B_DAY" + "," +
                       "LAST_MODIFIED" + "," +
                       "B_DAY_KNOWN" + "," +
                       "B_DAY_REMIND_DAYS" + "," +
                       "B_DAY_REMIND_STOP" + ",").IndexOf(tblContacts.Columns[j].ColumnName + ",") == -1)
                    {
                        // For a search of x and a column NOTES, this adds NOTES LIKE '%x%' OR; the
                        // leading and trailing % make it a contains match.
                        strFilter = strFilter
                            + tblContacts.Columns[j].ColumnName + " LIKE '%" + strEscapedSearch + "%' OR ";
                    }
                }
            }

            if (strFilter.Length > 0)
            {
                // Removes the final "OR " of three characters. For example, "A LIKE '%x%' OR "
                // becomes "A LIKE '%x%' ", whose trailing space the filter ignores.
                strFilter = strFilter.Remove(strFilter.Length - 3, 3);
                bindingSource1.Filter = strFilter;
            }
            ShowRowCount();
        }

        /// <summary>
        /// Empties the search box and the stored text but does not itself call SetSearchFilter.
        /// </summary>
        private void ResetSearch()
        {
            edtSearch.Clear();
            strSearch = "";
        }

        /// <summary>
        /// Reloads the contacts for the chosen node, then labels the status bar with either the
        /// root's text or the group name.
        /// </summary>
        private void tvCategories_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ReopenContacts();
            if (e.Node.Level == 0)
            {
                statusLbl1.Text = " " + e.Node.Text;
            }
            else
            {
                statusLbl1.Text = " Contact Group : " + e.Node.Text;
            }
        }

        /// <summary>
        /// Keeps CurrentRow, the detail view and the row count in step with the selection. The
        /// delete action's caption names the count when more than one row is selected, for example
        /// Delete 3 contacts.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count > 0)
            {
                CurrentRow = dataGridView1.SelectedRows[0];
            }
            else
            {
                CurrentRow = null;
            }
            ShowDetails();
            ShowRowCount();

            if (dataGridView1.SelectedRows.Count > 1)
            {
                actDelete.Text = "&Delete " + dataGridView1.SelectedRows.Count.ToString() + " contacts";
                actDelete.ToolTipText = "Delete " + dataGridView1.SelectedRows.Count.ToString() + " contacts";
            }
            else
            {
                actDelete.Text = "&Delete contact";
                actDelete.ToolTipText = "Delete contact";
            }
        }

        /// <summary>
        /// Marks keys that type a quote, or with Shift and 5 or 8 the % and * on a US layout, or
        /// the keypad *. The flag is reset on every key-down, so only the character from this key
        /// is blocked.
        /// </summary>
        private void edtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            ForbiddenKeyEntered = false;
            if (e.KeyCode == Keys.OemQuotes
            || (e.Shift && e.KeyCode == Keys.D5)
            || (e.Shift && e.KeyCode == Keys.D8)
            || e.KeyCode == Keys.Multiply)
            {
                ForbiddenKeyEntered = true;
            }
        }

        /// <summary>
        /// Marking the event handled stops a flagged key's character from reaching the text box.
        /// </summary>
        private void edtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (ForbiddenKeyEntered)
            {
                e.Handled = true;
            }
        }

    }
}
