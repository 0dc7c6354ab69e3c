/*
 * Drives PowerSupplyCommM3 against a bus read from the text file named by the MODE3_BUS_FILE
 * environment variable, which lists a port, gear with groups, a switch, a sensor and a 'shorted B'
 * entry. Each test opens the port in mode 3 and checks that values written to gear, devices or
 * DTRs read back. It also checks that switching shows as line traffic and that frames carry a CRC.
 */
using System;
using System.IO;
using Lorsalix.App.IO.Common;
using Lorsalix.App.IO.Maco;
using Xunit;

namespace Lorsalix.App.Tests.IO
{
    /// <summary>
    /// The constructor changes a process-wide environment variable, so the class runs in the
    /// 'Static state' collection, apart from parallel tests.
    /// </summary>
    [Collection("Static state")]
    public class PowerSupplyCommM3Tests : IDisposable
    {
        private readonly string _Bus = Path.GetTempFileName();
        private readonly IPowerSupplyCommM3 _Ps = new PowerSupplyCommM3();

        public PowerSupplyCommM3Tests()
        {
            File.WriteAllText(_Bus, "port=COM7\ngear A 0 groups=0,1\ngear A 1 groups=1\ndevice A 2 type=switch\ndevice A 3 type=sensor\nshorted B\n");
            string old = Environment.GetEnvironmentVariable("MODE3_BUS_FILE");
            Environment.SetEnvironmentVariable("MODE3_BUS_FILE", _Bus);
            try
            {
                // Only GetFred runs while the variable names the bus file; it gives the file's
                // port, and the old value is restored at once.
                Assert.Equal("COM7", _Ps.GetFred());
            }
            finally
            {
                Environment.SetEnvironmentVariable("MODE3_BUS_FILE", old);
            }
        }

        public void Dispose() => File.Delete(_Bus);

        [Fact]
        public void OnlyTheSupplysPortOpensInMode3()
        {
            // Only the file's port opens, and only in mode 3. Queries fail before it opens and
            // again after Close.
            Assert.False(_Ps.OpenMode3("COM8"));
            Assert.False(_Ps.OpenMode1("COM7"));
            Assert.False(_Ps.QueryECGAddress(0, 0));
            Assert.True(_Ps.IsMode3PS("COM7"));
            Assert.True(_Ps.OpenMode3("COM7"));
            Assert.True(_Ps.QueryECGAddress(0, 0));
            _Ps.Close();
            Assert.False(_Ps.QueryECGAddress(0, 0));
        }

        [Fact]
        public void ControlGearIsQueriedGroupedMovedIdentifiedAndSwitched()
        {
            Assert.True(_Ps.OpenMode3("COM7"));
            // Groups read back as a mask: gear 0 in groups 0 and 1 gives 0b11, and gear 1 moved
            // from group 1 to group 4 gives 0x10.
            Assert.Equal(0b11, _Ps.QueryECGGroups(0, 0));
            _Ps.ECGAddToGroup(0, 1, 4);
            _Ps.ECGRemoveFromGroup(0, 1, 1);
            Assert.Equal(0x10, _Ps.QueryECGGroups(0, 1));

            // Address 0 is taken, so that move fails. After the move to 9, only the new address
            // answers and identifies.
            Assert.False(_Ps.ECGMoveAddress(0, 1, 0));
            Assert.True(_Ps.ECGMoveAddress(0, 1, 9));
            Assert.Equal(new[] { false, true, true, false }, new[] { _Ps.QueryECGAddress(0, 1), _Ps.QueryECGAddress(0, 9), _Ps.ECGIdentify(0, 9, 3), _Ps.ECGIdentify(0, 1, 3) });
            // With gear at 0 and 9, the lowest free address is 1 and the highest is 63.
            Assert.Equal(new byte[] { 1, 63 }, new[] { _Ps.ECGGetFreeAddressUp(0), _Ps.ECGGetFreeAddressDown(0) });

            // Levels are not read back through the interface: switching shows as traffic on a live line.
            _Ps.MonitorLine(0);
            _Ps.ECGSwitchBallast(0, 0, 100);
            Assert.Equal(2, _Ps.MonitorLine(0));
            _Ps.ECGSwitchGroup(0, 4, 100);
            Assert.Equal(2, _Ps.MonitorLine(0));
            _Ps.ECGSwitchBroadcast(1, 0);
            Assert.Equal(1 | 4, _Ps.MonitorLine(1));
        }

        [Fact]
        public void DtrsAreWrittenAndReadOneByOneOrAllTogether()
        {
            Assert.True(_Ps.OpenMode3("COM7"));
            _Ps.WriteDTR(0, 10);
            _Ps.WriteDTR1(0, 11);
            _Ps.WriteDTR2(0, 12);
            // Each DTR keeps its own value whichever present address is read; address 40 holds
            // nothing and reads 0xFF.
            Assert.Equal(new byte[] { 10, 11, 12 }, new[] { _Ps.ReadDTR(0, 0), _Ps.ReadDTR1(0, 2), _Ps.ReadDTR2(0, 0) });
            // -1 leaves DTR1 at 11, while DTR and DTR2 take 1 and 3.
            _Ps.WriteDtrAll(0, 1, -1, 3);
            Assert.Equal(new byte[] { 1, 11, 3, 0xFF }, new[] { _Ps.ReadDTR(0, 0), _Ps.ReadDTR1(0, 0), _Ps.ReadDTR2(0, 0), _Ps.ReadDTR(0, 40) });
        }

