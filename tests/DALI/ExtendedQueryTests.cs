/*
 * Checks the texts that extended query results and ExtendedQueryHelper give for query commands and
 * their values, by device type. Device type 1 has named commands and value texts, while device
 * type 6 falls back to plain numbers. The timing result's description and editability follow its
 * Dtr value.
 */
using Lorsalix.App.DALI.Common.ExtendedQuery;
using Xunit;

namespace Lorsalix.App.Tests.DALI
{
    public class ExtendedQueryTests
    {
        [Fact]
        public void EmergencyQueryResultDescribesItself()
        {
            var result = new ExtendedQueryResult { DeviceType = 1, Query = 0xF1, Result = 127 };
            // The value is shown as a word rather than a number, and this query can be neither
            // edited nor cleared.
            Assert.Equal("Battery Charge", result.QueryDescription);
            Assert.Equal("Medium", result.ResultDescription);
            Assert.False(result.IsEditable);
            Assert.False(result.IsClearable);

            result.Query = 0xF6;
            Assert.Equal("Emergency Level", result.QueryDescription);
            // 0xF6 shows the raw number and can be edited.
            Assert.Equal("127", result.ResultDescription);
            Assert.True(result.IsEditable);
        }

        [Fact]
        public void TextsFollowDeviceTypeCommandParameterAndValue()
        {
            // Device type 6 has no named commands: 0xF1 is shown as its decimal value 241, values
            // appear as plain numbers, and nothing is editable.
            Assert.Equal("Command 241", ExtendedQueryHelper.GetCommandText(6, 0xF1));
            Assert.Equal("21", ExtendedQueryHelper.GetValueText(6, 0xF1, 21));
            Assert.False(ExtendedQueryHelper.IsEditable(6, 0xF6));

            Assert.Equal("Timing", ExtendedQueryHelper.GetCommandText(1, 0xF2));
            // Command 0xF2 has a group name on its own and a specific name once a parameter, here
            // 5, is given.
            Assert.Equal("Duration Test Interval", ExtendedQueryHelper.GetCommandText(1, 0xF2, 5));
            Assert.Equal("Reserved", ExtendedQueryHelper.GetCommandText(1, 0x05));

            Assert.Equal("Not Supported", ExtendedQueryHelper.GetValueText(1, 0xF1, 0xFF));
            Assert.Equal("Empty", ExtendedQueryHelper.GetValueText(1, 0xF1, 0));
            Assert.Equal("Full", ExtendedQueryHelper.GetValueText(1, 0xF1, 254));
            Assert.Equal("20 min(s)", ExtendedQueryHelper.GetValueText(1, 0xF3, 10));
            // 0xFF gives a limit text for 0xF5 but Unknown for 0xF9, so its text depends on the
            // command.
            Assert.Equal(">1016 hours", ExtendedQueryHelper.GetValueText(1, 0xF5, 0xFF));
            Assert.Equal("12 hour(s)", ExtendedQueryHelper.GetValueText(1, 0xF5, 3));
            Assert.Equal("Unknown", ExtendedQueryHelper.GetValueText(1, 0xF9, 0xFF));
            Assert.Equal("Yes", ExtendedQueryHelper.GetValueText(1, 0xFA, 1));
            Assert.Equal("No", ExtendedQueryHelper.GetValueText(1, 0xFD, 0));
        }

        [Fact]
        public void TimingResultDependsOnDtr()
        {
            var result = new ExtendedEmergencyTimingQueryResult { DeviceType = 1, Query = 0xF2, Dtr = 5, LowValue = 3 };
            // With Dtr 5, the description matches GetCommandText(1, 0xF2, 5) above.
            Assert.Equal("Duration Test Interval", result.QueryDescription);
            Assert.Equal("3 week(s)", result.ResultDescription);
            Assert.True(result.IsEditable);
            Assert.True(result.IsClearable);

            result.Dtr = 1;
            result.HighValue = 1;
            result.LowValue = 2;
            Assert.Equal("Next Function Test", result.QueryDescription);
            // Dtr 1 switches to a reading built from the high and low values and shown in hours
            // with two decimals. This reading can be neither edited nor cleared.
            Assert.Equal("64.50 hour(s)", result.ResultDescription);
            Assert.False(result.IsEditable);
            Assert.False(result.IsClearable);
        }
    }
}
