// Stands in for Xceed's WinForms grid (Xceed Grid for .NET), which no package registry serves.
// Own code written from the callers: a GridControl that hosts a DataGridView
// and shows, edits, sorts and selects the items of a bound list.
//
// Binding rules the callers rely on:
// - Setting DataSource creates one bound column per item property at once (even inside BeginInit);
//   columns added by the caller stay unbound and keep their values per row.
// - Rows are created at the outermost EndInit (or at once outside BeginInit/EndInit), raising
//   AddingDataRow (sender: the grid) once per row; a list that reports changes (IBindingList) adds
//   and removes rows as items are added and removed, raising AddingDataRow for each new row.
// - Handlers on the DataRowTemplate's cells and rows are raised by every data row.
// - DataRows.Remove(row) also removes the row's item from the source list.
// - An InsertionRow in FixedHeaderRows is shown as the first row; what is typed there becomes a new
//   item of the source list when the user leaves the row, and RowInserted is raised.
// - Rows are sorted by the cell values (after AddingDataRow) of SortedColumns; clicking a column
//   title sorts by that column. Selection changes, by the user or by code, raise SelectedRowsChanged.
// - A grid with a GroupByRow in FixedHeaderRows and a QueryGroupKeys handler is grouped: after
//   sorting, QueryGroupKeys is raised once per data row (GroupKeys[0] starts as null), the rows are
//   grouped by GroupKeys[0], groups in the order of their first row, and each group is shown under a
//   read-only line with its key. The GroupByRow itself is not drawn (no grouping by dragging).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xceed.Editors;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;

namespace Xceed.Grid
{
    public class GridControl : Control, ISupportInitialize
    {
        static readonly Color InsertionBackColor = Color.FromArgb(255, 255, 225);

        readonly GridView view;
        readonly ColumnList columns;
        readonly RowList fixedHeaderRows;
        readonly SelectedRowList selectedRows;
        readonly DataRowList dataRows;
        readonly SortedColumnList sortedColumns;
        readonly RowSelectorPane rowSelectorPane;
        readonly FixedColumnSplitter fixedColumnSplitter = new FixedColumnSplitter();
        readonly HashSet<Control> hookedEditors = new HashSet<Control>();

        /// <summary>One data row per item, in the order of the source list.</summary>
        internal readonly List<DataRow> Rows = new List<DataRow>();
        /// <summary>The data rows in sorted order, hidden ones included.</summary>
        List<DataRow> sorted = new List<DataRow>();
        /// <summary>The rows shown by the inner grid (after the insertion row, if any).</summary>
        List<DataRow> display = new List<DataRow>();
        /// <summary>The group key of each data row while the grid is grouped.</summary>
        readonly Dictionary<DataRow, object> groupKeys = new Dictionary<DataRow, object>();
        /// <summary>The rows of the inner grid after the insertion row: display's rows, with a GroupLine before each group.</summary>
        List<object> lines = new List<object>();
        Font groupFont;

        DataRow template;
        object dataSource;
        IList list;
        Type itemType;
        int initDepth;
        bool columnsDirty;
        bool rowsDirty;
        bool sortDirty;
        /// <summary>Above zero while the grid itself changes the inner grid, whose events are then ignored.</summary>
        int syncing;
        Row currentRow;
        Column currentColumn;
        SelectionMode selectionMode = SelectionMode.MultiExtended;
        GridScrollBars scrollBars = GridScrollBars.Horizontal | GridScrollBars.Vertical;
        bool singleClickEdit;
        bool selectionReadPending;

        public GridControl()
        {
            view = new GridView(this);
            columns = new ColumnList(this);
            fixedHeaderRows = new RowList(this);
            selectedRows = new SelectedRowList(this);
            dataRows = new DataRowList(this);
            sortedColumns = new SortedColumnList(this);
            rowSelectorPane = new RowSelectorPane(view);
            DataRowTemplate = new DataRow();
            SetStyle(ControlStyles.ResizeRedraw, true);
            // The keyboard focus belongs to the inner grid.
            SetStyle(ControlStyles.Selectable, false);

            view.CellFormatting += OnCellFormatting;
            view.DataError += OnDataError;
            view.CellBeginEdit += OnCellBeginEdit;
            view.CellValidating += OnCellValidating;
            view.CellDoubleClick += (s, e) => RaiseOnDataCell(e.RowIndex, e.ColumnIndex, c => c.RaiseDoubleClick(EventArgs.Empty));
            view.CellMouseEnter += (s, e) => RaiseOnDataCell(e.RowIndex, e.ColumnIndex, c => c.RaiseMouseEnter(EventArgs.Empty));
            view.CellMouseLeave += (s, e) => RaiseOnDataCell(e.RowIndex, e.ColumnIndex, c => c.RaiseMouseLeave(EventArgs.Empty));
            view.CellMouseMove += (s, e) => RaiseOnDataCell(e.RowIndex, e.ColumnIndex, c => c.RaiseMouseMove(new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta)));
            view.KeyDown += OnViewKeyDown;
            view.SelectionChanged += OnViewSelectionChanged;
            view.CurrentCellChanged += OnViewCurrentCellChanged;
            view.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            view.ColumnWidthChanged += OnViewColumnWidthChanged;
            view.EditingControlShowing += OnEditingControlShowing;
            // The inner grid covers this control; pass its mouse events on so that tool tips and
            // handlers set on the grid itself work.
            view.MouseEnter += (s, e) => OnMouseEnter(e);
            view.MouseLeave += (s, e) => OnMouseLeave(e);
            view.MouseMove += (s, e) => OnMouseMove(Translate(e));
            view.MouseDown += (s, e) => OnMouseDown(Translate(e));
            view.MouseUp += (s, e) => OnMouseUp(Translate(e));
            Controls.Add(view);
            LayoutView();
        }

        #region Public surface

        public event AddingDataRowEventHandler AddingDataRow;

        /// <summary>Raised once per data row after sorting while the grid has a GroupByRow; GroupKeys[0] is the row's group.</summary>
        public event QueryGroupKeysEventHandler QueryGroupKeys;

        public event EventHandler SelectedRowsChanged;

