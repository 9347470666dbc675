// Stands in for Xceed's WinForms grid (Xceed Grid for .NET), which no package registry serves.
// Own code written from the callers: the rows of the grid. A DataRow shows
// one item of the source list; the grid's DataRowTemplate is a DataRow whose handlers reach every
// data row; an InsertionRow added to FixedHeaderRows lets the user type a new item.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
    public abstract class Row : ISupportInitialize
    {
        bool visible = true;
        bool canBeSelected = true;
        Font font;
        Color foreColor = Color.Empty;
        KeyEventHandler keyDown;

        internal Row() { }

        internal GridControl Grid { get; set; }

        public bool IsSelected
        {
            get { return Grid != null && Grid.SelectedRows.Contains(this); }
            set
            {
                if (Grid != null)
                {
                    Grid.SetRowSelected(this, value);
                }
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (Grid != null)
                {
                    Grid.OnRowVisibilityChanged(this);
                }
            }
        }

        /// <summary>False keeps the row out of the selection, whether by the user or by code.</summary>
        public bool CanBeSelected
        {
            get { return canBeSelected; }
            set
            {
                canBeSelected = value;
                if (!value && IsSelected)
                {
                    IsSelected = false;
                }
            }
        }

        /// <summary>The row's font; never null (the grid's font unless one was set).</summary>
        public Font Font
        {
            get { return font ?? (Grid != null ? Grid.Font : Control.DefaultFont); }
            set { font = value; Invalidate(); }
        }

        public Color ForeColor
        {
            get { return foreColor.IsEmpty ? (Grid != null ? Grid.ForeColor : SystemColors.ControlText) : foreColor; }
            set { foreColor = value; Invalidate(); }
        }

        internal Font ExplicitFont
        {
            get { return font; }
        }

        internal Color ExplicitForeColor
        {
            get { return foreColor; }
        }

        /// <summary>Raised with the row as sender for keys pressed while it is the current row.</summary>
        public event KeyEventHandler KeyDown
        {
            add { keyDown += value; }
            remove { keyDown -= value; }
        }

        /// <summary>The template whose handlers this row also raises, if any.</summary>
        internal virtual Row TemplateRow
        {
            get { return null; }
        }

        internal void RaiseKeyDown(KeyEventArgs e)
        {
            if (keyDown != null)
            {
                keyDown(this, e);
            }
            Row template = TemplateRow;
            if (template != null && template.keyDown != null)
            {
                template.keyDown(this, e);
            }
        }

        /// <summary>Takes the row out of the grid.</summary>
        public virtual void Remove()
        {
            if (Grid != null)
            {
                Grid.FixedHeaderRows.RemoveInternal(this);
            }
        }

        void Invalidate()
        {
            if (Grid != null)
            {
                Grid.View.Invalidate();
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A row made of cells, one per column of the grid.</summary>
    public abstract class CellRow : Row
    {
        readonly Dictionary<Column, Cell> cells = new Dictionary<Column, Cell>();
        readonly CellList cellList;

        internal CellRow()
        {
            cellList = new CellList(this);
        }

        public CellList Cells
        {
            get { return cellList; }
        }

        internal Cell GetCell(Column column)
        {
            Cell cell;
            if (!cells.TryGetValue(column, out cell))
            {
                cell = CreateCell(column);
                cells.Add(column, cell);
            }
            return cell;
        }

        internal abstract Cell CreateCell(Column column);

        /// <summary>Ends the edit of this row's cell that is being edited, keeping the typed value.</summary>
        public virtual void EndEdit()
        {
            if (Grid != null)
            {
                Grid.EndEditOfRow(this);
            }
        }
    }

    /// <summary>A row showing one item of the source list (SourceObject).</summary>
    public class DataRow : CellRow
    {
        public DataRow() { }

        internal DataRow(GridControl grid, object sourceObject)
        {
            Grid = grid;
            SourceObject = sourceObject;
        }

        public object SourceObject { get; private set; }

        internal bool IsTemplate { get; set; }

        internal override Row TemplateRow
        {
            get { return IsTemplate || Grid == null ? null : Grid.DataRowTemplate; }
        }

        internal override Cell CreateCell(Column column)
        {
            return new DataCell(this, column);
        }

        /// <summary>Removes the row and its item from the source list.</summary>
        public override void Remove()
        {
            if (Grid != null && !IsTemplate)
            {
                Grid.DataRows.Remove(this);
            }
        }
    }

    /// <summary>
    /// A row where the user types a new item. Add it to the grid's FixedHeaderRows; it is shown as the
    /// first row. Its values become a new item of the source list when the user leaves the row or
    /// EndEdit is called, after which RowInserted is raised.
    /// </summary>
    public class InsertionRow : CellRow
    {
        RowInsertedEventHandler rowInserted;

        public InsertionRow() { }

        public event RowInsertedEventHandler RowInserted
        {
            add { rowInserted += value; }
            remove { rowInserted -= value; }
        }

        internal bool Dirty { get; set; }

        internal override Cell CreateCell(Column column)
        {
            return new InsertionCell(this, column);
        }

        public override void EndEdit()
        {
            base.EndEdit();
            if (Grid != null)
            {
                Grid.CommitInsertion();
            }
        }

        internal void Clear()
        {
            foreach (Cell cell in Cells)
            {
                cell.StoredValue = null;
            }
            Dirty = false;
        }

        internal void RaiseRowInserted(RowInsertedEventArgs e)
        {
            if (rowInserted != null)
            {
                rowInserted(this, e);
            }
        }
    }

    /// <summary>The header row with the column titles; the grid always shows its titles.</summary>
    public class ColumnManagerRow : Row
    {
        public ColumnManagerRow() { }

        public ShowFixedColumnSplitter ShowFixedColumnSplitter { get; set; }
    }

    /// <summary>In FixedHeaderRows it makes the grid group its rows by the keys of QueryGroupKeys; it is not drawn.</summary>
    public class GroupByRow : Row
    {
        public GroupByRow() { }
    }

    /// <summary>Declared for an extension method that has no caller; never created.</summary>
    public class DetailGrid
    {
        internal DetailGrid()
        {
            Columns = new ColumnList(null);
        }

        public GridControl GridControl
        {
            get { return null; }
        }

        public ColumnList Columns { get; private set; }

        public Size SideMargin
        {
            get { return Size.Empty; }
        }
    }
}
