/*
 * Measures how far a point lies outside a rectangle; the per-axis gaps form a vector, so inside or
 * on an edge gives 0.
 */
using System.Windows;

namespace Utility.Geometry
{
    public static class Rectangle
    {
        public static double MinDistance(Rect rect, Point p)
        {
            // For Rect(0,0,4,3) and point (7,7), the gaps are 3 and 4, giving 5.
            Vector v = new Vector(MinDistance(rect.Left, rect.Right, p.X), MinDistance(rect.Top, rect.Bottom, p.Y));
            return v.Length;
        }

        private static double MinDistance(double min, double max, double value)
        {
            if (value < min)
            {
                return min - value;
            }
            if (value > max)
            {
                return value - max;
            }
            return 0;
        }
    }
}
