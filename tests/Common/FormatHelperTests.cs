/*
 * Checks FormatHelper's firmware number text and its inverse parse, plus text length limiting.
 */
using Lorsalix.App.Common;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    public class FormatHelperTests
    {
        [Fact]
        public void FirmwareTextRoundTrips()
        {
            // 0x0802 splits into high byte 8 and low byte 2. It is shown as 8.002, with the low
            // byte padded to three digits.
            var text = FormatHelper.GetDeviceFirmwareText(0x0802);
            Assert.Equal("8.002", text);
            Assert.True(FormatHelper.TryParseFirmwareNo(text, out var no));
            Assert.Equal(0x0802, no);
        }

        [Fact]
        public void FirmwareTextDropsOnlyAZeroModule()
        {
            // A zero low byte is shown as a single 0. 0x0850 has low byte 0x50, which is 80, so it
            // keeps three digits.
            Assert.Equal("8.0", FormatHelper.GetDeviceFirmwareText(0x0800));
            var text = FormatHelper.GetDeviceFirmwareText(0x0850);
            Assert.Equal("8.080", text);
            Assert.True(FormatHelper.TryParseFirmwareNo(text, out var no));
            Assert.Equal(0x0850, no);
        }

        [Fact]
        public void TryParseFirmwareNoRules()
        {
            Assert.True(FormatHelper.TryParseFirmwareNo("8", out var bare));
            // Text with no dot reads as the high byte alone, so 8 becomes 8 × 256 = 2048.
            Assert.Equal(2048, bare);
            Assert.False(FormatHelper.TryParseFirmwareNo("8.x", out var bad));
            // A failed parse, including one of null, leaves the out value at 0.
            Assert.Equal(0, bad);
            Assert.False(FormatHelper.TryParseFirmwareNo(null, out var none));
            Assert.Equal(0, none);
        }

        [Fact]
        public void LimitTextLengthCutsOnlyLongText()
        {
            Assert.Equal("abc", FormatHelper.LimitTextLength("abcdef", 3));
            Assert.Equal("ab", FormatHelper.LimitTextLength("ab", 3));
            Assert.Null(FormatHelper.LimitTextLength(null, 3));
        }
    }
}
