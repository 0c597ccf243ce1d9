using System.Windows;
using Xunit;

namespace WorkAreaControl.Tests
{
    public class SnapTests
    {
        // Filled the way WorkArea fills it: the containers left in place, then the page.
        static SnapCollection Snaps(bool enabled = true)
        {
            var snaps = new SnapCollection { SnapSettings = new SnapSettings { SnapEnabled = enabled, SnapDistance = 10, ExtendLineDistance = 50 } };
            snaps.Add(new Rect(100, 100, 50, 20), "other");
            snaps.Add(new Rect(0, 0, 400, 300), "page");
            snaps.Sort();
            return snaps;
        }

        [Fact]
        public void DraggedEdgeFindsTheNearbyEdgeOfAnotherContainer()
        {
            // A left edge at x 104 spanning y 110..130, as TranslateManipulation asks.
            SnapLine found = Snaps().FindVertSnapLine(new SnapLine(104, 110, 130));
            Assert.Equal(100, found.Value);
            Assert.Equal("other", found.Element);
        }

        [Fact]
        public void NoLineBeyondSnapDistanceOrExtendDistanceOrWhenDisabled()
        {
            Assert.True(Snaps().FindVertSnapLine(new SnapLine(115, 110, 130)).IsNone());
            // Near x 150 in value but 60 below the other container's range.
            Assert.True(Snaps().FindVertSnapLine(new SnapLine(152, 180, 190)).IsNone());
            Assert.True(Snaps(false).FindVertSnapLine(new SnapLine(104, 110, 130)).IsNone());
        }

        [Fact]
        public void LinesOnBothSidesGiveTheOneWithTheNearerRangeThenTheNearerValue()
        {
            var snaps = new SnapCollection { SnapSettings = new SnapSettings { SnapEnabled = true, SnapDistance = 10, ExtendLineDistance = 50 } };
            snaps.Add(new Rect(0, 45, 10, 50), "below");
            snaps.Add(new Rect(50, 106, 10, 50), "above");
            snaps.Sort();
            // Top edge 100 over x 40..60: 95 is nearer in value but 30 away in range; 106 overlaps.
            Assert.Equal("above", snaps.FindHorzSnapLine(new SnapLine(100, 40, 60)).Element);

            var overlapping = new SnapCollection { SnapSettings = snaps.SnapSettings };
            overlapping.Add(new Rect(40, 42, 20, 50), "below");
            overlapping.Add(new Rect(40, 103, 20, 50), "above");
            overlapping.Sort();
            // 92 and 103 both overlap x 40..60; 103 is the nearer to 100.
            Assert.Equal(103, overlapping.FindHorzSnapLine(new SnapLine(100, 40, 60)).Value);
        }

        [Fact]
        public void RangeDistanceIsTheGapToALineBeyondTheSource()
        {
            Assert.Equal(5, new SnapCollection().RangeDistance(new SnapLine(0, 0, 10), new SnapLine(0, 15, 20)));
        }
    }
}
