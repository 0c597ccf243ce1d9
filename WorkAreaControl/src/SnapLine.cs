using System;

namespace WorkAreaControl
{
    public struct SnapLine : IComparable<SnapLine>
    {
        /// <summary>
        /// NaN marks "no line"; IsNone checks only Value, so NaN is the sole sentinel. A static
        /// mutable field, so writing to it would change None everywhere.
        /// </summary>
        public static SnapLine None = new SnapLine(Double.NaN, Double.NaN, Double.NaN, null);

        public double Value;
        public double Min;
        public double Max;
        public object Element;

        public SnapLine(double value, double min, double max, object element = null)
        {
            this.Value = value;
            this.Min = min;
            this.Max = max;
            this.Element = element;
        }

        /// <summary>
        /// Comparer for SnapLines, compares based on Value.
        /// </summary>
        /// <param name="other">The SnapLine to compare.</param>
        /// <returns>0 if the values are equal, less than 0 if this.Value &lt; value.Value, and greater than 0 if this.Value &gt; value.Value.</returns>
        public int CompareTo(SnapLine other)
        {
            // Orders by Value only, which is what the sorted search needs; Min, Max and Element
            // are ignored.
            return this.Value.CompareTo(other.Value);
        }

        /// <summary>
        /// Determines if this SnapLine is equal to SnapLine.None.
        /// </summary>
        /// <returns>True if this SnapLine is None.</returns>
        public bool IsNone()
        {
            return Double.IsNaN(this.Value);
        }

        /// <summary>
        /// Formats a string for this SnapLine.
        /// </summary>
        /// <returns>The formatted string.</returns>
        public override string ToString()
        {
            return this.Value.ToString();
        }
    }
}
