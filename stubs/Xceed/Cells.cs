// Stands in for Xceed's WinForms grid (Xceed Grid for .NET), which no package registry serves.
// Own code written from the callers: the cells of a row. A bound cell's Value
// is the raw property value of the row's item (edits write it back); an unbound cell keeps its value.
// Handlers attached to the DataRowTemplate's cells are raised by the same column's cell of every
// data row, with that cell as sender.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Xceed.Grid
{
    public abstract class Cell
    {
        readonly CellRow row;
        readonly Column column;
        EnteringEditEventHandler enteringEdit;
        LeavingEditEventHandler leavingEdit;
        EventHandler doubleClick;
        EventHandler mouseEnter;
        EventHandler mouseLeave;
        MouseEventHandler mouseMove;

        internal Cell(CellRow row, Column column)
        {
            this.row = row;
            this.column = column;
        }

        public CellRow ParentRow
        {
            get { return row; }
        }

        public Column ParentColumn
        {
            get { return column; }
        }

        public GridControl ParentGrid
        {
            get { return row.Grid; }
        }

        internal object StoredValue { get; set; }

        public virtual object Value
        {
            get { return StoredValue; }
            set
            {
                StoredValue = value;
                Changed();
            }
        }

        /// <summary>True while this is the grid's current cell.</summary>
        public bool IsCurrent
        {
            get { return ParentGrid != null && ParentGrid.CurrentCellOrNull == this; }
        }

        /// <summary>Starts editing this cell, making it current. Throws when the cell is not shown.</summary>
        public void EnterEdit()
        {
            if (ParentGrid == null)
            {
                throw new InvalidOperationException("The cell is not in a grid.");
            }
            ParentGrid.EnterEdit(this);
        }

        /// <summary>Ends this cell's edit, keeping (true) or discarding (false) the typed value.</summary>
        public void LeaveEdit(bool commit)
        {
            if (ParentGrid != null)
            {
                ParentGrid.LeaveEdit(this, commit);
            }
        }

        public event EnteringEditEventHandler EnteringEdit
        {
            add { enteringEdit += value; }
            remove { enteringEdit -= value; }
        }

        public event LeavingEditEventHandler LeavingEdit
        {
            add { leavingEdit += value; }
            remove { leavingEdit -= value; }
        }

        public event EventHandler DoubleClick
        {
            add { doubleClick += value; }
            remove { doubleClick -= value; }
        }

        public event EventHandler MouseEnter
        {
            add { mouseEnter += value; }
            remove { mouseEnter -= value; }
        }

        public event EventHandler MouseLeave
        {
            add { mouseLeave += value; }
            remove { mouseLeave -= value; }
        }

        public event MouseEventHandler MouseMove
        {
            add { mouseMove += value; }
            remove { mouseMove -= value; }
        }

        /// <summary>The template cell whose handlers this cell also raises, if any.</summary>
        internal virtual Cell TemplateCell
        {
            get { return null; }
        }

        internal void RaiseEnteringEdit(EnteringEditEventArgs e)
        {
            Cell template = TemplateCell;
            if (enteringEdit != null) enteringEdit(this, e);
            if (template != null && template.enteringEdit != null) template.enteringEdit(this, e);
        }

        internal void RaiseLeavingEdit(LeavingEditEventArgs e)
        {
            Cell template = TemplateCell;
            if (leavingEdit != null) leavingEdit(this, e);
            if (template != null && template.leavingEdit != null) template.leavingEdit(this, e);
        }

        internal void RaiseDoubleClick(EventArgs e)
        {
            Cell template = TemplateCell;
            if (doubleClick != null) doubleClick(this, e);
            if (template != null && template.doubleClick != null) template.doubleClick(this, e);
        }

        internal void RaiseMouseEnter(EventArgs e)
        {
            Cell template = TemplateCell;
            if (mouseEnter != null) mouseEnter(this, e);
            if (template != null && template.mouseEnter != null) template.mouseEnter(this, e);
        }

        internal void RaiseMouseLeave(EventArgs e)
        {
            Cell template = TemplateCell;
            if (mouseLeave != null) mouseLeave(this, e);
            if (template != null && template.mouseLeave != null) template.mouseLeave(this, e);
        }

        internal void RaiseMouseMove(MouseEventArgs e)
        {
            Cell template = TemplateCell;
            if (mouseMove != null) mouseMove(this, e);
            if (template != null && template.mouseMove != null) template.mouseMove(this, e);
        }

        internal void Changed()
        {
            if (ParentGrid != null)
            {
                ParentGrid.View.Invalidate();
            }
        }
    }

    /// <summary>A cell of a data row (or of the DataRowTemplate).</summary>
    public class DataCell : Cell
    {
        internal DataCell(DataRow row, Column column) : base(row, column) { }

        public string FieldName
        {
            get { return ParentColumn.FieldName; }
        }

        internal override Cell TemplateCell
        {
            get
            {
                DataRow template = ParentRow.TemplateRow as DataRow;
                return template != null ? template.GetCell(ParentColumn) : null;
            }
        }

        object Source
        {
            get { return ParentColumn.Property != null ? ((DataRow)ParentRow).SourceObject : null; }
        }

        /// <summary>A bound cell reads and writes its item's property; an unbound cell keeps its value.</summary>
        public override object Value
        {
            get
            {
                object source = Source;
                return source != null ? ParentColumn.Property.GetValue(source) : StoredValue;
            }
            set
            {
                object source = Source;
                if (source == null)
                {
                    base.Value = value;
                    return;
                }
                PropertyDescriptor property = ParentColumn.Property;
                property.SetValue(source, ConvertTo(value, property.PropertyType));
                Changed();
            }
        }

        static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            TypeConverter converter = TypeDescriptor.GetConverter(target);
            if (converter.CanConvertFrom(value.GetType()))
            {
                return converter.ConvertFrom(null, CultureInfo.CurrentCulture, value);
            }
            return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>A cell of an insertion row: keeps what the user typed until the row is inserted.</summary>
    internal sealed class InsertionCell : Cell
    {
        internal InsertionCell(InsertionRow row, Column column) : base(row, column) { }

        public override object Value
        {
            get { return StoredValue; }
            set
            {
                StoredValue = value;
                ((InsertionRow)ParentRow).Dirty = true;
                Changed();
            }
        }
    }
}
