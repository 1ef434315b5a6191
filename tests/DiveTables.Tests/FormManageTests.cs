/*
 * Tests importing, using and deleting dive table sets through the manage window, checking the list
 * box, the message label and the rows left in the database. Each test starts from an empty
 * database with table id 1 free. Bad input and sets that cannot be saved must leave no rows
 * behind. A successful import appends to the list, and using a listed set makes it current in the
 * main window.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Selmerix.DiveTables.PocketPC;
using Xunit;

namespace DiveTables.Tests
{
    public class FormManageTests : Tables
    {
        /// <summary>
        /// Every table that holds rows for a saved set, keyed by tableId; failure and delete tests
        /// check that each one is empty for id 1.
        /// </summary>
        private static readonly string[] tables = { "decoColumn_tab", "decoDepth_tab", "decoRow_tab", "deco_tab",
            "DiveTables_tab", "noDecoColumn_tab", "noDecoRow_tab", "NoDeco_tab", "RDColumn_tab", "RDRow_tab",
            "RD_tab", "SIColumn_tab", "SIRow_tab", "SI_tab" };

        [Fact]
        public void ImportListsEachTableSet()
        {
            using (FormMain main = Show())
            using (FormManage manage = new FormManage(main, 1))
            {
                // Each import appends one entry, shown as the set name followed by its unit in
                // parentheses.
                manage.ImportTable(File("Sample Air Table", true));
                manage.ImportTable(File("Second Table", false));

                ListBox list = Find<ListBox>(manage, "listBoxTables");
                Assert.Equal(new object[] { "Sample Air Table (metric)", "Second Table (metric)" }, list.Items.Cast<object>());
            }
        }

        [Theory]
        [InlineData("not xml at all")]
        [InlineData("<dive_table_set><name>No unit</name><type>recreational</type></dive_table_set>")]
        public void ImportOfFileThatIsNoTableSetSavesNothing(string content)
        {
            string file = Path.GetTempFileName();
            System.IO.File.WriteAllText(file, content);
            using (FormMain main = Show())
            using (FormManage manage = new FormManage(main, 1))
            {
                manage.ImportTable(file);

                Assert.StartsWith("Not a dive table set", Find<Label>(manage, "labelMessage").Text);
                Assert.Empty(Find<ListBox>(manage, "listBoxTables").Items);
                // Nothing reached DiveTables_tab, so the set was never registered.
                Assert.Equal(0, Count("DiveTables_tab", 1));
            }
        }

        [Theory]
        [InlineData("//table[name='No decompression limits']/columns/column[2]/pos")]
        [InlineData("//table[name='Repetitive Dive Table']/rows/row[2]/pos")]
        [InlineData("//part[depth=21]/entries/entry/time")]
        public void ImportOfSetThatCannotBeSavedSavesNothing(string xpath)
        {
            using (FormMain main = Show())
            using (FormManage manage = new FormManage(main, 1))
            {
                manage.ImportTable(Edit(File("Sample Air Table", true), xpath, "second"));

                Assert.Equal("Not saved: Sample Air Table", Find<Label>(manage, "labelMessage").Text);
                Assert.Empty(Find<ListBox>(manage, "listBoxTables").Items);
                foreach (string table in tables)
                    Assert.Equal(0, Count(table, 1));
            }
        }

        [Fact]
        public void ImportKeepsFractionalDepthWhereCommaIsDecimalSeparator()
        {
            // The current culture is saved here and restored in the finally block, so later tests
            // do not run under de-DE.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (FormMain main = Show())
                using (FormManage manage = new FormManage(main, 1))
                {
                    // Under de-DE a comma is the decimal separator, yet the file writes 10.5 with
                    // a period; the import must still store ten and a half.
                    manage.ImportTable(Edit(File("Sample Air Table", false), "//entry/depth", "10.5"));

                    // The sample's no-deco table has two rows by two columns, so four entries are
                    // saved.
                    Assert.Equal(4, Count("NoDeco_tab", 1));
                    Assert.Equal(10.5, double.Parse(Value("SELECT depth FROM NoDeco_tab WHERE rowPos=1 AND colPos=1")));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ImportSavesTechnicalMix()
        {
            string file = File("Trimix Table", false);
            // The recreational type is replaced by a technical trimix block with 21 percent
            // oxygen, 44 nitrogen and 35 helium.
            System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(file).Replace("<type>recreational</type>",
                "<type>technical</type><technical><type>trimix</type><mix><oxygen>21</oxygen><nitrogen>44</nitrogen><helium>35</helium></mix></technical>"));
            using (FormMain main = Show())
            using (FormManage manage = new FormManage(main, 1))
            {
                manage.ImportTable(file);

                // The helium share, 35, is expected in the MixH2 column.
                Assert.Equal("35", Value("SELECT MixH2 FROM Technical_tab WHERE tableId=1"));
            }
        }

        [Fact]
        public void UseShowsChosenTableInMainWindow()
        {
            SaveCurrent(File("Sample Air Table", true), 1);
            using (FormMain main = Show())
            using (FormManage manage = new FormManage(main, 1))
            {
                // The sample is already saved as table 1, so the second set is saved as table 2
                // and appears at list index 1.
                manage.ImportTable(File("Second Table", false));
                Find<ListBox>(manage, "listBoxTables").SelectedIndex = 1;
                Menu(manage, "Use table").PerformClick();

                // Use table records the chosen id as the current table and reloads the main
                // window, which then shows three tabs because this set has no decompression table.
                Assert.Equal("2", PPCTableRegistry.getDTValue("Current Table"));
                Assert.Equal("Second Table", Find<Label>(main, "labelTable").Text);
                Assert.Equal(3, Find<TabControl>(main, "tabControlTables").TabPages.Count);
            }
        }

        [Fact]
        public void DeleteRemovesChosenTableFromListAndDatabase()
        {
            SaveCurrent(File("Sample Air Table", true), 1);
            using (FormMain main = Show())
            using (FormManage manage = new FormManage(main, 1))
            {
                ListBox list = Find<ListBox>(manage, "listBoxTables");
                // With nothing selected, Delete table leaves the one saved set in place.
                list.SelectedIndex = -1;
                Menu(manage, "Delete table").PerformClick();
                Assert.Single(list.Items);

                list.SelectedIndex = 0;
                Menu(manage, "Delete table").PerformClick();

                Assert.Empty(list.Items);
                foreach (string table in tables)
                    Assert.Equal(0, Count(table, 1));
            }
        }
    }
}
