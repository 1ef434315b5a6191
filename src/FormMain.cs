/*
 * Shows the dive tables of one selected table set in a form with up to four tabs, each holding a
 * read-only grid filled from a SQL Server Compact database through PPCTableConnection.RunQuery.
 * LoadTables reads the current table id from PPCTableRegistry, fills the No Deco grid at once, and
 * adds or removes the Deco tab according to that table's flags. The SI, Repetitive and Deco grids
 * are filled only on the first visit to their tab, tracked by flags that LoadTables resets. On the
 * Deco tab, picking a depth in the combo box reloads that grid for the chosen depth. Each loader
 * also keeps the rows it reads as item objects in an ArrayList field.
 */
namespace Selmerix.DiveTables.PocketPC
{

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// The main form of the Dive Tables application.
/// </summary>
public class FormMain : System.Windows.Forms.Form
{
    #region Windows Form Designer generated code
    /// <summary>
    /// Container for designer components; Dispose releases it along with the form.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.MenuItem menuItemManage;
    private System.Windows.Forms.MenuItem menuItemAbout;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.PictureBox pictureBoxPageLogo;
    private System.Windows.Forms.Panel panelTab;
    private System.Windows.Forms.TabControl tabControlTables;
    private System.Windows.Forms.TabPage tabPageNoDeco;
    private System.Windows.Forms.TabPage tabPageSI;
    /// <summary>
    /// Each of the four grids sits on its own tab page; the field names follow the tab titles that
    /// tabControlTables_SelectedIndexChanged compares against.
    /// </summary>
    private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridNoDeco;
    private System.Windows.Forms.TabPage tabPageRepetitive;
    private System.Windows.Forms.TabPage tabPageDeco;
    private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridSI;
    private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridRD;
    private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridDeco;
    private System.Windows.Forms.Label label1;
    /// <summary>
    /// Lists the depths available for the current table; changing the selection reloads
    /// c1FlexGridDeco for that depth.
    /// </summary>
    private System.Windows.Forms.ComboBox comboBoxDepth;
    /// <summary>
    /// Shows the current table's name at the top right, cut to 17 characters by LoadTables.
    /// </summary>
    private System.Windows.Forms.Label labelTable;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        // Managed components are released only on an explicit Dispose, not from the finalizer
        // path.
        if( disposing )
        {
            if(components != null)
                components.Dispose();
        }
        base.Dispose( disposing );
    }

