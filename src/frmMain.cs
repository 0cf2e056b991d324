/*
 * Lists the entries of one VAT register in a grid, lets the user tick rows, and moves the VAT
 * deduction month of the ticked rows to a chosen date. Every executed SQL statement runs on one
 * OleDb connection built from the ADO connection passed to the constructor. Load opens that
 * connection and runs a tax-number and date check. It then calls WczytajDane, which fills the
 * combos, reads parameters from the registry, loads rows through PobierzDane and GetDataView,
 * narrows them with Filtruj and builds columns with FormatujSiatke. The tick state lives only in
 * the w_IsSelect column of the loaded DataTable, so every reload clears it. m_bProcessing makes
 * handlers return early while a long operation runs, and m_bLoad stops change handlers while
 * controls are set from code.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Globalization;
using System.Data.OleDb;
using ADODB;
using Sirius;

namespace PrzesunVAT
{
    /// <summary>
    /// Main window. The constructor only prepares the connection, and all database work starts in
    /// the Load handler.
    /// </summary>
    public class frmMain : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripButton tcmdSelecAll;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tcmdRefresh;
        private System.Windows.Forms.ToolStrip myToolStrip2;
        private System.Windows.Forms.ToolStripComboBox tcmbDataOdliczenia;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripTextBox txtNrDokumentu;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox tcmbEwidencjaVAT;
        private System.Windows.Forms.ToolStripMenuItem mnNIP;
        private System.Windows.Forms.ToolStripMenuItem mnMiasto;
        private System.Windows.Forms.ToolStripMenuItem mnAdres;
        private System.Windows.Forms.ToolStripMenuItem mnNazwa;
        private System.Windows.Forms.ToolStripMenuItem mnDataWpisu;
        private System.Windows.Forms.ToolStripMenuItem mnDokument;
        private System.Windows.Forms.ToolStripButton tbtnPrzesunVAT;
        private System.Windows.Forms.ToolStripMenuItem mnPrzesunVAT;
        private System.Windows.Forms.ToolStripMenuItem mnOdznaczWszystkie;
        private System.Windows.Forms.ToolStripMenuItem mnZaznaczWszystkie;
        private System.Windows.Forms.ToolStripMenuItem mnEdycja;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private Sirius.GridView myResultGrid;
        private System.Windows.Forms.Label lWait;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnZestawienie;
        private System.Windows.Forms.ToolStripMenuItem mnWidok;
        private System.Windows.Forms.ToolStripMenuItem mnZakoncz;
        private System.Windows.Forms.ToolStripMenuItem mnUporzadkuj;
        private System.Windows.Forms.ToolStripMenuItem mnData;
        private System.Windows.Forms.ToolStripMenuItem mnRosnaco;
        private System.Windows.Forms.ToolStripMenuItem mnMalejaco;
        private System.Windows.Forms.ToolStripMenuItem mnOdswiez;
        private System.Windows.Forms.ToolStripMenuItem mnParametry;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStrip myToolStrip;
        private System.Windows.Forms.MenuStrip myMainMenu;

        /// <summary>
        /// Shared by every query and by the update. It is created in the constructor, opened in
        /// FrmMainLoad, and closed and disposed in FrmMainFormClosed.
        /// </summary>
        private OleDbConnection m_Connection;
        /// <summary>
        /// Column flags from ReadParameters. They decide whether FormatujSiatke adds the Adres,
        /// Miasto and Nazwa columns and whether the matching sort menu items are shown.
        /// </summary>
        private bool m_bAdresVisible = true;
        private bool m_bMiastoVisible = true;
        private bool m_bNazwaVisible = true;
        /// <summary>
        /// Document number filter that is copied into txtNrDokumentu once during loading.
        /// ReadParameters resets it to "KFS" before it reads the registry.
        /// </summary>
        private string m_strNumerDok = String.Empty;
        /// <summary>
        /// Offset in months from today that picks the initially selected deduction month. For
        /// example, -1 selects the combo item for the previous month.
        /// </summary>
        private int m_nDataOdliczeniaOffset = -1;
        /// <summary>
        /// Month offset handed to frmWyborDaty as the starting point for the new deduction date.
        /// </summary>
        private int m_nDataPrzesunieciaOffset = 1;
        /// <summary>
        /// True while a load, reload or update runs. Refresh, parameters, the move and register
        /// changes return early while it is set, so they cannot overlap.
        /// </summary>
        private bool m_bProcessing = false;
        /// <summary>
        /// Set when building the connection fails. FrmMainLoad then closes the form before touching
        /// the database.
        /// </summary>
        private bool m_bLoadError = false;
        /// <summary>
        /// True only while WczytajDane sets combo indexes and the filter text from code. The
        /// SelectedIndexChanged and TextChanged handlers then return without reloading or
        /// filtering.
        /// </summary>
        private bool m_bLoad = false;

        /// <summary>
        /// Takes over the ADO connection's string rather than the connection itself and opens a
        /// separate OleDb connection from it.
        /// </summary>
        public frmMain(ADODB.Connection A_Con)
        {
            InitializeComponent();

            string strConnection = String.Empty;
            
            
            try
            {
                strConnection = A_Con.ConnectionString;
                // A separator is added only when the string does not already end with ';', so the
                // keywords appended next stay separate options. An empty or null string throws
                // here and is handled by the catch.
                if (!strConnection[strConnection.Length - 1].Equals(';'))
                    strConnection += ";";
                // Appends a 100-second connection timeout and a Polish session language to
                // whatever options the ADO string already held.
                strConnection += "Connection Timeout=100;Current Language=Polish;";
                m_Connection = new OleDbConnection(strConnection);

            }
            catch (Exception E)
            {
                // Any failure is reported once here, and the Load handler then closes the form.
                m_bLoadError = true;
                MessageBox.Show(this, E.Message);
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The menu and toolbar items share handlers: both "Przesuń VAT" items
        /// call TbtnPrzesunVATClick, both refresh items call MnOdswiezClick, both select and
        /// unselect pairs share their handlers, and every sort item and both direction items call
        /// SortList.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.myMainMenu = new System.Windows.Forms.MenuStrip();
            this.mnZestawienie = new System.Windows.Forms.ToolStripMenuItem();
            this.mnPrzesunVAT = new System.Windows.Forms.ToolStripMenuItem();
            this.mnParametry = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnZakoncz = new System.Windows.Forms.ToolStripMenuItem();
            this.mnEdycja = new System.Windows.Forms.ToolStripMenuItem();
            this.mnZaznaczWszystkie = new System.Windows.Forms.ToolStripMenuItem();
            this.mnOdznaczWszystkie = new System.Windows.Forms.ToolStripMenuItem();
            this.mnWidok = new System.Windows.Forms.ToolStripMenuItem();
            this.mnUporzadkuj = new System.Windows.Forms.ToolStripMenuItem();
            this.mnData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnDokument = new System.Windows.Forms.ToolStripMenuItem();
            this.mnDataWpisu = new System.Windows.Forms.ToolStripMenuItem();
            this.mnNIP = new System.Windows.Forms.ToolStripMenuItem();
            this.mnNazwa = new System.Windows.Forms.ToolStripMenuItem();
            this.mnAdres = new System.Windows.Forms.ToolStripMenuItem();
            this.mnMiasto = new System.Windows.Forms.ToolStripMenuItem();
            this.mnRosnaco = new System.Windows.Forms.ToolStripMenuItem();
            this.mnMalejaco = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnOdswiez = new System.Windows.Forms.ToolStripMenuItem();
            this.myToolStrip = new System.Windows.Forms.ToolStrip();
            this.tbtnPrzesunVAT = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tcmbEwidencjaVAT = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.txtNrDokumentu = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.tcmbDataOdliczenia = new System.Windows.Forms.ToolStripComboBox();
            this.lWait = new System.Windows.Forms.Label();
            this.myResultGrid = new Sirius.GridView();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.myToolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tcmdRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tcmdSelecAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.myMainMenu.SuspendLayout();
            this.myToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myResultGrid)).BeginInit();
            this.myToolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // myMainMenu
            // 
            this.myMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnZestawienie,
            this.mnEdycja,
            this.mnWidok});
            this.myMainMenu.Location = new System.Drawing.Point(0, 0);
            this.myMainMenu.Name = "myMainMenu";
            this.myMainMenu.Size = new System.Drawing.Size(792, 24);
            this.myMainMenu.TabIndex = 0;
            this.myMainMenu.Text = "menuStrip1";
            // 
            // mnZestawienie
            // 
            this.mnZestawienie.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnPrzesunVAT,
            this.mnParametry,
            this.toolStripMenuItem1,
            this.mnZakoncz});
            this.mnZestawienie.Name = "mnZestawienie";
            this.mnZestawienie.Size = new System.Drawing.Size(76, 20);
            this.mnZestawienie.Text = "&Zestawienie";
            // 
            // mnPrzesunVAT
            // 
            this.mnPrzesunVAT.Image = ((System.Drawing.Image)(resources.GetObject("mnPrzesunVAT.Image")));
            this.mnPrzesunVAT.Name = "mnPrzesunVAT";
            this.mnPrzesunVAT.Size = new System.Drawing.Size(164, 22);
            this.mnPrzesunVAT.Text = "Przesuń &VAT";
            this.mnPrzesunVAT.Click += new System.EventHandler(this.TbtnPrzesunVATClick);
            // 
            // mnParametry
            // 
            this.mnParametry.Image = ((System.Drawing.Image)(resources.GetObject("mnParametry.Image")));
            this.mnParametry.Name = "mnParametry";
            this.mnParametry.Size = new System.Drawing.Size(164, 22);
            this.mnParametry.Text = "&Parametry...";
            this.mnParametry.Click += new System.EventHandler(this.MnParametryClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(161, 6);
            // 
            // mnZakoncz
            // 
            this.mnZakoncz.Image = ((System.Drawing.Image)(resources.GetObject("mnZakoncz.Image")));
            this.mnZakoncz.Name = "mnZakoncz";
            this.mnZakoncz.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.mnZakoncz.Size = new System.Drawing.Size(164, 22);
            this.mnZakoncz.Text = "&Zakończ";
            this.mnZakoncz.Click += new System.EventHandler(this.MnZakonczClick);
            // 
            // mnEdycja
            // 
            this.mnEdycja.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnZaznaczWszystkie,
            this.mnOdznaczWszystkie});
            this.mnEdycja.Name = "mnEdycja";
            this.mnEdycja.Size = new System.Drawing.Size(51, 20);
            this.mnEdycja.Text = "&Edycja";
            // 
            // mnZaznaczWszystkie
            // 
            this.mnZaznaczWszystkie.Image = ((System.Drawing.Image)(resources.GetObject("mnZaznaczWszystkie.Image")));
            this.mnZaznaczWszystkie.Name = "mnZaznaczWszystkie";
            this.mnZaznaczWszystkie.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.mnZaznaczWszystkie.Size = new System.Drawing.Size(213, 22);
            this.mnZaznaczWszystkie.Text = "&Zaznacz wszystkie";
            this.mnZaznaczWszystkie.Click += new System.EventHandler(this.MnZaznaczWszystkieClick);
            // 
            // mnOdznaczWszystkie
            // 
            this.mnOdznaczWszystkie.Image = ((System.Drawing.Image)(resources.GetObject("mnOdznaczWszystkie.Image")));
            this.mnOdznaczWszystkie.Name = "mnOdznaczWszystkie";
            this.mnOdznaczWszystkie.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.mnOdznaczWszystkie.Size = new System.Drawing.Size(213, 22);
            this.mnOdznaczWszystkie.Text = "&Odznacz wszystkie";
            this.mnOdznaczWszystkie.Click += new System.EventHandler(this.MnOdznaczWszystkieClick);
            // 
            // mnWidok
            // 
            this.mnWidok.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnUporzadkuj,
            this.mnRosnaco,
            this.mnMalejaco,
            this.toolStripMenuItem2,
            this.mnOdswiez});
            this.mnWidok.Name = "mnWidok";
            this.mnWidok.Size = new System.Drawing.Size(48, 20);
            this.mnWidok.Text = "&Widok";
            // 
            // mnUporzadkuj
            // 
            this.mnUporzadkuj.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnData,
            this.mnDokument,
            this.mnDataWpisu,
            this.mnNIP,
            this.mnNazwa,
            this.mnAdres,
            this.mnMiasto});
            this.mnUporzadkuj.Name = "mnUporzadkuj";
            this.mnUporzadkuj.Size = new System.Drawing.Size(156, 22);
            this.mnUporzadkuj.Text = "&Uporządkuj wg";
            // 
            // mnData
            // 
            this.mnData.Checked = true;
            this.mnData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnData.Name = "mnData";
            this.mnData.Size = new System.Drawing.Size(166, 22);
            this.mnData.Text = "&1 Data odliczenia";
            this.mnData.Click += new System.EventHandler(this.SortList);
            // 
            // mnDokument
            // 
            this.mnDokument.Name = "mnDokument";
            this.mnDokument.Size = new System.Drawing.Size(166, 22);
            this.mnDokument.Text = "&2 Dokument";
            this.mnDokument.Click += new System.EventHandler(this.SortList);
            // 
            // mnDataWpisu
            // 
            this.mnDataWpisu.Name = "mnDataWpisu";
            this.mnDataWpisu.Size = new System.Drawing.Size(166, 22);
            this.mnDataWpisu.Text = "&3 Data wpisu";
            this.mnDataWpisu.Click += new System.EventHandler(this.SortList);
            // 
            // mnNIP
            // 
            this.mnNIP.Name = "mnNIP";
            this.mnNIP.Size = new System.Drawing.Size(166, 22);
            this.mnNIP.Text = "&4 NIP";
            this.mnNIP.Click += new System.EventHandler(this.SortList);
            // 
            // mnNazwa
            // 
            this.mnNazwa.Name = "mnNazwa";
            this.mnNazwa.Size = new System.Drawing.Size(166, 22);
            this.mnNazwa.Text = "&5 Nazwa";
            this.mnNazwa.Click += new System.EventHandler(this.SortList);
            // 
            // mnAdres
            // 
            this.mnAdres.Name = "mnAdres";
            this.mnAdres.Size = new System.Drawing.Size(166, 22);
            this.mnAdres.Text = "&6 Adres";
            this.mnAdres.Click += new System.EventHandler(this.SortList);
            // 
            // mnMiasto
            // 
            this.mnMiasto.Name = "mnMiasto";
            this.mnMiasto.Size = new System.Drawing.Size(166, 22);
            this.mnMiasto.Text = "&7 Miasto";
            this.mnMiasto.Click += new System.EventHandler(this.SortList);
            // 
            // mnRosnaco
            // 
            this.mnRosnaco.Checked = true;
            this.mnRosnaco.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnRosnaco.Image = ((System.Drawing.Image)(resources.GetObject("mnRosnaco.Image")));
            this.mnRosnaco.Name = "mnRosnaco";
            this.mnRosnaco.Size = new System.Drawing.Size(156, 22);
            this.mnRosnaco.Text = "&Rosnąco";
            this.mnRosnaco.Click += new System.EventHandler(this.SortList);
            // 
            // mnMalejaco
            // 
            this.mnMalejaco.Image = ((System.Drawing.Image)(resources.GetObject("mnMalejaco.Image")));
            this.mnMalejaco.Name = "mnMalejaco";
            this.mnMalejaco.Size = new System.Drawing.Size(156, 22);
            this.mnMalejaco.Text = "&Malejąco";
            this.mnMalejaco.Click += new System.EventHandler(this.SortList);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(153, 6);
            // 
            // mnOdswiez
            // 
            this.mnOdswiez.Image = ((System.Drawing.Image)(resources.GetObject("mnOdswiez.Image")));
            this.mnOdswiez.Name = "mnOdswiez";
            this.mnOdswiez.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnOdswiez.Size = new System.Drawing.Size(156, 22);
            this.mnOdswiez.Text = "&Odśwież";
            this.mnOdswiez.Click += new System.EventHandler(this.MnOdswiezClick);
            // 
            // myToolStrip
            // 
            this.myToolStrip.CanOverflow = false;
            this.myToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.myToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnPrzesunVAT,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.tcmbEwidencjaVAT,
            this.toolStripLabel2,
            this.txtNrDokumentu,
            this.toolStripLabel3,
            this.tcmbDataOdliczenia});
            this.myToolStrip.Location = new System.Drawing.Point(0, 24);
            this.myToolStrip.Name = "myToolStrip";
            this.myToolStrip.Size = new System.Drawing.Size(792, 25);
            this.myToolStrip.TabIndex = 1;
            // 
            // tbtnPrzesunVAT
            // 
            this.tbtnPrzesunVAT.Image = ((System.Drawing.Image)(resources.GetObject("tbtnPrzesunVAT.Image")));
            this.tbtnPrzesunVAT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnPrzesunVAT.Name = "tbtnPrzesunVAT";
            this.tbtnPrzesunVAT.Size = new System.Drawing.Size(87, 22);
            this.tbtnPrzesunVAT.Text = "Przesuń VAT";
            this.tbtnPrzesunVAT.ToolTipText = "Przesunięcie VAT";
            this.tbtnPrzesunVAT.Click += new System.EventHandler(this.TbtnPrzesunVATClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(81, 22);
            this.toolStripLabel1.Text = "Ewidencja VAT:";
            // 
            // tcmbEwidencjaVAT
            // 
            this.tcmbEwidencjaVAT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tcmbEwidencjaVAT.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.tcmbEwidencjaVAT.Name = "tcmbEwidencjaVAT";
            this.tcmbEwidencjaVAT.Size = new System.Drawing.Size(200, 25);
            this.tcmbEwidencjaVAT.ToolTipText = "Wybierz typ ewidencji VAT";
            this.tcmbEwidencjaVAT.SelectedIndexChanged += new System.EventHandler(this.TcmbEwidencjaVATSelectedIndexChanged);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(98, 22);
            this.toolStripLabel2.Text = "Numer dokumentu:";
            // 
            // txtNrDokumentu
            // 
            this.txtNrDokumentu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNrDokumentu.Name = "txtNrDokumentu";
            this.txtNrDokumentu.Size = new System.Drawing.Size(100, 25);
            this.txtNrDokumentu.Enter += new System.EventHandler(this.TxtNrDokumentuEnter);
            this.txtNrDokumentu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtNrDokumentuKeyPress);
            this.txtNrDokumentu.TextChanged += new System.EventHandler(this.TxtNrDokumentuTextChanged);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(83, 22);
            this.toolStripLabel3.Text = "Data odliczenia:";
            // 
            // tcmbDataOdliczenia
            // 
            this.tcmbDataOdliczenia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tcmbDataOdliczenia.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.tcmbDataOdliczenia.Name = "tcmbDataOdliczenia";
            this.tcmbDataOdliczenia.Size = new System.Drawing.Size(100, 25);
            this.tcmbDataOdliczenia.SelectedIndexChanged += new System.EventHandler(this.TcmbDataOdliczeniaSelectedIndexChanged);
            // 
            // lWait
            // 
            this.lWait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lWait.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.lWait.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lWait.Location = new System.Drawing.Point(313, 147);
            this.lWait.Name = "lWait";
            this.lWait.Size = new System.Drawing.Size(166, 33);
            this.lWait.TabIndex = 0;
            this.lWait.Text = "Proszę czekać ...";
            this.lWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lWait.Visible = false;
            // 
            // myResultGrid
            // 
            this.myResultGrid.AllowSorting = false;
            this.myResultGrid.AlternatingBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(248)))));
            this.myResultGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.myResultGrid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.myResultGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.myResultGrid.CaptionVisible = false;
            this.myResultGrid.DataMember = "";
            this.myResultGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myResultGrid.FlatMode = true;
            this.myResultGrid.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.myResultGrid.GridLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(234)))));
            this.myResultGrid.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(194)))));
            this.myResultGrid.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.myResultGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.myResultGrid.Location = new System.Drawing.Point(0, 74);
            this.myResultGrid.Name = "myResultGrid";
            this.myResultGrid.ReadOnly = true;
            this.myResultGrid.RowHeadersVisible = false;
            this.myResultGrid.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(180)))), ((int)(((byte)(191)))));
            this.myResultGrid.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.myResultGrid.Size = new System.Drawing.Size(792, 252);
            this.myResultGrid.TabIndex = 3;
            this.myResultGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
            this.myResultGrid.TabStop = false;
            this.myResultGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MyResultGridMouseClick);
            this.myResultGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MyResultGridKeyDown);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.AllowSorting = false;
            this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.dataGridTableStyle1.BackColor = System.Drawing.Color.White;
            this.dataGridTableStyle1.DataGrid = this.myResultGrid;
            this.dataGridTableStyle1.GridLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(234)))));
            this.dataGridTableStyle1.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(194)))));
            this.dataGridTableStyle1.HeaderForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.dataGridTableStyle1.ReadOnly = true;
            this.dataGridTableStyle1.RowHeadersVisible = false;
            this.dataGridTableStyle1.RowHeaderWidth = 0;
            this.dataGridTableStyle1.SelectionBackColor = System.Drawing.Color.MediumOrchid;
            this.dataGridTableStyle1.SelectionForeColor = System.Drawing.Color.Yellow;
            // 
            // myToolStrip2
            // 
            this.myToolStrip2.CanOverflow = false;
            this.myToolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.myToolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tcmdRefresh,
            this.toolStripSeparator2,
            this.tcmdSelecAll,
            this.toolStripButton3});
            this.myToolStrip2.Location = new System.Drawing.Point(0, 49);
            this.myToolStrip2.Name = "myToolStrip2";
            this.myToolStrip2.Size = new System.Drawing.Size(792, 25);
            this.myToolStrip2.TabIndex = 2;
            // 
            // tcmdRefresh
            // 
            this.tcmdRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tcmdRefresh.Image")));
            this.tcmdRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tcmdRefresh.Name = "tcmdRefresh";
            this.tcmdRefresh.Size = new System.Drawing.Size(67, 22);
            this.tcmdRefresh.Text = "Odśwież";
            this.tcmdRefresh.ToolTipText = "Odśwież zawartość";
            this.tcmdRefresh.Click += new System.EventHandler(this.MnOdswiezClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tcmdSelecAll
            // 
            this.tcmdSelecAll.Image = ((System.Drawing.Image)(resources.GetObject("tcmdSelecAll.Image")));
            this.tcmdSelecAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tcmdSelecAll.Name = "tcmdSelecAll";
            this.tcmdSelecAll.Size = new System.Drawing.Size(113, 22);
            this.tcmdSelecAll.Text = "Zaznacz wszystko";
            this.tcmdSelecAll.ToolTipText = "Zaznaczenie wszystkich pozycji";
            this.tcmdSelecAll.Click += new System.EventHandler(this.MnZaznaczWszystkieClick);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(115, 22);
            this.toolStripButton3.Text = "Odznacz wszystko";
            this.toolStripButton3.ToolTipText = "Odznaczenie wszystkich pozycji";
            this.toolStripButton3.Click += new System.EventHandler(this.MnOdznaczWszystkieClick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 326);
            this.Controls.Add(this.lWait);
            this.Controls.Add(this.myResultGrid);
            this.Controls.Add(this.myToolStrip2);
            this.Controls.Add(this.myToolStrip);
            this.Controls.Add(this.myMainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.myMainMenu;
            this.MinimumSize = new System.Drawing.Size(800, 360);
            this.Name = "frmMain";
            this.Text = "Przesunięcie VAT";
            this.Load += new System.EventHandler(this.FrmMainLoad);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMainFormClosed);
            this.ResizeEnd += new System.EventHandler(this.FrmMainResizeEnd);
            this.myMainMenu.ResumeLayout(false);
            this.myMainMenu.PerformLayout();
            this.myToolStrip.ResumeLayout(false);
            this.myToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myResultGrid)).EndInit();
            this.myToolStrip2.ResumeLayout(false);
            this.myToolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        // Methods
        private void FrmMainLoad(object sender, EventArgs e)
        {
            // Stops here when the constructor failed, so no query runs on a missing connection.
            if (m_bLoadError || m_Connection == null)
            {
                Close();
                return;
            }

            OleDbCommand ocRead = null;
            DateTime dToDay = DateTime.Today;
            // Fixed cutoff that is parsed with an exact format, so the result does not depend on
            // the machine's culture.
            DateTime dDateDeadline = DateTime.ParseExact("2010-08-30", "yyyy-MM-dd", new CultureInfo("pl-PL", true));

            // MD5 hex digests compared with the hashed company tax number. A match in this list
            // skips the date check.
            string[] strWhiteListHash = { "e11170b8cbd2d74102651cb967fa28e5", "af26c9eec5eceb082f3d842c34a8e3e7" };
            // Second list, compared with the hash of the tax number taken from the accounting
            // data.
            string[] strWhiteListPartnerSGH = { "afa535983d01bbdaa1a101c39885372a" };

            string strNIP = String.Empty;
            string strPodmiotNIP = String.Empty;
            string strNIPRach = String.Empty;
            string strPodmiotNIPRach = String.Empty;
            string strSQL = String.Empty;
            object nul = null;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Opened once here and left open. WczytajDane and every later handler reuse the
                // open connection.
                m_Connection.Open();

                using (ocRead = new OleDbCommand())
                {
                    // Sprawdz NIP firmy
                    ocRead.Connection = m_Connection;
                    // Company tax number from the address table row with type 8 and object 1. Only
                    // a non-null, non-empty result replaces the empty default.
                    strSQL = "SELECT adr_NIP FROM adr__Ewid";
                    strSQL += " WHERE (adr_TypAdresu = 8)";
                    strSQL += " AND (adr_IdObiektu = 1)";
                    ocRead.CommandText = strSQL;

                    nul = ocRead.ExecuteScalar();
                    if (!Convert.IsDBNull(nul) && nul.ToString().Length > 0)
                        strNIP = nul.ToString();

                    // Sprawdz NIP w danych rachunkowych
                    ocRead.Connection = m_Connection;
                    // Second tax number, from the pd__Podmiot row with id 1, checked against the
                    // second list.
                    strSQL = "SELECT pd_LicNIP FROM pd__Podmiot";
                    strSQL += " WHERE (pd_Id = 1)";
                    ocRead.CommandText = strSQL;

                    nul = ocRead.ExecuteScalar();
                    if (!Convert.IsDBNull(nul) && nul.ToString().Length > 0)
                        strNIPRach = nul.ToString();

                    // Sprawdz date dokumentu
                    DateTime dMaxDateDok = DateTime.Today;
                    DateTime dMaxDateFin = DateTime.Today;
                    // Latest issue date of any document. The value's text must match "yyyy-MM-dd
                    // HH:mm:ss"; any other form throws, and the catch closes the form.
                    strSQL = "SELECT MAX(dok_DataWyst) FROM dok__Dokument";
                    ocRead.CommandText = strSQL;

                    nul = ocRead.ExecuteScalar();
                    if (!Convert.IsDBNull(nul) && nul.ToString().Length > 0)
                        dMaxDateDok = DateTime.ParseExact(nul.ToString(), "yyyy-MM-dd HH:mm:ss", new CultureInfo("pl-PL", true));

                    // Sprawdz date wpisu finansowego
                    strSQL = "SELECT MAX(nzf_Data) FROM nz__Finanse";
                    // Latest finance entry date, read and parsed the same way as the document
                    // date.
                    ocRead.CommandText = strSQL;

                    nul = ocRead.ExecuteScalar();
                    if (!Convert.IsDBNull(nul) && nul.ToString().Length > 0)
                        dMaxDateFin = DateTime.ParseExact(nul.ToString(), "yyyy-MM-dd HH:mm:ss", new CultureInfo("pl-PL", true));

                    // Ostatnia data w bazie danych
                    if (DateTime.Compare(dMaxDateDok, dToDay) > 0)
                        dToDay = dMaxDateDok;
                    // Together with the compare above, this leaves dToDay as the latest of today,
                    // the newest document date and the newest finance date. A document dated after
                    // today therefore moves dToDay forward to that date.
                    if (DateTime.Compare(dMaxDateFin, dToDay) > 0)
                        dToDay = dMaxDateFin;

                }

                // Only digits are kept before hashing, so "123-456-78-90" and "1234567890" give
                // the same hash.
                for (int i = 0; i < strNIP.Length; i++)
                {
                    if (Char.IsDigit(strNIP, i))
                        strPodmiotNIP += strNIP[i];
                }

                // An empty number is not hashed and stays empty, so it cannot match an entry in
                // the lists.
                if (strPodmiotNIP.Length > 0)
                    strPodmiotNIP = MD5(strPodmiotNIP);

                for (int i = 0; i < strNIPRach.Length; i++)
                {
                    if (Char.IsDigit(strNIPRach, i))
                        strPodmiotNIPRach += strNIPRach[i];
                }

                if (strPodmiotNIPRach.Length > 0)
                    strPodmiotNIPRach = MD5(strPodmiotNIPRach);


                // Passing needs one of three things: the company hash is in the first list, the
                // accounting hash is in the second list, or neither today nor dToDay is after the
                // cutoff. Failing all three shows a message and closes the form.
                if (Array.FindIndex(strWhiteListHash, (A_strNIP => A_strNIP == strPodmiotNIP)) == -1)
                {
                    if (Array.FindIndex(strWhiteListPartnerSGH, (A_strNIPRach => A_strNIPRach == strPodmiotNIPRach)) == -1)
                    {
                        if (DateTime.Today.CompareTo(dDateDeadline) > 0 || dToDay.CompareTo(dDateDeadline) > 0)
                        {
                            MessageBox.Show(this, "Zestawienie nie jest przeznaczone do pracy z podmiotem o numerze NIP " + strNIP + ".", "Niepoprawny numer NIP", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            Close();
                            return;
                        }
                    }
                }



                // Data is loaded only after the check has passed.
                WczytajDane();

            }
            catch (Exception E)
            {
                // Any failure from opening, querying or date parsing ends in this message and
                // closes the form.
                MessageBox.Show(this, "Wystąpił błąd.\n" + E.Message, "Błąd krytyczny", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }

        }

        /// <summary>
        /// Loads the registers, the months, the parameters and the list, formats the grid and
        /// places the window; runs after the licence check.
        /// </summary>
        private void WczytajDane()
        {
            OleDbCommand ocRead = null;
            string strSQL = String.Empty;
            object nul = null;
            OleDbDataReader myReader = null;
            Microsoft.Win32.RegistryKey rKey = null;
            int nTmpVal = 0;

            // Set before loading so that refresh, parameters and the move cannot start while the
            // combos and grid are filled.
            m_bProcessing = true;
            this.Cursor = Cursors.WaitCursor;
            lWait.Visible = true;
            this.Refresh();
            using (ocRead = new OleDbCommand())
            {
                ocRead.Connection = m_Connection;
                // Each register's name gets a prefix by te_Rodzaj: 1 adds "ZAK - ", 0 adds "SPD -
                // ", and any other value keeps the plain name. The list is ordered by kind, then
                // by the correction flag descending, then by name.
                strSQL = "SELECT te_Id, (CASE te_Rodzaj WHEN 1 THEN ('ZAK - ' + te_Nazwa) WHEN 0 THEN ('SPD - ' + te_Nazwa) ELSE te_Nazwa END) AS w_Nazwa";
                strSQL += " FROM sl_TypEwidVAT";
                strSQL += " ORDER BY te_Rodzaj, te_CzyKorekty DESC, te_Nazwa";
                ocRead.CommandText = strSQL;
                myReader = ocRead.ExecuteReader();
                tcmbEwidencjaVAT.Items.Clear();

                // The first item is a prompt whose value is 0. While it is selected, PobierzDane
                // asks for rows with register id 0.
                tcmbEwidencjaVAT.Items.Add(new ComboItem("Wybierz ewidencję VAT", 0));
                while (myReader.Read())
                    tcmbEwidencjaVAT.Items.Add(new ComboItem(myReader.GetString(1), myReader.GetValue(0)));

                myReader.Close();
            }

            tcmbDataOdliczenia.Items.Clear();
            // Builds 21 months, from 5 before today to 15 after. Each value keeps today's day
            // within its month. The pt-BR culture makes the '/' in the format, which is the
            // culture's date separator, print as a slash.
            for (int i = -5; i <= 15; i++)
            {
                tcmbDataOdliczenia.Items.Add(new ComboItem(DateTime.Today.AddMonths(i).ToString("yyyy / MM", new CultureInfo("pt-BR")), DateTime.Today.AddMonths(i)));
            }
            // Must run before the selections below, because the month offset and the document
            // filter come from it.
            ReadParameters();

            // Every selection and text change until m_bLoad is cleared would otherwise reload or
            // refilter on partial state.
            m_bLoad = true;
            tcmbEwidencjaVAT.SelectedIndex = 0;
            DateTime d;
            // Target month is today plus the stored offset. Each combo value is round-tripped
            // through text and compared by year and month only. An offset outside -5 to 15 finds
            // no item, so no month stays selected and Filtruj adds no month condition.
            DateTime dt = DateTime.Today.AddMonths(m_nDataOdliczeniaOffset);
            for (int i = 0; i < tcmbDataOdliczenia.Items.Count; i++)
            {
                d = DateTime.Today;
                DateTime.TryParse(((ComboItem)tcmbDataOdliczenia.Items[i]).Value.ToString(), out d);
                if (d.Year == dt.Year && d.Month == dt.Month)
                {
                    tcmbDataOdliczenia.SelectedIndex = i;
                    break;
                }
            }
            
            txtNrDokumentu.Text = m_strNumerDok;
            m_bLoad = false;

            // Loads data for the prompt register, then filters it with the restored month and
            // number.
            myResultGrid.DataSource = PobierzDane();
            Filtruj();
            mnAdres.Visible = m_bAdresVisible;
            mnNazwa.Visible = m_bNazwaVisible;
            mnMiasto.Visible = m_bMiastoVisible;

            // Runs after the data source is set, because it reads column indexes and the table
            // name from the loaded DataTable.
            FormatujSiatke(myResultGrid);

            this.ActiveControl = myResultGrid;
            myResultGrid.Focus();
            
            // Events
            myResultGrid.SortChanged+=new System.EventHandler(SortChanged);
            // Item 2 of the sort menu is "&3 Data wpisu", so the list starts sorted by entry date.
            SortList(mnUporzadkuj.DropDownItems[2], null);

            m_bProcessing = false;
            this.Cursor = Cursors.Default;
            lWait.Visible = false;
            this.Refresh();


            // Odczytaj wymiary okna aplikacji z rejestru
            rKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(ControlTools.AppRegistryKey + "\\ListaDokumentow");
            // Window placement is read from the ListaDokumentow key. Without stored values the
            // form is centred on the primary screen at 800 by 360, and values that do not parse as
            // integers are skipped.
            nul = rKey.GetValue("State", FormWindowState.Normal);
            if ((FormWindowState)nul == FormWindowState.Maximized)
                this.WindowState = FormWindowState.Maximized;
            else
            {
                nul = rKey.GetValue("X", (Screen.PrimaryScreen.Bounds.Width - this.Width) / 2);
                if (Int32.TryParse(nul.ToString(), out nTmpVal))
                    this.Left = nTmpVal;

                nul = rKey.GetValue("Y", (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2);
                if (Int32.TryParse(nul.ToString(), out nTmpVal))
                    this.Top = nTmpVal;

                nul = rKey.GetValue("Width", 800);
                if (Int32.TryParse(nul.ToString(), out nTmpVal))
                    this.Width = nTmpVal;

                nul = rKey.GetValue("Height", 360);
                if (Int32.TryParse(nul.ToString(), out nTmpVal))
                    this.Height= nTmpVal;
            }
            rKey.Close();
        }

        /// <summary>
        /// Restores defaults first, so a value missing from the registry always falls back to them.
        /// Then it reads the Parametry key, creating it if absent.
        /// </summary>
        private void ReadParameters()
        {
            m_bAdresVisible = m_bMiastoVisible = m_bNazwaVisible = true;
            m_strNumerDok = "KFS";
            m_nDataOdliczeniaOffset = -1;
            m_nDataPrzesunieciaOffset = 1;

            Microsoft.Win32.RegistryKey rKey = null;
            string strPath = ControlTools.AppRegistryKey + "\\Parametry";
            object nul = null;
            int nTmpVal = 0;

            rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strPath, true);
            if (rKey == null)
                rKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strPath);

            if (rKey != null)
            {
                // Each column flag defaults to 1 (shown). A stored 0 hides the column, and so does
                // any text that does not parse, because a failed TryParse sets the out value to 0.
                nTmpVal = 1;
                nul = rKey.GetValue("KolumnaAdres", nTmpVal);
                Int32.TryParse(nul.ToString(), out nTmpVal);
                m_bAdresVisible = !(nTmpVal == 0);

                nTmpVal = 1;
                nul = rKey.GetValue("KolumnaMiasto", nTmpVal);
                Int32.TryParse(nul.ToString(), out nTmpVal);
                m_bMiastoVisible = !(nTmpVal == 0);
                
                nTmpVal = 1;
                nul = rKey.GetValue("KolumnaNazwa", nTmpVal);
                Int32.TryParse(nul.ToString(), out nTmpVal);
                m_bNazwaVisible = !(nTmpVal == 0);


                nul = rKey.GetValue("FiltrNumerDok", m_strNumerDok);
                m_strNumerDok = nul.ToString();

                // A stored value that does not parse sets the offset to 0, which means the current
                // month rather than the default.
                nul = rKey.GetValue("FiltrDataOdlicz", m_nDataOdliczeniaOffset);
                Int32.TryParse(nul.ToString(), out m_nDataOdliczeniaOffset);

                nul = rKey.GetValue("DataPrzesuniecia", m_nDataPrzesunieciaOffset);
                Int32.TryParse(nul.ToString(), out m_nDataPrzesunieciaOffset);
                rKey.Close();
            }
        }

        /// <summary>
        /// Releases the connection before saving window placement and row height.
        /// </summary>
        private void FrmMainFormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_Connection != null)
            {
                if (m_Connection.State == ConnectionState.Open)
                    m_Connection.Close();
                m_Connection.Dispose();
            }

            WriteToRegistry();
        }

        private void WriteToRegistry()
        {
            Microsoft.Win32.RegistryKey rKey = null;
            string rPath = ControlTools.AppRegistryKey + "\\ListaDokumentow";

            // Placement is not saved for a minimized window, so restoring never reopens the form
            // minimized.
            if (this.WindowState != FormWindowState.Minimized)
            {
                rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(rPath, true);
                if (rKey == null)
                    rKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(rPath);

                if (rKey != null)
                {
                    rKey.SetValue("State", (Int32)this.WindowState);
                    // Position and size are saved only in the normal state. A maximized window
                    // therefore keeps the last normal bounds for when it is restored.
                    if ((int)this.WindowState == (int)FormWindowState.Normal)
                    {
                        rKey.SetValue("X", this.Left);
                        rKey.SetValue("Y", this.Top);
                        rKey.SetValue("Width", this.Width);
                        rKey.SetValue("Height", this.Height);
                    }
                    rKey.Close();
                }
            }

            // Row height is saved in every window state. FormatujSiatke reads it back on the next
            // start.
            rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(rPath, true);
            if (rKey == null)
                rKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(rPath);

            if (rKey != null)
            {
                rKey.SetValue("RowHeight", myResultGrid.RowHeight);
                rKey.Close();
            }
        }

        private void FrmMainResizeEnd(object sender, EventArgs e)
        {

            // Re-centres the wait label over the grid after the user finishes resizing.
            lWait.Top = myResultGrid.Top + (myResultGrid.Height - lWait.Height) / 2;
            lWait.Left = myResultGrid.Left + (myResultGrid.Width - lWait.Width) / 2;
        }

        private void MyResultGridMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A mouse toggle goes through the hit test, so only a click on a cell of the tick
                // column counts.
                CheckUnCheckRow(true, e.X, e.Y);
            }
        }
        private void MyResultGridKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                // Space toggles the current row whatever column the cursor is in.
                CheckUnCheckRow(false, 0, 0);
            }
        }

        private void CheckUnCheckRow(bool A_bHitTest, int A_x, int A_y)
        {
            if (A_bHitTest)
            {
                if (myResultGrid.HitTest(A_x, A_y).Type != DataGrid.HitTestType.Cell)
                    return;
                // Column 0 is the untitled tick column added first by FormatujSiatke.
                if (myResultGrid.Count == 0 || myResultGrid.CurrentCell.ColumnNumber != 0)
                    return;
            }
            else
                if (myResultGrid.Count == 0 || myResultGrid.CurrentCell.RowNumber < 0)
                    return;

            // Works on the current row of the filtered and sorted view, not on the table index.
            // The value is compared as text, so it flips between 1 and 0 whether the stored value
            // is a number or a string.
            if (myResultGrid.dataView[myResultGrid.CurrentRowIndex]["w_IsSelect"].ToString() == "1")
                myResultGrid.dataView[myResultGrid.CurrentRowIndex]["w_IsSelect"] = 0;
            else
                myResultGrid.dataView[myResultGrid.CurrentRowIndex]["w_IsSelect"] = 1;

            // The grid is repainted explicitly so the checkbox shows the new value.
            myResultGrid.Invalidate();
        }


        private void MnZakonczClick(object sender, EventArgs e)
        {
            Close();
        }

        private void MnZaznaczDlaKontrahentaClick(object sender, EventArgs e)
        {
            int nKhId = 0;

            if (myResultGrid.dataView.Count < 1)
                return;
            if (!Int32.TryParse(myResultGrid.dataView[myResultGrid.CurrentRowIndex]["dok_OdbiorcaId"].ToString(), out nKhId))
                return;
            if (nKhId == 0)
                return;

            int i = 0;
            int j = 0;
            for (i = 0; i < myResultGrid.dataView.Table.Rows.Count; i++)
                myResultGrid.dataView.Table.Rows[i]["w_IsSelect"] = 0;

            for (i = 0; i < myResultGrid.dataView.Count; i++)
            {
                j = 0;
                Int32.TryParse(myResultGrid.dataView[i]["dok_OdbiorcaId"].ToString(), out j);
                if (nKhId == j)
                    myResultGrid.dataView[i]["w_IsSelect"] = 1;
            }
            myResultGrid.Invalidate();
        }

        private void MnZaznaczWszystkieClick(object sender, EventArgs e)
        {
            // All rows are cleared first and then only rows passing the current filter are ticked.
            // With 3 of 10 rows visible, exactly those 3 end up selected.
            for (int i = 0; i < myResultGrid.dataView.Table.Rows.Count; i++)
                myResultGrid.dataView.Table.Rows[i]["w_IsSelect"] = 0;

            for (int i = 0; i < myResultGrid.dataView.Count; i++)
                myResultGrid.dataView[i]["w_IsSelect"] = 1;

            myResultGrid.Invalidate();
        }
        private void MnOdznaczWszystkieClick(object sender, EventArgs e)
        {
            // Clears ticks on every table row, including rows hidden by the filter.
            for (int i = 0; i < myResultGrid.dataView.Table.Rows.Count; i++)
                myResultGrid.dataView.Table.Rows[i]["w_IsSelect"] = 0;

            myResultGrid.Invalidate();
        }

        private void TbtnPrzesunVATClick(object sender, EventArgs e)
        {
            OleDbCommand odkWrite = null;
            StreamWriter sw = null;
            Cursor cOld = this.Cursor;
            string strSQL = String.Empty;
            string strEvId = String.Empty;
            string strLine = String.Empty;

            int _i = 0;

            // Ignored while another operation runs.
            if (m_bProcessing)
                return;

            if (myResultGrid.Count == 0)
                return ;

            // Scans the whole table, not the view, so ticked rows hidden by the current filter are
            // included too. Ids are joined with commas, for example "12,15,40".
            for (_i = 0; _i < myResultGrid.dataView.Table.Rows.Count; _i++)
            {
                if (myResultGrid.dataView.Table.Rows[_i]["w_IsSelect"].ToString() == "1")
                {
                    if (strEvId.Length > 0)
                        strEvId += ",";
                    strEvId += myResultGrid.dataView.Table.Rows[_i]["ev_Id"].ToString();
                }
            }
            if (strEvId.Length == 0)
            {
                MessageBox.Show(this, "Nie wybrano żadnej pozycji.", "Brak danych", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            DateTime dDate = DateTime.Today;
            // Cancelling the date dialog ends the move without any change.
            using (frmWyborDaty prefrmData = new frmWyborDaty(m_nDataPrzesunieciaOffset))
            {
                if (prefrmData.ShowDialog(this) != DialogResult.OK)
                    return;
                dDate = prefrmData.DataPrzesuniecia;
            }

            // "No" is the default button, so pressing Enter does not start the update.
            if (MessageBox.Show("Dla wybranych pozycji data odliczenia VAT zostanie zmieniona na " + dDate.ToString("yyyy / MM", new CultureInfo("pt-BR")) + ".\nCzy wykonać przesunięcie daty odliczenia VAT?",
                "Przesunięcie VAT", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;



            this.Cursor = Cursors.WaitCursor;
            lWait.Visible = true;
            this.Refresh();
            m_bProcessing = true;

            try
            {
                using (odkWrite = new OleDbCommand())
                {
                    odkWrite.Connection = m_Connection;
                    // One UPDATE sets the new deduction date, formatted "dd-MM-yyyy", on every
                    // collected id at once.
                    strSQL = "UPDATE vat__EwidVAT SET ev_MiesiacOdliczVAT = '" + dDate.ToString("dd-MM-yyyy") + "'";
                    strSQL += " WHERE ev_Id IN(" + strEvId + ")";
                    odkWrite.CommandText = strSQL;
                    odkWrite.ExecuteNonQuery();
                }

                // Each move gets its own log file in the user data folder, named with a timestamp
                // down to the second.
                string strPath = ControlTools.GetUserDataPath() + "ZmianyVAT" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
                sw = new StreamWriter(strPath);
                // One line per ticked row: document number; entry date; counterparty tax number;
                // old month; " -> "; new month. The old month comes from the loaded data, so it is
                // the value before the update.
                for (int i = 0; i < myResultGrid.dataView.Table.Rows.Count; i++)
                {
                    if (myResultGrid.dataView.Table.Rows[i]["w_IsSelect"].ToString() == "1")
                    {
                        strLine = String.Empty;
                        DateTime DataTmp = DateTime.Today;
                        strLine += myResultGrid.dataView.Table.Rows[i]["ev_NrDokumentu"].ToString();
                        strLine += ';';
                        // A value that does not parse leaves DataTmp at DateTime.MinValue, so the
                        // line shows "0001-01-01".
                        DateTime.TryParse(myResultGrid.dataView.Table.Rows[i]["ev_DataWpisu"].ToString(), out DataTmp);
                        strLine += DataTmp.ToString("yyyy-MM-dd");
                        strLine += ';';
                        strLine += myResultGrid.dataView.Table.Rows[i]["ev_NIPKh"].ToString();
                        strLine += ';';
                        DateTime.TryParse(myResultGrid.dataView.Table.Rows[i]["ev_MiesiacOdliczVAT"].ToString(), out DataTmp);
                        strLine += DataTmp.ToString("yyyy/MM", new CultureInfo("pt-BR"));
                        strLine += "; -> ;";
                        strLine += dDate.ToString("yyyy/MM", new CultureInfo("pt-BR"));
                        sw.WriteLine(strLine);
                    }
                }
                sw.Close();
                sw = null;
                // The flag is cleared before the call, because MnOdswiezClick returns at once
                // while m_bProcessing is set.
                m_bProcessing = false;
                // Reloads the rows so the grid shows the new dates. The reload also clears all
                // ticks.
                MnOdswiezClick(null, null);
            }
            catch (Exception E)
            {
                if (sw != null)
                    sw.Close();
                MessageBox.Show(this, E.Message, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                odkWrite.Dispose();
                // Restores the flag, the wait label and the cursor after either success or an
                // error.
                m_bProcessing = false;
                lWait.Visible = false;
                this.Cursor = cOld;
                this.Refresh();
            }

        }

        private void MnOdswiezClick(object sender, EventArgs e)
        {
            // Stays -1 when the view is empty, so SafeSelect is then asked for an id of -1.
            Int64 nCurrentId = -1;

            if (m_bProcessing)
                return;

            m_bProcessing = true;
            lWait.Visible = true;
            this.Refresh();

            // Remembers the current row by ev_Id, because row positions change after the reload.
            if (myResultGrid.dataView.Count > 0)
                Int64.TryParse(myResultGrid.dataView[myResultGrid.CurrentCell.RowNumber]["ev_Id"].ToString(), out nCurrentId);

            myResultGrid.dataView = null;
            // Reloads from the database. Every row comes back with w_IsSelect 0, so ticks are
            // lost.
            myResultGrid.DataSource = PobierzDane();
            Filtruj();
            myResultGrid.SafeSelect("ev_Id", nCurrentId.ToString());

            // Reapplies the sort to the new data.
            myResultGrid.MakeSort();

            m_bProcessing = false;
            lWait.Visible = false;
            this.Refresh();
        }

        private void MnParametryClick(object sender, EventArgs e)
        {
            if (m_bProcessing)
                return;

            using (frmParametry prefrmParametry = new frmParametry())
            {
                prefrmParametry.ShowDialog(this);
                if (prefrmParametry.DialogResult == DialogResult.OK)
                {
                    // Re-reads the values the dialog may have changed, including column visibility
                    // and the two month offsets.
                    ReadParameters();
                    mnAdres.Visible = m_bAdresVisible;
                    mnNazwa.Visible = m_bNazwaVisible;
                    mnMiasto.Visible = m_bMiastoVisible;
                    // If the column being sorted on has just been hidden, the sort falls back to
                    // Data wpisu.
                    if (mnNazwa.Checked && !mnNazwa.Available
                        || mnAdres.Checked && !mnAdres.Available
                        || mnMiasto.Checked && !mnMiasto.Available)
                        SortList(mnUporzadkuj.DropDownItems[2], null);
                    // Rebuilds the column styles so the changed column flags take effect.
                    FormatujSiatke(myResultGrid);
                    // The sorted column may have moved, so it is found again by its checked item.
                    foreach (ToolStripMenuItem mi in mnUporzadkuj.DropDownItems)
                        if (mi.Checked)
                            SortList(mi, null);
                }
            }

        }

        /// <summary>
        /// Changing the register reloads from the database, because the register id is part of the
        /// SQL. Ticks are lost.
        /// </summary>
        private void TcmbEwidencjaVATSelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bLoad || m_bProcessing)
                return;
            Cursor cOld = this.Cursor;

            m_bProcessing = true;
            lWait.Visible = true;
            this.Cursor = Cursors.WaitCursor;

            myResultGrid.DataSource = PobierzDane();
            Filtruj();

            m_bProcessing = false;
            lWait.Visible = false;
            this.Cursor = cOld;
        }
        private void TcmbDataOdliczeniaSelectedIndexChanged(object sender, EventArgs e)
        {
            // A month change only refilters the loaded rows, without a new query.
            if (m_bLoad)
                return;
            Filtruj();
        }

        private void TxtNrDokumentuEnter(object sender, EventArgs e)
        {
            // Selects the whole text on entry so typing replaces the previous filter.
            txtNrDokumentu.Select(0, txtNrDokumentu.Text.Length);
        }

        private void TxtNrDokumentuKeyPress(object sender, KeyPressEventArgs e)
        {
            ControlTools.TextBox_KeyPress(sender, e);
        }

        private void TxtNrDokumentuTextChanged(object sender, EventArgs e)
        {
            // Refilters on every keystroke after loading.
            if (m_bLoad)
                return;
            Filtruj();
        }


        private Rectangle GetColumnBounds(string name)
        {
            int left = 0;	//column bounds
            int width = 0;
            foreach (DataGridColumnStyle cs in myResultGrid.TableStyles[0].GridColumnStyles)
            {
                if (cs.MappingName == name)
                {
                    width = cs.Width;
                    break;
                }
                else
                {
                    left += cs.Width;
                }
            }
            return new Rectangle(left, 0, width, 0);
        }

        private void SortList(Object sender, EventArgs arg)
        {
            
            // The direction items only set the direction and keep the current sort column.
            if (sender.Equals(mnRosnaco))
            {
                mnRosnaco.Checked = true;
                mnMalejaco.Checked = false;
                myResultGrid.SortAscent = true;
            }
            else if (sender.Equals(mnMalejaco))
            {
                mnRosnaco.Checked = false;
                mnMalejaco.Checked = true;
                myResultGrid.SortAscent = false;
            }
            else
            {
                int iCol = 0;
                int iResult = 0;
                string strName = ((System.Windows.Forms.ToolStripMenuItem)sender).Text;
                // Drops the three-character prefix such as "&3 " so the rest matches a column
                // header. For example, "&3 Data wpisu" becomes "Data wpisu".
                strName = strName.Substring(3, strName.Length - 3).Trim();
                foreach (System.Windows.Forms.DataGridColumnStyle cs in myResultGrid.TableStyles[0].GridColumnStyles)
                {
                    if (cs.HeaderText.Length == 0)
                        continue;

                    // SortedColumn is 1-based and counts only columns with a header, so the
                    // untitled tick column is skipped. The available sort menu items follow the
                    // shown columns in order, so SortChanged counts only those.
                    iCol++;
                    // With all columns shown, "Data wpisu" is the third titled column (after Data
                    // odliczenia and Dokument), so SortedColumn becomes 3. A header that is not
                    // found leaves 0.
                    if (cs.HeaderText == strName)
                    {
                        ((ToolStripMenuItem)sender).Checked = true;
                        iResult = iCol;
                    }
                }

                myResultGrid.SortedColumn = iResult;
            }
            myResultGrid.MakeSort();
        }

        private void SortChanged(Object sender, EventArgs arg)
        {
            int iItem = 0;
            for (int i = 0; i < mnUporzadkuj.DropDownItems.Count; i++)
            {
                // Maps SortedColumn back to a menu item by counting only available items. With
                // Nazwa hidden, column 5 is Adres, so the Adres item is checked and every other
                // item is unchecked.
                if (mnUporzadkuj.DropDownItems[i].Available && ++iItem == myResultGrid.SortedColumn)
                    ((ToolStripMenuItem)mnUporzadkuj.DropDownItems[i]).Checked = true;
                else
                    ((ToolStripMenuItem)mnUporzadkuj.DropDownItems[i]).Checked = false;
            }

            // Copies the grid's direction back to the two direction items.
            if (myResultGrid.SortAscent)
            {
                mnRosnaco.Checked = true;
                mnMalejaco.Checked = false;
            }
            else
            {
                mnRosnaco.Checked = false;
                mnMalejaco.Checked = true;
            }
        }

        private DataView GetDataView(string strSQL, string[] pola)
        {
            OleDbCommand myCommand = new OleDbCommand();
            OleDbDataReader myReader = null;
            DataView dv = new DataView();
            object[] nWartosci = null;

            using (myCommand = new OleDbCommand())
            {
                myCommand.Connection = m_Connection;
                myCommand.CommandText = strSQL;

                myReader = myCommand.ExecuteReader();
                nWartosci = new object[myReader.FieldCount];
                // The table is named "tabela". FormatujSiatke copies that name into the table
                // style's mapping name, which the style needs to apply to this table.
                dv.Table = new DataTable("tabela");

                // Columns are named by position from pola. Only the first FieldCount names are
                // used, so any extra trailing name is ignored.
                for (int i = 0; i < myReader.FieldCount; i++)
                {
                    dv.Table.Columns.Add(new DataColumn(pola[i]));
                }

                dv.Table.BeginLoadData();
                while (myReader.Read())
                {
                    // Types are set once, before the first row is added, because
                    // DataColumn.DataType cannot change after the table holds data. With no rows,
                    // every column keeps DataColumn's default string type.
                    if (dv.Table.Rows.Count == 0)
                    {
                        for (int i = 0; i < dv.Table.Columns.Count; i++)
                        {
                            // The column at index 1 is always left at the default string type.
                            if (i == 1)
                                continue;
                            dv.Table.Columns[i].DataType = myReader.GetFieldType(i);
                        }
                    }

                    // Values are copied positionally into the reused array and added as a new row.
                    myReader.GetValues(nWartosci);
                    dv.Table.Rows.Add(nWartosci);
                }
                dv.Table.EndLoadData();
                myReader.Close();
            }
            return dv;
        }

        private DataView PobierzDane()
        {
            // The constant 0 for w_IsSelect means every load starts with nothing ticked.
            string strSQL = "SELECT (0) AS w_IsSelect, ev_Id, ev_MiesiacOdliczVAT, ev_NrDokumentu, ev_DataWpisu, ev_NIPKh, ev_NazwaKh, ev_MiastoKh, ev_UlicaKh FROM vat__EwidVAT";
            // Needs a selected item in the register combo. Its value is the te_Id read in
            // WczytajDane, or 0 for the prompt.
            strSQL += " WHERE (ev_IdTypuEwidVAT = " + ((ComboItem)tcmbEwidencjaVAT.SelectedItem).Value.ToString() + ")";
            strSQL += " ORDER BY ev_NrDokumentu";

            return GetDataView(strSQL, new string[]{ "w_IsSelect", "ev_Id", "ev_MiesiacOdliczVAT", "ev_NrDokumentu",
                    "ev_DataWpisu", "ev_NIPKh", "ev_NazwaKh", "ev_MiastoKh", "ev_UlicaKh", "ev_IdTypuEwidVAT"});
        }

        private void FormatujSiatke(GridView gv)
        {
            DataGridTableStyle tableStyle = new DataGridTableStyle();
            DataGridColumnStyle columnStyle = null;
            Microsoft.Win32.RegistryKey rKey = null;

            object nul = null;
            int nTmpVal = 0;

            // Column widths and row height are read from the same ListaDokumentow key that
            // WriteToRegistry writes.
            gv.RegisterPrefsPath = ControlTools.AppRegistryKey + "\\ListaDokumentow";

            if (gv.RegisterPrefsPath != null && gv.RegisterPrefsPath != string.Empty)
                rKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(gv.RegisterPrefsPath);


            // The tick column maps 1 to checked and 0 to unchecked, matching the values the toggle
            // and select handlers store. Its empty header is what lets SortList skip it.
            columnStyle = new DataGridBoolColumn();
            columnStyle.Width = 20;
            columnStyle.MappingName = "w_IsSelect";
            columnStyle.HeaderText = string.Empty;
            columnStyle.ReadOnly = false;
            ((DataGridBoolColumn)columnStyle).AllowNull = false;
            ((DataGridBoolColumn)columnStyle).TrueValue = 1;
            ((DataGridBoolColumn)columnStyle).FalseValue = 0;
            tableStyle.GridColumnStyles.Add(columnStyle);

            // ListNumber is set to the column's index in the loaded DataTable. For
            // ev_MiesiacOdliczVAT that index is 2.
            columnStyle = new DateColumn(gv, gv.Font);
            columnStyle.MappingName = "ev_MiesiacOdliczVAT";
            columnStyle.HeaderText = "Data odliczenia";
            ((DateColumn)columnStyle).ListNumber = gv.dataView.Table.Columns.IndexOf(columnStyle.MappingName);
            ((DateColumn)columnStyle).StringFormat = "yyyy / MM";
            ((DateColumn)columnStyle).Culture = new CultureInfo("pt-BR");
            // Each width defaults to a fixed value unless the registry holds one under the
            // column's mapping name. A stored value that does not parse gives width 0.
            nTmpVal = 90;
            if (rKey != null)
            {
                nul = rKey.GetValue(columnStyle.MappingName, nTmpVal);
                Int32.TryParse(nul.ToString(), out nTmpVal);
            }
            columnStyle.Width = nTmpVal;
            columnStyle.ReadOnly = false;
            tableStyle.GridColumnStyles.Add(columnStyle);

            columnStyle = new TextColumn(gv, gv.Font);
            columnStyle.MappingName = "ev_NrDokumentu";
            columnStyle.HeaderText = "Dokument";
            ((TextColumn)columnStyle).ListNumber = gv.dataView.Table.Columns.IndexOf(columnStyle.MappingName);
            nTmpVal = 100;
            if (rKey != null)
            {
                nul = rKey.GetValue(columnStyle.MappingName, nTmpVal);
                Int32.TryParse(nul.ToString(), out nTmpVal);
            }
            columnStyle.Width = nTmpVal;
            columnStyle.ReadOnly = false;
            tableStyle.GridColumnStyles.Add(columnStyle);

            columnStyle = new DateColumn(gv, gv.Font);
            columnStyle.MappingName = "ev_DataWpisu";
            columnStyle.HeaderText = "Data wpisu";
            ((DateColumn)columnStyle).ListNumber = gv.dataView.Table.Columns.IndexOf(columnStyle.MappingName);
            ((DateColumn)columnStyle).StringFormat = "yyyy-MM-dd";
            nTmpVal = 80;
            if (rKey != null)
            {
                nul = rKey.GetValue(columnStyle.MappingName, nTmpVal);
                Int32.TryParse(nul.ToString(), out nTmpVal);
            }
            columnStyle.Width = nTmpVal;
            columnStyle.ReadOnly = false;
            tableStyle.GridColumnStyles.Add(columnStyle);

            columnStyle = new TextColumn(gv, gv.Font);
            columnStyle.MappingName = "ev_NIPKh";
            columnStyle.HeaderText = "NIP";
            ((TextColumn)columnStyle).ListNumber = gv.dataView.Table.Columns.IndexOf(columnStyle.MappingName);
            nTmpVal = 80;
            if (rKey != null)
            {
                nul = rKey.GetValue(columnStyle.MappingName, nTmpVal);
                Int32.TryParse(nul.ToString(), out nTmpVal);
            }
            columnStyle.Width = nTmpVal;
            columnStyle.ReadOnly = false;
            tableStyle.GridColumnStyles.Add(columnStyle);

            // The three optional columns follow the parameter flags. Their order here, Nazwa,
            // Adres, Miasto, matches the sort menu order that SortList and SortChanged rely on.
            if (m_bNazwaVisible)
            {
                columnStyle = new TextColumn(gv, gv.Font);
                columnStyle.MappingName = "ev_NazwaKh";
                columnStyle.HeaderText = "Nazwa";
                ((TextColumn)columnStyle).ListNumber = gv.dataView.Table.Columns.IndexOf(columnStyle.MappingName);
                nTmpVal = 175;
                if (rKey != null)
                {
                    nul = rKey.GetValue(columnStyle.MappingName, nTmpVal);
                    Int32.TryParse(nul.ToString(), out nTmpVal);
                }
                columnStyle.Width = nTmpVal;
                columnStyle.ReadOnly = false;
                tableStyle.GridColumnStyles.Add(columnStyle);
            }

            if (m_bAdresVisible)
            {
                columnStyle = new TextColumn(gv, gv.Font);
                columnStyle.MappingName = "ev_UlicaKh";
                columnStyle.HeaderText = "Adres";
                ((TextColumn)columnStyle).ListNumber = gv.dataView.Table.Columns.IndexOf(columnStyle.MappingName);
                nTmpVal = 120;
                if (rKey != null)
                {
                    nul = rKey.GetValue(columnStyle.MappingName, nTmpVal);
                    Int32.TryParse(nul.ToString(), out nTmpVal);
                }
                columnStyle.Width = nTmpVal;
                columnStyle.ReadOnly = false;
                tableStyle.GridColumnStyles.Add(columnStyle);
            }

            if (m_bMiastoVisible)
            {
                columnStyle = new TextColumn(gv, gv.Font);
                columnStyle.MappingName = "ev_MiastoKh";
                columnStyle.HeaderText = "Miasto";
                ((TextColumn)columnStyle).ListNumber = gv.dataView.Table.Columns.IndexOf(columnStyle.MappingName);
                nTmpVal = 95;
                if (rKey != null)
                {
                    nul = rKey.GetValue(columnStyle.MappingName, nTmpVal);
                    Int32.TryParse(nul.ToString(), out nTmpVal);
                }
                columnStyle.Width = nTmpVal;
                columnStyle.ReadOnly = false;
                tableStyle.GridColumnStyles.Add(columnStyle);
            }

            // Wysokość wierszy
            nTmpVal = (int)(this.Font.GetHeight() * 1.25) * gv.RowLines;
            // Default height is the form font height times 1.25, truncated, times RowLines. For
            // example, a 13-pixel font with one line gives 16 pixels. A stored RowHeight overrides
            // it.
            nul = rKey.GetValue("RowHeight", nTmpVal);
            Int32.TryParse(nul.ToString(), out nTmpVal);
            gv.RowHeight = nTmpVal;
            rKey.Close();

            // Old styles are removed so that only the new style, with the current set of columns,
            // applies.
            gv.TableStyles.Clear();

            tableStyle.AllowSorting = false;
            tableStyle.AlternatingBackColor = Color.FromArgb(240, 240, 240);
            tableStyle.BackColor = Color.White;
            tableStyle.ColumnHeadersVisible = true;
            tableStyle.DataGrid = gv;
            tableStyle.ForeColor = gv.ForeColor;
            tableStyle.GridLineColor = Color.FromArgb(231, 231, 234);
            tableStyle.HeaderBackColor = Color.Gray;
            tableStyle.HeaderForeColor = Color.FromArgb(255, 255, 255);
            // Must equal the DataTable name for the grid to use this style.
            tableStyle.MappingName = gv.dataView.Table.TableName;
            tableStyle.RowHeadersVisible = false;
            tableStyle.RowHeaderWidth = 0;
            tableStyle.SelectionBackColor = Color.FromArgb(12, 7, 169);
            tableStyle.SelectionForeColor = Color.FromArgb(255, 255, 255);

            gv.TableStyles.Add(tableStyle);
        }

        private void Filtruj()
        {
            string strFilter = String.Empty;
            DateTime dtTmp = DateTime.Today;

            // An opening condition, so every later part can be appended with " AND ".
            strFilter = "(ev_Id <> -1)";
            if (tcmbDataOdliczenia.SelectedItem != null)
            {
                DateTime.TryParse(((ComboItem)tcmbDataOdliczenia.SelectedItem).Value.ToString(), out dtTmp);
                // Moves the selected date to the last day of its month. For example, day 10 of a
                // 30-day month plus 20 days gives day 30. Only rows whose deduction date equals
                // that day in the current short date format match.
                dtTmp = dtTmp.AddDays(DateTime.DaysInMonth(dtTmp.Year, dtTmp.Month) - dtTmp.Day);
                strFilter += " AND (ev_MiesiacOdliczVAT = '" + dtTmp.ToShortDateString() + "')";
            }

            if (txtNrDokumentu.Text.Trim().Length > 0)
            {
                // Quotes are doubled so that the typed text stays one RowFilter string literal, and
                // brackets and wildcards are bracketed so that LIKE takes them as plain characters.
                strFilter += " AND (ev_NrDokumentu LIKE '%" + System.Text.RegularExpressions.Regex.Replace(txtNrDokumentu.Text.Trim().Replace("'", "''"), @"[\[\]*%]", "[$0]") + "%')";
            }

            // The view keeps all rows, and only the shown subset changes.
            myResultGrid.dataView.RowFilter = strFilter;

        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the text and returns 32 lowercase hex characters, the form
        /// used in the lists above. Any exception gives an empty string, which matches no list
        /// entry.
        /// </summary>
        private string MD5(string A_strText)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider haszCSP = null;
            System.Text.StringBuilder gsbBld = null;
            byte[] garrTab = null;
            string gstrHash = String.Empty;
            try
            {
                haszCSP = new System.Security.Cryptography.MD5CryptoServiceProvider();
                garrTab = System.Text.Encoding.UTF8.GetBytes(A_strText);
                garrTab = haszCSP.ComputeHash(garrTab);
                gsbBld = new System.Text.StringBuilder();
                foreach (byte b in garrTab)
                {
                    gsbBld.Append(b.ToString("x2").ToLower());
                }
                gstrHash = gsbBld.ToString();
            }
            catch (Exception)
            {
                gstrHash = String.Empty;
            }
            return gstrHash;
        }
    }
}
