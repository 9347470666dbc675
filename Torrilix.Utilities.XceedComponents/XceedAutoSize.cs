using System;
using System.Collections.Generic;

namespace Torrilix.Utilities.XceedComponents
{
    /// <summary>
    /// One column's sizing rule: it never gets less than MinWidth pixels, and WeightedWidth is its
    /// share, as a decimal, of the pixels left over after all minimums.
    /// </summary>
    public class XceedAutoSize
    {
        public String ColumnName { get; set; }
        public int MinWidth { get; set; }
        public double WeightedWidth { get; set; }

        public XceedAutoSize(String ColumnName, int MinWidthPixel, double WeightedWidthDecimal)
        {
            this.ColumnName = ColumnName;
            this.MinWidth = MinWidthPixel;
            this.WeightedWidth = WeightedWidthDecimal;
        }

        /// <summary>
        /// A column of fixed width: it gets MinWidthPixel and no share of the leftover pixels.
        /// </summary>
        public XceedAutoSize(String ColumnName, int MinWidthPixel)
            : this(ColumnName, MinWidthPixel, 0)
        {
        }

        /// <summary>
        /// Returns an empty list to fill before passing it to AutoSize.
        /// </summary>
        public static List<XceedAutoSize> GetList()
        {
            return new List<XceedAutoSize>();
        }
    }
}
