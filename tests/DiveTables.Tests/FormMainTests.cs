using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Selmerix.DiveTables.PocketPC;
using Xunit;

namespace DiveTables.Tests
{
    public class FormMainTests : Tables
    {
        private static FormMain ShowSample(bool deco)
        {
            SaveCurrent(File("Sample Air Table", deco), 1);
            return Show();
        }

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
                Assert.Equal(3, grid.Cols.Count);
                Assert.Equal(3, grid.Rows.Count);
                Assert.Equal("12", grid.Cols[2].Caption);
                Assert.Equal("B", grid.Rows[2].Caption);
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
                Assert.Equal("0:10", grid[1, 1]);
                Assert.Equal("1:05", grid[2, 1]);
            }
        }

        [Fact]
        public void RepetitiveTabShowsTimes()
        {
            using (FormMain form = ShowSample(true))
            {
                C1FlexGrid grid = ShowTab(form, 2, "c1FlexGridRD");
                Assert.Equal("12", grid.Rows[2].Caption);
                Assert.Equal("20", grid[1, 2]);
                Assert.Equal("9", grid[2, 1]);
            }
        }

        [Fact]
        public void DecoTabFillsGridForChosenDepth()
        {
            using (FormMain form = ShowSample(true))
            {
                C1FlexGrid grid = ShowTab(form, 3, "c1FlexGridDeco");
                ComboBox depths = Find<ComboBox>(form, "comboBoxDepth");
                Assert.Equal(2, depths.Items.Count);
                Assert.Equal("70", grid.Rows[2].Caption);
                Assert.Equal("8", grid[2, 1]);
                Assert.Equal("J", grid[2, 2]);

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
                Assert.Equal(3, Find<TabControl>(form, "tabControlTables").TabPages.Count);
            }
        }
    }
}
