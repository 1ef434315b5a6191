/*
 * Lists the table sets stored in DiveTables_tab and keeps a parallel list of their ids, so a list
 * position can be turned back into a table id. Import, use and delete all act on that id, and each
 * ends by rebuilding the list with LoadTableList, by telling FormMain to reload its tables, or
 * both. The tableId passed in picks the entry selected on load, and "Use table" replaces it.
 * Results are reported in labelMessage, and database errors go only to the console.
 */
namespace Selmerix.DiveTables.PocketPC
{

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Lists the table sets in the database. Imports a new one from XML, makes one the current
/// table of FormMain, or deletes one.
/// </summary>
public class FormManage : System.Windows.Forms.Form
{
    #region Windows Form Designer generated code
    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.MenuItem menuItemDone;
    private System.Windows.Forms.MenuItem menuItemMenu;
    private System.Windows.Forms.MenuItem menuItemImport;
    private System.Windows.Forms.MenuItem menuItemUse;
    private System.Windows.Forms.MenuItem menuItemDelete;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.ListBox listBoxTables;
    private System.Windows.Forms.Label labelMessage;

    private void InitializeComponent()
    {
        this.mainMenu1 = new System.Windows.Forms.MainMenu();
        this.menuItemDone = new System.Windows.Forms.MenuItem();
        this.menuItemMenu = new System.Windows.Forms.MenuItem();
        this.menuItemImport = new System.Windows.Forms.MenuItem();
        this.menuItemUse = new System.Windows.Forms.MenuItem();
        this.menuItemDelete = new System.Windows.Forms.MenuItem();
        this.labelTitle = new System.Windows.Forms.Label();
        this.listBoxTables = new System.Windows.Forms.ListBox();
        this.labelMessage = new System.Windows.Forms.Label();
        this.SuspendLayout();
        #region mainMenu1
        this.mainMenu1.MenuItems.Add(this.menuItemDone);
        this.mainMenu1.MenuItems.Add(this.menuItemMenu);
        #endregion
        #region menuItemDone
        this.menuItemDone.Text = "Done";
        this.menuItemDone.Click += new System.EventHandler(this.menuItemDone_Click);
        #endregion
        #region menuItemMenu
        this.menuItemMenu.MenuItems.Add(this.menuItemImport);
        this.menuItemMenu.MenuItems.Add(this.menuItemUse);
        this.menuItemMenu.MenuItems.Add(this.menuItemDelete);
        this.menuItemMenu.Text = "Menu";
        #endregion
        #region menuItemImport
        this.menuItemImport.Text = "Import...";
        this.menuItemImport.Click += new System.EventHandler(this.menuItemImport_Click);
        #endregion
        #region menuItemUse
        this.menuItemUse.Text = "Use table";
        this.menuItemUse.Click += new System.EventHandler(this.menuItemUse_Click);
        #endregion
        #region menuItemDelete
        this.menuItemDelete.Text = "Delete table";
        this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
        #endregion
        #region labelTitle
        this.labelTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
        this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(130)), ((System.Byte)(152)), ((System.Byte)(210)));
        this.labelTitle.Location = new System.Drawing.Point(4, 4);
        this.labelTitle.Name = "labelTitle";
        this.labelTitle.Size = new System.Drawing.Size(232, 16);
        this.labelTitle.Text = "Dive Tables";
        #endregion
        #region listBoxTables
        this.listBoxTables.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
        this.listBoxTables.Location = new System.Drawing.Point(4, 24);
        this.listBoxTables.Name = "listBoxTables";
        this.listBoxTables.Size = new System.Drawing.Size(232, 200);
        this.listBoxTables.TabIndex = 0;
        #endregion
        #region labelMessage
        this.labelMessage.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
        this.labelMessage.Location = new System.Drawing.Point(4, 228);
        this.labelMessage.Name = "labelMessage";
        this.labelMessage.Size = new System.Drawing.Size(232, 36);
        #endregion
        #region FormManage
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(240, 268);
        this.Controls.Add(this.labelMessage);
        this.Controls.Add(this.listBoxTables);
        this.Controls.Add(this.labelTitle);
        this.Menu = this.mainMenu1;
        this.MinimizeBox = false;
        this.Name = "FormManage";
        this.Text = "Manage Tables";
        this.ResumeLayout(false);
        #endregion
    }
    #endregion

    private FormMain formMain;
    /// <summary>
    /// Id of the table to select when the list is rebuilt; "Use table" replaces it, "Delete table"
    /// does not.
    /// </summary>
    private int tableId;

    // The tableId of each entry of listBoxTables, in the same order.
    private ArrayList tableIds;

    public FormManage(FormMain formMain, int tableId)
    {
        InitializeComponent();

        this.formMain = formMain;
        this.tableId = tableId;
        LoadTableList();
    }

    /// <summary>
    /// Clears listBoxTables and tableIds together, then refills both from one query, so index i of
    /// the list box always maps to tableIds[i]. If the query fails, the error goes to the console
    /// and the list stays empty or holds only the rows read so far.
    /// </summary>
    private void LoadTableList()
    {
        listBoxTables.Items.Clear();
        tableIds = new ArrayList();

        try
        {
            string strSQL = "SELECT tableId, Name, Unit FROM DiveTables_tab ORDER BY tableId";

            System.Data.SqlServerCe.SqlCeDataReader reader = PPCTableConnection.RunQuery(strSQL);

            while (reader.Read())
            {
                int id = reader.GetInt32(0);
                tableIds.Add(id);
                // Each entry reads "Name (Unit)". For rows (1, "A", "ft") and (3, "B", "m") with
                // tableId 3, tableIds becomes [1, 3], the entries are "A (ft)" and "B (m)", and
                // index 1 is selected.
                listBoxTables.Items.Add(PPCTableConnection.getString(reader, 1) + " (" + PPCTableConnection.getString(reader, 2) + ")");
                if (id == tableId)
                {
                    listBoxTables.SelectedIndex = listBoxTables.Items.Count - 1;
                }
            }

            reader.Close();
        }
        catch(Exception ex)
        {
            Console.WriteLine("Error: {0}", ex.ToString());
        }
    }

    /// <summary>
    /// Reads a table set from an XML file and saves it. A file that cannot be read or saved
    /// saves nothing and is reported in labelMessage.
    /// </summary>
    public void ImportTable(string fileName)
    {
        // Three outcomes: a read failure reports the file name and stops, a failed save reports
        // the table name and stops, and only a saved table reloads the list.
        DiveTable diveTable = new DiveTable();
        try
        {
            diveTable.import(fileName);
        }
        catch(Exception ex)
        {
            Console.WriteLine("Error: {0}", ex.ToString());
            labelMessage.Text = "Not a dive table set: " + System.IO.Path.GetFileName(fileName);
            return;
        }

        if (!diveTable.saveTable())
        {
            labelMessage.Text = "Not saved: " + diveTable.Name;
            return;
        }
        labelMessage.Text = "Imported " + diveTable.Name;
        LoadTableList();
    }

    private void menuItemImport_Click(object sender, System.EventArgs e)
    {
        OpenFileDialog dialog = new OpenFileDialog();
        dialog.Filter = "Dive tables (*.xml)|*.xml|All files (*.*)|*.*";
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            ImportTable(dialog.FileName);
        }
    }

    /// <summary>
    /// Does nothing without a selection. Otherwise it records the chosen id under the registry
    /// value "Current Table", has FormMain reload its tables, and keeps the id in tableId so later
    /// rebuilds select it.
    /// </summary>
    private void menuItemUse_Click(object sender, System.EventArgs e)
    {
        if (listBoxTables.SelectedIndex < 0)
            return;

        tableId = (int)tableIds[listBoxTables.SelectedIndex];
        PPCTableRegistry.setDTValue("Current Table", tableId.ToString());
        formMain.LoadTables();
        labelMessage.Text = "Using " + listBoxTables.Text;
    }

    private void menuItemDelete_Click(object sender, System.EventArgs e)
    {
        if (listBoxTables.SelectedIndex < 0)
            return;

        // The message is built before the delete because listBoxTables.Text comes from the
        // selected entry, which LoadTableList clears.
        labelMessage.Text = "Deleted " + listBoxTables.Text;
        DiveTable.DeleteTable((int)tableIds[listBoxTables.SelectedIndex]);
        // tableId is not changed here, so after deleting the table it names, no entry is selected
        // in the rebuilt list.
        LoadTableList();
        formMain.LoadTables();
    }

    private void menuItemDone_Click(object sender, System.EventArgs e)
    {
        this.Close();
    }
}
}
