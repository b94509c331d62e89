using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;


namespace EZContactBook
{
	public partial class frmMain : Form
	{
	  /// <summary>
	  /// Designer-built layout; the SuspendLayout/BeginInit calls must be matched by the
	  /// ResumeLayout/EndInit calls at the end.
	  /// </summary>
	  private void InitializeComponent()
	  {
	   this.components = new System.ComponentModel.Container();
	   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
	   System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
	   System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
	   System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
	   this.cmGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
	   this.miGridNewContact = new System.Windows.Forms.ToolStripMenuItem();
	   this.miGridEditContact = new System.Windows.Forms.ToolStripMenuItem();
	   this.miGridDeleteContact = new System.Windows.Forms.ToolStripMenuItem();
	   this.miGridCall = new System.Windows.Forms.ToolStripMenuItem();
	   this.miGridSendEmail = new System.Windows.Forms.ToolStripMenuItem();
	   this.miGridOpenWebPage = new System.Windows.Forms.ToolStripMenuItem();
	   this.miGridMoveContacts = new System.Windows.Forms.ToolStripMenuItem();
	   this.miGridPrintEnvelope = new System.Windows.Forms.ToolStripMenuItem();
	   this.miGridGoogleMaps = new System.Windows.Forms.ToolStripMenuItem();
	   this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
	   this.cmBrowser = new System.Windows.Forms.ContextMenuStrip(this.components);
	   this.miCardPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
	   this.miCardPrint = new System.Windows.Forms.ToolStripMenuItem();
	   this.miCardSaveToFile = new System.Windows.Forms.ToolStripMenuItem();
	   this.miCardCopyToClipboard = new System.Windows.Forms.ToolStripMenuItem();
	   this.menuStripMain = new System.Windows.Forms.MenuStrip();
	   this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	   this.miPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
	   this.miPrint = new System.Windows.Forms.ToolStripMenuItem();
	   this.miAddNewGroup = new System.Windows.Forms.ToolStripMenuItem();
	   this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
	   this.miExit = new System.Windows.Forms.ToolStripMenuItem();
	   this.miContacts = new System.Windows.Forms.ToolStripMenuItem();
	   this.miNewContact = new System.Windows.Forms.ToolStripMenuItem();
	   this.miEditContact = new System.Windows.Forms.ToolStripMenuItem();
	   this.miDeleteContact = new System.Windows.Forms.ToolStripMenuItem();
	   this.miCall = new System.Windows.Forms.ToolStripMenuItem();
	   this.miSendEmail = new System.Windows.Forms.ToolStripMenuItem();
	   this.miOpenWebPage = new System.Windows.Forms.ToolStripMenuItem();
	   this.miMoveContacts = new System.Windows.Forms.ToolStripMenuItem();
	   this.miPrintEnvelope = new System.Windows.Forms.ToolStripMenuItem();
	   this.miGoogleMaps = new System.Windows.Forms.ToolStripMenuItem();
	   this.dataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	   this.miExport = new System.Windows.Forms.ToolStripMenuItem();
	   this.miExportToOutlook = new System.Windows.Forms.ToolStripMenuItem();
	   this.miExportToExcel = new System.Windows.Forms.ToolStripMenuItem();
	   this.miExportToText = new System.Windows.Forms.ToolStripMenuItem();
	   this.miImport = new System.Windows.Forms.ToolStripMenuItem();
	   this.miImportFromOutlook = new System.Windows.Forms.ToolStripMenuItem();
	   this.miImportFromExcel = new System.Windows.Forms.ToolStripMenuItem();
	   this.miImportFromTextFile = new System.Windows.Forms.ToolStripMenuItem();
	   this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	   this.miShowHints = new System.Windows.Forms.ToolStripMenuItem();
	   this.miSetFont = new System.Windows.Forms.ToolStripMenuItem();
	   this.miSetColumns = new System.Windows.Forms.ToolStripMenuItem();
	   this.miOtherOptions = new System.Windows.Forms.ToolStripMenuItem();
	   this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	   this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
	   this.miAboutProgram = new System.Windows.Forms.ToolStripMenuItem();
	   this.label2 = new System.Windows.Forms.Label();
	   this.label1 = new System.Windows.Forms.Label();
	   this.statusStrip1 = new System.Windows.Forms.StatusStrip();
	   this.statusLbl1 = new System.Windows.Forms.ToolStripStatusLabel();
	   this.statusLbl2 = new System.Windows.Forms.ToolStripStatusLabel();
	   this.statusLbl3 = new System.Windows.Forms.ToolStripStatusLabel();
	   this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
	   this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
	   this.edtSearch = new System.Windows.Forms.TextBox();
	   this.cmTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
	   this.newContactToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	   this.miAddGroup = new System.Windows.Forms.ToolStripMenuItem();
	   this.miRenameGroup = new System.Windows.Forms.ToolStripMenuItem();
	   this.miRemoveGroup = new System.Windows.Forms.ToolStripMenuItem();
	   this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
	   this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
	   this.timer1 = new System.Windows.Forms.Timer(this.components);
	   this.fontDialog1 = new System.Windows.Forms.FontDialog();
	   this.actionList1 = new Crad.Windows.Forms.Actions.ActionList();
	   this.actNew = new Crad.Windows.Forms.Actions.Action();
	   this.actEdit = new Crad.Windows.Forms.Actions.Action();
	   this.actDelete = new Crad.Windows.Forms.Actions.Action();
	   this.actCallPhone = new Crad.Windows.Forms.Actions.Action();
	   this.actEmail = new Crad.Windows.Forms.Actions.Action();
	   this.actOpenURL = new Crad.Windows.Forms.Actions.Action();
	   this.actPrintEnvelope = new Crad.Windows.Forms.Actions.Action();
	   this.actGoogleMaps = new Crad.Windows.Forms.Actions.Action();
	   this.actCardPrintPreview = new Crad.Windows.Forms.Actions.Action();
	   this.actCardPrint = new Crad.Windows.Forms.Actions.Action();
	   this.actCardSaveToFile = new Crad.Windows.Forms.Actions.Action();
	   this.actCopyToClipboard = new Crad.Windows.Forms.Actions.Action();
	   this.actBookPrintPreview = new Crad.Windows.Forms.Actions.Action();
	   this.actBookPrint = new Crad.Windows.Forms.Actions.Action();
	   this.actAddGroup = new Crad.Windows.Forms.Actions.Action();
	   this.actExit = new Crad.Windows.Forms.Actions.Action();
	   this.actExportToOutlook = new Crad.Windows.Forms.Actions.Action();
	   this.actExportToExcel = new Crad.Windows.Forms.Actions.Action();
	   this.actExportToText = new Crad.Windows.Forms.Actions.Action();
	   this.actImportFromOutlook = new Crad.Windows.Forms.Actions.Action();
	   this.actImportFromExcel = new Crad.Windows.Forms.Actions.Action();
	   this.actImportFromText = new Crad.Windows.Forms.Actions.Action();
	   this.actRenameGroup = new Crad.Windows.Forms.Actions.Action();
	   this.actRemoveGroup = new Crad.Windows.Forms.Actions.Action();
	   this.actResetSearch = new Crad.Windows.Forms.Actions.Action();
	   this.actToggleWindowState = new Crad.Windows.Forms.Actions.Action();
	   this.miQuitProgram = new System.Windows.Forms.ToolStripMenuItem();
	   this.miOpenProgram = new System.Windows.Forms.ToolStripMenuItem();
	   this.btnNew = new System.Windows.Forms.ToolStripButton();
	   this.btnEdit = new System.Windows.Forms.ToolStripButton();
	   this.btnDelete = new System.Windows.Forms.ToolStripButton();
	   this.btnCall = new System.Windows.Forms.ToolStripButton();
	   this.btnEmail = new System.Windows.Forms.ToolStripButton();
	   this.btnOpenURL = new System.Windows.Forms.ToolStripButton();
	   this.btnPrintPreview = new System.Windows.Forms.ToolStripButton();
	   this.btnPrint = new System.Windows.Forms.ToolStripButton();
	   this.btnResetSearch = new System.Windows.Forms.Button();
	   this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
	   this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
	   this.cmNotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
	   this.separator1 = new System.Windows.Forms.ToolStripSeparator();
	   this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
	   this.timBDays = new System.Windows.Forms.Timer(this.components);
	   this.splitContainerToolBarTop = new System.Windows.Forms.SplitContainer();
	   this.toolStripMain = new System.Windows.Forms.ToolStrip();
	   this.lblSearch = new System.Windows.Forms.Label();
	   this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
	   this.tvCategories = new MyTreeView();
	   this.imageListTreeView = new System.Windows.Forms.ImageList(this.components);
	   this.splitContainer1 = new System.Windows.Forms.SplitContainer();
	   this.dataGridView1 = new MyDataGridView();
	   this.fullname = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.first_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.last_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.h_phone_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.b_day = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.category = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.h_cell_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.h_email_1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_company = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_phone_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_extension = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_email = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.category_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.h_email_2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.h_street_address1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.h_street_address2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.h_city = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.h_state_prov = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.h_zip_postal = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.h_country = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.h_web_page = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_title = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_department = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_toll_free = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_cell_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_fax = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_web_page = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_street_address_1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_street_address_2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_city = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_state_prov = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_zip_postal = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.w_country = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.notes = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.b_day_known = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.last_modified = new System.Windows.Forms.DataGridViewTextBoxColumn();
	   this.panelLeft = new System.Windows.Forms.Panel();
	   this.wbDetails = new System.Windows.Forms.WebBrowser();
	   this.panelTitleLeft = new System.Windows.Forms.Panel();
	   this.label3 = new System.Windows.Forms.Label();
	   this.cmGrid.SuspendLayout();
	   ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
	   this.cmBrowser.SuspendLayout();
	   this.menuStripMain.SuspendLayout();
	   this.statusStrip1.SuspendLayout();
	   this.cmTreeView.SuspendLayout();
	   ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
	   this.cmNotifyIcon.SuspendLayout();
	   this.splitContainerToolBarTop.Panel1.SuspendLayout();
	   this.splitContainerToolBarTop.Panel2.SuspendLayout();
	   this.splitContainerToolBarTop.SuspendLayout();
	   this.toolStripMain.SuspendLayout();
	   this.tableLayoutPanel1.SuspendLayout();
	   this.splitContainer1.Panel1.SuspendLayout();
	   this.splitContainer1.Panel2.SuspendLayout();
	   this.splitContainer1.SuspendLayout();
	   ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
	   this.panelLeft.SuspendLayout();
	   this.panelTitleLeft.SuspendLayout();
	   this.SuspendLayout();
	   // cmGrid
	   this.cmGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miGridNewContact,
            this.miGridEditContact,
            this.miGridDeleteContact,
            this.miGridCall,
            this.miGridSendEmail,
            this.miGridOpenWebPage,
            this.miGridMoveContacts,
            this.miGridPrintEnvelope,
            this.miGridGoogleMaps});
	   this.cmGrid.Name = "cmGrid";
	   resources.ApplyResources(this.cmGrid, "cmGrid");
	   this.cmGrid.Opening += new System.ComponentModel.CancelEventHandler(this.cmGrid_Opening);
	   // miGridNewContact
	   this.actionList1.SetAction(this.miGridNewContact, this.actNew);
	   this.miGridNewContact.Image = global::EZContactBook.Properties.Resources.new_document16_h;
	   this.miGridNewContact.Name = "miGridNewContact";
	   resources.ApplyResources(this.miGridNewContact, "miGridNewContact");
	   // miGridEditContact
	   this.actionList1.SetAction(this.miGridEditContact, this.actEdit);
	   this.miGridEditContact.Name = "miGridEditContact";
	   resources.ApplyResources(this.miGridEditContact, "miGridEditContact");
	   // miGridDeleteContact
	   this.actionList1.SetAction(this.miGridDeleteContact, this.actDelete);
	   this.miGridDeleteContact.Name = "miGridDeleteContact";
	   resources.ApplyResources(this.miGridDeleteContact, "miGridDeleteContact");
	   // miGridCall
	   this.actionList1.SetAction(this.miGridCall, this.actCallPhone);
	   this.miGridCall.Name = "miGridCall";
	   resources.ApplyResources(this.miGridCall, "miGridCall");
	   // miGridSendEmail
	   this.actionList1.SetAction(this.miGridSendEmail, this.actEmail);
	   this.miGridSendEmail.Name = "miGridSendEmail";
	   resources.ApplyResources(this.miGridSendEmail, "miGridSendEmail");
	   // miGridOpenWebPage
	   this.actionList1.SetAction(this.miGridOpenWebPage, this.actOpenURL);
	   this.miGridOpenWebPage.Name = "miGridOpenWebPage";
	   resources.ApplyResources(this.miGridOpenWebPage, "miGridOpenWebPage");
	   // miGridMoveContacts
	   this.miGridMoveContacts.Name = "miGridMoveContacts";
	   resources.ApplyResources(this.miGridMoveContacts, "miGridMoveContacts");
	   // miGridPrintEnvelope
	   this.actionList1.SetAction(this.miGridPrintEnvelope, this.actPrintEnvelope);
	   this.miGridPrintEnvelope.Name = "miGridPrintEnvelope";
	   resources.ApplyResources(this.miGridPrintEnvelope, "miGridPrintEnvelope");
	   // miGridGoogleMaps
	   this.actionList1.SetAction(this.miGridGoogleMaps, this.actGoogleMaps);
	   this.miGridGoogleMaps.Name = "miGridGoogleMaps";
	   resources.ApplyResources(this.miGridGoogleMaps, "miGridGoogleMaps");
	   // bindingSource1
	   this.bindingSource1.Filter = "";
	   // cmBrowser
	   this.cmBrowser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCardPrintPreview,
            this.miCardPrint,
            this.miCardSaveToFile,
            this.miCardCopyToClipboard});
	   this.cmBrowser.Name = "cmBrowser";
	   resources.ApplyResources(this.cmBrowser, "cmBrowser");
	   // miCardPrintPreview
	   this.actionList1.SetAction(this.miCardPrintPreview, this.actCardPrintPreview);
	   this.miCardPrintPreview.Image = global::EZContactBook.Properties.Resources.print_preview16_h;
	   resources.ApplyResources(this.miCardPrintPreview, "miCardPrintPreview");
	   this.miCardPrintPreview.Name = "miCardPrintPreview";
	   // miCardPrint
	   this.actionList1.SetAction(this.miCardPrint, this.actCardPrint);
	   this.miCardPrint.Image = global::EZContactBook.Properties.Resources.print16_h;
	   resources.ApplyResources(this.miCardPrint, "miCardPrint");
	   this.miCardPrint.Name = "miCardPrint";
	   this.miCardPrint.Click += new System.EventHandler(this.miCardPrint_Click);
	   // miCardSaveToFile
	   this.actionList1.SetAction(this.miCardSaveToFile, this.actCardSaveToFile);
	   this.miCardSaveToFile.Image = global::EZContactBook.Properties.Resources.save16_h;
	   resources.ApplyResources(this.miCardSaveToFile, "miCardSaveToFile");
	   this.miCardSaveToFile.Name = "miCardSaveToFile";
	   // miCardCopyToClipboard
	   this.actionList1.SetAction(this.miCardCopyToClipboard, this.actCopyToClipboard);
	   this.miCardCopyToClipboard.Image = global::EZContactBook.Properties.Resources.Copy16;
	   resources.ApplyResources(this.miCardCopyToClipboard, "miCardCopyToClipboard");
	   this.miCardCopyToClipboard.Name = "miCardCopyToClipboard";
	   // menuStripMain
	   this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.miContacts,
            this.dataToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem});
	   resources.ApplyResources(this.menuStripMain, "menuStripMain");
	   this.menuStripMain.Name = "menuStripMain";
	   this.menuStripMain.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStripMain_ItemClicked);
	   this.menuStripMain.Click += new System.EventHandler(this.menuStripMain_Click);
	   // fileToolStripMenuItem
	   this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miPrintPreview,
            this.miPrint,
            this.miAddNewGroup,
            this.toolStripMenuItem1,
            this.miExit});
	   this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
	   resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
	   // miPrintPreview
	   this.actionList1.SetAction(this.miPrintPreview, this.actBookPrintPreview);
	   resources.ApplyResources(this.miPrintPreview, "miPrintPreview");
	   this.miPrintPreview.Name = "miPrintPreview";
	   // miPrint
	   this.actionList1.SetAction(this.miPrint, this.actBookPrint);
	   resources.ApplyResources(this.miPrint, "miPrint");
	   this.miPrint.Name = "miPrint";
	   // miAddNewGroup
	   this.actionList1.SetAction(this.miAddNewGroup, this.actAddGroup);
	   this.miAddNewGroup.Image = global::EZContactBook.Properties.Resources.folder_closed16_h;
	   resources.ApplyResources(this.miAddNewGroup, "miAddNewGroup");
	   this.miAddNewGroup.Name = "miAddNewGroup";
	   // toolStripMenuItem1
	   this.toolStripMenuItem1.Name = "toolStripMenuItem1";
	   resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
	   // miExit
	   this.actionList1.SetAction(this.miExit, this.actExit);
	   resources.ApplyResources(this.miExit, "miExit");
	   this.miExit.Name = "miExit";
	   // miContacts
	   this.miContacts.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNewContact,
            this.miEditContact,
            this.miDeleteContact,
            this.miCall,
            this.miSendEmail,
            this.miOpenWebPage,
            this.miMoveContacts,
            this.miPrintEnvelope,
            this.miGoogleMaps});
	   this.miContacts.Name = "miContacts";
	   resources.ApplyResources(this.miContacts, "miContacts");
	   // miNewContact
	   this.actionList1.SetAction(this.miNewContact, this.actNew);
	   this.miNewContact.Image = global::EZContactBook.Properties.Resources.new_document16_h;
	   resources.ApplyResources(this.miNewContact, "miNewContact");
	   this.miNewContact.Name = "miNewContact";
	   // miEditContact
	   this.actionList1.SetAction(this.miEditContact, this.actEdit);
	   resources.ApplyResources(this.miEditContact, "miEditContact");
	   this.miEditContact.Name = "miEditContact";
	   // miDeleteContact
	   this.actionList1.SetAction(this.miDeleteContact, this.actDelete);
	   resources.ApplyResources(this.miDeleteContact, "miDeleteContact");
	   this.miDeleteContact.Name = "miDeleteContact";
	   // miCall
	   this.actionList1.SetAction(this.miCall, this.actCallPhone);
	   resources.ApplyResources(this.miCall, "miCall");
	   this.miCall.Name = "miCall";
	   // miSendEmail
	   this.actionList1.SetAction(this.miSendEmail, this.actEmail);
	   resources.ApplyResources(this.miSendEmail, "miSendEmail");
	   this.miSendEmail.Name = "miSendEmail";
	   // miOpenWebPage
	   this.actionList1.SetAction(this.miOpenWebPage, this.actOpenURL);
	   this.miOpenWebPage.Name = "miOpenWebPage";
	   resources.ApplyResources(this.miOpenWebPage, "miOpenWebPage");
	   // miMoveContacts
	   this.miMoveContacts.Name = "miMoveContacts";
	   resources.ApplyResources(this.miMoveContacts, "miMoveContacts");
	   // miPrintEnvelope
	   this.actionList1.SetAction(this.miPrintEnvelope, this.actPrintEnvelope);
	   this.miPrintEnvelope.Name = "miPrintEnvelope";
	   resources.ApplyResources(this.miPrintEnvelope, "miPrintEnvelope");
	   // miGoogleMaps
	   this.actionList1.SetAction(this.miGoogleMaps, this.actGoogleMaps);
	   this.miGoogleMaps.Name = "miGoogleMaps";
	   resources.ApplyResources(this.miGoogleMaps, "miGoogleMaps");
	   // dataToolStripMenuItem
	   this.dataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miExport,
            this.miImport});
	   this.dataToolStripMenuItem.Name = "dataToolStripMenuItem";
	   resources.ApplyResources(this.dataToolStripMenuItem, "dataToolStripMenuItem");
	   // miExport
	   this.miExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miExportToOutlook,
            this.miExportToExcel,
            this.miExportToText});
	   this.miExport.Name = "miExport";
	   resources.ApplyResources(this.miExport, "miExport");
	   // miExportToOutlook
	   this.actionList1.SetAction(this.miExportToOutlook, this.actExportToOutlook);
	   resources.ApplyResources(this.miExportToOutlook, "miExportToOutlook");
	   this.miExportToOutlook.Name = "miExportToOutlook";
	   // miExportToExcel
	   this.actionList1.SetAction(this.miExportToExcel, this.actExportToExcel);
	   this.miExportToExcel.Name = "miExportToExcel";
	   resources.ApplyResources(this.miExportToExcel, "miExportToExcel");
	   // miExportToText
	   this.actionList1.SetAction(this.miExportToText, this.actExportToText);
	   this.miExportToText.Name = "miExportToText";
	   resources.ApplyResources(this.miExportToText, "miExportToText");
	   // miImport
	   this.miImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miImportFromOutlook,
            this.miImportFromExcel,
            this.miImportFromTextFile});
	   this.miImport.Name = "miImport";
	   resources.ApplyResources(this.miImport, "miImport");
	   // miImportFromOutlook
	   this.actionList1.SetAction(this.miImportFromOutlook, this.actImportFromOutlook);
	   resources.ApplyResources(this.miImportFromOutlook, "miImportFromOutlook");
	   this.miImportFromOutlook.Name = "miImportFromOutlook";
	   // miImportFromExcel
	   this.actionList1.SetAction(this.miImportFromExcel, this.actImportFromExcel);
	   resources.ApplyResources(this.miImportFromExcel, "miImportFromExcel");
	   this.miImportFromExcel.Name = "miImportFromExcel";
	   // miImportFromTextFile
	   this.actionList1.SetAction(this.miImportFromTextFile, this.actImportFromText);
	   resources.ApplyResources(this.miImportFromTextFile, "miImportFromTextFile");
	   this.miImportFromTextFile.Name = "miImportFromTextFile";
	   // optionsToolStripMenuItem
	   this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miShowHints,
            this.miSetFont,
            this.miSetColumns,
            this.miOtherOptions});
	   this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
	   resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
	   this.optionsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.optionsToolStripMenuItem_DropDownOpening);
	   // miShowHints
	   this.miShowHints.Checked = true;
	   this.miShowHints.CheckState = System.Windows.Forms.CheckState.Checked;
	   this.miShowHints.Name = "miShowHints";
	   resources.ApplyResources(this.miShowHints, "miShowHints");
	   this.miShowHints.Click += new System.EventHandler(this.miShowHints_Click);
	   // miSetFont
	   this.miSetFont.Image = global::EZContactBook.Properties.Resources.Font;
	   resources.ApplyResources(this.miSetFont, "miSetFont");
	   this.miSetFont.Name = "miSetFont";
	   this.miSetFont.Click += new System.EventHandler(this.miSetFont_Click);
	   // miSetColumns
	   this.miSetColumns.Image = global::EZContactBook.Properties.Resources.TableHS;
	   resources.ApplyResources(this.miSetColumns, "miSetColumns");
	   this.miSetColumns.Name = "miSetColumns";
	   this.miSetColumns.Click += new System.EventHandler(this.miSetColumns_Click);
	   // miOtherOptions
	   this.miOtherOptions.Image = global::EZContactBook.Properties.Resources.cog;
	   this.miOtherOptions.Name = "miOtherOptions";
	   resources.ApplyResources(this.miOtherOptions, "miOtherOptions");
	   this.miOtherOptions.Click += new System.EventHandler(this.miOtherOptions_Click);
	   // helpToolStripMenuItem
	   this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHelp,
            this.miAboutProgram});
	   this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
	   resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
	   // miHelp
	   this.miHelp.Image = global::EZContactBook.Properties.Resources.About;
	   resources.ApplyResources(this.miHelp, "miHelp");
	   this.miHelp.Name = "miHelp";
	   this.miHelp.Click += new System.EventHandler(this.miHelp_Click);
	   // miAboutProgram
	   this.miAboutProgram.Image = global::EZContactBook.Properties.Resources.information1;
	   resources.ApplyResources(this.miAboutProgram, "miAboutProgram");
	   this.miAboutProgram.Name = "miAboutProgram";
	   this.miAboutProgram.Click += new System.EventHandler(this.miAboutProgram_Click);
	   // label2
	   resources.ApplyResources(this.label2, "label2");
	   this.label2.Name = "label2";
	   // label1
	   resources.ApplyResources(this.label1, "label1");
	   this.label1.Name = "label1";
	   // statusStrip1
	   this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLbl1,
            this.statusLbl2,
            this.statusLbl3,
            this.progressBar1});
	   resources.ApplyResources(this.statusStrip1, "statusStrip1");
	   this.statusStrip1.Name = "statusStrip1";
	   // statusLbl1
	   this.statusLbl1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
	   this.statusLbl1.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
	   this.statusLbl1.Name = "statusLbl1";
	   resources.ApplyResources(this.statusLbl1, "statusLbl1");
	   // statusLbl2
	   this.statusLbl2.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
	   this.statusLbl2.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
	   this.statusLbl2.Name = "statusLbl2";
	   resources.ApplyResources(this.statusLbl2, "statusLbl2");
	   // statusLbl3
	   this.statusLbl3.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
	   this.statusLbl3.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
	   this.statusLbl3.Name = "statusLbl3";
	   resources.ApplyResources(this.statusLbl3, "statusLbl3");
	   this.statusLbl3.Spring = true;
	   // progressBar1
	   this.progressBar1.Name = "progressBar1";
	   resources.ApplyResources(this.progressBar1, "progressBar1");
	   this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
	   // edtSearch
	   this.edtSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	   resources.ApplyResources(this.edtSearch, "edtSearch");
	   this.edtSearch.Name = "edtSearch";
	   this.toolTip1.SetToolTip(this.edtSearch, resources.GetString("edtSearch.ToolTip"));
	   this.edtSearch.TextChanged += new System.EventHandler(this.edtSearch_TextChanged_1);
	   this.edtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edtSearch_KeyDown);
	   this.edtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edtSearch_KeyPress);
	   // cmTreeView
	   this.cmTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newContactToolStripMenuItem,
            this.miAddGroup,
            this.miRenameGroup,
            this.miRemoveGroup});
	   this.cmTreeView.Name = "cmTreeView";
	   resources.ApplyResources(this.cmTreeView, "cmTreeView");
	   // newContactToolStripMenuItem
	   this.actionList1.SetAction(this.newContactToolStripMenuItem, this.actNew);
	   this.newContactToolStripMenuItem.Image = global::EZContactBook.Properties.Resources.new_document16_h;
	   resources.ApplyResources(this.newContactToolStripMenuItem, "newContactToolStripMenuItem");
	   this.newContactToolStripMenuItem.Name = "newContactToolStripMenuItem";
	   // miAddGroup
	   this.actionList1.SetAction(this.miAddGroup, this.actAddGroup);
	   this.miAddGroup.Image = global::EZContactBook.Properties.Resources.folder_closed16_h;
	   resources.ApplyResources(this.miAddGroup, "miAddGroup");
	   this.miAddGroup.Name = "miAddGroup";
	   // miRenameGroup
	   this.actionList1.SetAction(this.miRenameGroup, this.actRenameGroup);
	   this.miRenameGroup.Image = global::EZContactBook.Properties.Resources.wi0062_161;
	   resources.ApplyResources(this.miRenameGroup, "miRenameGroup");
	   this.miRenameGroup.Name = "miRenameGroup";
	   // miRemoveGroup
	   this.actionList1.SetAction(this.miRemoveGroup, this.actRemoveGroup);
	   this.miRemoveGroup.Image = global::EZContactBook.Properties.Resources.delete_x24_h;
	   resources.ApplyResources(this.miRemoveGroup, "miRemoveGroup");
	   this.miRemoveGroup.Name = "miRemoveGroup";
	   // imageListSmall
	   this.imageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSmall.ImageStream")));
	   this.imageListSmall.TransparentColor = System.Drawing.Color.Magenta;
	   this.imageListSmall.Images.SetKeyName(0, "folder_closed16_h.bmp");
	   this.imageListSmall.Images.SetKeyName(1, "folder_open16_h.bmp");
	   this.imageListSmall.Images.SetKeyName(2, "wi0062-16.bmp");
	   this.imageListSmall.Images.SetKeyName(3, "delete_x16_h.bmp");
	   this.imageListSmall.Images.SetKeyName(4, "CallStart_16x16.png");
	   this.imageListSmall.Images.SetKeyName(5, "mail16_h.bmp");
	   this.imageListSmall.Images.SetKeyName(6, "wi0064-16.gif");
	   this.imageListSmall.Images.SetKeyName(7, "Exit1.bmp");
	   this.imageListSmall.Images.SetKeyName(8, "print_preview16_h.bmp");
	   this.imageListSmall.Images.SetKeyName(9, "print16_h.bmp");
	   this.imageListSmall.Images.SetKeyName(10, "DataContainer_MoveNext.bmp");
	   this.imageListSmall.Images.SetKeyName(11, "email.bmp");
	   this.imageListSmall.Images.SetKeyName(12, "application_put.bmp");
	   this.imageListSmall.Images.SetKeyName(13, "application_get.bmp");
	   this.imageListSmall.Images.SetKeyName(14, "new_document16_h.bmp");
	   this.imageListSmall.Images.SetKeyName(15, "GoogleLogo.bmp");
	   // imageListLarge
	   this.imageListLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLarge.ImageStream")));
	   this.imageListLarge.TransparentColor = System.Drawing.Color.Magenta;
	   this.imageListLarge.Images.SetKeyName(0, "new_document24.bmp");
	   this.imageListLarge.Images.SetKeyName(1, "wi0062-24_h.gif");
	   this.imageListLarge.Images.SetKeyName(2, "delete_x24_h.bmp");
	   this.imageListLarge.Images.SetKeyName(3, "CallStart_24x24.png");
	   this.imageListLarge.Images.SetKeyName(4, "mail24_h.bmp");
	   this.imageListLarge.Images.SetKeyName(5, "wi0064-24_h.gif");
	   this.imageListLarge.Images.SetKeyName(6, "print_preview24_h.bmp");
	   this.imageListLarge.Images.SetKeyName(7, "print24_h.bmp");
	   this.imageListLarge.Images.SetKeyName(8, "Cancel24.bmp");
	   // timer1
	   this.timer1.Interval = 1;
	   this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
	   // fontDialog1
	   this.fontDialog1.MaxSize = 12;
	   this.fontDialog1.MinSize = 8;
	   this.fontDialog1.ShowEffects = false;
	   // actionList1
	   this.actionList1.Actions.Add(this.actNew);
	   this.actionList1.Actions.Add(this.actEdit);
	   this.actionList1.Actions.Add(this.actDelete);
	   this.actionList1.Actions.Add(this.actCallPhone);
	   this.actionList1.Actions.Add(this.actEmail);
	   this.actionList1.Actions.Add(this.actOpenURL);
	   this.actionList1.Actions.Add(this.actBookPrintPreview);
	   this.actionList1.Actions.Add(this.actBookPrint);
	   this.actionList1.Actions.Add(this.actExit);
	   this.actionList1.Actions.Add(this.actResetSearch);
	   this.actionList1.Actions.Add(this.actCardPrintPreview);
	   this.actionList1.Actions.Add(this.actCardPrint);
	   this.actionList1.Actions.Add(this.actCardSaveToFile);
	   this.actionList1.Actions.Add(this.actCopyToClipboard);
	   this.actionList1.Actions.Add(this.actAddGroup);
	   this.actionList1.Actions.Add(this.actRenameGroup);
	   this.actionList1.Actions.Add(this.actRemoveGroup);
	   this.actionList1.Actions.Add(this.actToggleWindowState);
	   this.actionList1.Actions.Add(this.actImportFromOutlook);
	   this.actionList1.Actions.Add(this.actImportFromExcel);
	   this.actionList1.Actions.Add(this.actImportFromText);
	   this.actionList1.Actions.Add(this.actExportToOutlook);
	   this.actionList1.Actions.Add(this.actExportToExcel);
	   this.actionList1.Actions.Add(this.actExportToText);
	   this.actionList1.Actions.Add(this.actPrintEnvelope);
	   this.actionList1.Actions.Add(this.actGoogleMaps);
	   this.actionList1.ContainerControl = this;
	   // actNew
	   this.actNew.Image = global::EZContactBook.Properties.Resources.new_document16_h;
	   resources.ApplyResources(this.actNew, "actNew");
	   this.actNew.Update += new System.EventHandler(this.actUpdate_AllActions);
	   this.actNew.Execute += new System.EventHandler(this.actNew_Execute);
	   // actEdit
	   resources.ApplyResources(this.actEdit, "actEdit");
	   this.actEdit.Update += new System.EventHandler(this.actUpdate_AllActions);
	   this.actEdit.Execute += new System.EventHandler(this.actEdit_Execute);
	   // actDelete
	   resources.ApplyResources(this.actDelete, "actDelete");
	   this.actDelete.Update += new System.EventHandler(this.actUpdate_AllActions);
	   this.actDelete.Execute += new System.EventHandler(this.actDelete_Execute);
	   // actCallPhone
	   resources.ApplyResources(this.actCallPhone, "actCallPhone");
	   this.actCallPhone.Update += new System.EventHandler(this.actUpdate_AllActions);
	   this.actCallPhone.Execute += new System.EventHandler(this.actCallPhone_Execute);
	   // actEmail
	   resources.ApplyResources(this.actEmail, "actEmail");
	   this.actEmail.Update += new System.EventHandler(this.actUpdate_AllActions);
	   this.actEmail.Execute += new System.EventHandler(this.actEmail_Execute);
	   // actOpenURL
	   resources.ApplyResources(this.actOpenURL, "actOpenURL");
	   this.actOpenURL.Update += new System.EventHandler(this.actUpdate_AllActions);
	   this.actOpenURL.Execute += new System.EventHandler(this.actOpenURL_Execute);
	   // actPrintEnvelope
	   this.actPrintEnvelope.Execute += new System.EventHandler(this.actPrintEnvelope_Execute);
	   // actGoogleMaps
	   resources.ApplyResources(this.actGoogleMaps, "actGoogleMaps");
	   this.actGoogleMaps.Execute += new System.EventHandler(this.actGoogleMaps_Execute);
	   // actCardPrintPreview
	   this.actCardPrintPreview.Image = global::EZContactBook.Properties.Resources.print_preview16_h;
	   resources.ApplyResources(this.actCardPrintPreview, "actCardPrintPreview");
	   this.actCardPrintPreview.Update += new System.EventHandler(this.actCardPopupMenu_Update);
	   this.actCardPrintPreview.Execute += new System.EventHandler(this.actCardPrintPreview_Execute);
	   // actCardPrint
	   this.actCardPrint.Image = global::EZContactBook.Properties.Resources.print16_h;
	   resources.ApplyResources(this.actCardPrint, "actCardPrint");
	   this.actCardPrint.Update += new System.EventHandler(this.actCardPopupMenu_Update);
	   this.actCardPrint.Execute += new System.EventHandler(this.actCardPrint_Execute);
	   // actCardSaveToFile
	   this.actCardSaveToFile.Image = global::EZContactBook.Properties.Resources.save16_h;
	   resources.ApplyResources(this.actCardSaveToFile, "actCardSaveToFile");
	   this.actCardSaveToFile.Update += new System.EventHandler(this.actCardPopupMenu_Update);
	   this.actCardSaveToFile.Execute += new System.EventHandler(this.actCardSaveToFile_Execute);
	   // actCopyToClipboard
	   this.actCopyToClipboard.Image = global::EZContactBook.Properties.Resources.Copy16;
	   resources.ApplyResources(this.actCopyToClipboard, "actCopyToClipboard");
	   this.actCopyToClipboard.Update += new System.EventHandler(this.actCardPopupMenu_Update);
	   this.actCopyToClipboard.Execute += new System.EventHandler(this.actCopyToClipboard_Execute);
	   // actBookPrintPreview
	   resources.ApplyResources(this.actBookPrintPreview, "actBookPrintPreview");
	   this.actBookPrintPreview.Update += new System.EventHandler(this.actUpdate_AllActions);
	   this.actBookPrintPreview.Execute += new System.EventHandler(this.actPrintPreview_Execute);
	   // actBookPrint
	   resources.ApplyResources(this.actBookPrint, "actBookPrint");
	   this.actBookPrint.Update += new System.EventHandler(this.actUpdate_AllActions);
	   this.actBookPrint.Execute += new System.EventHandler(this.actPrint_Execute);
	   // actAddGroup
	   this.actAddGroup.Image = global::EZContactBook.Properties.Resources.folder_closed16_h;
	   resources.ApplyResources(this.actAddGroup, "actAddGroup");
	   this.actAddGroup.Execute += new System.EventHandler(this.actAddGroup_Execute);
	   // actExit
	   resources.ApplyResources(this.actExit, "actExit");
	   this.actExit.Execute += new System.EventHandler(this.actExit_Execute);
	   // actExportToOutlook
	   resources.ApplyResources(this.actExportToOutlook, "actExportToOutlook");
	   this.actExportToOutlook.Update += new System.EventHandler(this.actUpdate_AllActions);
	   this.actExportToOutlook.Execute += new System.EventHandler(this.actExportToOutlook_Execute);
	   // actExportToExcel
	   resources.ApplyResources(this.actExportToExcel, "actExportToExcel");
	   this.actExportToExcel.Update += new System.EventHandler(this.actUpdate_AllActions);
	   this.actExportToExcel.Execute += new System.EventHandler(this.actExportToExcel_Execute);
	   // actExportToText
	   resources.ApplyResources(this.actExportToText, "actExportToText");
	   this.actExportToText.Update += new System.EventHandler(this.actUpdate_AllActions);
	   this.actExportToText.Execute += new System.EventHandler(this.actExportToText_Execute);
	   // actImportFromOutlook
	   resources.ApplyResources(this.actImportFromOutlook, "actImportFromOutlook");
	   this.actImportFromOutlook.Execute += new System.EventHandler(this.actImportFromOutlook_Execute);
	   // actImportFromExcel
	   resources.ApplyResources(this.actImportFromExcel, "actImportFromExcel");
	   this.actImportFromExcel.Execute += new System.EventHandler(this.actImportFromExcel_Execute);
	   // actImportFromText
	   resources.ApplyResources(this.actImportFromText, "actImportFromText");
	   this.actImportFromText.Execute += new System.EventHandler(this.actImportFromText_Execute);
	   // actRenameGroup
	   this.actRenameGroup.Image = global::EZContactBook.Properties.Resources.wi0062_161;
	   resources.ApplyResources(this.actRenameGroup, "actRenameGroup");
	   this.actRenameGroup.Update += new System.EventHandler(this.actTreeViewPopupMenu_Update);
	   this.actRenameGroup.Execute += new System.EventHandler(this.actRenameGroup_Execute);
	   // actRemoveGroup
	   this.actRemoveGroup.Image = global::EZContactBook.Properties.Resources.delete_x24_h;
	   resources.ApplyResources(this.actRemoveGroup, "actRemoveGroup");
	   this.actRemoveGroup.Update += new System.EventHandler(this.actTreeViewPopupMenu_Update);
	   this.actRemoveGroup.Execute += new System.EventHandler(this.actRemoveGroup_Execute);
	   // actResetSearch
	   resources.ApplyResources(this.actResetSearch, "actResetSearch");
	   this.actResetSearch.Update += new System.EventHandler(this.actUpdate_AllActions);
	   this.actResetSearch.Execute += new System.EventHandler(this.actResetSearch_Execute);
	   // actToggleWindowState
	   resources.ApplyResources(this.actToggleWindowState, "actToggleWindowState");
	   this.actToggleWindowState.Execute += new System.EventHandler(this.actToggleWindowState_Execute);
	   // miQuitProgram
	   this.actionList1.SetAction(this.miQuitProgram, this.actExit);
	   resources.ApplyResources(this.miQuitProgram, "miQuitProgram");
	   this.miQuitProgram.Name = "miQuitProgram";
	   // miOpenProgram
	   this.actionList1.SetAction(this.miOpenProgram, this.actToggleWindowState);
	   resources.ApplyResources(this.miOpenProgram, "miOpenProgram");
	   this.miOpenProgram.Name = "miOpenProgram";
	   // btnNew
	   this.actionList1.SetAction(this.btnNew, this.actNew);
	   this.btnNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
	   this.btnNew.Image = global::EZContactBook.Properties.Resources.new_document16_h;
	   resources.ApplyResources(this.btnNew, "btnNew");
	   this.btnNew.Name = "btnNew";
	   // btnEdit
	   this.actionList1.SetAction(this.btnEdit, this.actEdit);
	   this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
	   resources.ApplyResources(this.btnEdit, "btnEdit");
	   this.btnEdit.Name = "btnEdit";
	   // btnDelete
	   this.actionList1.SetAction(this.btnDelete, this.actDelete);
	   this.btnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
	   resources.ApplyResources(this.btnDelete, "btnDelete");
	   this.btnDelete.Name = "btnDelete";
	   // btnCall
	   this.actionList1.SetAction(this.btnCall, this.actCallPhone);
	   this.btnCall.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
	   resources.ApplyResources(this.btnCall, "btnCall");
	   this.btnCall.Name = "btnCall";
	   // btnEmail
	   this.actionList1.SetAction(this.btnEmail, this.actEmail);
	   this.btnEmail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
	   resources.ApplyResources(this.btnEmail, "btnEmail");
	   this.btnEmail.Name = "btnEmail";
	   // btnOpenURL
	   this.actionList1.SetAction(this.btnOpenURL, this.actOpenURL);
	   this.btnOpenURL.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
	   resources.ApplyResources(this.btnOpenURL, "btnOpenURL");
	   this.btnOpenURL.Name = "btnOpenURL";
	   // btnPrintPreview
	   this.actionList1.SetAction(this.btnPrintPreview, this.actBookPrintPreview);
	   this.btnPrintPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
	   resources.ApplyResources(this.btnPrintPreview, "btnPrintPreview");
	   this.btnPrintPreview.Name = "btnPrintPreview";
	   // btnPrint
	   this.actionList1.SetAction(this.btnPrint, this.actBookPrint);
	   this.btnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
	   resources.ApplyResources(this.btnPrint, "btnPrint");
	   this.btnPrint.Name = "btnPrint";
	   // btnResetSearch
	   this.actionList1.SetAction(this.btnResetSearch, this.actResetSearch);
	   resources.ApplyResources(this.btnResetSearch, "btnResetSearch");
	   this.btnResetSearch.ImageList = this.imageListLarge;
	   this.btnResetSearch.Name = "btnResetSearch";
	   this.btnResetSearch.UseVisualStyleBackColor = true;
	   // notifyIcon1
	   resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
	   this.notifyIcon1.ContextMenuStrip = this.cmNotifyIcon;
	   this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
	   // cmNotifyIcon
	   this.cmNotifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOpenProgram,
            this.separator1,
            this.miQuitProgram});
	   this.cmNotifyIcon.Name = "cmNotifyIcon";
	   resources.ApplyResources(this.cmNotifyIcon, "cmNotifyIcon");
	   this.cmNotifyIcon.Opening += new System.ComponentModel.CancelEventHandler(this.cmNotifyIcon_Opening);
	   // separator1
	   this.separator1.Name = "separator1";
	   resources.ApplyResources(this.separator1, "separator1");
	   // timBDays
	   this.timBDays.Interval = 10000;
	   this.timBDays.Tick += new System.EventHandler(this.timBDays_Tick);
	   // splitContainerToolBarTop
	   resources.ApplyResources(this.splitContainerToolBarTop, "splitContainerToolBarTop");
	   this.splitContainerToolBarTop.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
	   this.splitContainerToolBarTop.Name = "splitContainerToolBarTop";
	   // splitContainerToolBarTop.Panel1
	   this.splitContainerToolBarTop.Panel1.Controls.Add(this.toolStripMain);
	   // splitContainerToolBarTop.Panel2
	   this.splitContainerToolBarTop.Panel2.Controls.Add(this.btnResetSearch);
	   this.splitContainerToolBarTop.Panel2.Controls.Add(this.lblSearch);
	   this.splitContainerToolBarTop.Panel2.Controls.Add(this.edtSearch);
	   // toolStripMain
	   resources.ApplyResources(this.toolStripMain, "toolStripMain");
	   this.toolStripMain.ImageScalingSize = new System.Drawing.Size(24, 24);
	   this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNew,
            this.btnEdit,
            this.btnDelete,
            this.btnCall,
            this.btnEmail,
            this.btnOpenURL,
            this.btnPrintPreview,
            this.btnPrint});
	   this.toolStripMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
	   this.toolStripMain.Name = "toolStripMain";
	   this.toolStripMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
	   // lblSearch
	   resources.ApplyResources(this.lblSearch, "lblSearch");
	   this.lblSearch.Name = "lblSearch";
	   // tableLayoutPanel1
	   resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
	   this.tableLayoutPanel1.Controls.Add(this.tvCategories, 0, 0);
	   this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 1, 0);
	   this.tableLayoutPanel1.Name = "tableLayoutPanel1";
	   // tvCategories
	   this.tvCategories.BackColor = System.Drawing.Color.GhostWhite;
	   this.tvCategories.ContextMenuStrip = this.cmTreeView;
	   resources.ApplyResources(this.tvCategories, "tvCategories");
	   this.tvCategories.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
	   this.tvCategories.HideSelection = false;
	   this.tvCategories.HotTracking = true;
	   this.tvCategories.ImageList = this.imageListTreeView;
	   this.tvCategories.ItemHeight = 26;
	   this.tvCategories.Name = "tvCategories";
	   this.tvCategories.ShowNodeToolTips = true;
	   this.tvCategories.ShowRootLines = false;
	   this.tvCategories.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvCategories_NodeMouseDoubleClick);
	   this.tvCategories.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvCategories_DrawNode);
	   this.tvCategories.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvCategories_AfterSelect);
	   // imageListTreeView
	   this.imageListTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeView.ImageStream")));
	   this.imageListTreeView.TransparentColor = System.Drawing.Color.Transparent;
	   this.imageListTreeView.Images.SetKeyName(0, "FileCabinet.bmp");
	   this.imageListTreeView.Images.SetKeyName(1, "Personal.bmp");
	   this.imageListTreeView.Images.SetKeyName(2, "PersonalSelected.bmp");
	   this.imageListTreeView.Images.SetKeyName(3, "Business.bmp");
	   this.imageListTreeView.Images.SetKeyName(4, "BusinessSelected.bmp");
	   this.imageListTreeView.Images.SetKeyName(5, "TreeViewLines1.bmp");
	   this.imageListTreeView.Images.SetKeyName(6, "TreeViewLines2.bmp");
	   // splitContainer1
	   resources.ApplyResources(this.splitContainer1, "splitContainer1");
	   this.splitContainer1.Name = "splitContainer1";
	   // splitContainer1.Panel1
	   this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
	   // splitContainer1.Panel2
	   this.splitContainer1.Panel2.Controls.Add(this.panelLeft);
	   // dataGridView1
	   this.dataGridView1.AllowUserToAddRows = false;
	   this.dataGridView1.AllowUserToDeleteRows = false;
	   this.dataGridView1.AllowUserToResizeRows = false;
	   this.dataGridView1.AutoGenerateColumns = false;
	   this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
	   this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
	   dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
	   dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
	   dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
	   dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
	   dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
	   dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
	   dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
	   this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
	   this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
	   this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fullname,
            this.first_name,
            this.last_name,
            this.h_phone_no,
            this.b_day,
            this.category,
            this.h_cell_no,
            this.h_email_1,
            this.w_company,
            this.w_phone_no,
            this.w_extension,
            this.w_email,
            this.category_id,
            this.id,
            this.h_email_2,
            this.h_street_address1,
            this.h_street_address2,
            this.h_city,
            this.h_state_prov,
            this.h_zip_postal,
            this.h_country,
            this.h_web_page,
            this.w_title,
            this.w_department,
            this.w_toll_free,
            this.w_cell_no,
            this.w_fax,
            this.w_web_page,
            this.w_street_address_1,
            this.w_street_address_2,
            this.w_city,
            this.w_state_prov,
            this.w_zip_postal,
            this.w_country,
            this.notes,
            this.b_day_known,
            this.last_modified});
	   this.dataGridView1.ContextMenuStrip = this.cmGrid;
	   this.dataGridView1.DataSource = this.bindingSource1;
	   dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
	   dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
	   dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
	   dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
	   dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
	   dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
	   dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
	   this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
	   resources.ApplyResources(this.dataGridView1, "dataGridView1");
	   this.dataGridView1.Name = "dataGridView1";
	   this.dataGridView1.ReadOnly = true;
	   this.dataGridView1.RowHeadersVisible = false;
	   dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
	   dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
	   this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle3;
	   this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
	   this.dataGridView1.DoubleClick += new System.EventHandler(this.actEdit_Execute);
	   this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
	   this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
	   this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
	   this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
	   // fullname
	   this.fullname.DataPropertyName = "fullname";
	   resources.ApplyResources(this.fullname, "fullname");
	   this.fullname.Name = "fullname";
	   this.fullname.ReadOnly = true;
	   // first_name
	   this.first_name.DataPropertyName = "first_name";
	   resources.ApplyResources(this.first_name, "first_name");
	   this.first_name.Name = "first_name";
	   this.first_name.ReadOnly = true;
	   // last_name
	   this.last_name.DataPropertyName = "last_name";
	   resources.ApplyResources(this.last_name, "last_name");
	   this.last_name.Name = "last_name";
	   this.last_name.ReadOnly = true;
	   // h_phone_no
	   this.h_phone_no.DataPropertyName = "h_phone_no";
	   resources.ApplyResources(this.h_phone_no, "h_phone_no");
	   this.h_phone_no.Name = "h_phone_no";
	   this.h_phone_no.ReadOnly = true;
	   // b_day
	   this.b_day.DataPropertyName = "b_day";
	   resources.ApplyResources(this.b_day, "b_day");
	   this.b_day.Name = "b_day";
	   this.b_day.ReadOnly = true;
	   // category
	   this.category.DataPropertyName = "category";
	   resources.ApplyResources(this.category, "category");
	   this.category.Name = "category";
	   this.category.ReadOnly = true;
	   // h_cell_no
	   this.h_cell_no.DataPropertyName = "h_cell_no";
	   resources.ApplyResources(this.h_cell_no, "h_cell_no");
	   this.h_cell_no.Name = "h_cell_no";
	   this.h_cell_no.ReadOnly = true;
	   // h_email_1
	   this.h_email_1.DataPropertyName = "h_email_1";
	   resources.ApplyResources(this.h_email_1, "h_email_1");
	   this.h_email_1.Name = "h_email_1";
	   this.h_email_1.ReadOnly = true;
	   // w_company
	   this.w_company.DataPropertyName = "w_company";
	   resources.ApplyResources(this.w_company, "w_company");
	   this.w_company.Name = "w_company";
	   this.w_company.ReadOnly = true;
	   // w_phone_no
	   this.w_phone_no.DataPropertyName = "w_phone_no";
	   resources.ApplyResources(this.w_phone_no, "w_phone_no");
	   this.w_phone_no.Name = "w_phone_no";
	   this.w_phone_no.ReadOnly = true;
	   // w_extension
	   this.w_extension.DataPropertyName = "w_extension";
	   resources.ApplyResources(this.w_extension, "w_extension");
	   this.w_extension.Name = "w_extension";
	   this.w_extension.ReadOnly = true;
	   // w_email
	   this.w_email.DataPropertyName = "w_email";
	   resources.ApplyResources(this.w_email, "w_email");
	   this.w_email.Name = "w_email";
	   this.w_email.ReadOnly = true;
	   // category_id
	   this.category_id.DataPropertyName = "category_id";
	   resources.ApplyResources(this.category_id, "category_id");
	   this.category_id.Name = "category_id";
	   this.category_id.ReadOnly = true;
	   // id
	   this.id.DataPropertyName = "id";
	   resources.ApplyResources(this.id, "id");
	   this.id.Name = "id";
	   this.id.ReadOnly = true;
	   // h_email_2
	   this.h_email_2.DataPropertyName = "h_email_2";
	   resources.ApplyResources(this.h_email_2, "h_email_2");
	   this.h_email_2.Name = "h_email_2";
	   this.h_email_2.ReadOnly = true;
	   // h_street_address1
	   this.h_street_address1.DataPropertyName = "h_street_address1";
	   resources.ApplyResources(this.h_street_address1, "h_street_address1");
	   this.h_street_address1.Name = "h_street_address1";
	   this.h_street_address1.ReadOnly = true;
	   // h_street_address2
	   this.h_street_address2.DataPropertyName = "h_street_address2";
	   resources.ApplyResources(this.h_street_address2, "h_street_address2");
	   this.h_street_address2.Name = "h_street_address2";
	   this.h_street_address2.ReadOnly = true;
	   // h_city
	   this.h_city.DataPropertyName = "h_city";
	   resources.ApplyResources(this.h_city, "h_city");
	   this.h_city.Name = "h_city";
	   this.h_city.ReadOnly = true;
	   // h_state_prov
	   this.h_state_prov.DataPropertyName = "h_state_prov";
	   resources.ApplyResources(this.h_state_prov, "h_state_prov");
	   this.h_state_prov.Name = "h_state_prov";
	   this.h_state_prov.ReadOnly = true;
	   // h_zip_postal
	   this.h_zip_postal.DataPropertyName = "h_zip_postal";
	   resources.ApplyResources(this.h_zip_postal, "h_zip_postal");
	   this.h_zip_postal.Name = "h_zip_postal";
	   this.h_zip_postal.ReadOnly = true;
	   // h_country
	   this.h_country.DataPropertyName = "h_country";
	   resources.ApplyResources(this.h_country, "h_country");
	   this.h_country.Name = "h_country";
	   this.h_country.ReadOnly = true;
	   // h_web_page
	   this.h_web_page.DataPropertyName = "h_web_page";
	   resources.ApplyResources(this.h_web_page, "h_web_page");
	   this.h_web_page.Name = "h_web_page";
	   this.h_web_page.ReadOnly = true;
	   // w_title
	   this.w_title.DataPropertyName = "w_title";
	   resources.ApplyResources(this.w_title, "w_title");
	   this.w_title.Name = "w_title";
	   this.w_title.ReadOnly = true;
	   // w_department
	   this.w_department.DataPropertyName = "w_department";
	   resources.ApplyResources(this.w_department, "w_department");
	   this.w_department.Name = "w_department";
	   this.w_department.ReadOnly = true;
	   // w_toll_free
	   this.w_toll_free.DataPropertyName = "w_toll_free";
	   resources.ApplyResources(this.w_toll_free, "w_toll_free");
	   this.w_toll_free.Name = "w_toll_free";
	   this.w_toll_free.ReadOnly = true;
	   // w_cell_no
	   this.w_cell_no.DataPropertyName = "w_cell_no";
	   resources.ApplyResources(this.w_cell_no, "w_cell_no");
	   this.w_cell_no.Name = "w_cell_no";
	   this.w_cell_no.ReadOnly = true;
	   // w_fax
	   this.w_fax.DataPropertyName = "w_fax";
	   resources.ApplyResources(this.w_fax, "w_fax");
	   this.w_fax.Name = "w_fax";
	   this.w_fax.ReadOnly = true;
	   // w_web_page
	   this.w_web_page.DataPropertyName = "w_web_page";
	   resources.ApplyResources(this.w_web_page, "w_web_page");
	   this.w_web_page.Name = "w_web_page";
	   this.w_web_page.ReadOnly = true;
	   // w_street_address_1
	   this.w_street_address_1.DataPropertyName = "w_street_address_1";
	   resources.ApplyResources(this.w_street_address_1, "w_street_address_1");
	   this.w_street_address_1.Name = "w_street_address_1";
	   this.w_street_address_1.ReadOnly = true;
	   // w_street_address_2
	   this.w_street_address_2.DataPropertyName = "w_street_address_2";
	   resources.ApplyResources(this.w_street_address_2, "w_street_address_2");
	   this.w_street_address_2.Name = "w_street_address_2";
	   this.w_street_address_2.ReadOnly = true;
	   // w_city
	   this.w_city.DataPropertyName = "w_city";
	   resources.ApplyResources(this.w_city, "w_city");
	   this.w_city.Name = "w_city";
	   this.w_city.ReadOnly = true;
	   // w_state_prov
	   this.w_state_prov.DataPropertyName = "w_state_prov";
	   resources.ApplyResources(this.w_state_prov, "w_state_prov");
	   this.w_state_prov.Name = "w_state_prov";
	   this.w_state_prov.ReadOnly = true;
	   // w_zip_postal
	   this.w_zip_postal.DataPropertyName = "w_zip_postal";
	   resources.ApplyResources(this.w_zip_postal, "w_zip_postal");
	   this.w_zip_postal.Name = "w_zip_postal";
	   this.w_zip_postal.ReadOnly = true;
	   // w_country
	   this.w_country.DataPropertyName = "w_country";
	   resources.ApplyResources(this.w_country, "w_country");
	   this.w_country.Name = "w_country";
	   this.w_country.ReadOnly = true;
	   // notes
	   this.notes.DataPropertyName = "notes";
	   resources.ApplyResources(this.notes, "notes");
	   this.notes.Name = "notes";
	   this.notes.ReadOnly = true;
	   // b_day_known
	   this.b_day_known.DataPropertyName = "b_day_known";
	   resources.ApplyResources(this.b_day_known, "b_day_known");
	   this.b_day_known.Name = "b_day_known";
	   this.b_day_known.ReadOnly = true;
	   // last_modified
	   resources.ApplyResources(this.last_modified, "last_modified");
	   this.last_modified.Name = "last_modified";
	   this.last_modified.ReadOnly = true;
	   // panelLeft
	   this.panelLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	   this.panelLeft.Controls.Add(this.wbDetails);
	   this.panelLeft.Controls.Add(this.panelTitleLeft);
	   resources.ApplyResources(this.panelLeft, "panelLeft");
	   this.panelLeft.Name = "panelLeft";
	   // wbDetails
	   this.wbDetails.AllowWebBrowserDrop = false;
	   this.wbDetails.ContextMenuStrip = this.cmBrowser;
	   resources.ApplyResources(this.wbDetails, "wbDetails");
	   this.wbDetails.MinimumSize = new System.Drawing.Size(20, 20);
	   this.wbDetails.Name = "wbDetails";
	   this.wbDetails.ScriptErrorsSuppressed = true;
	   this.wbDetails.Url = new System.Uri("", System.UriKind.Relative);
	   this.wbDetails.WebBrowserShortcutsEnabled = false;
	   this.wbDetails.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.wbDetails_Navigating);
	   // panelTitleLeft
	   this.panelTitleLeft.Controls.Add(this.label3);
	   resources.ApplyResources(this.panelTitleLeft, "panelTitleLeft");
	   this.panelTitleLeft.Name = "panelTitleLeft";
	   // label3
	   resources.ApplyResources(this.label3, "label3");
	   this.label3.Name = "label3";
	   // frmMain
	   resources.ApplyResources(this, "$this");
	   this.Controls.Add(this.tableLayoutPanel1);
	   this.Controls.Add(this.splitContainerToolBarTop);
	   this.Controls.Add(this.statusStrip1);
	   this.Controls.Add(this.menuStripMain);
	   this.Controls.Add(this.label1);
	   this.Controls.Add(this.label2);
	   this.MainMenuStrip = this.menuStripMain;
	   this.Name = "frmMain";
	   this.Load += new System.EventHandler(this.frmMain_Load);
	   this.Shown += new System.EventHandler(this.frmMain_Shown);
	   this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
	   this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
	   this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
	   this.cmGrid.ResumeLayout(false);
	   ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
	   this.cmBrowser.ResumeLayout(false);
	   this.menuStripMain.ResumeLayout(false);
	   this.menuStripMain.PerformLayout();
	   this.statusStrip1.ResumeLayout(false);
	   this.statusStrip1.PerformLayout();
	   this.cmTreeView.ResumeLayout(false);
	   ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
	   this.cmNotifyIcon.ResumeLayout(false);
	   this.splitContainerToolBarTop.Panel1.ResumeLayout(false);
	   this.splitContainerToolBarTop.Panel1.PerformLayout();
	   this.splitContainerToolBarTop.Panel2.ResumeLayout(false);
	   this.splitContainerToolBarTop.Panel2.PerformLayout();
	   this.splitContainerToolBarTop.ResumeLayout(false);
	   this.toolStripMain.ResumeLayout(false);
	   this.toolStripMain.PerformLayout();
	   this.tableLayoutPanel1.ResumeLayout(false);
	   this.splitContainer1.Panel1.ResumeLayout(false);
	   this.splitContainer1.Panel2.ResumeLayout(false);
	   this.splitContainer1.ResumeLayout(false);
	   ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
	   this.panelLeft.ResumeLayout(false);
	   this.panelTitleLeft.ResumeLayout(false);
	   this.panelTitleLeft.PerformLayout();
	   this.ResumeLayout(false);
	   this.PerformLayout();

	  }
	}
}
