using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Editors;

namespace Torrilix.Utilities.XceedComponents
{
    public static class XceedExtensions
    {
        static Xceed.Grid.Cell CurrentEditCell;
        
        public static void AutoSize(this GridControl grid, List<XceedAutoSize> AutoSizeList)
        {
			Control scrollBar = null;
			
			for (int i = 0; i < grid.Controls.Count; i++)
			{
				if (grid.Controls[i].GetType().ToString().Equals("Xceed.Grid.Controls.WinVerticalScrollBar"))
				{
					scrollBar = grid.Controls[i];
				}
			}
			
            // Pixels left for columns after the row selector, fixed column splitter and vertical
            // scroll bar.
            int availablePixels = grid.DisplayRectangle.Width
				- (grid.RowSelectorPane.Visible ? grid.RowSelectorPane.Width : 0)
				- (grid.FixedColumnSplitter.Visible ? grid.FixedColumnSplitter.Width : 0)
                - (scrollBar != null ? scrollBar.Width : 0);
			
            // Pixels beyond the sum of all minimum widths; each weight takes its share of this
            // amount. For example, 500 available with minimums of 100 and 150 leaves 250, so a
            // weight of 0.4 gives 100 + 100 = 200 pixels.
            int availablePixelsMinusMin = availablePixels - AutoSizeList.Sum(s => s.MinWidth);
            int tempAvailableMinusMin = availablePixelsMinusMin;

            //For each grid column, adjust it to the new percentages (as a decimal)
            //multiplied by the available pixels
            foreach (XceedAutoSize autoSize in AutoSizeList)
            {
                Column col = grid.Columns[autoSize.ColumnName];
                
                // With no spare pixels or no weight, the column gets only its minimum; a zero
                // minimum leaves the width as it was.
                if (autoSize.WeightedWidth > 0 && availablePixelsMinusMin > 0)
                {
                    // The share is taken from the starting leftover, not the running remainder, so
                    // weights summing to 1 split it fully.
                    double tempWidth = (tempAvailableMinusMin * autoSize.WeightedWidth) + autoSize.MinWidth;
                    if (tempWidth > autoSize.MinWidth)
                    {
                        availablePixelsMinusMin -= (int)tempWidth - autoSize.MinWidth;
                        // The running remainder only goes below zero when weights sum past 1;
                        // adding the negative remainder trims the column so the total stays
                        // within the grid.
                        if (availablePixelsMinusMin < 0)
                        {
                            tempWidth += availablePixelsMinusMin;
                        }
                        
                        col.Width = (int)tempWidth;
                    }
                    else
                    {
                        col.Width = autoSize.MinWidth;
                    }
                }
                else if (autoSize.MinWidth > 0)
                {
                    col.Width = autoSize.MinWidth;
                }
            }
        }

        /// <summary>
        /// Same sizing as for a grid, but inside the parent grid's width less the detail grid's
        /// side margin; no scroll bar is subtracted.
        /// </summary>
        public static void AutoSize(this DetailGrid subgrid, List<XceedAutoSize> AutoSizeList)
        {
            GridControl grid = subgrid.GridControl;
            int availablePixels = grid.DisplayRectangle.Width
                - (grid.RowSelectorPane.Visible ? grid.RowSelectorPane.Width : 0)
                - (grid.FixedColumnSplitter.Visible ? grid.FixedColumnSplitter.Width : 0)
                - subgrid.SideMargin.Width;

            int availablePixelsMinusMin = availablePixels - AutoSizeList.Sum(s => s.MinWidth);
            int tempAvailableMinusMin = availablePixelsMinusMin;

            //For each grid column, adjust it to the new percentages (as a decimal)
            //multiplied by the available pixels
            foreach (XceedAutoSize autoSize in AutoSizeList)
            {
                Column col = subgrid.Columns[autoSize.ColumnName];

                // Here the share is taken from the running remainder, so each column's weight
                // applies to what earlier columns left.
                if (autoSize.WeightedWidth > 0 && tempAvailableMinusMin > 0)
                {
                    double tempWidth = (tempAvailableMinusMin * autoSize.WeightedWidth) + autoSize.MinWidth;
                    if (tempWidth > autoSize.MinWidth)
                    {
                        tempAvailableMinusMin -= (int)tempWidth - autoSize.MinWidth;
                        if (tempAvailableMinusMin < 0)
                        {
                            tempWidth += tempAvailableMinusMin;
                        }

                        col.Width = (int)tempWidth;
                    }
                    else
                    {
                        col.Width = autoSize.MinWidth;
                    }
                }
                else if (autoSize.MinWidth > 0)
                {
                    col.Width = autoSize.MinWidth;
                }
            }
        }

