/*
 * Checks the rectangle helpers of the work area: size constraints given as minimum width, minimum
 * height, maximum width and maximum height; edge setters that hold the opposite edge while
 * applying them; aspect-ratio locking; empty intersections; and the distance from a point to a
 * rectangle.
 */
using System;
using System.Windows;
using Xunit;

namespace WorkAreaControl.Tests
{
    public class RectangleTests
    {
        [Fact]
        public void SizeConstraintsRejectMinAboveMaxAndIgnoreMissingBounds()
        {
            // A minimum width of 10 above a maximum width of 5 is rejected; the next line does the
            // same for heights.
            Assert.Throws<ArgumentOutOfRangeException>(() => new SizeConstraints(10, null, 5, null));
            Assert.Throws<ArgumentOutOfRangeException>(() => new SizeConstraints(null, 10, null, 5));
            // Only a minimum width of 5 and a maximum height of 8 are set, so the missing bounds
            // never report a size as out of range.
            var c = new SizeConstraints(5, null, null, 8);
            Assert.True(c.IsWidthTooSmall(4));
            Assert.False(c.IsWidthTooLarge(1000));
            Assert.False(c.IsHeightTooSmall(0));
            Assert.True(c.IsHeightTooLarge(9));
        }

        [Fact]
        public void EdgeSettersKeepTheOppositeEdgeAndApplyConstraints()
        {
            var r = new ExtendedRectangle(0, 0, 100, 50) { SizeConstraints = new SizeConstraints(80, 10, 150, null) };
            // Moving the left edge to 30 keeps the right edge at 100; the 70 width is below the
            // minimum 80, so the left edge ends at 20.
            r.Left = 30;
            Assert.Equal(new Rect(20, 0, 80, 50), r.Rectangle);
            r.Right = 500;
            // A right edge of 500 would give width 500, capped at the maximum 150.
            Assert.Equal(150, r.Width);
            // A bottom above the top gives zero height, raised to the minimum.
            r.Bottom = -5;
            Assert.Equal(10, r.Height);
        }

        [Fact]
        public void LockedAspectRatioDerivesTheOtherSide()
        {
            var r = new ExtendedRectangle(0, 0, 10, 10) { MaintainAspectRatio = ExtendedRectangle.ResizeTypes.All, AspectRatio = new Size(2, 1) };
            r.Width = 120;
            Assert.Equal(60, r.Height);
            r.Height = 30;
            Assert.Equal(60, r.Width);
        }

        [Fact]
        public void AnEmptyIntersectionCopiesAndConvertsAsEmpty()
        {
            // Rectangles at 0..10 and 20..25 share no area, so their intersection is empty.
            var empty = ExtendedRectangle.Intersect(new ExtendedRectangle(0, 0, 10, 10), new ExtendedRectangle(20, 20, 5, 5));
            Assert.True(new ExtendedRectangle(empty).Rectangle.IsEmpty);
            Assert.True(empty.ToRect().IsEmpty);
        }

        [Fact]
        public void MinDistanceIsToTheNearestEdge()
        {
            var r = new ExtendedRectangle(0, 0, 10, 10);
            // The point lies 3 beyond the right edge and 4 below the bottom, so the distance to
            // the corner is 5.
            Assert.Equal(5, r.MinDistance(new Point(13, 14)));
            // A point inside gives zero, not the distance to the nearest edge.
            Assert.Equal(0, r.MinDistance(new Point(5, 5)));
        }
    }
}