        /// <summary>The list shown: an IList, IListSource or other enumerable of items; null shows nothing.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                BeginInit();
                try
                {
                    IBindingList oldList = list as IBindingList;
                    if (oldList != null)
                    {
                        oldList.ListChanged -= OnListChanged;
                    }
                    dataSource = value;
                    list = ResolveList(value);
                    itemType = list != null ? ItemType(list) : null;
                    IBindingList newList = list as IBindingList;
                    if (newList != null)
                    {
                        newList.ListChanged += OnListChanged;
                    }
                    BindColumns();
                    rowsDirty = true;
                }
                finally
                {
                    EndInit();
                }
            }
        }

        public ColumnList Columns
        {
            get { return columns; }
        }

        /// <summary>The row whose cell and row handlers every data row also raises. Never null.</summary>
        public DataRow DataRowTemplate
        {
            get { return template; }
            set
            {
                if (template != null && template != value)
                {
                    template.Grid = null;
                }
                template = value ?? new DataRow();
                template.IsTemplate = true;
                template.Grid = this;
            }
        }

        /// <summary>Rows fixed above the data rows. Column titles are always shown; an InsertionRow added here is the first row.</summary>
        public RowList FixedHeaderRows
        {
            get { return fixedHeaderRows; }
        }

        public RowSelectorPane RowSelectorPane
        {
            get { return rowSelectorPane; }
        }

        public FixedColumnSplitter FixedColumnSplitter
        {
            get { return fixedColumnSplitter; }
        }

        public SelectedRowList SelectedRows
        {
            get { return selectedRows; }
        }

        public DataRowList DataRows
        {
            get { return dataRows; }
        }

        public SortedColumnList SortedColumns
        {
            get { return sortedColumns; }
        }

        /// <summary>All data rows in sorted order.</summary>
        public ReadOnlyCollection<DataRow> GetSortedDataRows(bool recursive)
        {
            return new ReadOnlyCollection<DataRow>(sorted.ToList());
        }

        /// <summary>
        /// The current cell. When the inner grid has none: the insertion row's first cell if there is
        /// an insertion row, else the DataRowTemplate's first cell (null only without columns).
        /// </summary>
        public Cell CurrentCell
        {
            get
            {
                Cell cell = CurrentCellOrNull;
                if (cell != null || columns.Count == 0)
                {
                    return cell;
                }
                Column first = columns.DisplayOrder().FirstOrDefault(c => c.Visible) ?? columns[0];
                InsertionRow insertion = Insertion;
                return insertion != null ? insertion.GetCell(first) : template.GetCell(first);
            }
        }

        /// <summary>Kept; the user moves between cells with the keyboard and mouse as usual.</summary>
        public bool AllowCellNavigation { get; set; }

        public SelectionMode SelectionMode
        {
            get { return selectionMode; }
            set
            {
                selectionMode = value;
                // MultiSimple gets the same Ctrl and Shift clicking as MultiExtended, and None
                // still lets the user select a single row, just as One does. The WinForms
                // SelectionMode values mean otherwise: MultiSimple toggles a row on each plain
                // click, and None allows no selection at all.
                view.MultiSelect = value == SelectionMode.MultiSimple || value == SelectionMode.MultiExtended;
            }
        }

        /// <summary>Kept; the inner grid draws its own focus cue.</summary>
        public bool ShowFocusRectangle { get; set; }

        /// <summary>Kept; the grid is always drawn in the system's style.</summary>
        public Xceed.UI.UIStyle UIStyle { get; set; }

        /// <summary>True starts editing a cell as soon as it is clicked.</summary>
        public bool SingleClickEdit
        {
            get { return singleClickEdit; }
            set
            {
                singleClickEdit = value;
                view.EditMode = value ? DataGridViewEditMode.EditOnEnter : DataGridViewEditMode.EditOnKeystrokeOrF2;
            }
        }

        /// <summary>Which scroll bars may appear (a forced one is shown whenever it may be needed).</summary>
        public GridScrollBars ScrollBars
        {
            get { return scrollBars; }
            set
            {
                scrollBars = value;
                bool horizontal = (value & (GridScrollBars.Horizontal | GridScrollBars.ForcedHorizontal)) != 0;
                bool vertical = (value & (GridScrollBars.Vertical | GridScrollBars.ForcedVertical)) != 0;
                view.ScrollBars = horizontal && vertical ? System.Windows.Forms.ScrollBars.Both
                    : horizontal ? System.Windows.Forms.ScrollBars.Horizontal
                    : vertical ? System.Windows.Forms.ScrollBars.Vertical
                    : System.Windows.Forms.ScrollBars.None;
            }
        }

        /// <summary>The area left for the row selectors and columns: inside the border, without the vertical scroll bar.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle area = ViewBounds();
                area.Width = Math.Max(0, area.Width - view.VerticalScrollBarWidth);
                return area;
            }
        }

        public void BeginInit()
        {
            initDepth++;
        }

        /// <summary>At the outermost EndInit the rows are created (raising AddingDataRow), sorted and shown.</summary>
        public void EndInit()
        {
            if (initDepth == 0)
            {
                return;
            }
            initDepth--;
            Changed();
        }

        #endregion

        #region Layout and painting

        Rectangle ViewBounds()
        {
            Rectangle area = ClientRectangle;
            area.Inflate(-1, -1);
            area.Width = Math.Max(0, area.Width);
            area.Height = Math.Max(0, area.Height);
            return area;
        }

        void LayoutView()
        {
            Rectangle area = ViewBounds();
            if (view.Bounds != area)
            {
                view.Bounds = area;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Laid out before SizeChanged handlers run, so that they see the new DisplayRectangle.
            LayoutView();
            base.OnSizeChanged(e);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            LayoutView();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            view.Focus();
        }

        MouseEventArgs Translate(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + view.Left, e.Y + view.Top, e.Delta);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The inner grid's own changes while it is torn down are not the user's.
                syncing++;
                IBindingList bindingList = list as IBindingList;
                if (bindingList != null)
                {
                    bindingList.ListChanged -= OnListChanged;
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Model

        internal GridView View
        {
            get { return view; }
        }

        internal InsertionRow Insertion
        {
            get { return fixedHeaderRows.OfType<InsertionRow>().FirstOrDefault(); }
        }

        /// <summary>Rows of the inner grid before the first data row: 1 with an insertion row.</summary>
        int Offset
        {
            get { return Insertion != null ? 1 : 0; }
        }

        internal static IList ResolveList(object dataSource)
        {
            IListSource listSource = dataSource as IListSource;
            if (listSource != null)
            {
                dataSource = listSource.GetList();
            }
            IList result = dataSource as IList;
            if (result != null)
            {
                return result;
            }
            IEnumerable enumerable = dataSource as IEnumerable;
            if (enumerable != null && !(dataSource is string))
            {
                return enumerable.Cast<object>().ToList();
            }
            return null;
        }

        internal static Type ItemType(IList items)
        {
            Type listType = items.GetType();
            if (listType.IsArray && listType.GetElementType() != typeof(object))
            {
                return listType.GetElementType();
            }
            foreach (Type type in new[] { listType }.Concat(listType.GetInterfaces()))
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                    && type.GetGenericArguments()[0] != typeof(object))
                {
                    return type.GetGenericArguments()[0];
                }
            }
            foreach (object item in items)
            {
                if (item != null)
                {
                    return item.GetType();
                }
            }
            return null;
        }

        internal static PropertyDescriptorCollection ItemProperties(IList items)
        {
            ITypedList typedList = items as ITypedList;
            if (typedList != null)
            {
                return typedList.GetItemProperties(null);
            }
            Type type = ItemType(items);
            return type == null ? PropertyDescriptorCollection.Empty
                : TypeDescriptor.GetProperties(type, new Attribute[] { BrowsableAttribute.Yes });
        }

        /// <summary>Keeps one bound column per item property: stale ones go, new ones are appended.</summary>
        void BindColumns()
        {
            PropertyDescriptorCollection properties = list != null ? ItemProperties(list) : PropertyDescriptorCollection.Empty;
            foreach (Column column in columns.ToList())
            {
                if (column.Property == null)
                {
                    continue;
                }
                PropertyDescriptor property = properties.Cast<PropertyDescriptor>().FirstOrDefault(p => p.Name == column.FieldName);
                if (property != null)
                {
                    column.Property = property;
                }
                else
                {
                    columns.Remove(column);
                    sortedColumns.RemoveInternal(column);
                    columnsDirty = true;
                }
            }
            foreach (PropertyDescriptor property in properties)
            {
                if (!columns.Any(c => c.FieldName == property.Name))
                {
                    Column column = new Column(property.Name, property.PropertyType);
                    column.Property = property;
                    columns.Add(column);
                }
            }
            sortDirty = true;
        }

        /// <summary>Applies pending changes unless inside BeginInit/EndInit.</summary>
        void Changed()
        {
            if (initDepth > 0)
            {
                return;
            }
            for (int pass = 0; pass < 10 && (rowsDirty || sortDirty); pass++)
            {
                initDepth++;
                try
                {
                    if (rowsDirty)
                    {
                        rowsDirty = false;
                        BuildRows();
                        sortDirty = true;
                    }
                    if (sortDirty)
                    {
                        sortDirty = false;
                        SortRows();
                    }
                }
                finally
                {
                    initDepth--;
                }
            }
            SyncView();
        }

        void BuildRows()
        {
            foreach (DataRow row in Rows)
            {
                row.Grid = null;
            }
            Rows.Clear();
            if (list == null)
            {
                return;
            }
            foreach (object item in list)
            {
                Rows.Add(new DataRow(this, item));
            }
            foreach (DataRow row in Rows.ToList())
            {
                OnAddingDataRow(row);
            }
        }

        void OnAddingDataRow(DataRow row)
        {
            AddingDataRowEventHandler handler = AddingDataRow;
            if (handler != null)
            {
                handler(this, new AddingDataRowEventArgs(row));
            }
        }

        void SortRows()
        {
            List<Column> keys = sortedColumns.Where(c => c.Grid == this && c.SortDirection != SortDirection.None).ToList();
            List<DataRow> rows = Rows.ToList();
            if (keys.Count > 0)
            {
                int[] order = Enumerable.Range(0, rows.Count).ToArray();
                Array.Sort(order, (a, b) =>
                {
                    foreach (Column key in keys)
                    {
                        int result = CompareValues(rows[a].GetCell(key).Value, rows[b].GetCell(key).Value);
                        if (result != 0)
                        {
                            return key.SortDirection == SortDirection.Descending ? -result : result;
                        }
                    }
                    return a.CompareTo(b);
                });
                rows = order.Select(i => rows[i]).ToList();
            }
            groupKeys.Clear();
            QueryGroupKeysEventHandler handler = QueryGroupKeys;
            if (handler != null && fixedHeaderRows.OfType<GroupByRow>().Any())
            {
                foreach (DataRow row in rows)
                {
                    QueryGroupKeysEventArgs args = new QueryGroupKeysEventArgs(row);
                    handler(this, args);
                    groupKeys[row] = args.GroupKeys.Count > 0 ? args.GroupKeys[0] : null;
                }
                // GroupBy keeps the groups in the order of their first row and the rows in theirs.
                rows = rows.GroupBy(r => groupKeys[r]).SelectMany(g => g).ToList();
            }
            sorted = rows;
        }

        /// <summary>The rows shown, with a GroupLine before each group while the grid is grouped.</summary>
        List<object> Lines(List<DataRow> rows)
        {
            List<object> result = new List<object>();
            GroupLine group = null;
            foreach (DataRow row in rows)
            {
                object key;
                if (groupKeys.TryGetValue(row, out key) && (group == null || !Equals(group.Key, key)))
                {
                    group = new GroupLine(key);
                    result.Add(group);
                }
                result.Add(row);
            }
            return result;
        }

        static int CompareValues(object a, object b)
        {
            if (a == null || a == DBNull.Value)
            {
                return b == null || b == DBNull.Value ? 0 : -1;
            }
            if (b == null || b == DBNull.Value)
            {
                return 1;
            }
            string textA = a as string;
            string textB = b as string;
            if (textA != null && textB != null)
            {
                return string.Compare(textA, textB, StringComparison.CurrentCulture);
            }
            IComparable comparable = a as IComparable;
            if (comparable != null && a.GetType() == b.GetType())
            {
                return comparable.CompareTo(b);
            }
            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (initDepth > 0)
            {
                rowsDirty = true;
                return;
            }
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    if (Rows.Count + 1 == list.Count && e.NewIndex >= 0 && e.NewIndex < list.Count)
                    {
                        DataRow row = new DataRow(this, list[e.NewIndex]);
                        Rows.Insert(e.NewIndex, row);
                        initDepth++;
                        try
                        {
                            OnAddingDataRow(row);
                        }
                        finally
                        {
                            initDepth--;
                        }
                        sortDirty = true;
                    }
                    else
                    {
                        rowsDirty = true;
                    }
                    break;
                case ListChangedType.ItemDeleted:
                    if (Rows.Count == list.Count + 1 && e.NewIndex >= 0 && e.NewIndex < Rows.Count)
                    {
                        DetachRow(Rows[e.NewIndex]);
                    }
                    else if (Rows.Count != list.Count)
                    {
                        rowsDirty = true;
                    }
                    break;
                case ListChangedType.ItemChanged:
                    view.Invalidate();
                    return;
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    BindColumns();
                    rowsDirty = true;
                    break;
                default:
                    rowsDirty = true;
                    break;
            }
            Changed();
        }

        void DetachRow(DataRow row)
        {
            Rows.Remove(row);
            sorted.Remove(row);
            row.Grid = null;
        }

        internal void RemoveDataRow(DataRow row)
        {
            if (row == null || row.Grid != this || row.IsTemplate)
            {
                return;
            }
            object item = row.SourceObject;
            if (list != null && !list.IsReadOnly && !list.IsFixedSize && list.Contains(item))
            {
                // A list that reports changes removes the row through OnListChanged.
                list.Remove(item);
            }
            if (Rows.Contains(row))
            {
                DetachRow(row);
            }
            Changed();
        }

        /// <summary>Turns the insertion row's values into a new item of the source list.</summary>
        internal void CommitInsertion()
        {
            InsertionRow insertion = Insertion;
            if (insertion == null)
            {
                return;
            }
            Cell current = CurrentCellOrNull;
            if (view.IsCurrentCellInEditMode && current != null && current.ParentRow == insertion)
            {
                view.EndEdit();
            }
            if (!insertion.Dirty || list == null)
            {
                return;
            }

            object item = null;
            bool addedByList = false;
            ConstructorInfo constructor = itemType != null ? itemType.GetConstructor(Type.EmptyTypes) : null;
            if (constructor != null && !list.IsReadOnly && !list.IsFixedSize)
            {
                item = constructor.Invoke(null);
            }
            else if (list is IBindingList && ((IBindingList)list).AllowNew)
            {
                item = ((IBindingList)list).AddNew();
                addedByList = true;
            }
            if (item == null)
            {
                return;
            }
            foreach (Column column in columns)
            {
                object value = insertion.GetCell(column).StoredValue;
                if (column.Property != null && !column.Property.IsReadOnly && value != null)
                {
                    column.Property.SetValue(item, value);
                }
            }
            if (addedByList)
            {
                ICancelAddNew cancelAddNew = list as ICancelAddNew;
                if (cancelAddNew != null)
                {
                    cancelAddNew.EndNew(list.IndexOf(item));
                }
            }
            else
            {
                list.Add(item);
            }

            DataRow row = Rows.FirstOrDefault(r => ReferenceEquals(r.SourceObject, item));
            if (row == null)
            {
                // The list does not report additions.
                row = new DataRow(this, item);
                Rows.Add(row);
                initDepth++;
                try
                {
                    OnAddingDataRow(row);
                }
                finally
                {
                    initDepth--;
                }
            }
            foreach (Column column in columns)
            {
                object value = insertion.GetCell(column).StoredValue;
                if (column.Property == null && value != null)
                {
                    row.GetCell(column).StoredValue = value;
                }
            }
            insertion.Clear();
            sortDirty = true;
            Changed();
            insertion.RaiseRowInserted(new RowInsertedEventArgs(row));
        }

        internal void OnColumnsChanged()
        {
            columnsDirty = true;
            Changed();
        }

        internal void OnColumnChanged(Column column, bool structure)
        {
            if (structure)
            {
                columnsDirty = true;
                Changed();
            }
            else if (initDepth == 0 && !columnsDirty)
            {
                syncing++;
                try
                {
                    ApplyColumns();
                }
                finally
                {
                    syncing--;
                }
            }
        }

        internal void OnSortChanged()
        {
            sortDirty = true;
            Changed();
        }

        internal void OnRowVisibilityChanged(Row row)
        {
            Changed();
        }

        internal void OnFixedRowsChanged()
        {
            columnsDirty = true;
            Changed();
        }

        #endregion

        #region Selection and current cell

        internal void SetRowSelected(Row row, bool value)
        {
            DataRow dataRow = row as DataRow;
            if (dataRow == null || dataRow.Grid != this || dataRow.IsTemplate)
            {
                return;
            }
            List<Row> rows = selectedRows.ToList();
            if (value)
            {
                if (!dataRow.CanBeSelected)
                {
                    return;
                }
                if (!view.MultiSelect)
                {
                    rows.Clear();
                }
                if (!rows.Contains(dataRow))
                {
                    rows.Add(dataRow);
                }
            }
            else
            {
                rows.Remove(dataRow);
            }
            SetSelection(rows);
        }

        internal void SetSelection(List<Row> rows)
        {
            selectionReadPending = false;
            bool changed = selectedRows.Replace(OrderForSelection(rows));
            syncing++;
            try
            {
                ApplySelectionToView();
            }
            finally
            {
                syncing--;
            }
            if (changed)
            {
                OnSelectedRowsChanged();
            }
        }

        IEnumerable<Row> OrderForSelection(IEnumerable<Row> rows)
        {
            if (initDepth > 0)
            {
                return rows.Distinct().ToList();
            }
            Dictionary<DataRow, int> positions = PositionsInDisplay();
            return rows.OfType<DataRow>().Where(r => r.CanBeSelected && positions.ContainsKey(r))
                .Distinct().OrderBy(r => positions[r]).Cast<Row>().ToList();
        }

        Dictionary<DataRow, int> PositionsInDisplay()
        {
            Dictionary<DataRow, int> positions = new Dictionary<DataRow, int>();
            for (int i = 0; i < display.Count; i++)
            {
                positions[display[i]] = i;
            }
            return positions;
        }

        void ApplySelectionToView()
        {
            HashSet<Row> wanted = new HashSet<Row>(selectedRows.Raw);
            int offset = Offset;
            for (int i = 0; i < view.Rows.Count; i++)
            {
                bool selected = i >= offset && i - offset < lines.Count && wanted.Contains(lines[i - offset] as Row);
                if (view.Rows[i].Selected != selected)
                {
                    view.Rows[i].Selected = selected;
                }
            }
        }

        void OnSelectedRowsChanged()
        {
            EventHandler handler = SelectedRowsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        void OnViewSelectionChanged(object sender, EventArgs e)
        {
            if (syncing > 0)
            {
                return;
            }
            // One click changes the inner grid's selection row by row; the grid's selection is read
            // once it is done (or earlier, as soon as anyone asks for it).
            if (!view.IsHandleCreated)
            {
                ReadSelectionFromView();
            }
            else if (!selectionReadPending)
            {
                selectionReadPending = true;
                view.BeginInvoke((MethodInvoker)FlushSelectionRead);
            }
        }

        /// <summary>Takes over a selection the user made in the inner grid that was not read yet.</summary>
        internal void FlushSelectionRead()
        {
            if (selectionReadPending && syncing == 0)
            {
                selectionReadPending = false;
                ReadSelectionFromView();
            }
        }

        void ReadSelectionFromView()
        {
            List<Row> rows = new List<Row>();
            syncing++;
            try
            {
                foreach (DataGridViewRow viewRow in view.SelectedRows)
                {
                    DataRow row = RowAtView(viewRow.Index) as DataRow;
                    if (row == null)
                    {
                        continue;
                    }
                    if (!row.CanBeSelected)
                    {
                        viewRow.Selected = false;
                        continue;
                    }
                    rows.Add(row);
                }
            }
            finally
            {
                syncing--;
            }
            if (selectedRows.Replace(OrderForSelection(rows)))
            {
                OnSelectedRowsChanged();
            }
        }

        void OnViewCurrentCellChanged(object sender, EventArgs e)
        {
            if (syncing > 0)
            {
                return;
            }
            Row previous = currentRow;
            UpdateCurrentFromView();
            InsertionRow insertion = Insertion;
            if (previous != null && previous == insertion && currentRow != insertion && insertion.Dirty)
            {
                // The user left the insertion row: its values become a new item once the inner grid
                // has finished moving.
                if (view.IsHandleCreated)
                {
                    view.BeginInvoke((MethodInvoker)CommitInsertion);
                }
                else
                {
                    CommitInsertion();
                }
            }
        }

        /// <summary>
        /// Runs a change the inner grid makes on its own (creating its handle, rebinding), which moves
        /// its current cell and selection; afterwards the grid's current cell and selection are shown again.
        /// </summary>
        internal void RunViewOwnChange(Action change)
        {
            syncing++;
            try
            {
                change();
                RestoreCurrentCell();
                ApplySelectionToView();
                UpdateCurrentFromView();
            }
            finally
            {
                syncing--;
            }
        }

        void UpdateCurrentFromView()
        {
            Point address = view.CurrentCellAddress;
            currentRow = address.Y >= 0 ? RowAtView(address.Y) : null;
            currentColumn = address.X >= 0 ? ColumnAtView(address.X) : null;
        }

        internal Cell CurrentCellOrNull
        {
            get
            {
                Point address = view.CurrentCellAddress;
                return address.X < 0 || address.Y < 0 ? null : ModelCellAt(address.Y, address.X);
            }
        }

        internal void EnterEdit(Cell cell)
        {
            int column = ViewColumnOf(cell.ParentColumn);
            int row = ViewRowOf(cell.ParentRow);
            if (column < 0 || row < 0 || column >= view.Columns.Count || row >= view.Rows.Count || !view.Columns[column].Visible)
            {
                throw new InvalidOperationException("The cell is not shown, so it cannot be edited.");
            }
            if (view.CurrentCellAddress != new Point(column, row))
            {
                view.CurrentCell = view[column, row];
                if (view.CurrentCellAddress != new Point(column, row))
                {
                    throw new InvalidOperationException("The current cell could not be left.");
                }
            }
            view.BeginEdit(true);
        }

        internal void LeaveEdit(Cell cell, bool commit)
        {
            if (!view.IsCurrentCellInEditMode || CurrentCellOrNull != cell)
            {
                return;
            }
            if (commit)
            {
                view.EndEdit();
            }
            else
            {
                view.CancelEdit();
                if (view.IsCurrentCellInEditMode)
                {
                    view.EndEdit();
                }
            }
        }

        internal void EndEditOfRow(CellRow row)
        {
            Cell current = CurrentCellOrNull;
            if (view.IsCurrentCellInEditMode && current != null && current.ParentRow == row)
            {
                view.EndEdit();
            }
        }

        #endregion

        #region Inner grid

        int ViewRowOf(Row row)
        {
            if (row == null)
            {
                return -1;
            }
            if (row is InsertionRow)
            {
                return row == Insertion ? 0 : -1;
            }
            int index = row is DataRow ? lines.IndexOf(row) : -1;
            return index < 0 ? -1 : index + Offset;
        }

        Row RowAtView(int viewRow)
        {
            int offset = Offset;
            if (offset == 1 && viewRow == 0)
            {
                return Insertion;
            }
            int index = viewRow - offset;
            return index >= 0 && index < lines.Count ? lines[index] as DataRow : null;
        }

        GroupLine GroupLineAtView(int viewRow)
        {
            int index = viewRow - Offset;
            return index >= 0 && index < lines.Count ? lines[index] as GroupLine : null;
        }

        int ViewColumnOf(Column column)
        {
            for (int i = 0; i < view.Columns.Count; i++)
            {
                if (view.Columns[i].Tag == column)
                {
                    return i;
                }
            }
            return -1;
        }

        Column ColumnAtView(int viewColumn)
        {
            return viewColumn >= 0 && viewColumn < view.Columns.Count ? view.Columns[viewColumn].Tag as Column : null;
        }

        /// <summary>The model cell behind a cell of the inner grid, or null.</summary>
        internal Cell ModelCellAt(int viewRow, int viewColumn)
        {
            Column column = ColumnAtView(viewColumn);
            CellRow row = RowAtView(viewRow) as CellRow;
            return column != null && row != null ? row.GetCell(column) : null;
        }

        void RaiseOnDataCell(int viewRow, int viewColumn, Action<DataCell> raise)
        {
            if (RowAtView(viewRow) is DataRow)
            {
                DataCell cell = ModelCellAt(viewRow, viewColumn) as DataCell;
                if (cell != null)
                {
                    raise(cell);
                }
            }
        }

        /// <summary>Brings the inner grid in line with the model: columns, rows, selection, current cell.</summary>
        void SyncView()
        {
            if (initDepth > 0)
            {
                return;
            }
            FlushSelectionRead();
            List<DataRow> newDisplay = sorted.Where(r => r.Visible && r.Grid == this).ToList();
            bool changed;
            syncing++;
            try
            {
                if (view.IsCurrentCellInEditMode && (columnsDirty || !newDisplay.SequenceEqual(display)))
                {
                    if (!view.EndEdit())
                    {
                        view.CancelEdit();
                    }
                }
                if (columnsDirty)
                {
                    columnsDirty = false;
                    RebuildViewColumns();
                }
                ApplyColumns();
                display = newDisplay;
                lines = Lines(display);
                int offset = Offset;
                int wanted = view.Columns.Count == 0 ? 0 : lines.Count + offset;
                while (view.Rows.Count > wanted)
                {
                    view.Rows.RemoveAt(view.Rows.Count - 1);
                }
                if (view.Rows.Count < wanted)
                {
                    view.Rows.Add(wanted - view.Rows.Count);
                }
                if (offset == 1 && view.Rows.Count > 0)
                {
                    view.Rows[0].Frozen = true;
                    view.Rows[0].HeaderCell.Value = "*";
                }
                for (int i = offset; i < view.Rows.Count; i++)
                {
                    bool groupLine = lines[i - offset] is GroupLine;
                    if (view.Rows[i].ReadOnly != groupLine)
                    {
                        view.Rows[i].ReadOnly = groupLine;
                    }
                }
                RestoreCurrentCell();
                changed = selectedRows.Replace(OrderForSelection(selectedRows.Raw.ToList()));
                ApplySelectionToView();
                UpdateCurrentFromView();
            }
            finally
            {
                syncing--;
            }
            view.Invalidate();
            if (changed)
            {
                OnSelectedRowsChanged();
            }
        }

        void RestoreCurrentCell()
        {
            int row = ViewRowOf(currentRow);
            if (row < 0 || currentColumn == null)
            {
                return;
            }
            int column = ViewColumnOf(currentColumn);
            if (column < 0 || !view.Columns[column].Visible)
            {
                Column first = columns.DisplayOrder().FirstOrDefault(c => c.Visible);
                column = first != null ? ViewColumnOf(first) : -1;
            }
            if (column < 0 || view.CurrentCellAddress == new Point(column, row))
            {
                return;
            }
            try
            {
                view.CurrentCell = view[column, row];
            }
            catch (InvalidOperationException)
            {
            }
        }

        void RebuildViewColumns()
        {
            view.Rows.Clear();
            view.Columns.Clear();
            // The inner grid's columns are kept in display order (VisibleIndex), so that no runtime's
            // handling of DisplayIndex matters.
            foreach (Column column in columns.DisplayOrder())
            {
                view.Columns.Add(CreateViewColumn(column));
            }
        }

        static DataGridViewColumn CreateViewColumn(Column column)
        {
            DataGridViewColumn viewColumn;
            ComboSource combo = column.Combo;
            if (combo != null)
            {
                DataGridViewComboBoxColumn comboColumn = new DataGridViewComboBoxColumn();
                comboColumn.CellTemplate = new ComboViewCell();
                comboColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                comboColumn.DataSource = combo.Items();
                comboColumn.ValueMember = "Value";
                comboColumn.DisplayMember = "Text";
                viewColumn = comboColumn;
            }
            else if (column.IsImage)
            {
                DataGridViewImageColumn imageColumn = new DataGridViewImageColumn();
                imageColumn.CellTemplate = new ImageViewCell();
                imageColumn.DefaultCellStyle.NullValue = null;
                viewColumn = imageColumn;
            }
            else if (column.IsCheckBox)
            {
                DataGridViewCheckBoxColumn checkColumn = new DataGridViewCheckBoxColumn();
                checkColumn.CellTemplate = new CheckViewCell();
                checkColumn.ThreeState = column.DataType == typeof(bool?);
                viewColumn = checkColumn;
            }
            else
            {
                viewColumn = new DataGridViewTextBoxColumn();
                viewColumn.CellTemplate = new TextViewCell();
            }
            viewColumn.Tag = column;
            viewColumn.Name = column.FieldName;
            viewColumn.ValueType = column.DataType;
            viewColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            viewColumn.MinimumWidth = 2;
            return viewColumn;
        }

        void ApplyColumns()
        {
            Column sortKey = sortedColumns.Count > 0 ? sortedColumns[0] : null;
            for (int i = 0; i < view.Columns.Count; i++)
            {
                DataGridViewColumn viewColumn = view.Columns[i];
                Column column = viewColumn.Tag as Column;
                if (column == null)
                {
                    continue;
                }
                string title = column.Title ?? string.Empty;
                if (viewColumn.HeaderText != title)
                {
                    viewColumn.HeaderText = title;
                }
                int width = Math.Max(viewColumn.MinimumWidth, column.Width);
                if (viewColumn.Width != width)
                {
                    viewColumn.Width = width;
                }
                if (viewColumn.Visible != column.Visible)
                {
                    viewColumn.Visible = column.Visible;
                }
                bool readOnly = !column.IsEditable;
                if (viewColumn.ReadOnly != readOnly)
                {
                    viewColumn.ReadOnly = readOnly;
                }
                SortOrder glyph = column != sortKey ? SortOrder.None
                    : column.SortDirection == SortDirection.Descending ? SortOrder.Descending : SortOrder.Ascending;
                if (viewColumn.HeaderCell.SortGlyphDirection != glyph)
                {
                    viewColumn.HeaderCell.SortGlyphDirection = glyph;
                }
            }
        }

        void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            Row row = RowAtView(e.RowIndex);
            Column column = ColumnAtView(e.ColumnIndex);
            GroupLine group = GroupLineAtView(e.RowIndex);
            if (group != null && column != null && !column.IsImage && !column.IsCheckBox)
            {
                // The key is shown in the first visible column.
                e.Value = column == columns.DisplayOrder().FirstOrDefault(c => c.Visible) ? Convert.ToString(group.Key, CultureInfo.CurrentCulture) : string.Empty;
                e.CellStyle.BackColor = SystemColors.Control;
                if (groupFont == null)
                {
                    groupFont = new Font(view.Font, FontStyle.Bold);
                }
                e.CellStyle.Font = groupFont;
                e.FormattingApplied = true;
                return;
            }
            if (row == null || column == null)
            {
                return;
            }
            if (row.ExplicitFont != null)
            {
                e.CellStyle.Font = row.ExplicitFont;
            }
            if (!row.ExplicitForeColor.IsEmpty)
            {
                e.CellStyle.ForeColor = row.ExplicitForeColor;
            }
            if (row is InsertionRow)
            {
                e.CellStyle.BackColor = InsertionBackColor;
            }
            if (column.IsImage || column.IsCheckBox)
            {
                return;
            }
            e.Value = FormatValue(column, e.Value);
            e.FormattingApplied = true;
        }

        static string FormatValue(Column column, object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return string.Empty;
            }
            ComboSource combo = column.Combo;
            if (combo != null)
            {
                ComboItem item = combo.Items().FirstOrDefault(i => Equals(i.Value, value));
                if (item != null)
                {
                    return item.Text;
                }
            }
            IFormattable formattable = value as IFormattable;
            if (formattable != null && !string.IsNullOrEmpty(column.FormatSpecifier))
            {
                return formattable.ToString(column.FormatSpecifier, CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>Turns the text typed in a cell into a value of the column's type (empty text: null where allowed).</summary>
        internal static object ParseValue(Column column, object formatted)
        {
            ComboSource combo = column.Combo;
            if (combo != null)
            {
                ComboItem chosen = formatted as ComboItem;
                if (chosen != null)
                {
                    return chosen.Value;
                }
                string shown = Convert.ToString(formatted, CultureInfo.CurrentCulture);
                ComboItem item = combo.Items().FirstOrDefault(i => i.Text == shown);
                if (item != null)
                {
                    return item.Value;
                }
                if (string.IsNullOrEmpty(shown))
                {
                    return null;
                }
                throw new FormatException("'" + shown + "' is not in the list.");
            }
            string text = formatted as string;
            Type type = column.DataType;
            if (text == null || type == typeof(object) || type == typeof(string))
            {
                return formatted;
            }
            Type underlying = Nullable.GetUnderlyingType(type);
            text = text.Trim();
            if (text.Length == 0)
            {
                if (underlying != null || !type.IsValueType)
                {
                    return null;
                }
                throw new FormatException("A value is required.");
            }
            Type target = underlying ?? type;
            DateTime date;
            if (target == typeof(DateTime) && !string.IsNullOrEmpty(column.FormatSpecifier)
                && DateTime.TryParseExact(text, column.FormatSpecifier, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            return TypeDescriptor.GetConverter(target).ConvertFromString(null, CultureInfo.CurrentCulture, text);
        }

        void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // A value that cannot be shown or parsed must not end in an exception dialog: a bad edit
            // keeps the cell in edit mode so the user can correct it.
            e.ThrowException = false;
        }

        void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (syncing > 0)
            {
                return;
            }
            Cell cell = ModelCellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null)
            {
                cell.RaiseEnteringEdit(new EnteringEditEventArgs());
            }
        }

        void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (syncing > 0 || !view.IsCurrentCellInEditMode || view.CurrentCellAddress != new Point(e.ColumnIndex, e.RowIndex))
            {
                return;
            }
            Cell cell = ModelCellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null)
            {
                return;
            }
            object newValue;
            try
            {
                newValue = ParseValue(cell.ParentColumn, e.FormattedValue);
            }
            catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex is ArgumentException || ex is InvalidCastException || ex is OverflowException)
            {
                newValue = e.FormattedValue;
            }
            cell.RaiseLeavingEdit(new LeavingEditEventArgs(newValue));
        }

        void OnViewKeyDown(object sender, KeyEventArgs e)
        {
            DataRow row = RowAtView(view.CurrentCellAddress.Y) as DataRow;
            if (row != null)
            {
                row.RaiseKeyDown(e);
            }
        }

        void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Column column = ColumnAtView(e.ColumnIndex);
            if (e.Button != MouseButtons.Left || column == null)
            {
                return;
            }
            if (view.IsCurrentCellInEditMode && !view.EndEdit())
            {
                return;
            }
            SortDirection next = column.SortDirection == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;
            foreach (Column other in sortedColumns.ToList())
            {
                if (other != column)
                {
                    other.SetSortDirectionOnly(SortDirection.None);
                    sortedColumns.RemoveInternal(other);
                }
            }
            column.SortDirection = next;
        }

        void OnViewColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            Column column = e.Column.Tag as Column;
            if (syncing == 0 && column != null)
            {
                column.SetWidthFromView(e.Column.Width);
            }
        }

        void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            TextBox box = e.Control as TextBox;
            if (box != null && hookedEditors.Add(box))
            {
                box.KeyPress += OnEditorKeyPress;
            }
        }

        TextBoxArea CurrentTextBoxArea()
        {
            Cell cell = CurrentCellOrNull;
            TextEditor editor = cell != null ? cell.ParentColumn.CellEditorManager as TextEditor : null;
            return editor != null ? editor.TemplateControl.TextBoxArea : null;
        }

        void OnEditorKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' || e.KeyChar == '\t' || e.KeyChar == (char)27)
            {
                return;
            }
            TextBoxArea area = CurrentTextBoxArea();
            if (area != null)
            {
                area.RaiseKeyPress(e);
            }
        }

        /// <summary>
        /// Enter, Esc and Tab pressed while a text cell is edited go to the KeyPress handlers of its
        /// editor's TextBoxArea, if it has any, instead of the inner grid.
        /// </summary>
        internal bool RouteEditKey(Keys keyData)
        {
            if (!view.IsCurrentCellInEditMode)
            {
                return false;
            }
            char key;
            switch (keyData)
            {
                case Keys.Enter:
                    key = '\r';
                    break;
                case Keys.Escape:
                    key = (char)27;
                    break;
                case Keys.Tab:
                    key = '\t';
                    break;
                default:
                    return false;
            }
            TextBoxArea area = CurrentTextBoxArea();
            if (area == null || !area.HasKeyPressHandlers)
            {
                return false;
            }
            area.RaiseKeyPress(new KeyPressEventArgs(key));
            return true;
        }

        #endregion
    }

    /// <summary>The line of the inner grid shown before the rows of a group.</summary>
    internal sealed class GroupLine
    {
        internal GroupLine(object key)
        {
            Key = key;
        }

        internal object Key { get; private set; }
    }

    /// <summary>The DataGridView that draws the grid; its cells read and write the grid's model.</summary>
    internal sealed class GridView : DataGridView
    {
        readonly GridControl owner;

        internal GridView(GridControl owner)
        {
            this.owner = owner;
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AllowUserToOrderColumns = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BorderStyle = BorderStyle.None;
            BackgroundColor = SystemColors.Window;
            RowHeadersWidth = 20;
            RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            StandardTab = false;
        }

        internal GridControl Owner
        {
            get { return owner; }
        }

        /// <summary>
        /// The width of the vertical scroll bar when it is (or, before the grid is shown, would be)
        /// visible, else 0.
        /// </summary>
        internal int VerticalScrollBarWidth
        {
            get
            {
                if (ScrollBars != System.Windows.Forms.ScrollBars.Vertical && ScrollBars != System.Windows.Forms.ScrollBars.Both)
                {
                    return 0;
                }
                if (IsHandleCreated && Visible)
                {
                    return VerticalScrollBar.Visible ? VerticalScrollBar.Width : 0;
                }
                int needed = (ColumnHeadersVisible ? ColumnHeadersHeight : 0) + Rows.GetRowsHeight(DataGridViewElementStates.Visible);
                return needed > ClientSize.Height ? SystemInformation.VerticalScrollBarWidth : 0;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // Reading BindingContext makes the form create it now if it has none yet, rather than
            // when a combo box cell first starts editing (some runtimes then rebind the grid and
            // end that edit).
            owner.RunViewOwnChange(() =>
            {
                base.OnHandleCreated(e);
                BindingContext unused = BindingContext;
            });
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            owner.RunViewOwnChange(() => base.OnBindingContextChanged(e));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Some runtimes leave the focus in another grid's cell editor when this grid is
            // clicked; a click always brings the focus here.
            if (!ContainsFocus)
            {
                Focus();
            }
            base.OnMouseDown(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (owner.RouteEditKey(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    /// <summary>Reads and writes the model cell behind a cell of the inner grid.</summary>
    internal static class ViewCell
    {
        internal static bool TryGet(DataGridViewCell viewCell, int rowIndex, out object value)
        {
            value = null;
            GridView view = viewCell.DataGridView as GridView;
            if (view == null || rowIndex < 0)
            {
                return false;
            }
            Cell cell = view.Owner.ModelCellAt(rowIndex, viewCell.ColumnIndex);
            if (cell != null)
            {
                try
                {
                    value = cell.Value;
                }
                catch (Exception ex) when (!(ex is OutOfMemoryException))
                {
                    value = null;
                }
            }
            return true;
        }

        /// <summary>The value for the text typed in a cell; a FormatException makes the inner grid report a data error.</summary>
        internal static object Parse(DataGridViewCell viewCell, object formattedValue)
        {
            Column column = viewCell.OwningColumn != null ? viewCell.OwningColumn.Tag as Column : null;
            if (column == null)
            {
                return formattedValue;
            }
            try
            {
                return GridControl.ParseValue(column, formattedValue);
            }
            catch (Exception ex) when (ex is NotSupportedException || ex is ArgumentException || ex is InvalidCastException || ex is OverflowException)
            {
                throw new FormatException(ex.Message, ex);
            }
        }

        internal static bool TrySet(DataGridViewCell viewCell, int rowIndex, object value)
        {
            GridView view = viewCell.DataGridView as GridView;
            Cell cell = view != null && rowIndex >= 0 ? view.Owner.ModelCellAt(rowIndex, viewCell.ColumnIndex) : null;
            if (cell == null)
            {
                return false;
            }
            cell.Value = value;
            return true;
        }
    }

    internal sealed class TextViewCell : DataGridViewTextBoxCell
    {
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            return ViewCell.Parse(this, formattedValue);
        }

        protected override object GetValue(int rowIndex)
        {
            object value;
            return ViewCell.TryGet(this, rowIndex, out value) ? value : base.GetValue(rowIndex);
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            return ViewCell.TrySet(this, rowIndex, value) || base.SetValue(rowIndex, value);
        }
    }

    internal sealed class ImageViewCell : DataGridViewImageCell
    {
        protected override object GetValue(int rowIndex)
        {
            object value;
            return ViewCell.TryGet(this, rowIndex, out value) ? value : base.GetValue(rowIndex);
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            return ViewCell.TrySet(this, rowIndex, value) || base.SetValue(rowIndex, value);
        }
    }

    internal sealed class CheckViewCell : DataGridViewCheckBoxCell
    {
        protected override object GetValue(int rowIndex)
        {
            object value;
            return ViewCell.TryGet(this, rowIndex, out value) ? value : base.GetValue(rowIndex);
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            if (value is CheckState)
            {
                CheckState state = (CheckState)value;
                value = state == CheckState.Indeterminate ? (object)null : state == CheckState.Checked;
            }
            return ViewCell.TrySet(this, rowIndex, value) || base.SetValue(rowIndex, value);
        }
    }

    internal sealed class ComboViewCell : DataGridViewComboBoxCell
    {
        /// <summary>The drop-down starts on the item shown in the cell (not every runtime does this itself).</summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            ComboBox box = DataGridView != null ? DataGridView.EditingControl as ComboBox : null;
            string text = initialFormattedValue as string;
            int index = box != null && text != null ? box.FindStringExact(text) : -1;
            if (index >= 0 && box.SelectedIndex != index)
            {
                box.SelectedIndex = index;
            }
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            return ViewCell.Parse(this, formattedValue);
        }

        protected override object GetValue(int rowIndex)
        {
            object value;
            return ViewCell.TryGet(this, rowIndex, out value) ? value : base.GetValue(rowIndex);
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            return ViewCell.TrySet(this, rowIndex, value) || base.SetValue(rowIndex, value);
        }
    }
}
