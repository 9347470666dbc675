// Stands in for Xceed's WinForms grid (Xceed Grid for .NET), which no package registry serves.
// Own code written from the callers: the grid's lists (columns, cells of a
// row, data rows, selected rows, sorted columns, fixed header rows).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Xceed.Grid.Collections
{
    /// <summary>The grid's columns. Adding a column whose FieldName is already present is ignored.</summary>
    public class ColumnList : IEnumerable<Column>
    {
        readonly GridControl grid;
        readonly List<Column> columns = new List<Column>();

        internal ColumnList(GridControl grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { return columns.Count; }
        }

        public Column this[int index]
        {
            get { return columns[index]; }
        }

        /// <summary>The column with this FieldName, or null.</summary>
        public Column this[string fieldName]
        {
            get
            {
                return columns.FirstOrDefault(c => c.FieldName == fieldName)
                    ?? columns.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
            }
        }

        public void Add(Column column)
        {
            if (column == null)
            {
                throw new ArgumentNullException("column");
            }
            if (columns.Contains(column) || columns.Any(c => c.FieldName == column.FieldName))
            {
                return;
            }
            columns.Add(column);
            column.Grid = grid;
            if (grid != null)
            {
                grid.OnColumnsChanged();
            }
        }

        /// <summary>The column shown at this position (hidden columns count too).</summary>
        public Column GetColumnAtVisibleIndex(int visibleIndex)
        {
            List<Column> ordered = DisplayOrder();
            if (visibleIndex < 0 || visibleIndex >= ordered.Count)
            {
                throw new ArgumentOutOfRangeException("visibleIndex");
            }
            return ordered[visibleIndex];
        }

        public IEnumerator<Column> GetEnumerator()
        {
            return columns.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal int IndexOf(Column column)
        {
            return columns.IndexOf(column);
        }

        internal void Remove(Column column)
        {
            if (columns.Remove(column))
            {
                column.Grid = null;
            }
        }

        internal List<Column> DisplayOrder()
        {
            return columns.Select((c, i) => new { c, i }).OrderBy(x => x.c.OrderKey).ThenBy(x => x.i).Select(x => x.c).ToList();
        }

        internal int DisplayPosition(Column column)
        {
            return DisplayOrder().IndexOf(column);
        }
    }

    /// <summary>The cells of a row, one per column of the grid, by index or FieldName.</summary>
    public class CellList : IEnumerable<Cell>
    {
        readonly CellRow row;

        internal CellList(CellRow row)
        {
            this.row = row;
        }

        public int Count
        {
            get { return row.Grid != null ? row.Grid.Columns.Count : 0; }
        }

        public Cell this[int index]
        {
            get
            {
                if (row.Grid == null)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                return row.GetCell(row.Grid.Columns[index]);
            }
        }

        /// <summary>The cell of the column with this FieldName, or null when there is no such column.</summary>
        public Cell this[string fieldName]
        {
            get
            {
                Column column = row.Grid != null ? row.Grid.Columns[fieldName] : null;
                return column != null ? row.GetCell(column) : null;
            }
        }

        public IEnumerator<Cell> GetEnumerator()
        {
            List<Cell> cells = new List<Cell>();
            if (row.Grid != null)
            {
                foreach (Column column in row.Grid.Columns)
                {
                    cells.Add(row.GetCell(column));
                }
            }
            return cells.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The grid's data rows, in the order of the source list.</summary>
    public class DataRowList : IEnumerable<DataRow>
    {
        readonly GridControl grid;

        internal DataRowList(GridControl grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { return grid.Rows.Count; }
        }

        public DataRow this[int index]
        {
            get { return grid.Rows[index]; }
        }

        /// <summary>Removes the row, and its item from the source list.</summary>
        public void Remove(DataRow dataRow)
        {
            grid.RemoveDataRow(dataRow);
        }

        public IEnumerator<DataRow> GetEnumerator()
        {
            return grid.Rows.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The selected rows, in display order. Changing the selection raises SelectedRowsChanged.</summary>
    public class SelectedRowList : IEnumerable<Row>
    {
        readonly GridControl grid;
        readonly List<Row> rows = new List<Row>();

        internal SelectedRowList(GridControl grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { grid.FlushSelectionRead(); return rows.Count; }
        }

        public Row this[int index]
        {
            get { grid.FlushSelectionRead(); return rows[index]; }
        }

        public void Clear()
        {
            grid.SetSelection(new List<Row>());
        }

        public IEnumerator<Row> GetEnumerator()
        {
            return ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal bool Contains(Row row)
        {
            grid.FlushSelectionRead();
            return rows.Contains(row);
        }

        internal List<Row> ToList()
        {
            grid.FlushSelectionRead();
            return rows.ToList();
        }

        /// <summary>The rows as last taken over, without reading the inner grid.</summary>
        internal List<Row> Raw
        {
            get { return rows; }
        }

        /// <summary>Replaces the content; true when the set of rows changed (not only their order).</summary>
        internal bool Replace(IEnumerable<Row> newRows)
        {
            List<Row> list = newRows.ToList();
            bool changed = !new HashSet<Row>(list).SetEquals(rows);
            rows.Clear();
            rows.AddRange(list);
            return changed;
        }
    }

    /// <summary>The columns the rows are sorted by, first key first.</summary>
    public class SortedColumnList : IEnumerable<Column>
    {
        readonly GridControl grid;
        readonly List<Column> columns = new List<Column>();

        internal SortedColumnList(GridControl grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { return columns.Count; }
        }

        public Column this[int index]
        {
            get { return columns[index]; }
        }

        /// <summary>Adds a sort key: ascending (true) or descending (false).</summary>
        public void Add(Column column, bool ascending)
        {
            column.SortDirection = ascending ? SortDirection.Ascending : SortDirection.Descending;
        }

        public void Clear()
        {
            foreach (Column column in columns)
            {
                column.SetSortDirectionOnly(SortDirection.None);
            }
            columns.Clear();
            grid.OnSortChanged();
        }

        public IEnumerator<Column> GetEnumerator()
        {
            return columns.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>Follows a column's SortDirection: kept (or appended) unless it is None.</summary>
        internal void Update(Column column)
        {
            if (column.SortDirection == SortDirection.None)
            {
                columns.Remove(column);
            }
            else if (!columns.Contains(column))
            {
                columns.Add(column);
            }
            grid.OnSortChanged();
        }

        internal void RemoveInternal(Column column)
        {
            columns.Remove(column);
        }
    }

    /// <summary>The rows fixed above the data rows. An InsertionRow added here is shown as the first row.</summary>
    public class RowList : IEnumerable<Row>
    {
        readonly GridControl grid;
        readonly List<Row> rows = new List<Row>();

        internal RowList(GridControl grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { return rows.Count; }
        }

        public Row this[int index]
        {
            get { return rows[index]; }
        }

        public void Add(Row row)
        {
            if (row == null || rows.Contains(row))
            {
                return;
            }
            rows.Add(row);
            row.Grid = grid;
            grid.OnFixedRowsChanged();
        }

        public IEnumerator<Row> GetEnumerator()
        {
            return rows.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void RemoveInternal(Row row)
        {
            if (rows.Remove(row))
            {
                row.Grid = null;
                grid.OnFixedRowsChanged();
            }
        }
    }
}
