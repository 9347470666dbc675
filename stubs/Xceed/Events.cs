// Stands in for Xceed's WinForms grid (Xceed Grid for .NET), which no package registry serves.
// Own code written from the callers: the grid's event arguments, delegates,
// enums and the small panes the callers read (row selector, fixed-column splitter).
using System;
using System.Collections;
using System.Windows.Forms;

namespace Xceed.Grid
{
    /// <summary>Raised by the grid (the sender) once for every data row it creates.</summary>
    public delegate void AddingDataRowEventHandler(object sender, AddingDataRowEventArgs e);

    public class AddingDataRowEventArgs : EventArgs
    {
        internal AddingDataRowEventArgs(DataRow dataRow) { DataRow = dataRow; }

        public DataRow DataRow { get; private set; }
    }

    /// <summary>Raised by an insertion row after its values became a new item of the source list.</summary>
    public delegate void RowInsertedEventHandler(object sender, RowInsertedEventArgs e);

    public class RowInsertedEventArgs : EventArgs
    {
        internal RowInsertedEventArgs(DataRow dataRow) { DataRow = dataRow; }

        /// <summary>The data row of the new item; its SourceObject is the item.</summary>
        public DataRow DataRow { get; private set; }
    }

    /// <summary>Raised per data row while the grid is grouped (it has a GroupByRow); GroupKeys[0] is the row's group.</summary>
    public delegate void QueryGroupKeysEventHandler(object sender, QueryGroupKeysEventArgs e);

    public class QueryGroupKeysEventArgs : EventArgs
    {
        internal QueryGroupKeysEventArgs(DataRow dataRow)
        {
            DataRow = dataRow;
            GroupKeys = new ArrayList { null };
        }

        public DataRow DataRow { get; private set; }

        public IList GroupKeys { get; private set; }
    }

    /// <summary>Raised by a cell (the sender) before its edit ends; Value still holds the old value.</summary>
    public delegate void LeavingEditEventHandler(object sender, LeavingEditEventArgs e);

    public class LeavingEditEventArgs : EventArgs
    {
        internal LeavingEditEventArgs(object newValue) { NewValue = newValue; }

        public object NewValue { get; private set; }
    }

    /// <summary>Raised by a cell (the sender) when it starts being edited; it is then the current cell.</summary>
    public delegate void EnteringEditEventHandler(object sender, EnteringEditEventArgs e);

    public class EnteringEditEventArgs : EventArgs
    {
        internal EnteringEditEventArgs() { }
    }

    public enum SortDirection
    {
        None,
        Ascending,
        Descending
    }

    [Flags]
    public enum GridScrollBars
    {
        None = 0,
        Horizontal = 1,
        Vertical = 2,
        ForcedHorizontal = 4,
        ForcedVertical = 8
    }

    /// <summary>Stored only: this grid has no fixed columns, so no splitter is drawn.</summary>
    public enum ShowFixedColumnSplitter
    {
        WhenFixedColumnsExist,
        Always,
        Never
    }

    /// <summary>The pane of row selectors at the left of the rows (the inner grid's row headers).</summary>
    public class RowSelectorPane
    {
        readonly DataGridView view;

        internal RowSelectorPane(DataGridView view) { this.view = view; }

        public bool Visible
        {
            get { return view.RowHeadersVisible; }
            set { view.RowHeadersVisible = value; }
        }

        public int Width
        {
            get { return view.RowHeadersWidth; }
        }
    }

    /// <summary>This grid has no fixed columns, so the splitter is never shown and takes no width.</summary>
    public class FixedColumnSplitter
    {
        internal FixedColumnSplitter() { }

        public bool Visible
        {
            get { return false; }
        }

        public int Width
        {
            get { return 0; }
        }
    }
}
