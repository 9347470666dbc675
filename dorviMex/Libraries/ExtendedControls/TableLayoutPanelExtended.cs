using System.Windows.Forms;
using System.Collections.Generic;

using Torrilix.Utilities.VCS.SCE;

namespace dorviMex.Libraries.ExtendedControls {
    public class TableLayoutPanelExtended : TableLayoutPanel {
        public TableLayoutPanelExtended() : base() { }

        /// <summary>
        /// An auto-sized panel anchored left and right keeps to the width its parent gives it, so
        /// the percent columns share that width instead of widening the panel.
        /// </summary>
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize) {
            System.Drawing.Size size = base.GetPreferredSize(proposedSize);
            if (Parent != null && (Anchor & AnchorStyles.Right) == AnchorStyles.Right) {
                size.Width = Parent.ClientSize.Width - Left - Margin.Right;
            }
            return size;
        }
    }

    public class TableLayoutList : List<TableLayoutControl> {

        /// <summary>
        /// The list always starts empty.
        /// </summary>
        public TableLayoutList(TableLayoutPanelExtended Panel) : base() {
        }
    }

    /// <summary>
    /// Describes where one control goes in the panel. Row and column are cell indexes and ColSpan
    /// is the number of columns it covers, so a value of 1 fills a single cell.
    /// </summary>
    public class TableLayoutControl {
        /// <summary>
        /// The control to add to the <see cref="TableLayoutPanelExtended"/> at the defined <see cref="RowIndex"/>, <see cref="ColIndex"/> and <see cref="ColSpan"/>.
        /// </summary>
        public Control Control { get; set; }

        /// <summary>
        /// Represents the row to add the <see cref="Control"/> to.
        /// </summary>
        public int RowIndex { get; set; }
        /// <summary>
        /// Represents the column to add the <see cref="Control"/> to.
        /// </summary>
        public int ColIndex { get; set; }
        /// <summary>
        /// Represents the number of columns the <see cref="Control"/> should span.
        /// </summary>
        public int ColSpan { get; set; }

        /// <summary>
        /// The values are stored as given. Nothing here checks them against the panel's row or
        /// column count.
        /// </summary>
        public TableLayoutControl(Control Control, int Row, int Column, int ColSpan) {
            this.Control = Control;
            RowIndex = Row;
            ColIndex = Column;
            this.ColSpan = ColSpan;
        }
    }
}
