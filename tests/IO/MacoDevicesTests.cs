/*
 * Checks that MacoDevices keeps control gear and control devices apart by address, that swaps move
 * devices and update their Address, and that a device added at a used address replaces the old
 * one. It also round-trips a set of filled devices through XML. Finally it shows that a truncated
 * file, an unknown element and a missing file each load as null and log one error naming the path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorsalix.App.Common.Loggers;
using Lorsalix.App.IO.Common;
using Lorsalix.App.IO.Maco;
using Xunit;

namespace Lorsalix.App.Tests.IO
{
    [Collection("Static state")]
    public class MacoDevicesTests : IDisposable
    {
        private readonly string _File = Path.GetTempFileName();

        public void Dispose() => File.Delete(_File);

        [Fact]
        public void AddGetAndSwapKeepGearAndControlDevicesApart()
        {
            var devices = new MacoDevices();
            var gear = new MacoDevice { Address = 3 };
            var sw = new MacoSwitch { Address = 3 };
            var sensor = new MacoSensor { Address = 7 };
            devices.AddDevice(gear);
            devices.AddDevice(sw);
            devices.AddDevice(sensor);

            // Gear and switch share address 3. The flag picks gear (false) or control devices
            // (true), so the sensor at 7 is not found as gear.
            Assert.Same(gear, devices.GetDevice(3, false));
            Assert.Same(sw, devices.GetDevice(3, true));
            Assert.Null(devices.GetDevice(7, false));

            // Address 5 holds no gear, so the gear just moves there and the switch at control
            // address 3 is untouched.
            devices.SwapAddress(3, 5, false);
            Assert.Null(devices.GetDevice(3, false));
            Assert.Same(gear, devices.GetDevice(5, false));
            Assert.Equal(5, gear.Address);
            Assert.Same(sw, devices.GetDevice(3, true));

            devices.SwapAddress(3, 7, true);
            Assert.Same(sensor, devices.GetDevice(3, true));
            Assert.Same(sw, devices.GetDevice(7, true));
            Assert.Equal(new short[] { 3, 7 }, new[] { sensor.Address, sw.Address });

            var other = new MacoSensor { Address = 7 };
            // The new sensor replaces the one at 7, so there are still two control devices.
            devices.AddDevice(other);
            Assert.Same(other, devices.GetDevice(7, true));
            Assert.Equal(2, devices.ControlDevices.Count);
        }

        [Fact]
        public void SavedDevicesLoadWithEverySetting()
        {
            var devices = new MacoDevices();
            // Different seeds give devices of one type different settings. The switch's slave and
            // the sensor's link to the switch bring linked devices into the comparison.
            var sw = MacoSettings.Filled(new MacoSwitch(), 1, 1);
            sw.SwitchSlave = MacoSettings.Filled(new MacoSwitch(), 1, 2);
            var sensor = MacoSettings.Filled(new MacoSensor(), 2, 1);
            sensor.SwitchDevice = sw;
            devices.AddDevice(sw);
            devices.AddDevice(sensor);
            devices.AddDevice(MacoSettings.Filled(new MacoSensor(), 3, 2));
            devices.AddDevice(MacoSettings.Filled(new MacoDevice(), 1, 3));
            // Unfilled devices at 9 bring default settings into the comparison.
            devices.AddDevice(new MacoDevice { Address = 9 });
            devices.AddDevice(new MacoSensor { Address = 9 });

            devices.SaveAsXml(devices, _File);
            IMacoDevices loaded = new MacoDevices().LoadXml(_File);

            MacoSettings.AssertSame(devices.ControlGears, loaded.ControlGears);
            MacoSettings.AssertSame(devices.ControlDevices, loaded.ControlDevices);
        }

        [Fact]
        public void LoadingAMissingOrMalformedFileLogsAndGivesNull()
        {
            var logger = new ErrorLog();
            IAppLogger old = AppLoggerService.DefaultService;
            AppLoggerService.Initialise(logger);
            try
            {
                File.WriteAllText(_File, "<MacoDevices><MacoSwitch><Address>1");
                Assert.Null(new MacoDevices().LoadXml(_File));
                File.WriteAllText(_File, "<MacoDevices><Lamp/></MacoDevices>");
                Assert.Null(new MacoDevices().LoadXml(_File));
                Assert.Null(new MacoDevices().LoadXml(_File + ".missing"));
                Assert.Equal(3, logger.Errors.Count(e => e.Contains(_File)));
            }
            finally
            {
                AppLoggerService.Initialise(old);
            }
        }
    }
}
