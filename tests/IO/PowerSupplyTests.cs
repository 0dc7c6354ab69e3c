/*
 * Checks the power supply model in three ways. GetLine maps each named line to its own line object
 * and gives null for All. A line passes only when none of its three fault flags is set. A saved
 * supply reloads both lines' flags and devices from XML. The save test writes to a temporary file
 * that the finally block deletes, and loading a file that does not exist gives null.
 */
using System.IO;
using Lorsalix.App.Common;
using Lorsalix.App.IO.Common;
using Lorsalix.App.IO.Maco;
using Xunit;

namespace Lorsalix.App.Tests.IO
{
    public class PowerSupplyTests
    {
        [Fact]
        public void GetLineGivesLineAOrBAndNoneForAll()
        {
            var supply = new PowerSupply();
            Assert.Same(supply.LineA, supply.GetLine(DaliLine.LineA));
            Assert.Same(supply.LineB, supply.GetLine(DaliLine.LineB));
            Assert.NotSame(supply.LineA, supply.LineB);
            // DaliLine.All names no single line, so GetLine has no line to give and returns null.
            Assert.Null(supply.GetLine(DaliLine.All));
        }

        [Fact]
        public void LinePassesOnlyWithoutShortTrafficOrEmptiness()
        {
            Assert.True(new PowerSupplyLine().LinePassed);
            Assert.False(new PowerSupplyLine { ShortCircuit = true }.LinePassed);
            Assert.False(new PowerSupplyLine { Traffic = true }.LinePassed);
            Assert.False(new PowerSupplyLine { LineEmpty = true }.LinePassed);
        }

        [Fact]
        public void SavedSupplyLoadsBothLinesWithFlagsAndDevices()
        {
            var supply = new PowerSupply();
            supply.LineA.ShortCircuit = true;
            supply.LineB.Traffic = true;
            supply.LineB.LineEmpty = true;
            supply.LineA.Devices.AddDevice(MacoSettings.Filled(new MacoSwitch(), 4, 1));
            supply.LineB.Devices.AddDevice(MacoSettings.Filled(new MacoDevice(), 6, 2));
            string file = Path.GetTempFileName();
            try
            {
                supply.SaveAsXml(file);
                IPowerSupply loaded = new PowerSupply().LoadXml(file);

                // The six flags are compared as one array in the order A short, traffic, empty,
                // then B's three, so a failure points at one position; only A's short circuit and
                // B's traffic and emptiness were set before saving.
                Assert.Equal(new[] { true, false, false, false, true, true },
                    new[] { loaded.LineA.ShortCircuit, loaded.LineA.Traffic, loaded.LineA.LineEmpty, loaded.LineB.ShortCircuit, loaded.LineB.Traffic, loaded.LineB.LineEmpty });
                MacoSettings.AssertSame(supply.LineA.Devices.ControlDevices, loaded.LineA.Devices.ControlDevices);
                MacoSettings.AssertSame(supply.LineB.Devices.ControlGears, loaded.LineB.Devices.ControlGears);
                // Line A was given only a switch, which the test reads back among its control
                // devices, so no control gear should appear on it after loading.
                Assert.Empty(loaded.LineA.Devices.ControlGears);
                Assert.Null(new PowerSupply().LoadXml(file + ".missing"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
