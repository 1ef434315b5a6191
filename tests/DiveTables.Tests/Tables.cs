/*
 * Shared setup and helpers for the UI tests. Before each test the constructor points the program's
 * static connection at a new folder and creates the empty database there. The helpers write sample
 * XML files, save a set as the current table, show forms, find controls and menu items, and read
 * single values with SQL. Tests do not run in parallel because the connection setting is static
 * and the forms read from it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Selmerix.DiveTables.PocketPC;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DiveTables.Tests
{
    // Each test gets an empty tables.sdf of its own in a temporary folder.
    public class Tables
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so this runs once per test.
        /// </summary>
        public Tables()
        {
            string folder = Path.Combine(Path.GetTempPath(), "divetables-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Static field: every later query, from tests or forms, goes to this folder.
            PPCTableConnection.tableConnection = folder;
            PPCTableConnection.SetupDatabase();
        }

        // The README's example under another name; without deco it has no Decompression table.
        public static string File(string name, bool deco)
        {
            XmlDocument doc = new XmlDocument();
            // Loaded relative to the working directory, so sample_table.xml must sit next to the
            // test run.
            doc.Load("sample_table.xml");
            doc["dive_table_set"]["name"].InnerText = name;
            if (!deco)
            {
                XmlNode decoTable = doc.SelectSingleNode("//table[name='Decompression table']");
                decoTable.ParentNode.RemoveChild(decoTable);
            }
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            doc.Save(file);
            return file;
        }

        // Sets the text of the node that xpath finds in the file.
        public static string Edit(string file, string xpath, string value)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            doc.SelectSingleNode(xpath).InnerText = value;
            doc.Save(file);
            return file;
        }

        /// <summary>
        /// In an empty database the first saved set gets id 1, which is why callers pass 1.
        /// </summary>
        public static void SaveCurrent(string file, int tableId)
        {
            DiveTable diveTable = new DiveTable();
            diveTable.import(file);
            diveTable.saveTable();
            PPCTableRegistry.setDTValue("Current Table", tableId.ToString());
        }

        public static FormMain Show()
        {
            FormMain form = new FormMain();
            form.Show();
            // Processes queued window messages so the form is drawn and filled before the test
            // reads its controls.
            Application.DoEvents();
            return form;
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            // Searches nested controls as well; if no control has that name, indexing the empty
            // result throws.
            return (T)form.Controls.Find(name, true)[0];
        }

        public static MenuItem Menu(Form form, string text)
        {
            // Only items one level below the menu bar are searched, not the top-level entries
            // themselves.
            foreach (MenuItem top in form.Menu.MenuItems)
                foreach (MenuItem item in top.MenuItems)
                    if (item.Text == text)
                        return item;
            throw new ArgumentException(text);
        }

        public static int Count(string table, int tableId)
        {
            // The table name and id are joined into the SQL text, so only the fixed names from the
            // tests are passed here.
            return int.Parse(Value("SELECT count(*) FROM " + table + " WHERE tableId=" + tableId));
        }

        // The first column of the first row that the query finds, as text.
        public static string Value(string sql)
        {
            System.Data.SqlServerCe.SqlCeDataReader reader = PPCTableConnection.RunQuery(sql);
            reader.Read();
            string value = reader.GetString(0);
            // The reader is closed before returning so the next query can run on the shared
            // connection.
            reader.Close();
            return value;
        }
    }
}