    /// <summary>
    /// Builds the controls, lays them out for a 240-pixel-wide screen and wires the event handlers.
    /// Layout is suspended while controls are added and resumed at the end, so the form is laid out
    /// once rather than after every change.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
        this.mainMenu1 = new System.Windows.Forms.MainMenu();
        this.menuItemManage = new System.Windows.Forms.MenuItem();
        this.menuItemAbout = new System.Windows.Forms.MenuItem();
        this.labelTitle = new System.Windows.Forms.Label();
        this.pictureBoxPageLogo = new System.Windows.Forms.PictureBox();
        this.panelTab = new System.Windows.Forms.Panel();
        this.tabControlTables = new System.Windows.Forms.TabControl();
        this.tabPageNoDeco = new System.Windows.Forms.TabPage();
        this.c1FlexGridNoDeco = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.tabPageSI = new System.Windows.Forms.TabPage();
        this.c1FlexGridSI = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.tabPageRepetitive = new System.Windows.Forms.TabPage();
        this.c1FlexGridRD = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.tabPageDeco = new System.Windows.Forms.TabPage();
        this.label1 = new System.Windows.Forms.Label();
        this.comboBoxDepth = new System.Windows.Forms.ComboBox();
        this.c1FlexGridDeco = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.labelTable = new System.Windows.Forms.Label();
        this.panelTab.SuspendLayout();
        this.tabControlTables.SuspendLayout();
        this.tabPageNoDeco.SuspendLayout();
        this.tabPageSI.SuspendLayout();
        this.tabPageRepetitive.SuspendLayout();
        this.tabPageDeco.SuspendLayout();
        this.SuspendLayout();
        #region mainMenu1
        this.mainMenu1.MenuItems.Add(this.menuItemManage);
        this.mainMenu1.MenuItems.Add(this.menuItemAbout);
        #endregion
        #region menuItemManage
        this.menuItemManage.Text = "Manage";
        this.menuItemManage.Click += new System.EventHandler(this.menuItemManage_Click);
        #endregion
        #region menuItemAbout
        this.menuItemAbout.Text = "About";
        this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
        #endregion
        #region labelTitle
        this.labelTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
        this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(130)), ((System.Byte)(152)), ((System.Byte)(210)));
        this.labelTitle.Location = new System.Drawing.Point(26, 4);
        this.labelTitle.Name = "labelTitle";
        this.labelTitle.Size = new System.Drawing.Size(80, 16);
        this.labelTitle.Text = "Dive Tables";
        #endregion
        #region pictureBoxPageLogo
        this.pictureBoxPageLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPageLogo.Image")));
        this.pictureBoxPageLogo.Location = new System.Drawing.Point(2, 2);
        this.pictureBoxPageLogo.Name = "pictureBoxPageLogo";
        this.pictureBoxPageLogo.Size = new System.Drawing.Size(24, 20);
        #endregion
        #region panelTab
        this.panelTab.Controls.Add(this.tabControlTables);
        this.panelTab.Location = new System.Drawing.Point(0, 24);
        this.panelTab.Name = "panelTab";
        this.panelTab.Size = new System.Drawing.Size(240, 244);
        #endregion
        #region tabControlTables
        this.tabControlTables.Controls.Add(this.tabPageNoDeco);
        this.tabControlTables.Controls.Add(this.tabPageSI);
        this.tabControlTables.Controls.Add(this.tabPageRepetitive);
        this.tabControlTables.Controls.Add(this.tabPageDeco);
        this.tabControlTables.Location = new System.Drawing.Point(0, 0);
        this.tabControlTables.Name = "tabControlTables";
        this.tabControlTables.SelectedIndex = 0;
        this.tabControlTables.Size = new System.Drawing.Size(240, 244);
        this.tabControlTables.TabIndex = 0;
        this.tabControlTables.SelectedIndexChanged += new System.EventHandler(this.tabControlTables_SelectedIndexChanged);
        #endregion
        #region tabPageNoDeco
        this.tabPageNoDeco.Controls.Add(this.c1FlexGridNoDeco);
        this.tabPageNoDeco.Location = new System.Drawing.Point(0, 0);
        this.tabPageNoDeco.Name = "tabPageNoDeco";
        this.tabPageNoDeco.Size = new System.Drawing.Size(240, 221);
        this.tabPageNoDeco.Text = "No Deco";
        #endregion
        #region c1FlexGridNoDeco
        this.c1FlexGridNoDeco.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
        this.c1FlexGridNoDeco.AllowEditing = false;
        this.c1FlexGridNoDeco.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
        this.c1FlexGridNoDeco.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
        this.c1FlexGridNoDeco.Cols.Count = 2;
        this.c1FlexGridNoDeco.ForeColor = System.Drawing.SystemColors.WindowText;
        this.c1FlexGridNoDeco.Location = new System.Drawing.Point(2, 2);
        this.c1FlexGridNoDeco.Name = "c1FlexGridNoDeco";
        this.c1FlexGridNoDeco.Rows.Count = 2;
        this.c1FlexGridNoDeco.Size = new System.Drawing.Size(234, 218);
        this.c1FlexGridNoDeco.StyleInfo = resources.GetString("c1FlexGridNoDeco.StyleInfo");
        this.c1FlexGridNoDeco.SupportInfo = "hwA5AUgBDAHYAJIB4gAmAb0APAGVAEIBiABjAWABsgCUAKQApwB3AP0ANAHwAHIA4AA7AAAB6gDfAMsAOgAVASgBRwA=";
        this.c1FlexGridNoDeco.TabIndex = 0;
        this.c1FlexGridNoDeco.Click += new System.EventHandler(this.c1FlexGridNoDeco_Click);
        #endregion
        #region tabPageSI
        this.tabPageSI.Controls.Add(this.c1FlexGridSI);
        this.tabPageSI.Location = new System.Drawing.Point(0, 0);
        this.tabPageSI.Name = "tabPageSI";
        this.tabPageSI.Size = new System.Drawing.Size(240, 221);
        this.tabPageSI.Text = "SI";
        #endregion
        #region c1FlexGridSI
        this.c1FlexGridSI.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
        this.c1FlexGridSI.AllowEditing = false;
        this.c1FlexGridSI.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
        this.c1FlexGridSI.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
        this.c1FlexGridSI.Cols.Count = 2;
        this.c1FlexGridSI.ForeColor = System.Drawing.SystemColors.WindowText;
        this.c1FlexGridSI.Location = new System.Drawing.Point(2, 2);
        this.c1FlexGridSI.Name = "c1FlexGridSI";
        this.c1FlexGridSI.Rows.Count = 2;
        this.c1FlexGridSI.Size = new System.Drawing.Size(234, 218);
        this.c1FlexGridSI.StyleInfo = resources.GetString("c1FlexGridSI.StyleInfo");
        this.c1FlexGridSI.SupportInfo = "fwCIAVEBOAF3AKMBCgGTABYBiABmAFYBYACoAKAAGAHMAFwATwBzAEkAzwATAUMASgDYAN4AYwBSALUA";
        this.c1FlexGridSI.TabIndex = 1;
        #endregion
        #region tabPageRepetitive
        this.tabPageRepetitive.Controls.Add(this.c1FlexGridRD);
        this.tabPageRepetitive.Location = new System.Drawing.Point(0, 0);
        this.tabPageRepetitive.Name = "tabPageRepetitive";
        this.tabPageRepetitive.Size = new System.Drawing.Size(240, 221);
        this.tabPageRepetitive.Text = "Repetitive";
        #endregion
        #region c1FlexGridRD
        this.c1FlexGridRD.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
        this.c1FlexGridRD.AllowEditing = false;
        this.c1FlexGridRD.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
        this.c1FlexGridRD.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
        this.c1FlexGridRD.Cols.Count = 2;
        this.c1FlexGridRD.ForeColor = System.Drawing.SystemColors.WindowText;
        this.c1FlexGridRD.Location = new System.Drawing.Point(2, 2);
        this.c1FlexGridRD.Name = "c1FlexGridRD";
        this.c1FlexGridRD.Rows.Count = 2;
        this.c1FlexGridRD.Size = new System.Drawing.Size(234, 218);
        this.c1FlexGridRD.StyleInfo = resources.GetString("c1FlexGridRD.StyleInfo");
        this.c1FlexGridRD.SupportInfo = "swCBASkB2ABsABoBdgCjAEQB+QArAbIASAAGAbIAoQC3ADwBuwAfAUUAMAFLAC0BDgF4APsAaQBgAKIA";
        this.c1FlexGridRD.TabIndex = 1;
        #endregion
        #region tabPageDeco
        this.tabPageDeco.Controls.Add(this.label1);
        this.tabPageDeco.Controls.Add(this.comboBoxDepth);
        this.tabPageDeco.Controls.Add(this.c1FlexGridDeco);
        this.tabPageDeco.Location = new System.Drawing.Point(0, 0);
        this.tabPageDeco.Name = "tabPageDeco";
        this.tabPageDeco.Size = new System.Drawing.Size(240, 221);
        this.tabPageDeco.Text = "Deco";
        this.tabPageDeco.Click += new System.EventHandler(this.tabPageDeco_Click);
        #endregion
        #region label1
        this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
        this.label1.Location = new System.Drawing.Point(144, 0);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(40, 16);
        this.label1.Text = "Depth";
        #endregion
        #region comboBoxDepth
        this.comboBoxDepth.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
        this.comboBoxDepth.Location = new System.Drawing.Point(184, 0);
        this.comboBoxDepth.Name = "comboBoxDepth";
        this.comboBoxDepth.Size = new System.Drawing.Size(52, 20);
        this.comboBoxDepth.TabIndex = 2;
        this.comboBoxDepth.SelectedIndexChanged += new System.EventHandler(this.comboBoxDepth_SelectedIndexChanged);
        #endregion
        #region c1FlexGridDeco
        this.c1FlexGridDeco.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
        this.c1FlexGridDeco.AllowEditing = false;
        this.c1FlexGridDeco.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
        this.c1FlexGridDeco.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
        this.c1FlexGridDeco.Cols.Count = 2;
        this.c1FlexGridDeco.ForeColor = System.Drawing.SystemColors.WindowText;
        this.c1FlexGridDeco.Location = new System.Drawing.Point(2, 24);
        this.c1FlexGridDeco.Name = "c1FlexGridDeco";
        this.c1FlexGridDeco.Rows.Count = 2;
        this.c1FlexGridDeco.Size = new System.Drawing.Size(234, 196);
        this.c1FlexGridDeco.StyleInfo = resources.GetString("c1FlexGridDeco.StyleInfo");
        this.c1FlexGridDeco.SupportInfo = "sgBXAZ4B7QDhAF4BuwAhAYQAeQClACkB8QC0AJMAggDzAC0BxwB8ANkAygBrAB8BaACXAMIAngAVAU4AzQDPAB4B";
        this.c1FlexGridDeco.TabIndex = 1;
        #endregion
        #region labelTable
        this.labelTable.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
        this.labelTable.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(130)), ((System.Byte)(152)), ((System.Byte)(210)));
        this.labelTable.Location = new System.Drawing.Point(104, 4);
        this.labelTable.Name = "labelTable";
        this.labelTable.Size = new System.Drawing.Size(132, 15);
        this.labelTable.TextAlign = System.Drawing.ContentAlignment.TopRight;
        #endregion
        #region FormMain
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoScroll = true;
        this.ClientSize = new System.Drawing.Size(240, 268);
        this.Controls.Add(this.labelTable);
        this.Controls.Add(this.panelTab);
        this.Controls.Add(this.labelTitle);
        this.Controls.Add(this.pictureBoxPageLogo);
        this.Menu = this.mainMenu1;
        this.MinimizeBox = false;
        this.Name = "FormMain";
        this.Text = "Dive Tables";
        this.Load += new System.EventHandler(this.FormMain_Load);
        this.panelTab.ResumeLayout(false);
        this.tabControlTables.ResumeLayout(false);
        this.tabPageNoDeco.ResumeLayout(false);
        this.tabPageSI.ResumeLayout(false);
        this.tabPageRepetitive.ResumeLayout(false);
        this.tabPageDeco.ResumeLayout(false);
        this.ResumeLayout(false);
        #endregion
    }
    #endregion

    /// <summary>
    /// Splash form shown from the constructor until FormMain_Load has filled the first grid.
    /// </summary>
    private FormSplashScreen formSplash;
    /// <summary>
    /// Set once the SI grid has been filled, so later visits to that tab skip the query; LoadTables
    /// clears it.
    /// </summary>
    private bool loadedSI;
    /// <summary>
    /// Same role as loadedSI, for the Repetitive tab.
    /// </summary>
    private bool loadedRepetitive;
    /// <summary>
    /// Same role as loadedSI, for the Deco tab.
    /// </summary>
    private bool loadedDeco;

    /// <summary>
    /// Id of the table set being shown; every query filters on it and FormManage receives it.
    /// </summary>
    private int tableId;

    /// <summary>
    /// Rows read by loadNoDeco as NoDeco objects; rebuilt on every load.
    /// </summary>
    private ArrayList noDecoArray;
    /// <summary>
    /// Rows read by loadSI as SurfaceIntervalItem objects.
    /// </summary>
    private ArrayList SIArray;
    /// <summary>
    /// Rows read by loadRD as RepetitiveDiveItem objects.
    /// </summary>
    private ArrayList RDArray;
    /// <summary>
    /// Rows read for the selected depth as DecoItem objects; rebuilt on every depth change.
    /// </summary>
    private ArrayList DecoArray;

    /// <summary>
    /// Holds the Deco page even while it is removed from the tab control, so LoadTables can add the
    /// same page back.
    /// </summary>
    public System.Windows.Forms.TabPage decoTab;
    
    /// <summary> 
    /// Default class constructor.
    /// </summary>
    public FormMain()
    {
        // The splash is owned by this form and shown before InitializeComponent; DoEvents lets it
        // paint while the slower setup below runs.
        formSplash = new FormSplashScreen();
        formSplash.Owner = this;
        formSplash.Show();
        Application.DoEvents();
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();

        // A height of 192 means the screen runs at twice the 96 dpi the form was designed for.
        if (this.CurrentAutoScaleDimensions.Height == 192)
        {
            // Swaps in the larger logo resource and doubles the 24 by 20 logo bounds to 48 by 40.
            pictureBoxPageLogo.Image = Program.GetBitMap("Selmerix.DiveTables.PocketPC.Image.divetable_vga.gif");
            pictureBoxPageLogo.Bounds = new Rectangle(4, 4, 48, 40);
        }

        // Header cells get the lighter colour and the body and empty area the darker one; filled
        // cells later receive the white "Data" style, so cells that hold values stand out from
        // empty ones.
        c1FlexGridNoDeco.Styles.Fixed.BackColor = Color.FromArgb(192, 192, 255);
        c1FlexGridNoDeco.Styles.EmptyArea.BackColor = Color.FromArgb(128, 128, 255);
        c1FlexGridNoDeco.Styles.Normal.BackColor = Color.FromArgb(128, 128, 255);
        c1FlexGridRD.Styles.Fixed.BackColor = Color.FromArgb(192, 192, 255);
        c1FlexGridRD.Styles.EmptyArea.BackColor = Color.FromArgb(128, 128, 255);
        c1FlexGridRD.Styles.Normal.BackColor = Color.FromArgb(128, 128, 255);
        c1FlexGridSI.Styles.Fixed.BackColor = Color.FromArgb(192, 192, 255);
        c1FlexGridSI.Styles.EmptyArea.BackColor = Color.FromArgb(128, 128, 255);
        c1FlexGridSI.Styles.Normal.BackColor = Color.FromArgb(128, 128, 255);
        c1FlexGridDeco.Styles.Fixed.BackColor = Color.FromArgb(192, 192, 255);
        c1FlexGridDeco.Styles.EmptyArea.BackColor = Color.FromArgb(128, 128, 255);
        c1FlexGridDeco.Styles.Normal.BackColor = Color.FromArgb(128, 128, 255);
        
        // Registers the white-on-black-text "Data" style on the No Deco grid; the loaders add a
        // style of the same name to each grid again before using it.
        C1.Win.C1FlexGrid.CellStyle csData = c1FlexGridNoDeco.Styles.Add("Data");
        csData.BackColor = Color.White;
        csData.ForeColor = Color.Black;

        c1FlexGridNoDeco.Font = new Font("Tahoma", 8, FontStyle.Regular);
        c1FlexGridSI.Font = new Font("Tahoma", 8, FontStyle.Regular);
        c1FlexGridRD.Font = new Font("Tahoma", 8, FontStyle.Regular);
        c1FlexGridDeco.Font = new Font("Tahoma", 8, FontStyle.Regular);

        // Opens on the No Deco tab, whose grid is the only one filled up front.
        tabControlTables.SelectedIndex = 0;
    }

    private void FormMain_Load(object sender, System.EventArgs e)
    {
        // Captured before LoadTables runs, because LoadTables may remove this page and needs it to
        // add it back later.
        decoTab = tabControlTables.TabPages[3];

        LoadTables();
        
        // The form is made visible and the splash closed only after the first table has been
        // loaded.
        this.Visible = true;
        formSplash.Close();
    }

    private void buttonRegister_Click(object sender, System.EventArgs e)
    {
    }

    private void menuItemAbout_Click(object sender, System.EventArgs e)
    {
        Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        // ShowDialog blocks until the About form closes; the form is then disposed here because a
        // modal dialog is not disposed on close.
        FormAbout formAbout = new FormAbout(this);  // passes the "calling" form to the called form
        formAbout.ShowDialog();
        formAbout.Dispose();
    }

    /// <summary>
    /// Public so it can be rerun for a newly chosen table: it clears the lazy-load flags, so the
    /// SI, Repetitive and Deco grids are queried again on their next visit.
    /// </summary>
    public void LoadTables()
    {
        Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

        loadedSI = false;
        loadedRepetitive = false;
        loadedDeco = false;

        // With no stored "Current Table" value, table 1 is used; a stored value that is not an
        // integer makes int.Parse throw out of this method.
        string table = PPCTableRegistry.getDTValue("Current Table");
        if (table == null) 
        {
            tableId = 1;
        } 
        else 
        {
            tableId = int.Parse(table);
        }

        string tableName = LoadTableName(tableId);
        // Names longer than 17 characters are cut to their first 17 to fit the 132-pixel label;
        // LoadTableName returns an empty string on failure, which leaves the label blank.
        if (tableName.Length > 17) 
        {
            labelTable.Text = tableName.Substring(0, 17);
        } 
        else  
        {
            labelTable.Text = tableName;    
        }

        // Repaints before the load so the new title and the wait cursor show while the queries
        // run.
        this.Refresh();
        panelTab.Refresh();
        c1FlexGridNoDeco.Refresh();

        //load no deco
        loadNoDeco(tableId);
        
        this.Refresh();
        panelTab.Refresh();

        // Going back to the first tab raises SelectedIndexChanged only if another tab was
        // selected; its handler loads nothing for "No Deco".
        tabControlTables.SelectedIndex = 0;
        c1FlexGridNoDeco.Refresh();

        //Check for Deco tab
        if (usesTable("deco", tableId))
        {
            // A count of 3 means the Deco page was removed for an earlier table; it is added back
            // as the fourth page.
            if (tabControlTables.TabPages.Count == 3) 
            {
                decoTab.Text = "Deco";
                tabControlTables.TabPages.Add(decoTab);
            }
        } 
        else 
        {
            // A count of 4 means the Deco page is present but this table has no deco data, so it
            // is removed and the first tab selected.
            if (tabControlTables.TabPages.Count == 4)
            {
                tabControlTables.TabPages.RemoveAt(3);
                tabControlTables.SelectedIndex = 0;
            }
        }


        Cursor.Current = System.Windows.Forms.Cursors.Default;
    }

    /// <summary>
    /// Returns an empty string when the query fails or finds no row.
    /// </summary>
    private string LoadTableName(int tableId) 
    {
        string strSQL;
        string tableName = "";

        try 
        {
            strSQL = "SELECT Name FROM DiveTables_tab WHERE tableId=" + tableId;
			
            System.Data.SqlServerCe.SqlCeDataReader reader = PPCTableConnection.RunQuery(strSQL);

            if (reader.Read())
                tableName = reader.GetString(0);
            
            reader.Close();
        }
        catch(Exception ex) 
        {
            Console.WriteLine("Error: {0}", ex.ToString());
        }

        return(tableName);
    }


    /// <summary>
    /// Looks up the table's row in DiveTables_tab and returns the boolean column that matches
    /// strTable: "no deco", "surface interval", "repetitive" or "deco". An unknown name, a missing
    /// row or a failing query all give false.
    /// </summary>
    private bool usesTable(string strTable, int tableId) 
    {
        bool result = false;
        
        try 
        {
            string strSQL = "SELECT NoDeco, SI, Repetitive, Deco FROM DiveTables_tab WHERE tableId=" + tableId;
			
            System.Data.SqlServerCe.SqlCeDataReader reader = PPCTableConnection.RunQuery(strSQL);
			
            if (reader.Read())
                switch (strTable)
                {
                    case "no deco":
                        result = reader.GetBoolean(0);
                        break;
                    case "surface interval":
                        result = reader.GetBoolean(1);
                        break;
                    case "repetitive":
                        result = reader.GetBoolean(2);
                        break;
                    case "deco":
                        result = reader.GetBoolean(3);
                        break;
                }

            reader.Close();
        }
        catch(Exception ex) 
        {
            Console.WriteLine("Error: {0}", ex.ToString());
        }

        return(result);
    }

    private void c1FlexGridNoDeco_Click(object sender, System.EventArgs e)
    {

    }

    /// <summary>
    /// Fills the No Deco grid in three passes: column captions, then row captions, then cell
    /// values. Any error ends the whole load at that point and is only written to the console, so
    /// the grid keeps whatever was filled before it.
    /// </summary>
    private void loadNoDeco(int tableId) 
    {
        try 
        {
            int i, j;
            string strSQL;
            
            int row, col;
            double depth;
            string pg;
            string time;
            bool limit;
            bool safetyStop;
            bool none;
            NoDeco n;

            C1.Win.C1FlexGrid.CellStyle csLimit = c1FlexGridNoDeco.Styles.Add("Limit");
            csLimit.BackColor = Color.Black;
            csLimit.ForeColor = Color.White;
            
            C1.Win.C1FlexGrid.CellStyle csStop = c1FlexGridNoDeco.Styles.Add("Stop");
            csStop.BackColor = Color.LightGray;
            csStop.ForeColor = Color.Black;
            
            C1.Win.C1FlexGrid.CellStyle csData = c1FlexGridNoDeco.Styles.Add("Data");
            csData.BackColor = Color.White;
            csData.ForeColor = Color.Black;


            strSQL = "SELECT position, value FROM noDecoColumn_tab WHERE tableId=" + tableId + " ORDER BY position";
            
            System.Data.SqlServerCe.SqlCeDataReader reader = PPCTableConnection.RunQuery(strSQL);
            
            // Column 0 is the fixed caption column; data columns are 45 pixels wide.
            c1FlexGridNoDeco.Cols[0].Width = 30;
            
            // Each row read adds one grid column after the caption column, so n rows give
            // Cols.Count = n + 1. The first row read sets the count to 2 and cuts back any wider
            // earlier layout; with no rows, the count is left unchanged.
            for (i=1; reader.Read(); i++)
            {
                c1FlexGridNoDeco.Cols.Count = i+1;
                c1FlexGridNoDeco.Cols[i].Width = 45;
                if (reader["value"] != null) 
                {
                    c1FlexGridNoDeco.Cols[i].Caption = reader["value"].ToString();
                }
            }
            reader.Close();

            strSQL = "SELECT position, value FROM noDecoRow_tab WHERE tableId=" + tableId;
			
            reader = PPCTableConnection.RunQuery(strSQL);

            // Row captions work the same way: n rows read give Rows.Count = n + 1, with row 0 as
            // the header.
            for (j=1; reader.Read(); j++)
            {
                c1FlexGridNoDeco.Rows.Count = j+1;
            
                if (reader["value"] != null) 
                {
                    c1FlexGridNoDeco.Rows[j].Caption = reader["value"].ToString();
                }
            }
            reader.Close();
            
            // rowPos and colPos are used directly as grid indices, so they have to fall inside the
            // counts set by the caption passes above, where index 0 is the caption row or column.
            strSQL = "SELECT rowPos, colPos, depth, pressure_group, time, limit, safetyStop, none FROM NoDeco_tab WHERE tableId=" + tableId + " ORDER BY rowPos, colPos";
			
            reader = PPCTableConnection.RunQuery(strSQL);

            noDecoArray = new ArrayList();
            while (reader.Read())
            {
                row = Convert.ToInt32(reader["rowPos"]);
                col = Convert.ToInt32(reader["colPos"]);
                depth = Convert.ToDouble(reader["depth"]);
                pg = reader["pressure_group"].ToString();
                time = reader["time"].ToString();
                limit = Convert.ToBoolean(reader["limit"]);
                safetyStop = Convert.ToBoolean(reader["safetyStop"]);
                none = Convert.ToBoolean(reader["none"]);

                // Only the time text is shown; the depth, pressure group and flags travel only in
                // the NoDeco object.
                c1FlexGridNoDeco[row, col] = time;
                c1FlexGridNoDeco.SetCellStyle(row, col, csData);

                n = new NoDeco(row, col, depth, pg, time, limit, safetyStop, none);
                noDecoArray.Add(n);
            }
            reader.Close();
        }
        catch(Exception ex) 
        {
            Console.WriteLine("Error: {0}", ex.ToString());
        }
    }

    /// <summary>
    /// Fills the SI grid with the same three passes as loadNoDeco, but reads values by ordinal. A
    /// NULL value in a cell column, or a type other than the one requested, throws and ends the
    /// load at that point.
    /// </summary>
    private void loadSI(int tableId) 
    {
        try 
        {
            int i, j;
            string strSQL;
            
            C1.Win.C1FlexGrid.CellStyle csData = c1FlexGridSI.Styles.Add("Data");
            csData.BackColor = Color.White;
            csData.ForeColor = Color.Black;
            

            strSQL = "SELECT position, value FROM SIColumn_tab WHERE tableId=" + tableId;
            
            System.Data.SqlServerCe.SqlCeDataReader reader = PPCTableConnection.RunQuery(strSQL);
			
            c1FlexGridSI.Cols[0].Width = 35;
            
            for (i=1; reader.Read(); i++)
            {
                c1FlexGridSI.Cols.Count = i+1;
                c1FlexGridSI.Cols[i].Width = 55;
                // A NULL caption leaves the column without a caption but still counts it.
                if (!reader.IsDBNull(1)) 
                {
                    c1FlexGridSI.Cols[i].Caption = reader.GetString(1);
                }
            }
            reader.Close();

            strSQL = "SELECT position, value FROM SIRow_tab WHERE tableId=" + tableId;
			
            reader = PPCTableConnection.RunQuery(strSQL);


            for (j=1; reader.Read(); j++)
            {
                c1FlexGridSI.Rows.Count = j+1;
                if (!reader.IsDBNull(1)) 
                {
                    c1FlexGridSI.Rows[j].Caption = reader.GetString(1);
                }
            }
            reader.Close();
            
            strSQL = "SELECT rowPos, colPos, start_pg, end_pg, s_time_hrs, s_time_mins, e_time_hrs, e_time_mins FROM SI_tab WHERE tableId=" + tableId + " ORDER BY rowPos, colPos";
			
            reader = PPCTableConnection.RunQuery(strSQL);

            int row, col;
            string start_pg;
            string end_pg;
            int s_time_hrs;
            int s_time_mins;
            int e_time_hrs;
            int e_time_mins;
            string strTime;
            SurfaceIntervalItem si;
            
            SIArray = new ArrayList();

            while (reader.Read())
            {
                row = reader.GetInt32(0);
                col = reader.GetInt32(1);
                start_pg = reader.GetString(2);
                end_pg = reader.GetString(3);
                s_time_hrs = reader.GetInt32(4);
                s_time_mins = reader.GetInt32(5);
                e_time_hrs = reader.GetInt32(6);
                e_time_mins = reader.GetInt32(7);

                // The constructor is given minutes before hours for both the start and end times.
                si = new SurfaceIntervalItem(row, col, start_pg, end_pg, s_time_mins, s_time_hrs, e_time_mins, e_time_hrs);
                SIArray.Add(si);
                // Minutes are padded to two digits: 1 hour 5 minutes gives "1:05" and 0 hours 45
                // minutes gives "0:45". Only the start time is shown in the grid.
                if (s_time_mins < 10) {
                    strTime = s_time_hrs + ":0" + s_time_mins;
                } else {
                    strTime = s_time_hrs + ":" + s_time_mins;
                }
                c1FlexGridSI[row, col] = strTime;
                c1FlexGridSI.SetCellStyle(row, col, csData);

            }
            reader.Close();
        }
        catch(Exception ex) 
        {
            Console.WriteLine("Error: {0}", ex.ToString());
        }
    }

    /// <summary>
    /// Fills the Repetitive grid with the same three passes; the caption column is widened to 55
    /// pixels for its row captions.
    /// </summary>
    private void loadRD(int tableId) 
    {
        try 
        {
            int i, j;
            string strSQL;
            
            C1.Win.C1FlexGrid.CellStyle csLimit = c1FlexGridRD.Styles.Add("Limit");
            csLimit.BackColor = Color.Black;
            csLimit.ForeColor = Color.White;
            
            C1.Win.C1FlexGrid.CellStyle csData = c1FlexGridRD.Styles.Add("Data");
            csData.BackColor = Color.White;
            csData.ForeColor = Color.Black;
            

            strSQL = "SELECT position, value FROM RDColumn_tab WHERE tableId=" + tableId;
			
            System.Data.SqlServerCe.SqlCeDataReader reader = PPCTableConnection.RunQuery(strSQL);

            c1FlexGridRD.Cols[0].Width = 55;
            
            for (i=1; reader.Read(); i++)
            {
                c1FlexGridRD.Cols.Count = i+1;
                c1FlexGridRD.Cols[i].Width = 45;
                if (!reader.IsDBNull(1)) 
                {
                    c1FlexGridRD.Cols[i].Caption = reader.GetString(1);
                }
            }
            reader.Close();

            strSQL = "SELECT position, value FROM RDRow_tab WHERE tableId=" + tableId;
			
            reader = PPCTableConnection.RunQuery(strSQL);

            for (j=1; reader.Read(); j++)
            {
                c1FlexGridRD.Rows.Count = j+1;
                if (!reader.IsDBNull(1)) 
                {
                    c1FlexGridRD.Rows[j].Caption = reader.GetString(1);
                }
            }
            reader.Close();
            
            strSQL = "SELECT rowPos, colPos, time FROM RD_tab WHERE tableId=" + tableId + " ORDER BY rowPos, colPos";
			
            reader = PPCTableConnection.RunQuery(strSQL);

            int row, col;
            int time;
            RepetitiveDiveItem r;

            RDArray = new ArrayList();
            while (reader.Read())
            {
                row = reader.GetInt32(0);
                col = reader.GetInt32(1);
                time = reader.GetInt32(2);

                // The integer time is shown as text and stored as text in the item.
                c1FlexGridRD[row, col] = time.ToString();
                c1FlexGridRD.SetCellStyle(row, col, csData);

                r = new RepetitiveDiveItem();
                r.Row = row;
                r.Column = col;
                r.Time = time.ToString();

                RDArray.Add(r);
            }
            reader.Close();
        }
        catch(Exception ex) 
        {
            Console.WriteLine("Error: {0}", ex.ToString());
        }
    }
    
    /// <summary>
    /// Fills the depth list only; the grid itself is loaded by comboBoxDepth_SelectedIndexChanged.
    /// This method has no try block, so a failing query throws out to
    /// tabControlTables_SelectedIndexChanged.
    /// </summary>
    private void LoadDeco(int tableId) 
    {
        string strSQL;

        C1.Win.C1FlexGrid.CellStyle csLimit = c1FlexGridDeco.Styles.Add("Limit");
        csLimit.BackColor = Color.Black;
        csLimit.ForeColor = Color.White;
        
        C1.Win.C1FlexGrid.CellStyle csData = c1FlexGridDeco.Styles.Add("Data");
        csData.BackColor = Color.White;
        csData.ForeColor = Color.Black;

        strSQL = "SELECT depth FROM decoDepth_tab WHERE tableId=" + tableId + " ORDER BY depth";

        System.Data.SqlServerCe.SqlCeDataReader reader = PPCTableConnection.RunQuery(strSQL);
			
        // Items are cleared first, which leaves no selection, so the assignment below always
        // changes the index.
        comboBoxDepth.Items.Clear();
        while (reader.Read()) 
        {
            // Depths are stored as doubles in ascending order; the handler later reads them back
            // through the combo box text.
            comboBoxDepth.Items.Add(Convert.ToDouble(reader["depth"]));
        }

        reader.Close();

        //load for depth
        if (comboBoxDepth.Items.Count > 0) 
        {
            // Selecting the first depth raises SelectedIndexChanged, which loads that depth into
            // the grid. With no depths for this table, the grid stays as it was.
            comboBoxDepth.SelectedIndex = 0;
        }
    }

    private void menuItemManage_Click(object sender, System.EventArgs e)
    {
        Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        // The manage dialog gets this form and the current table id; after it closes, the form is
        // disposed.
        FormManage formManage = new FormManage(this, tableId);  // passes the "calling" form to the called form
        formManage.ShowDialog();
        formManage.Dispose();
    }

    private void tabPageDeco_Click(object sender, System.EventArgs e)
    {
    }

    private void tabControlTables_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // Tabs are identified by their title text rather than their index, because the Deco page
        // may be absent. Each tab's grid is loaded only while its flag is still false.
        if (tabControlTables.TabPages[tabControlTables.SelectedIndex].Text == "SI" && loadedSI == false)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Repaints before the query so the newly selected tab and the wait cursor appear
            // during the load.
            this.Refresh();
            panelTab.Refresh();
            c1FlexGridSI.Refresh();

            //load SI
            loadSI(tableId);
            loadedSI = true;
            
            this.Refresh();
            panelTab.Refresh();
            c1FlexGridSI.Refresh();

            Cursor.Current = System.Windows.Forms.Cursors.Default;
        } 
        else if (tabControlTables.TabPages[tabControlTables.SelectedIndex].Text == "Repetitive" && loadedRepetitive == false)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            this.Refresh();
            panelTab.Refresh();
            c1FlexGridRD.Refresh();

            //load repetitive
            loadRD(tableId);
            loadedRepetitive = true;
            
            this.Refresh();
            panelTab.Refresh();
            c1FlexGridRD.Refresh();

            Cursor.Current = System.Windows.Forms.Cursors.Default;
        } 
        else if (tabControlTables.TabPages[tabControlTables.SelectedIndex].Text == "Deco" && loadedDeco == false)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            this.Refresh();
            panelTab.Refresh();
            c1FlexGridDeco.Refresh();
            
            //load main deco
            LoadDeco(tableId);
            loadedDeco = true;

            this.Refresh();
            panelTab.Refresh();
            c1FlexGridDeco.Refresh();

            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }

    /// <summary>
    /// Reloads the Deco grid for the depth now shown in the combo box: column captions, row
    /// captions with their "rg" values, then the stop times. Any error ends the load at that point
    /// and is only written to the console.
    /// </summary>
    private void comboBoxDepth_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        string strD = comboBoxDepth.Text;
        
        C1.Win.C1FlexGrid.CellStyle csData = c1FlexGridDeco.Styles.Add("Data");
        csData.BackColor = Color.White;
        csData.ForeColor = Color.Black;
        
        try 
        {
            // Parses with the current culture and formats with the invariant culture, so the SQL
            // always uses a period: "4,5" under a comma culture becomes "4.5".
            strD = double.Parse(strD).ToString(System.Globalization.CultureInfo.InvariantCulture);

            System.Data.SqlServerCe.SqlCeDataReader reader;

            string strSQL;
            strSQL = "SELECT position, value FROM DecoColumn_tab WHERE tableId=" + tableId + " AND depth=" + strD;

            reader = PPCTableConnection.RunQuery(strSQL);
			
            c1FlexGridDeco.Cols[0].Width = 45;

            int i;
            // After this loop i is one past the last column; with 3 columns read, i ends at 4 and
            // Cols.Count is 4.
            for (i=1; reader.Read(); i++)
            {
                c1FlexGridDeco.Cols.Count = i+1;
                c1FlexGridDeco.Cols[i].Width = 45;
                if (!reader.IsDBNull(1)) 
                {
                    c1FlexGridDeco.Cols[i].Caption = reader.GetString(1);
                }
            }
            reader.Close();

            strSQL = "SELECT position, value, rg FROM decoRow_tab WHERE tableId=" + tableId + " AND depth=" + strD;
			
            reader = PPCTableConnection.RunQuery(strSQL);

            int j;
            for (j=1; reader.Read(); j++)
            {
                c1FlexGridDeco.Rows.Count = j+1;
                if (!reader.IsDBNull(1)) 
                {
                    c1FlexGridDeco.Rows[j].Caption = reader.GetString(1);
                }
                // The row's "rg" value goes into column i - 1, the last data column (column 3 in
                // the example above). If no columns were read, i - 1 is 0, the caption column.
                if (!reader.IsDBNull(2)) 
                {
                    c1FlexGridDeco[j, i-1] = reader.GetString(2);
                    c1FlexGridDeco.SetCellStyle(j, i-1, csData);
                }
            }
            reader.Close();
            
            strSQL = "SELECT rowPos, colPos, time, stop, stopTime FROM deco_tab WHERE " + 
                     " tableId=" + tableId + " AND depth=" + strD + " ORDER BY rowPos, colPos";
			
            reader = PPCTableConnection.RunQuery(strSQL);

            int row, col;
            int time;
            int stopDepth;
            int stopTime;
            DecoItem d;

            // DecoArray is replaced on every depth change, so it holds only the rows of the
            // selected depth.
            DecoArray = new ArrayList();

            while (reader.Read())
            {
                row = reader.GetInt32(0);
                col = reader.GetInt32(1);
                time = reader.GetInt32(2);
                stopDepth = reader.GetInt32(3);
                stopTime = reader.GetInt32(4);


                // The cell shows the stop time, while the item keeps the time, stop depth and stop
                // time as strings.
                c1FlexGridDeco[row, col] = stopTime.ToString();
                c1FlexGridDeco.SetCellStyle(row, col, csData);

                d = new DecoItem();
                d.Row = row.ToString();
                d.Column = col.ToString();
                d.Time = time.ToString();
                d.StopDepth = stopDepth.ToString();
                d.StopTime = stopTime.ToString();
                DecoArray.Add( d );
            }
            reader.Close();
        }
        catch(Exception ex) 
        {
            Console.WriteLine("Error: {0}", ex.ToString());
        }
    }
}
}
