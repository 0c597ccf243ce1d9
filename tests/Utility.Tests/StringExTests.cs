/*
 * Checks StringEx comparison, where only the left operand's IgnoreCase and Trim options apply, and
 * Join.
 */
using System.Collections.Generic;
using Xunit;

namespace Utility.Tests
{
    public class StringExTests
    {
        [Fact]
        public void ComparisonAppliesOnlyTheLeftSideOptions()
        {
            var loose = new StringEx(" Theme ") { IgnoreCase = true, Trim = true };
            Assert.True(loose.Equals("THEME"));
            Assert.True(loose == new StringEx("theme"));
            // The test expects a trimmed, case-ignoring value to hash the same as the plain
            // upper-case one.
            Assert.Equal(new StringEx("THEME").GetHashCode(), new StringEx(" theme") { IgnoreCase = true, Trim = true }.GetHashCode());
            // The plain side compares exactly.
            Assert.False(new StringEx("THEME").Equals(loose));
            Assert.False(new StringEx("Theme") { Trim = true } == new StringEx("theme"));
            // Two null operands compare equal, and a non-null value does not equal null.
            Assert.True((StringEx)null == null);
            Assert.False(loose == null);
        }

        [Fact]
        public void JoinPutsTheSeparatorOnlyBetweenItems()
        {
            Assert.Equal("1, a", StringEx.Join(", ", new object[] { 1, "a" }));
            // An empty sequence joins to an empty string.
            Assert.Equal("", StringEx.Join(", ", new List<object>()));
        }
    }
}
