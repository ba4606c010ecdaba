// Stand-in for the commercial Janus GridEX grid's rows, cells, styles and enums: only the members
// LabScheduler's UI calls.
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    /// <summary>
    /// One grid row: the data item it shows and its cells in layout column order.
    /// </summary>
    public class GridEXRow
    {
        private readonly DataGridViewRow row;
        private readonly GridEXTable table;
        private readonly bool cellsFromGrid;

        internal GridEXRow(DataGridViewRow row, object dataRow, GridEXTable table, bool cellsFromGrid)
        {
            this.row = row;
            this.table = table;
            this.cellsFromGrid = cellsFromGrid;
            DataRow = dataRow;
        }

        /// <summary>Gets the data item: a DataRowView of the row's own table, or the list item.</summary>
        public object DataRow { get; }

        /// <summary>Gets the cells, one per layout column of the row's table, in layout order.</summary>
        public GridEXCell[] Cells
        {
            get
            {
                GridEXCell[] cells = new GridEXCell[table.Columns.Count];
                for (int i = 0; i < cells.Length; i++)
                {
                    cells[i] = new GridEXCell(cellsFromGrid ? row.Cells[i].Value : GridEX.ValueOf(DataRow, table.Columns[i]));
                }
                return cells;
            }
        }
    }

    /// <summary>
    /// One cell of a row.
    /// </summary>
    public class GridEXCell
    {
        internal GridEXCell(object value)
        {
            Value = value;
        }

        /// <summary>Gets the cell's current (possibly edited) value.</summary>
        public object Value { get; }
    }

    /// <summary>
    /// A selected row.
    /// </summary>
    public class GridEXSelectedItem
    {
        private readonly GridEXRow row;

        internal GridEXSelectedItem(GridEXRow row)
        {
            this.row = row;
        }

        /// <summary>Gets the selected row.</summary>
        public GridEXRow GetRow()
        {
            return row;
        }
    }

    /// <summary>Row format settings; accepted and ignored.</summary>
    public class GridEXFormatStyle
    {
        /// <summary>Accepted and ignored.</summary>
        public TriState FontBold { get; set; }
    }

    /// <summary>Cell editor settings; accepted and ignored.</summary>
    public class EditorsControlStyle
    {
        /// <summary>Accepted and ignored.</summary>
        public ButtonAppearance ButtonAppearance { get; set; }
    }

    /// <summary>A setting that is on, off or left to its parent (Default).</summary>
    public enum InheritableBoolean { Default, True, False }

    /// <summary>A three-valued style setting; accepted and ignored.</summary>
    public enum TriState { Empty, True, False }

    /// <summary>Editor button look; accepted and ignored.</summary>
    public enum ButtonAppearance { Regular }

    /// <summary>Grid view kind; accepted and ignored.</summary>
    public enum View { GroupByBox }

    /// <summary>Visual style; accepted and ignored.</summary>
    public enum VisualStyle { Office2003, Office2007 }

    /// <summary>Which grid lines are drawn: all (Both) or Horizontal only.</summary>
    public enum GridLines { Both, Horizontal }
}
