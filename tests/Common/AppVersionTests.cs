/*
 * Checks AppVersion parsing and display, where a four-part string shows as major.minor.build with
 * the revision as "(Build n)" and a three-part one shows no build. It also checks that CompareTo
 * ignores the revision while CompleteCompareTo does not, and that bad text throws
 * ArgumentException or makes TryParse fail.
 */
using System;
using Lorsalix.App.Common;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    public class AppVersionTests
    {
        [Fact]
        public void ParsesAndShowsVersionWithBuild()
        {
            Assert.Equal("1.2.3 (Build 4)", new AppVersion("1.2.3.4").ToString());
            Assert.True(AppVersion.TryParse("1.2.3.4", out var parsed));
            Assert.Equal("1.2.3 (Build 4)", parsed.ToString());
        }

        [Fact]
        public void VersionWithoutRevisionShowsNoBuild()
        {
            Assert.Equal("1.2.3", new AppVersion("1.2.3").ToString());
        }

        [Fact]
        public void CompareToIgnoresRevisionCompleteCompareToDoesNot()
        {
            var a = new AppVersion("1.2.3.4");
            var b = new AppVersion(new Version(1, 2, 3, 9));
            Assert.Equal(0, a.CompareTo(b));
            Assert.True(a.CompleteCompareTo(b) < 0);
            Assert.True(new AppVersion("1.2.4.0").CompareTo(b) > 0);
            Assert.True(new AppVersion("1.2").CompareTo(b) < 0);
            Assert.Equal(0, new AppVersion("1.2").CompareTo(new AppVersion("1.2.0.7")));
        }

        [Fact]
        public void BadStringThrowsOrFailsToParse()
        {
            Assert.Throws<ArgumentException>(() => new AppVersion("1.x"));
            Assert.False(AppVersion.TryParse("1.x", out var parsed));
            // A failed parse is expected to leave the out value null.
            Assert.Null(parsed);
        }
    }
}