        [Fact]
        public void SwitchSettingsAreWrittenAndReadPerSection()
        {
            Assert.True(_Ps.OpenMode3("COM7"));
            Assert.Equal(new byte[] { 181, 183 }, new[] { _Ps.QueryEnhancedDeviceType(0, 2), _Ps.QueryEnhancedDeviceType(0, 3) });
            // Settings go to the set chosen by SwitchSelectSet: set 1 reads back, while set 0
            // keeps function 0, and the absent address 5 reads 0xFF.
            _Ps.SwitchSelectSet(0, 2, 1);
            _Ps.SwitchFunctionWrite(0, 2, 7);
            _Ps.SwitchActionWrite(0, 2, 3, 5);
            _Ps.SwitchOverrideSequenceWrite(0, 2, 1);
            _Ps.UserSequenceWrite(0, 1, 10, 20, 30, 40, 2);
            Assert.Equal(new byte[] { 7, 5, 1 }, new[] { _Ps.SwitchFunctionRead(0, 2), _Ps.SwitchActionRead(0, 2, 3), _Ps.SwitchOverrideSequenceRead(0, 2) });
            byte a = 0, b = 0, c = 0, d = 0, e = 0;
            _Ps.UserSequenceRead(0, 1, ref a, ref b, ref c, ref d, ref e);
            Assert.Equal(new byte[] { 10, 20, 30, 40, 2 }, new[] { a, b, c, d, e });

            _Ps.SwitchSelectSet(0, 2, 0);
            Assert.Equal(new byte[] { 0, 0xFF }, new[] { _Ps.SwitchFunctionRead(0, 2), _Ps.SwitchFunctionRead(0, 5) });
        }

        [Fact]
        public void SensorSettingsAreWrittenReadAndFactoryReset()
        {
            Assert.True(_Ps.OpenMode3("COM7"));
            _Ps.SensorModeWrite(0, 3, 1);
            _Ps.SensorMotionTurnOnWrite(0, 3, 2);
            _Ps.SensorIdleOffWrite(0, 3, 3);
            _Ps.SensorReceivedOffWrite(0, 3, 4);
            _Ps.SensorReceivedOnWrite(0, 3, 5);
            _Ps.SensorPIRSensitivityWrite(0, 3, 6);
            _Ps.SensorTargetsWrite(0, 3, 7);
            _Ps.SensorPELuxTargetWrite(0, 3, 12.5f);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7 }, new[] { _Ps.SensorModeRead(0, 3), _Ps.SensorMotionTurnOnRead(0, 3), _Ps.SensorIdleOffRead(0, 3),
                _Ps.SensorReceivedOffRead(0, 3), _Ps.SensorReceivedOnRead(0, 3), _Ps.SensorPIRSensitivityRead(0, 3), _Ps.SensorTargetsRead(0, 3) });
            Assert.Equal(12.5f, _Ps.SensorPELuxTargeRead(0, 3));

            _Ps.SensorTargetsWrite(0, 3, 0, true, 8, 9, 10, 11);
            Assert.Equal(8, _Ps.SensorTargetsRead(0, 3));
            _Ps.SensorTargetsClear(0);
            Assert.Equal(0, _Ps.SensorTargetsRead(0, 3));

            // FactoryReset zeroes the sensor's mode, PIR sensitivity and lux target.
            _Ps.FactoryReset(0, 3);
            Assert.Equal(new byte[] { 0, 0 }, new[] { _Ps.SensorModeRead(0, 3), _Ps.SensorPIRSensitivityRead(0, 3) });
            Assert.Equal(0f, _Ps.SensorPELuxTargeRead(0, 3));
        }

        [Fact]
        public void EnhancedSetIsQueriedBackThroughTheDtrs()
        {
            Assert.True(_Ps.OpenMode3("COM7"));
            byte[] result = null;
            // After enhancedQuery with the arguments given to enhancedSet returns 42, the DTRs
            // hold 0, 3 and 5. Changing 3 to 9 finds nothing and empties the result.
            _Ps.enhancedSet(0, 5, 3, 1, 42);
            Assert.True(_Ps.enhancedQuery(0, 5, 3, 1, 0, ref result));
            Assert.Equal(new byte[] { 42 }, result);
            Assert.Equal(new byte[] { 0, 3, 5 }, new[] { _Ps.ReadDTR(0, 3), _Ps.ReadDTR1(0, 3), _Ps.ReadDTR2(0, 3) });
            Assert.False(_Ps.enhancedQuery(0, 5, 9, 1, 0, ref result));
            Assert.Empty(result);
        }

        [Fact]
        public void FramesCarryTheirCrcAndPrintAsHex()
        {
            byte crc = 0;
            _Ps.GetCrc(new byte[] { 1, 2, 3, 4 }, ref crc, 3);
            Assert.Equal(0x48, crc);

            byte[] frame = null;
            // Sending fails until the port is open. PrintDebug then writes each byte as two hex
            // digits, with the first five repeating the arguments.
            Assert.False(_Ps.DaliSendM3(1, 2, 3, 0, 5, true, false, ref frame));
            Assert.True(_Ps.OpenMode3("COM7"));
            Assert.True(_Ps.DaliSendM3(1, 2, 3, 0, 5, true, false, ref frame));
            Assert.Equal("01 02 03 00 05 01 91", _Ps.PrintDebug(frame));
        }
    }
}
