/*
 * A WinForms control that shows history entries in a grid. The constructor binds the list and sets
 * up the columns. Three grid events then do the per-row work: AddingDataRow fills two extra
 * columns as each row is built, QueryGroupKeys groups rows by calendar day, and LeavingEdit on the
 * Comment cell stamps the source entry with a modification time and user. Ten known fields get a
 * localized title and a fixed order, and every other field is hidden. Only Comment can be edited.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xceed.Grid;
using Torrilix.Utilities.XceedComponents;
using Torrilix.Utilities.VCS.SCE;

namespace dorviMex.GUI.Controls
{
    public class HistoryGridControl : UserControl
    {
        /// <summary>
        /// The grid is set up only when type is exactly typeof(sceHistoryEntry). For any other
        /// type, including a subclass, objectList is ignored and the control shows the bare grid
        /// built by InitializeComponent.
        /// </summary>
        public HistoryGridControl(IEnumerable<object> objectList, Type type)
        {
            InitializeComponent();

            if (type == typeof(sceHistoryEntry))
            {
                // These two columns are filled for each row by gridHistory_AddingDataRow, so they
                // must exist before DataSource is set. The creation time stays a DateTime, so the
                // sort below orders by time, not by its text.
                Column columnArea = new Column("NewArea", typeof(string));
                Column columnCreated = new Column("DateTimeCreated", typeof(DateTime));
                gridHistory.Columns.Add(columnArea);
                gridHistory.Columns.Add(columnCreated);

                // The handler is subscribed before DataSource is assigned, so it is already in
                // place when binding creates the rows from objectList.
                gridHistory.AddingDataRow+=new AddingDataRowEventHandler(gridHistory_AddingDataRow);
                // BeginInit here and EndInit below enclose the binding, the column setup and the
                // sort.
                gridHistory.BeginInit();
                gridHistory.DataSource = objectList;
                gridHistory.QueryGroupKeys += new QueryGroupKeysEventHandler(gridHistory_QueryGroupKeys);

                // The handler goes on the Comment cell of the row template, so rows built from
                // that template carry it.
                Cell commentTemplate = gridHistory.DataRowTemplate.Cells["Comment"];
                commentTemplate.LeavingEdit += new LeavingEditEventHandler(CommentTemplate_LeavingEdit);

                // This loop covers the columns produced by binding plus the two added above.
                // VisibleIndex 0 to 9 sets the display order, and every title ends with a colon.
                foreach (Column curColumn in gridHistory.Columns)
                {
                    switch (curColumn.FieldName)
                    {
                        case "Identifier":
                            curColumn.Title = Languages.Language.HistoryColIdentifier + ":";
                            curColumn.VisibleIndex = 0;
                            curColumn.ReadOnly = true;
                            break;
                        case "DateTimeCreated":
                            curColumn.Title = Languages.Language.HistoryColDateTime + ":";
                            curColumn.VisibleIndex = 1;
                            curColumn.ReadOnly = true;
                            curColumn.Width = 120;
                            break;
                        case "Creator":
                            curColumn.Title = Languages.Language.HistoryColUser + ":";
                            curColumn.VisibleIndex = 2;
                            curColumn.ReadOnly = true;
                            break;
                        case "Source":
                            curColumn.Title = Languages.Language.HistoryColSource + ":";
                            curColumn.VisibleIndex = 3;
                            curColumn.ReadOnly = true;
                            break;
                        case "NewArea":
                            curColumn.Title = Languages.Language.HistoryColArea + ":";
                            curColumn.VisibleIndex = 4;
                            curColumn.ReadOnly = true;
                            break;
                        case "Action":
                            curColumn.Title = Languages.Language.HistoryColAction + ":";
                            curColumn.VisibleIndex = 5;
                            curColumn.ReadOnly = true;
                            break;
                        case "TargetElementString":
                            curColumn.Title = Languages.Language.HistoryColElement + ":";
                            curColumn.VisibleIndex = 6;
                            curColumn.ReadOnly = true;
                            break;
                        case "OldValue":
                            curColumn.Title = Languages.Language.HistoryColOldValue + ":";
                            curColumn.VisibleIndex = 7;
                            curColumn.ReadOnly = true;
                            break;
                        case "NewValue":
                            curColumn.Title = Languages.Language.HistoryColNewValue + ":";
                            curColumn.VisibleIndex = 8;
                            curColumn.ReadOnly = true;
                            break;
                        case "Comment":
                            curColumn.Title = Languages.Language.HistoryColComment + ":";
                            curColumn.VisibleIndex = 9;
                            curColumn.ReadOnly = false;
                            break;
                        // Fields not listed here stay in the grid but are hidden, with
                        // VisibleIndex 100. Area and TargetElementIdentifier are such fields, so
                        // their cells still exist for gridHistory_AddingDataRow to read.
                        default:
                            curColumn.Visible = false;
                            curColumn.VisibleIndex = 100;
                            break;
                    }
                }

                gridHistory.RestoreGridDefaultBehavior();

                // Sort by the creation date, newest first
                gridHistory.Columns["DateTimeCreated"].SortDirection = SortDirection.Descending;
                gridHistory.EndInit();
                // After loading, no row starts out selected.
                gridHistory.SelectedRows.Clear();
            }
        }

        /// <summary>
        /// The group key is the calendar day of the creation time. For example, entries created at
        /// 09:15 and 17:40 on the same day fall into one group. The cell's creation time is
        /// written as text and parsed back here, and both steps use the current culture. A value
        /// that does not parse throws.
        /// </summary>
        void gridHistory_QueryGroupKeys(object sender, QueryGroupKeysEventArgs e)
        {
            // This text is the DateTime stored by gridHistory_AddingDataRow, turned into a string
            // and parsed back.
            DateTime date = DateTime.Parse(e.DataRow.Cells["DateTimeCreated"].Value.ToString());
            // Only the first grouping level gets a key.
            e.GroupKeys[0] = date.ToShortDateString();
        }

        /// <summary>
        /// When an edit of the current row's comment ends with a different value, the bound
        /// sceHistoryEntry is marked as modified now by the plugin's user.
        /// </summary>
        void CommentTemplate_LeavingEdit(object sender, LeavingEditEventArgs e)
        {
            DataCell commentCell = (DataCell)sender;
            if (commentCell.IsCurrent)
            {
                // This comparison also covers null. An old null and a new "" count as a change, an
                // old "a" and a new null count as a change, and an old "a" and a new "a" do not.
                if ((commentCell.Value != null && !commentCell.Value.Equals(e.NewValue)) ||
                    (commentCell.Value == null && e.NewValue!=null))
                {
                    DataRow curRow = (DataRow)commentCell.ParentRow;
                    // The stamp is written only when the row's source object is a sceHistoryEntry.
                    // For any other object the edit changes nothing here.
                    if (curRow.SourceObject is sceHistoryEntry)
                    {
                        sceHistoryEntry hisEntry = (sceHistoryEntry)curRow.SourceObject;
                        hisEntry.Modified = DateTime.Now;
                        hisEntry.Modifier = Plugin.Username;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the two unbound columns. NewArea is Area alone when TargetElementIdentifier is null
        /// or empty. Otherwise the identifier is added in brackets: Area "Header" with identifier
        /// "12" gives "Header (12)". Area must be non-null, or ToString throws.
        /// </summary>
        private void gridHistory_AddingDataRow(object sender, AddingDataRowEventArgs e)
        {
            // The as cast gives null for a source object that is not a sceHistoryEntry, and
            // reading Created on it then throws.
            e.DataRow.Cells["DateTimeCreated"].Value = (e.DataRow.SourceObject as sceHistoryEntry).Created;

            // A null identifier and an empty one lead to the same result, Area alone.
            if (e.DataRow.Cells["TargetElementIdentifier"].Value != null)
            {
                string identifier = e.DataRow.Cells["TargetElementIdentifier"].Value.ToString();
                if (identifier != "")
                {
                    e.DataRow.Cells["NewArea"].Value = string.Format("{0} ({1})", 
                        e.DataRow.Cells["Area"].Value.ToString(),
                        e.DataRow.Cells["TargetElementIdentifier"].Value);
                }
                else
                {
                    e.DataRow.Cells["NewArea"].Value = e.DataRow.Cells["Area"].Value.ToString();
                }
            }
            else
            {
                e.DataRow.Cells["NewArea"].Value = e.DataRow.Cells["Area"].Value.ToString();
            }
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose. The base class then
        /// disposes the child controls, including the grid.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The grid is anchored on all four sides and starts at the control's
        /// full 250 by 121 size, so it resizes with the control. A group-by row and a column
        /// manager row are fixed headers, only one row can be selected at a time, and the row
        /// selector pane is hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridHistory = new Xceed.Grid.GridControl();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.groupByRow1 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridHistory
            // 
            this.gridHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridHistory.DataRowTemplate = this.dataRowTemplate1;
            this.gridHistory.FixedHeaderRows.Add(this.groupByRow1);
            this.gridHistory.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridHistory.Location = new System.Drawing.Point(0, 0);
            this.gridHistory.Name = "gridHistory";
            this.gridHistory.RowSelectorPane.Visible = false;
            this.gridHistory.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridHistory.ShowFocusRectangle = false;
            this.gridHistory.Size = new System.Drawing.Size(250, 121);
            this.gridHistory.TabIndex = 1;
            this.gridHistory.UIStyle = Xceed.UI.UIStyle.System;
            // 
            // HistoryGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridHistory);
            this.Name = "HistoryGridControl";
            this.Size = new System.Drawing.Size(250, 121);
            ((System.ComponentModel.ISupportInitialize)(this.gridHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stays null unless components are added to it. Dispose checks it for null for that
        /// reason.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Xceed.Grid.GridControl gridHistory;
        /// <summary>
        /// The row template assigned as the grid's DataRowTemplate. The constructor reads its
        /// Comment cell.
        /// </summary>
        private Xceed.Grid.DataRow dataRowTemplate1;
        private Xceed.Grid.GroupByRow groupByRow1;
        private Xceed.Grid.ColumnManagerRow columnManagerRow1;
    }
}
