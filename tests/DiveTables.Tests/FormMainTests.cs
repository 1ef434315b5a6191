/*
 * Checks what the main window shows for a dive table set that has been saved as the current table.
 * Each test imports the sample file, sometimes with one value edited, saves it as table 1 and
 * opens the window. It then reads grid captions and cells on the chosen tab. Without the
 * decompression table, the window has one tab fewer.
 */
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Selmerix.DiveTables.PocketPC;
using Xunit;

namespace DiveTables.Tests
{
    public class FormMainTests : Tables
    {
        /// <summary>
        /// The deco flag decides whether the sample keeps its decompression table, and therefore
        /// whether a fourth tab appears.
        /// </summary>
        private static FormMain ShowSample(bool deco)
        {
            SaveCurrent(File("Sample Air Table", deco), 1);
            return Show();
        }

        /// <summary>
        /// Selects the tab before the grid is looked up. As these tests use them, index 0 is
        /// no-deco, 1 is surface interval, 2 is repetitive and 3 is decompression.
        /// </summary>
        private static C1FlexGrid ShowTab(FormMain form, int index, string grid)
        {
            Find<TabControl>(form, "tabControlTables").SelectedIndex = index;
            return Find<C1FlexGrid>(form, grid);
        }

        [Fact]
        public void NoDecoTabShowsNameCaptionsAndTimes()
        {
            using (FormMain form = ShowSample(true))
            {
                C1FlexGrid grid = Find<C1FlexGrid>(form, "c1FlexGridNoDeco");
                Assert.Equal("Sample Air Table", Find<Label>(form, "labelTable").Text);
                // Two data columns and two data rows from the sample, plus row and column 0, give
                // three of each.
                Assert.Equal(3, grid.Cols.Count);
                Assert.Equal(3, grid.Rows.Count);
                Assert.Equal("12", grid.Cols[2].Caption);
                Assert.Equal("B", grid.Rows[2].Caption);
                // The C1FlexGrid indexer takes the row first and then the column.
                Assert.Equal("17", grid[2, 2]);
            }
        }

        [Fact]
        public void SiTabShowsStartTimesAsHoursAndMinutes()
        {
            using (FormMain form = ShowSample(true))
            {
                C1FlexGrid grid = ShowTab(form, 1, "c1FlexGridSI");
                Assert.Equal("B", grid.Cols[2].Caption);
                // Start times of 10 and 65 minutes are shown as 0:10 and 1:05.
                Assert.Equal("0:10", grid[1, 1]);
                Assert.Equal("1:05", grid[2, 1]);
            }
        }

        [Theory]
        [InlineData("12")]
        [InlineData("12 m")]
        public void RepetitiveTabShowsTimes(string rowValue)
        {
            // The row value is set once to a bare number and once to a number with a unit; the
            // caption must show the text unchanged either way.
            SaveCurrent(Edit(File("Sample Air Table", true), "//table[name='Repetitive Dive Table']/rows/row[2]/value", rowValue), 1);
            using (FormMain form = Show())
            {
                C1FlexGrid grid = ShowTab(form, 2, "c1FlexGridRD");
                Assert.Equal(rowValue, grid.Rows[2].Caption);
                Assert.Equal("20", grid[1, 2]);
                Assert.Equal("9", grid[2, 1]);
            }
        }

        [Theory]
        [InlineData("70")]
        [InlineData("70 min")]
        public void DecoTabFillsGridForChosenDepth(string rowValue)
        {
            SaveCurrent(Edit(File("Sample Air Table", true), "//part[depth=18]/rows/row[2]/value", rowValue), 1);
            using (FormMain form = Show())
            {
                C1FlexGrid grid = ShowTab(form, 3, "c1FlexGridDeco");
                ComboBox depths = Find<ComboBox>(form, "comboBoxDepth");
                // The sample has two depth parts. The grid first shows the part at depth 18,
                // because that is where the edited row caption appears.
                Assert.Equal(2, depths.Items.Count);
                Assert.Equal(rowValue, grid.Rows[2].Caption);
                Assert.Equal("8", grid[2, 1]);
                Assert.Equal("J", grid[2, 2]);

                // Choosing the second depth refills the same grid, which then has a single data
                // row below row 0.
                depths.SelectedIndex = 1;
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("4", grid[1, 1]);
                Assert.Equal("G", grid[1, 2]);
            }
        }

        [Fact]
        public void TableWithoutDecoHasNoDecoTab()
        {
            using (FormMain form = ShowSample(false))
            {
                // Without the decompression table, only the no-deco, surface interval and
                // repetitive tabs remain.
                Assert.Equal(3, Find<TabControl>(form, "tabControlTables").TabPages.Count);
            }
        }
    }
}
