/*
 * Checks two library helpers against fixed input: an event log that picks out its last error
 * message and the features reported by SHOWLIC entries, and a registry wrapper that reads back
 * values it wrote under the current SOLIDWORKS version key and falls back to an older version key.
 * The registry test writes to the real current-user hive and removes both keys in its finally
 * block.
 */
using Microsoft.Win32;
using SWLicensingActivationEventLog;
using Xunit;

namespace ThemeEditor.Tests
{
    public class LibraryTests
    {
        private static Event Ev(string type, string source, string message)
        {
            return new Event { Type = type, Source = source, Message = message };
        }

        [Fact]
        public void EventLogGivesTheLastErrorAndTheFeaturesShowlicReported()
        {
            var log = new EventLog { Events = new[] {
                Ev("ERROR", "x", "first"), Ev("info", "SHOWLIC", "Pro,2030-01-01,2029-06-30,extra"),
                Ev("info", "showlic", "short,field"), Ev("info", "other", "a,b,c"), Ev("Error", "x", "last") } };
            // Error types are matched whatever their case, since both "ERROR" and "Error" count,
            // and the later one wins.
            Assert.Equal("last", log.GetLastErrorMessage());
            // Only one feature results: the entry from source "other" and the two-field showlic
            // entry add none, and the fourth field of the kept entry is dropped.
            Feature f = Assert.Single(log.GetActivatedFeatures());
            Assert.Equal(new[] { "Pro", "2030-01-01", "2029-06-30" }, new[] { f.Name, f.Expiration, f.MainteanceEndDate });
            // An empty log yields an empty string, not null.
            Assert.Equal("", new EventLog { Events = new Event[0] }.GetLastErrorMessage());
        }

        [Fact]
        public void TbRegReadsBackWhatItSetAndFallsBackToOlderVersions()
        {
            const string old = @"software\solidworks\solidworks 2009\ThemeEditorTests";
            var reg = new TbReg("ThemeEditorTests");
            try
            {
                reg.SetValue("Text", "abc");
                reg.SetValue("Count", 7);
                reg.SetValue("On", false);
                Registry.CurrentUser.CreateSubKey(old).SetValue("Old", "x");
                string s = null, o = null;
                int n = 0;
                bool b = true;
                Assert.True(reg.GetStringValue("Text", ref s) && reg.GetIntValue("Count", ref n) && reg.GetBoolValue("On", ref b) && reg.GetStringValue("Old", ref o));
                Assert.Equal(new object[] { "abc", 7, false, "x" }, new object[] { s, n, b, o });
                // The value named Text holds a string, so reading it as an int fails.
                Assert.False(reg.GetIntValue("Text", ref n));
                Assert.False(reg.GetStringValue("Missing", ref s));
                // A failed read leaves the ref argument as it was.
                Assert.Equal("abc", s);
            }
            finally
            {
                // Passing false makes a missing key no error, so cleanup still works when the test
                // stopped before creating it.
                Registry.CurrentUser.DeleteSubKeyTree(old, false);
                Registry.CurrentUser.DeleteSubKeyTree(@"software\solidworks\SOLIDWORKS " + Utility.SolidWorks.SolidWorksVersion.GetSolidworksVersion() + @"\ThemeEditorTests", false);
            }
        }
    }
}
