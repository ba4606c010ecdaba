// Stand-in for the commercial Janus GridEX grid: a DataGridView that shows the columns of the
// designer's layout, flat or as a parent > child tree; only the members LabScheduler's UI calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    /// <summary>
    /// A grid bound to a DataTable, a DataSet table (its relations giving the child levels when
    /// Hierarchical) or a list, showing the columns of its DesignTimeLayout.
    /// </summary>
    public class GridEX : DataGridView
    {
        private object dataSource;
        private string dataMember;
        private InheritableBoolean allowEdit;
        private GridLines gridLines;
        private GridEXLayout designTimeLayout;

        /// <summary>
        /// Creates an empty grid with whole-row selection.
        /// </summary>
        public GridEX()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = SystemColors.Window;
            Tables = new List<GridEXTable> { new GridEXTable() };
        }

        /// <summary>Gets or sets the data: a DataTable, a DataSet (see DataMember) or a list.</summary>
        public new object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; RefreshRows(); }
        }

        /// <summary>Gets or sets the name of the DataSet table shown at the top level.</summary>
        public new string DataMember
        {
            get { return dataMember; }
            set { dataMember = value; RefreshRows(); }
        }

        /// <summary>Gets or sets the layout whose columns the grid shows.</summary>
        public GridEXLayout DesignTimeLayout
        {
            get { return designTimeLayout; }
            set
            {
                designTimeLayout = value;
                Tables = new List<GridEXTable> { value.ParseRootTable() };
                RefreshRows();
            }
        }

        /// <summary>Gets the top-level table (index 0) with its child tables.</summary>
        public List<GridEXTable> Tables { get; private set; }

        /// <summary>Gets or sets whether each row is followed by its child rows, level under level.</summary>
        public bool Hierarchical { get; set; }

        /// <summary>Gets or sets whether cells may be edited; False makes every column read-only.</summary>
        public InheritableBoolean AllowEdit
        {
            get { return allowEdit; }
            set { allowEdit = value; RefreshRows(); }
        }

        /// <summary>Gets or sets whether the column header row shows.</summary>
        public InheritableBoolean ColumnHeaders
        {
            get { return ColumnHeadersVisible ? InheritableBoolean.True : InheritableBoolean.False; }
            set { ColumnHeadersVisible = value != InheritableBoolean.False; }
        }

        /// <summary>Gets or sets the colour of the grid lines.</summary>
        public Color GridLineColor
        {
            get { return GridColor; }
            set { GridColor = value; }
        }

        /// <summary>Gets or sets which grid lines are drawn.</summary>
        public GridLines GridLines
        {
            get { return gridLines; }
            set
            {
                gridLines = value;
                CellBorderStyle = value == GridLines.Horizontal
                    ? DataGridViewCellBorderStyle.SingleHorizontal : DataGridViewCellBorderStyle.Single;
            }
        }

        /// <summary>Accepted and ignored.</summary>
        public ImageList ExternalImageList { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public bool GroupByBoxVisible { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public bool TreeLines { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public View View { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public VisualStyle VisualStyle { get; set; }

        /// <summary>Accepted and ignored.</summary>
        public GridEXFormatStyle RowFormatStyle { get; } = new GridEXFormatStyle();

        /// <summary>Accepted and ignored.</summary>
        public EditorsControlStyle EditorsControlStyle { get; } = new EditorsControlStyle();

        /// <summary>Gets the selected rows (at most one).</summary>
        public List<GridEXSelectedItem> SelectedItems
        {
            get
            {
                List<GridEXSelectedItem> items = new List<GridEXSelectedItem>();
                foreach (DataGridViewRow row in SelectedRows)
                {
                    if (row.Tag is GridEXRow)
                    {
                        items.Add(new GridEXSelectedItem((GridEXRow)row.Tag));
                    }
                }
                return items;
            }
        }

        /// <summary>Gets every row, in display order, after committing a pending cell edit.</summary>
        public GridEXRow[] GetRows()
        {
            if (IsCurrentCellInEditMode)
            {
                CommitEdit(DataGridViewDataErrorContexts.Commit);
                EndEdit();
            }
            List<GridEXRow> rows = new List<GridEXRow>();
            foreach (DataGridViewRow row in Rows)
            {
                rows.Add((GridEXRow)row.Tag);
            }
            return rows.ToArray();
        }

        /// <summary>A right mouse press selects the row under the mouse before any context menu opens.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            HitTestInfo hit = HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Right && hit.RowIndex >= 0)
            {
                int column = hit.ColumnIndex;
                if (column < 0 || !Columns[column].Visible)
                {
                    column = FirstVisibleColumn();
                }
                ClearSelection();
                if (column >= 0)
                {
                    CurrentCell = Rows[hit.RowIndex].Cells[column];
                }
                Rows[hit.RowIndex].Selected = true;
            }
            base.OnMouseDown(e);
        }

        internal static object ValueOf(object item, LayoutColumn column)
        {
            if (!column.Bound || item == null)
            {
                return null;
            }
            PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(column.DataMember ?? column.Key, true);
            object value = property == null ? null : property.GetValue(item);
            if (column.CheckBox)
            {
                string text = Convert.ToString(value);
                return text != "" && text != "0" && !text.Equals("False", StringComparison.OrdinalIgnoreCase);
            }
            return value;
        }

        private int FirstVisibleColumn()
        {
            foreach (DataGridViewColumn column in Columns)
            {
                if (column.Visible)
                {
                    return column.Index;
                }
            }
            return -1;
        }

        private void RefreshRows()
        {
            Rows.Clear();
            Columns.Clear();
            GridEXTable root = Tables[0];
            if (Hierarchical)
            {
                AddTreeColumns(root);
            }
            else
            {
                AddFlatColumns(root);
            }
            if (dataSource != null && ColumnCount > 0)
            {
                AddRows(Items(), root, 0);
            }
        }

        /// <summary>Every layout column, in layout order, so that a row's Cells[i] is layout column i.</summary>
        private void AddFlatColumns(GridEXTable table)
        {
            foreach (LayoutColumn layoutColumn in table.Columns)
            {
                DataGridViewColumn column = layoutColumn.CheckBox
                    ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                    : new DataGridViewTextBoxColumn();
                column.Name = layoutColumn.Key;
                column.HeaderText = layoutColumn.Caption ?? layoutColumn.Key;
                column.Visible = layoutColumn.Visible || layoutColumn.CardCaption;
                column.ReadOnly = layoutColumn.NoEdit || !layoutColumn.Bound || allowEdit == InheritableBoolean.False;
                if (layoutColumn.Width > 0)
                {
                    column.Width = layoutColumn.Width;
                }
                Columns.Add(column);
            }
        }

        /// <summary>As many read-only text columns as the widest level shows.</summary>
        private void AddTreeColumns(GridEXTable root)
        {
            for (int i = 0; ; i++)
            {
                LayoutColumn layoutColumn = ShownColumnAt(root, i);
                if (layoutColumn == null)
                {
                    return;
                }
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.HeaderText = layoutColumn.Caption ?? layoutColumn.Key;
                column.ReadOnly = true;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                if (layoutColumn.Width > 0)
                {
                    column.Width = layoutColumn.Width;
                }
                Columns.Add(column);
            }
        }

        private static LayoutColumn ShownColumnAt(GridEXTable table, int index)
        {
            List<LayoutColumn> shown = table.ShownColumns;
            if (index < shown.Count)
            {
                return shown[index];
            }
            foreach (GridEXTable child in table.ChildTables)
            {
                LayoutColumn column = ShownColumnAt(child, index);
                if (column != null)
                {
                    return column;
                }
            }
            return null;
        }

        private IEnumerable Items()
        {
            DataSet dataSet = dataSource as DataSet;
            if (dataSet != null)
            {
                return (string.IsNullOrEmpty(dataMember) ? dataSet.Tables[0] : dataSet.Tables[dataMember]).DefaultView;
            }
            DataTable table = dataSource as DataTable;
            if (table != null)
            {
                return table.DefaultView;
            }
            return (IEnumerable)dataSource;
        }

        private void AddRows(IEnumerable items, GridEXTable table, int level)
        {
            foreach (object item in items)
            {
                object[] values = new object[ColumnCount];
                if (Hierarchical)
                {
                    List<LayoutColumn> shown = table.ShownColumns;
                    for (int i = 0; i < shown.Count && i < values.Length; i++)
                    {
                        values[i] = ValueOf(item, shown[i]);
                    }
                    values[0] = new string(' ', level * 6) + values[0];
                }
                else
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = ValueOf(item, table.Columns[i]);
                    }
                }
                DataGridViewRow row = Rows[Rows.Add(values)];
                row.Tag = new GridEXRow(row, item, table, !Hierarchical);

                DataRowView view = item as DataRowView;
                if (Hierarchical && view != null)
                {
                    foreach (GridEXTable child in table.ChildTables)
                    {
                        if (!string.IsNullOrEmpty(child.DataMember)
                            && view.DataView.Table.ChildRelations.Contains(child.DataMember))
                        {
                            AddRows(view.CreateChildView(child.DataMember), child, level + 1);
                        }
                    }
                }
            }
        }
    }
}