        /// <summary>
        /// Gives the grid's editing keys their usual meaning: Enter commits the edit, Esc cancels it
        /// and Tab moves the edit to the next visible column. It attaches the two handlers below to
        /// the cells of the row template and of any insertion row, and to the text editor of every
        /// column; calling it again attaches nothing twice.
        /// </summary>
        public static void RestoreGridDefaultBehavior(this GridControl grid)
        {
            List<Cell> cells = new List<Cell>();
            foreach (Cell cell in grid.DataRowTemplate.Cells)
            {
                cells.Add(cell);
            }
            foreach (Row row in grid.FixedHeaderRows)
            {
                if (row is InsertionRow)
                {
                    foreach (Cell cell in ((InsertionRow)row).Cells)
                    {
                        cells.Add(cell);
                    }
                }
            }
            foreach (Cell cell in cells)
            {
                cell.EnteringEdit -= c_EnteringEdit;
                cell.EnteringEdit += c_EnteringEdit;
            }

            foreach (Column column in grid.Columns)
            {
                Xceed.Grid.Editors.TextEditor editor = column.CellEditorManager as Xceed.Grid.Editors.TextEditor;
                if (editor != null)
                {
                    editor.TemplateControl.TextBoxArea.KeyPress -= TextBoxArea_KeyPress;
                    editor.TemplateControl.TextBoxArea.KeyPress += TextBoxArea_KeyPress;
                }
            }
        }

        /// <summary>
        /// Remembers the current cell entering edit so the key handler knows which cell to leave.
        /// </summary>
        private static void c_EnteringEdit(object sender, Xceed.Grid.EnteringEditEventArgs e)
        {
            Cell cell = (Xceed.Grid.Cell)sender;
            if (cell.IsCurrent)
            {
                CurrentEditCell = cell;
            }
        }
        /// <summary>
        /// Event triggered when any keypress event happens in the textbox portion of the grid data.
        /// </summary>
        private static void TextBoxArea_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!e.Handled)
            {
                //Dirty, but quick - accepts the edit when the Enter (\r) key is pressed.
				if (e.KeyChar == Convert.ToChar(Keys.Enter))
                {

                    CurrentEditCell.LeaveEdit(true);
                    CurrentEditCell.ParentRow.EndEdit();

					return;
                }
                else if (e.KeyChar == Convert.ToChar(Keys.Escape))
                {
                    CurrentEditCell.LeaveEdit(false);
					return;
                }
				else if (e.KeyChar == Convert.ToChar(Keys.Tab))
				{
					CurrentEditCell.LeaveEdit(true);
					
					// On the last column no next column exists; any error here is ignored so Tab
					// just leaves the edit.
					try
                    {
                        int i = CurrentEditCell.ParentColumn.VisibleIndex + 1;
                        Xceed.Grid.Column col = CurrentEditCell.ParentGrid.Columns.GetColumnAtVisibleIndex(i);
                        if (col.Visible)
                            CurrentEditCell.ParentRow.Cells[col.Index].EnterEdit();
                    }
                    catch
                    {}
				}
            }
        }
    }
}
