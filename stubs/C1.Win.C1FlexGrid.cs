// Stand-in for the C1FlexGrid grid control, which only ran on the device. It is a real grid
// on Windows Forms' DataGridView with the members the program uses. Row 0 and column 0 are
// the fixed header row and column; data cells start at [1, 1]. StyleInfo and SupportInfo
// are kept as the strings they are given.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public enum AllowDraggingEnum { None, Columns }
    public enum AllowResizingEnum { None, Both }
    public enum AllowSortingEnum { None, SingleColumn }

    public class C1FlexGrid : DataGridView
    {
        private ColumnCollection m_cols;
        private RowCollection m_rows;
        private CellStyleCollection m_styles;
        private AllowDraggingEnum m_allowDragging;
        private AllowResizingEnum m_allowResizing;
        private AllowSortingEnum m_allowSorting;
        private string m_styleInfo;
        private string m_supportInfo;

        public C1FlexGrid()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            EnableHeadersVisualStyles = false;
            m_cols = new ColumnCollection(this);
            m_rows = new RowCollection(this);
            m_styles = new CellStyleCollection(this);
        }

        public ColumnCollection Cols
        {
            get { return m_cols; }
        }

        public new RowCollection Rows
        {
            get { return m_rows; }
        }

        public CellStyleCollection Styles
        {
            get { return m_styles; }
        }

        public bool AllowEditing
        {
            get { return !ReadOnly; }
            set { ReadOnly = !value; }
        }

        public AllowDraggingEnum AllowDragging
        {
            get { return m_allowDragging; }
            set
            {
                m_allowDragging = value;
                AllowUserToOrderColumns = value != AllowDraggingEnum.None;
            }
        }

        public AllowResizingEnum AllowResizing
        {
            get { return m_allowResizing; }
            set
            {
                m_allowResizing = value;
                AllowUserToResizeColumns = value != AllowResizingEnum.None;
                AllowUserToResizeRows = value != AllowResizingEnum.None;
            }
        }

        public AllowSortingEnum AllowSorting
        {
            get { return m_allowSorting; }
            set { m_allowSorting = value; }
        }

        public string StyleInfo
        {
            get { return m_styleInfo; }
            set { m_styleInfo = value; }
        }

        public string SupportInfo
        {
            get { return m_supportInfo; }
            set { m_supportInfo = value; }
        }

        public new object this[int row, int col]
        {
            get { return Cell(row, col).Value; }
            set { Cell(row, col).Value = value; }
        }

        public void SetCellStyle(int row, int col, CellStyle style)
        {
            Cell(row, col).Style = style.Style;
        }

        internal DataGridViewCell Cell(int row, int col)
        {
            if (row == 0 && col == 0)
                return TopLeftHeaderCell;
            if (row == 0)
                return Columns[col - 1].HeaderCell;
            if (col == 0)
                return base.Rows[row - 1].HeaderCell;
            return base.Rows[row - 1].Cells[col - 1];
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            // Sorting is switched off only as each column is added, so setting AllowSorting to
            // None afterwards leaves existing columns sortable by a header click; C1FlexGrid
            // applies AllowSorting to every column whenever it is set.
            if (m_allowSorting == AllowSortingEnum.None)
                e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            base.OnColumnAdded(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            BackgroundColor = m_styles.EmptyArea.BackColor;
            base.OnPaint(e);
        }

        // The fixed column shows its captions only, without DataGridView's current-row arrow.
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.ColumnIndex == -1 && e.RowIndex >= 0)
            {
                e.Paint(e.CellBounds, e.PaintParts & ~DataGridViewPaintParts.ContentBackground);
                e.Handled = true;
            }
        }
    }

    public class Column
    {
        private C1FlexGrid m_grid;
        private int m_index;

        internal Column(C1FlexGrid grid, int index)
        {
            m_grid = grid;
            m_index = index;
        }

        public int Width
        {
            get { return m_index == 0 ? m_grid.RowHeadersWidth : m_grid.Columns[m_index - 1].Width; }
            set
            {
                if (m_index == 0)
                    m_grid.RowHeadersWidth = value;
                else
                    m_grid.Columns[m_index - 1].Width = value;
            }
        }

        public string Caption
        {
            get { return (string)m_grid.Cell(0, m_index).Value; }
            set { m_grid.Cell(0, m_index).Value = value; }
        }
    }

    public class Row
    {
        private C1FlexGrid m_grid;
        private int m_index;

        internal Row(C1FlexGrid grid, int index)
        {
            m_grid = grid;
            m_index = index;
        }

        public string Caption
        {
            get { return (string)m_grid.Cell(m_index, 0).Value; }
            set { m_grid.Cell(m_index, 0).Value = value; }
        }
    }

    public class ColumnCollection
    {
        private C1FlexGrid m_grid;

        internal ColumnCollection(C1FlexGrid grid)
        {
            m_grid = grid;
        }

        // Counts the fixed column too.
        public int Count
        {
            get { return m_grid.ColumnCount + 1; }
            set { m_grid.ColumnCount = value - 1; }
        }

        public Column this[int index]
        {
            get { return new Column(m_grid, index); }
        }
    }

    public class RowCollection
    {
        private C1FlexGrid m_grid;

        internal RowCollection(C1FlexGrid grid)
        {
            m_grid = grid;
        }

        // Counts the fixed row too.
        public int Count
        {
            get { return m_grid.RowCount + 1; }
            set { m_grid.RowCount = value - 1; }
        }

        public Row this[int index]
        {
            get { return new Row(m_grid, index); }
        }
    }

    public class CellStyle
    {
        private DataGridViewCellStyle[] m_styles;

        internal CellStyle(params DataGridViewCellStyle[] styles)
        {
            m_styles = styles;
        }

        internal DataGridViewCellStyle Style
        {
            get { return m_styles[0]; }
        }

        public Color BackColor
        {
            get { return m_styles[0].BackColor; }
            set
            {
                foreach (DataGridViewCellStyle style in m_styles)
                    style.BackColor = value;
            }
        }

        public Color ForeColor
        {
            get { return m_styles[0].ForeColor; }
            set
            {
                foreach (DataGridViewCellStyle style in m_styles)
                    style.ForeColor = value;
            }
        }
    }

    public class CellStyleCollection
    {
        private Hashtable m_named = new Hashtable();
        private CellStyle m_fixed;
        private CellStyle m_emptyArea;
        private CellStyle m_normal;

        internal CellStyleCollection(C1FlexGrid grid)
        {
            m_fixed = new CellStyle(grid.ColumnHeadersDefaultCellStyle, grid.RowHeadersDefaultCellStyle);
            m_emptyArea = new CellStyle(new DataGridViewCellStyle());
            m_emptyArea.BackColor = grid.BackgroundColor;
            m_normal = new CellStyle(grid.DefaultCellStyle);
        }

        public CellStyle Fixed
        {
            get { return m_fixed; }
        }

        public CellStyle EmptyArea
        {
            get { return m_emptyArea; }
        }

        public CellStyle Normal
        {
            get { return m_normal; }
        }

        // A name already there gives its style back.
        public CellStyle Add(string name)
        {
            if (!m_named.Contains(name))
                m_named[name] = new CellStyle(new DataGridViewCellStyle());
            return (CellStyle)m_named[name];
        }
    }
}
