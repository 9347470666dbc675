/*
 * These xUnit tests cover three grid helpers: AutoSize on a GridControl driven by a list of
 * XceedAutoSize entries, PositionStringComparer for dotted position strings, and
 * RestoreGridDefaultBehavior for Tab handling while editing. Tests that create controls run their
 * body through OnUiThread from FormAccess. The Tab test builds a bound grid, shows it on a form
 * and pumps messages before any editing starts. It then reaches the inner DataGridView and drives
 * keys through PressKey, which hands a WM_KEYDOWN to the focused control and pumps again so the
 * grid reacts before each assert.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Torrilix.Utilities.XceedComponents;
using Xceed.Grid;
using Xunit;
using static Enterprise.Tests.FormAccess;

namespace Enterprise.Tests
{
    /// <summary>Torrilix.Utilities.XceedComponents' grid helpers, run through the Xceed grid stand-in (stubs/Xceed).</summary>
    public class XceedTests
    {
        /// <summary>
        /// Binding a list of Item gives the grid one column per property, so Hidden places a column
        /// that is not shown between B and C.
        /// </summary>
        public class Item
        {
            public string A { get; set; }
            public string B { get; set; }
            public string Hidden { get; set; }
            public string C { get; set; }
        }

        [Fact]
        public void AutoSizeGivesFixedColumnsTheirWidthAndSplitsTheRestByWeight()
        {
            OnUiThread(() =>
            {
                using (GridControl grid = new GridControl())
                {
                    grid.Size = new Size(402, 200);
                    grid.RowSelectorPane.Visible = false;
                    // One bound row is enough for the grid to create its columns, which AutoSize
                    // then finds by field name.
                    grid.DataSource = new BindingList<Item> { new Item() };

                    // 400 pixels inside the border; the minimums take 200, the weights share the other 200.
                    List<XceedAutoSize> sizes = XceedAutoSize.GetList();
                    sizes.Add(new XceedAutoSize("A", 100));
                    sizes.Add(new XceedAutoSize("B", 50, 0.75));
                    sizes.Add(new XceedAutoSize("C", 50, 0.25));
                    // The minimums add up to 100 + 50 + 50 = 200 and leave 200 to share. B gets 50
                    // + 0.75 × 200 = 200 and C gets 50 + 0.25 × 200 = 100. A has no weight, so it
                    // keeps exactly 100.
                    grid.AutoSize(sizes);

                    Assert.Equal(100, grid.Columns["A"].Width);
                    Assert.Equal(200, grid.Columns["B"].Width);
                    Assert.Equal(100, grid.Columns["C"].Width);

                    // A visible row selector takes its width from the weighted share only.
                    grid.RowSelectorPane.Visible = true;
                    grid.AutoSize(sizes);
                    // The selector's width comes out of the remaining 200 while A keeps its 100,
                    // and the (int) casts below truncate each weighted part.
                    int share = 200 - grid.RowSelectorPane.Width;
                    Assert.Equal(100, grid.Columns["A"].Width);
                    Assert.Equal(50 + (int)(share * 0.75), grid.Columns["B"].Width);
                    Assert.Equal(50 + (int)(share * 0.25), grid.Columns["C"].Width);
                }
            });
        }

        [Fact]
        public void PositionStringComparerOrdersPositionNumbersPartByPart()
        {
            IComparer comparer = new PositionStringComparer();

            // Parts are compared as numbers, so 9 sorts before 10 even though "10" comes first as
            // text.
            Assert.True(comparer.Compare("1.2.9", "1.2.10") < 0);
            Assert.True(comparer.Compare("2", "1.10") > 0);
            // When every shared part is equal, the shorter position sorts first.
            Assert.True(comparer.Compare("1", "1.1") < 0);
            Assert.Equal(0, comparer.Compare("3.4", "3.4"));

            string[] positions = { "2", "1.10", "1.2.10", "1", "1.2.9", "1.2" };
            Array.Sort(positions, comparer);
            Assert.Equal(new[] { "1", "1.2", "1.2.9", "1.2.10", "1.10", "2" }, positions);

            // a numeric part sorts before a lettered one, lettered parts sort ordinally
            Assert.True(comparer.Compare("1.2", "1.A") < 0 && comparer.Compare("1.A", "1.2") > 0);
            Assert.True(comparer.Compare("1.A", "1.B") < 0 && comparer.Compare("1.B", "1.A") > 0);
            Assert.Equal(0, comparer.Compare("1.A", "1.A"));
            Assert.True(comparer.Compare("1.A.2", "1.A.10") < 0);
            string[] lettered = { "1.A", "1.2", "1.B", "1.A" };
            Array.Sort(lettered, comparer);
            Assert.Equal(new[] { "1.2", "1.A", "1.A", "1.B" }, lettered);
            // A non-string argument is rejected rather than compared.
            Assert.Throws<ArgumentException>(() => comparer.Compare("1", 1));
        }

        [Fact]
        public void RestoreGridDefaultBehaviorTabMovesTheEditToTheNextVisibleColumn()
        {
            OnUiThread(() =>
            {
                BindingList<Item> items = new BindingList<Item>
                {
                    new Item { A = "a1", B = "b1", C = "c1" },
                    new Item { A = "a2", B = "b2", C = "c2" }
                };
                using (Form form = new Form { ClientSize = new Size(400, 150) })
                {
                    GridControl grid = new GridControl { Dock = DockStyle.Fill };
                    // The column visibility and order are set between BeginInit and EndInit, and
                    // RestoreGridDefaultBehavior is called there too.
                    grid.BeginInit();
                    grid.DataSource = items;
                    foreach (Column column in grid.Columns)
                    {
                        switch (column.FieldName)
                        {
                            case "A": column.VisibleIndex = 0; break;
                            case "B": column.VisibleIndex = 1; break;
                            case "C": column.VisibleIndex = 2; break;
                            // Hidden gets Visible false and the high VisibleIndex 100, so it
                            // orders after C and Tab never lands on it.
                            default: column.Visible = false; column.VisibleIndex = 100; break;
                        }
                    }
                    grid.RestoreGridDefaultBehavior();
                    grid.RestoreGridDefaultBehavior(); // a second call must not attach the handlers twice
                    grid.EndInit();
                    form.Controls.Add(grid);
                    form.Show();
                    Pump();
                    // The test expects the grid's first child control to be the DataGridView that
                    // does the actual editing.
                    DataGridView view = (DataGridView)grid.Controls[0];
                    // The second row is used, so the typed values must end up in items[1].
                    DataRow row = grid.DataRows[1];

                    row.Cells["A"].EnterEdit();
                    Pump();
                    view.EditingControl.Text = "typed";
                    PressKey(view, Keys.Tab);

                    Assert.Equal("typed", items[1].A);
                    Assert.Same(row.Cells["B"], grid.CurrentCell);
                    Assert.True(view.IsCurrentCellInEditMode, "Tab starts editing the next column");

                    // From B the next column is C: the hidden column (VisibleIndex 100) comes after it.
                    PressKey(view, Keys.Tab);
                    Assert.Same(row.Cells["C"], grid.CurrentCell);
                    Assert.True(view.IsCurrentCellInEditMode);

                    // On the last visible column Tab only ends the edit, keeping the value.
                    view.EditingControl.Text = "last";
                    PressKey(view, Keys.Tab);
                    Assert.Equal("last", items[1].C);
                    Assert.Same(row.Cells["C"], grid.CurrentCell);
                    Assert.False(view.IsCurrentCellInEditMode);
                }
            });
        }

        /// <summary>Sends a key press to the focused part of the grid as the keyboard would.</summary>
        static void PressKey(DataGridView view, Keys key)
        {
            // While a cell is being edited the key goes to the editor control, otherwise to the
            // view itself.
            Control target = view.EditingControl ?? view;
            Message message = Message.Create(target.Handle, 0x0100 /* WM_KEYDOWN */, (IntPtr)(int)key, IntPtr.Zero);
            // PreProcessMessage returns false when no control treats the key as a command or
            // dialog key, and the test turns that into a failure.
            if (!target.PreProcessMessage(ref message))
            {
                throw new InvalidOperationException(key + " was not processed.");
            }
            Pump();
        }

        static void Pump()
        {
            // Five rounds of DoEvents with a 10 ms sleep give posted messages, such as those from
            // starting or ending an edit, time to run.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
