using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace dorviMex.Libraries.ExtendedControls
{
    /// <summary>
    /// A combo box cell over its Items list that works with ValueMember and DisplayMember as the
    /// .NET Framework's cell does, also where the runtime's cell shows and stores the item text
    /// instead (Mono): the cell value is the chosen item's ValueMember, the cell shows that item's
    /// DisplayMember, and the drop-down opens on the item shown.
    /// </summary>
    public class DataGridViewComboBoxCellExtended : DataGridViewComboBoxCell
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            object item = FindItem(ValueMember, value);
            if (item != null)
            {
                return Convert.ToString(MemberOf(item, DisplayMember));
            }
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            object item = FindItem(DisplayMember, formattedValue);
            if (item != null)
            {
                return MemberOf(item, ValueMember);
            }
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            ComboBox comboBox = DataGridView.EditingControl as ComboBox;
            int index = comboBox == null ? -1 : comboBox.FindStringExact(initialFormattedValue as string);
            if (index >= 0 && comboBox.SelectedIndex != index)
            {
                comboBox.SelectedIndex = index;
            }
        }

        /// <summary>
        /// The first item whose member compares equal, as text, to the given value; null if none.
        /// </summary>
        private object FindItem(string member, object value)
        {
            if (value == null)
            {
                return null;
            }
            return Items.Cast<object>().FirstOrDefault(i => Convert.ToString(MemberOf(i, member)) == Convert.ToString(value));
        }

        /// <summary>
        /// The named property of an item, or the item itself when no member is named.
        /// </summary>
        private static object MemberOf(object item, string member)
        {
            if (String.IsNullOrEmpty(member))
            {
                return item;
            }
            return TypeDescriptor.GetProperties(item)[member].GetValue(item);
        }
    }
}
