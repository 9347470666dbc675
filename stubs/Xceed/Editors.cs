// Stands in for Xceed's WinForms grid (Xceed Grid for .NET), which no package registry serves.
// Own code written from the callers: the cell editors and viewers a column
// can use (text, and a combo box showing one member of its items while storing another), with the
// parts of Xceed.Editors and Xceed.UI the callers name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Xceed.Grid.Editors
{
    /// <summary>How a column's cells are edited.</summary>
    public abstract class CellEditorManager
    {
        internal CellEditorManager() { }
    }

    /// <summary>
    /// Text editing, the default for columns that are neither images, check boxes nor combo boxes.
    /// KeyPress handlers on TemplateControl.TextBoxArea receive the keys typed in the cell's editor;
    /// once one is attached, Enter, Esc and Tab pressed while editing go only to them.
    /// </summary>
    public class TextEditor : CellEditorManager
    {
        public TextEditor()
        {
            TemplateControl = new Xceed.Editors.WinTextBox();
        }

        public Xceed.Editors.WinTextBox TemplateControl { get; private set; }
    }

    /// <summary>
    /// A drop-down list over DataSource: the cell stores the item's ValueMember and shows DisplayFormat,
    /// where "%Name%" stands for the item's member Name (so "%Value%" shows the member Value).
    /// </summary>
    public class ComboBoxEditor : CellEditorManager
    {
        readonly Grid.ComboSource source = new Grid.ComboSource();

        public ComboBoxEditor()
        {
            TemplateControl = new Xceed.Editors.WinComboBox();
            Columns = new List<Xceed.Editors.ColumnInfo>();
        }

        public object DataSource
        {
            get { return source.DataSource; }
            set
            {
                source.DataSource = value;
                Columns = new List<Xceed.Editors.ColumnInfo>();
                foreach (PropertyDescriptor property in Grid.ComboSource.ItemProperties(value))
                {
                    Columns.Add(new Xceed.Editors.ColumnInfo(property.Name));
                }
            }
        }

        public string ValueMember
        {
            get { return source.ValueMember; }
            set { source.ValueMember = value; }
        }

        public string DisplayFormat
        {
            get { return source.DisplayFormat; }
            set { source.DisplayFormat = value; }
        }

        /// <summary>One entry per member of the items; the drop-down shows the display text only.</summary>
        public IList<Xceed.Editors.ColumnInfo> Columns { get; private set; }

        public Xceed.Editors.WinComboBox TemplateControl { get; private set; }

        internal Grid.ComboSource Source
        {
            get { return source; }
        }
    }
}

namespace Xceed.Grid.Viewers
{
    /// <summary>How a column's cells are shown when not edited.</summary>
    public abstract class CellViewerManager
    {
        internal CellViewerManager() { }
    }

    /// <summary>Shows a cell's value as the DisplayFormat of the DataSource item whose ValueMember equals it.</summary>
    public class ComboBoxViewer : CellViewerManager
    {
        readonly Grid.ComboSource source = new Grid.ComboSource();

        public ComboBoxViewer() { }

        public object DataSource
        {
            get { return source.DataSource; }
            set { source.DataSource = value; }
        }

        public string ValueMember
        {
            get { return source.ValueMember; }
            set { source.ValueMember = value; }
        }

        public string DisplayFormat
        {
            get { return source.DisplayFormat; }
            set { source.DisplayFormat = value; }
        }

        internal Grid.ComboSource Source
        {
            get { return source; }
        }
    }
}

namespace Xceed.Grid
{
    /// <summary>One entry of a combo box: the stored value and the text shown for it.</summary>
    internal sealed class ComboItem
    {
        internal ComboItem(object value, string text)
        {
            Value = value;
            Text = text;
        }

        public object Value { get; private set; }

        public string Text { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>The items of a combo editor or viewer, read from its DataSource.</summary>
    internal sealed class ComboSource
    {
        static readonly Regex Placeholder = new Regex("%([^%]+)%");

        object dataSource;
        string valueMember;
        string displayFormat;
        List<ComboItem> items;

        internal object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; items = null; }
        }

        internal string ValueMember
        {
            get { return valueMember; }
            set { valueMember = value; items = null; }
        }

        internal string DisplayFormat
        {
            get { return displayFormat; }
            set { displayFormat = value; items = null; }
        }

        internal static PropertyDescriptorCollection ItemProperties(object dataSource)
        {
            IList list = GridControl.ResolveList(dataSource);
            return list == null ? PropertyDescriptorCollection.Empty : GridControl.ItemProperties(list);
        }

        /// <summary>The items, read once from DataSource (again after a setting changes).</summary>
        internal List<ComboItem> Items()
        {
            if (items == null)
            {
                items = ReadItems();
            }
            return items;
        }

        List<ComboItem> ReadItems()
        {
            List<ComboItem> result = new List<ComboItem>();
            IList list = GridControl.ResolveList(DataSource);
            if (list == null)
            {
                return result;
            }
            foreach (object item in list)
            {
                if (item == null)
                {
                    continue;
                }
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                object value = item;
                if (!string.IsNullOrEmpty(ValueMember) && properties[ValueMember] != null)
                {
                    value = properties[ValueMember].GetValue(item);
                }
                string text;
                if (string.IsNullOrEmpty(DisplayFormat))
                {
                    text = Convert.ToString(item);
                }
                else
                {
                    text = Placeholder.Replace(DisplayFormat, m =>
                    {
                        PropertyDescriptor property = properties[m.Groups[1].Value];
                        return property == null ? m.Value : Convert.ToString(property.GetValue(item));
                    });
                }
                result.Add(new ComboItem(value, text));
            }
            return result;
        }
    }
}

namespace Xceed.Editors
{
    /// <summary>A member of a combo box's items; Visible is kept, the drop-down shows the display text.</summary>
    public class ColumnInfo
    {
        internal ColumnInfo(string name)
        {
            Name = name;
            Visible = true;
        }

        public string Name { get; private set; }

        public bool Visible { get; set; }
    }

    public enum ColumnWidthAdjustment
    {
        None,
        FitAllInView
    }

    /// <summary>Settings of a combo editor's drop-down; kept, the drop-down sizes itself.</summary>
    public class WinComboBox
    {
        internal WinComboBox() { }

        public ColumnWidthAdjustment ColumnWidthAdjustment { get; set; }

        public Size DropDownSize { get; set; }
    }

    /// <summary>The template of a text editor; its TextBoxArea reports the keys typed while editing.</summary>
    public class WinTextBox
    {
        internal WinTextBox()
        {
            TextBoxArea = new TextBoxArea();
        }

        public TextBoxArea TextBoxArea { get; private set; }
    }

    /// <summary>The text part of a text editor. Its KeyPress is raised for every key typed in a cell it edits.</summary>
    public class TextBoxArea
    {
        KeyPressEventHandler keyPress;

        internal TextBoxArea() { }

        public event KeyPressEventHandler KeyPress
        {
            add { keyPress += value; }
            remove { keyPress -= value; }
        }

        internal bool HasKeyPressHandlers
        {
            get { return keyPress != null; }
        }

        internal void RaiseKeyPress(KeyPressEventArgs e)
        {
            KeyPressEventHandler handler = keyPress;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}

namespace Xceed.UI
{
    /// <summary>Kept by the grid; it is always drawn in the system's style.</summary>
    public enum UIStyle
    {
        System,
        SystemEnhanced
    }
}
