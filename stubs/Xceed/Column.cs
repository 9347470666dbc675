// Stands in for Xceed's WinForms grid (Xceed Grid for .NET), which no package registry serves.
// Own code written from the callers: a grid column, bound to a property of
// the source items (created when DataSource is set) or unbound (added by the caller, values kept
// per row).
using System;
using System.ComponentModel;
using System.Drawing;
using Xceed.Grid.Editors;
using Xceed.Grid.Viewers;

namespace Xceed.Grid
{
    public class Column
    {
        readonly string fieldName;
        readonly Type dataType;
        string title;
        bool visible = true;
        bool readOnly;
        int width = 100;
        int? requestedVisibleIndex;
        SortDirection sortDirection;
        string formatSpecifier;
        CellEditorManager cellEditor;
        CellViewerManager cellViewer;
        TextEditor defaultTextEditor;

        public Column(string fieldName) : this(fieldName, typeof(object)) { }

        public Column(string fieldName, Type dataType)
        {
            this.fieldName = fieldName;
            this.dataType = dataType ?? typeof(object);
            title = fieldName;
        }

        internal GridControl Grid { get; set; }

        /// <summary>The source item property this column shows, or null for an unbound column.</summary>
        internal PropertyDescriptor Property { get; set; }

        internal Type DataType
        {
            get { return Property != null ? Property.PropertyType : dataType; }
        }

        internal bool IsImage
        {
            get { return typeof(Image).IsAssignableFrom(DataType); }
        }

        internal bool IsCheckBox
        {
            get { return DataType == typeof(bool) || DataType == typeof(bool?); }
        }

        internal bool IsEditable
        {
            get { return !readOnly && !IsImage && (Property == null || !Property.IsReadOnly); }
        }

        public string FieldName
        {
            get { return fieldName; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; Changed(false); }
        }

        /// <summary>
        /// Position among all columns (hidden ones included) in display order. Columns are shown in
        /// the order of the values set here, ties keeping the order of Columns, so several columns may
        /// be given the same value (e.g. 100 for all hidden ones).
        /// </summary>
        public int VisibleIndex
        {
            get { return Grid != null ? Grid.Columns.DisplayPosition(this) : requestedVisibleIndex.GetValueOrDefault(); }
            set { requestedVisibleIndex = value; Changed(true); }
        }

        internal int OrderKey
        {
            get { return requestedVisibleIndex ?? Index; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Changed(false); }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; Changed(false); }
        }

        public int Width
        {
            get { return width; }
            set { width = Math.Max(0, value); Changed(false); }
        }

        internal void SetWidthFromView(int value)
        {
            width = value;
        }

        /// <summary>Setting Ascending or Descending adds the column to the grid's SortedColumns; None removes it.</summary>
        public SortDirection SortDirection
        {
            get { return sortDirection; }
            set
            {
                sortDirection = value;
                if (Grid != null)
                {
                    Grid.SortedColumns.Update(this);
                }
            }
        }

        internal void SetSortDirectionOnly(SortDirection value)
        {
            sortDirection = value;
        }

        /// <summary>A .NET format string for the values shown, e.g. a date pattern.</summary>
        public string FormatSpecifier
        {
            get { return formatSpecifier; }
            set { formatSpecifier = value; Changed(false); }
        }

        /// <summary>The editor set here, else a TextEditor for text columns (null for images and check boxes).</summary>
        public CellEditorManager CellEditorManager
        {
            get
            {
                if (cellEditor != null)
                {
                    return cellEditor;
                }
                if (IsImage || IsCheckBox || cellViewer is ComboBoxViewer)
                {
                    return null;
                }
                if (defaultTextEditor == null)
                {
                    defaultTextEditor = new TextEditor();
                }
                return defaultTextEditor;
            }
            set { cellEditor = value; Changed(true); }
        }

        public CellViewerManager CellViewerManager
        {
            get { return cellViewer; }
            set { cellViewer = value; Changed(true); }
        }

        /// <summary>The column's position in Columns, which is also its cell's index in every row.</summary>
        public int Index
        {
            get { return Grid != null ? Grid.Columns.IndexOf(this) : -1; }
        }

        /// <summary>The combo items when the column edits or shows through a combo box, else null.</summary>
        internal ComboSource Combo
        {
            get
            {
                ComboBoxEditor editor = cellEditor as ComboBoxEditor;
                if (editor != null)
                {
                    return editor.Source;
                }
                ComboBoxViewer viewer = cellViewer as ComboBoxViewer;
                return viewer != null ? viewer.Source : null;
            }
        }

        void Changed(bool structure)
        {
            if (Grid != null)
            {
                Grid.OnColumnChanged(this, structure);
            }
        }
    }
}
