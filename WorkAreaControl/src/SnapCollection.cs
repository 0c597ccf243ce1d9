using System.Collections.Generic;
using System.Windows;

namespace WorkAreaControl
{
    /// <summary>
    /// A collection of SnapLines in a WorkArea.
    /// </summary>
    public class SnapCollection
    {
        public SnapSettings SnapSettings;

        /// <summary>
        /// List of vertical snaplines.
        /// </summary>
        private List<SnapLine> vertical = new List<SnapLine>();

        /// <summary>
        /// List of horizontal snaplines.
        /// </summary>
        private List<SnapLine> horizontal = new List<SnapLine>();

        /// <summary>
        /// Snaps a rectangle and its element into the snap collection.
        /// </summary>
        /// <param name="rect">The rectangle that bounds the element being snapped.</param>
        /// <param name="element">The element being snapped.</param>
        public void Add(Rect rect, object element)
        {
            // Each rectangle adds its left and right edges as vertical lines spanning its height,
            // and its top and bottom edges as horizontal lines spanning its width.
            this.vertical.Add(new SnapLine(rect.Left, rect.Top, rect.Bottom, element));
            this.vertical.Add(new SnapLine(rect.Right, rect.Top, rect.Bottom, element));
            this.horizontal.Add(new SnapLine(rect.Top, rect.Left, rect.Right, element));
            this.horizontal.Add(new SnapLine(rect.Bottom, rect.Left, rect.Right, element));
        }

        /// <summary>
        /// Sorts the snapline collection, to count for all new snaplines added.
        /// </summary>
        public void Sort()
        {
            // FindSnapLine's binary search needs sorted lists, so Sort must run after any Add and
            // before any search.
            this.vertical.Sort();
            this.horizontal.Sort();
        }

        /// <summary>
        /// Finds the SnapLine in the collection that is closest to the source SnapLine, or SnapLine.None if no such SnapLine
        /// is found.
        /// </summary>
        /// <param name="source">The SnapLine to search for.</param>
        /// <returns>A SnapLine from the snapline collection.</returns>
        public SnapLine FindVertSnapLine(SnapLine source)
        {
            return this.FindSnapLine(source, this.vertical);
        }

        /// <summary>
        /// Finds the SnapLine in the collection that is closest to the source SnapLine, or SnapLine.None if no such SnapLine
        /// is found.
        /// </summary>
        /// <param name="source">The SnapLine to search for.</param>
        /// <returns>A SnapLine from the snapline collection.</returns>
        public SnapLine FindHorzSnapLine(SnapLine source)
        {
            return this.FindSnapLine(source, this.horizontal);
        }

        /// <summary>
        /// Uses a binary search to find a source SnapLine in either the horizontal or vertical list, or SnapLine.None
        /// if no such SnapLine is found.
        /// </summary>
        /// <param name="source">The SnapLine to search for.</param>
        /// <param name="search">The SnapLine list to search through.</param>
        /// <returns>A SnapLine found within the SnapLine list, or SnapLine.None if none is found.</returns>
        public SnapLine FindSnapLine(SnapLine source, List<SnapLine> search)
        {
            // SnapSettings must be assigned before a search; a null value throws here.
            if (!SnapSettings.SnapEnabled)
            {
                return SnapLine.None;
            }

            int i = search.BinarySearch(source);
            if (i < 0)
            {
                // When an element is not found, the binary search returns the bitwise complement of the insertion index
                // We negate it to use it as an intersection point in the list to search through
                i = ~i;
            }

            // Search up the list from the intersection
            int offset = 0;
            SnapLine found = SnapLine.None;
            // The lists are sorted by value, so walking outward can stop at the first line beyond
            // SnapDistance.
            while (i + offset < search.Count && this.ValueDistance(source, search[i + offset]) <= this.SnapSettings.SnapDistance)
            {
                // Search for a snapline that has ranges within proximity
                if (this.RangeDistance(source, search[i + offset]) <= this.SnapSettings.ExtendLineDistance)
                {
                    found = search[i + offset];
                    break;
                }

                offset++;
            }

            // Search down the list from the intersection
            offset = -1;
            // The downward walk stops at its first match and compares it with the upward one by
            // range distance, then by value distance; on a full tie it takes the lower line.
            while (i + offset >= 0 && this.ValueDistance(source, search[i + offset]) <= this.SnapSettings.SnapDistance)
            {
                // Search for a snapline that has ranges within proximity and is closer than the last find
                if (this.RangeDistance(source, search[i + offset]) <= this.SnapSettings.ExtendLineDistance)
                {
                    SnapLine newDir = search[i + offset];

                    if (found.IsNone())
                    {
                        return newDir;
                    }

                    double foundRange = RangeDistance(source, found);
                    double newRange = RangeDistance(source, newDir);
                    return (foundRange < newRange || (foundRange == newRange && ValueDistance(source, found) < ValueDistance(source, newDir))) ? found : newDir;
                }

                offset--;
            }

            return found;
        }

        /// <summary>
        /// Calculates the shortest distance between two min-max bounded snaplines.
        /// </summary>
        /// <param name="source">The source snapline.</param>
        /// <param name="search">The search snapline.</param>
        /// <returns>The shortest distance between the two snaplines.</returns>
        public double RangeDistance(SnapLine source, SnapLine search)
        {
            // Zero when the ranges overlap; otherwise the gap between them. Example: 0–10 and
            // 15–20 give 5.
            double d2 = System.Math.Max(source.Min - search.Max, 0);
            double d1 = System.Math.Max(search.Min - source.Max, 0);
            return System.Math.Max(d2, d1);
        }

        public double ValueDistance(SnapLine source, SnapLine search)
        {
            return System.Math.Abs(source.Value - search.Value);
        }
    }
}
