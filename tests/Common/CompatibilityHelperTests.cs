/*
 * Pins CompatibilityHelper's compatibility table and its GTIN lookups. Each DaliProperty is
 * checked for a switch on both sides of the firmware boundary, with a single or double switch GTIN
 * and with none. Sensor device types must give the single-switch answers whatever GTIN they get.
 * Unknown device types or properties must throw AppException.
 */
using System;
using Lorsalix.App.Common;
using Lorsalix.App.Common.Exceptions;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    public class CompatibilityHelperTests
    {
        /// <summary>
        /// 511 and 512 are adjacent, so the paired checks sit directly on either side of the
        /// threshold.
        /// </summary>
        private const int Below2 = 511, From2 = 512;
        private const int Single = (int)GTIN.SingleSwitch, Double = (int)GTIN.DoubleSwitch;

        // Per DaliProperty: single switch below and from 2.0, then double switch; '1' = compatible.
        private static readonly string[] Expected = { "0001", "0001", "1000", "0001", "0101", "0101" };

        /// <summary>
        /// Turns one answer into a character, so that four answers form a string that can be
        /// compared with an Expected entry.
        /// </summary>
        private static char Bit(bool value) => value ? '1' : '0';

        [Fact]
        public void SwitchDependsOnFirmwareAndGtin()
        {
            foreach (DaliProperty p in Enum.GetValues(typeof(DaliProperty)))
            {
                var s = DaliConst.DEVICE_TYPE_SWITCH;
                var actual = new string(new[] {
                    Bit(CompatibilityHelper.IsCompatible(p, s, Below2, Single)),
                    Bit(CompatibilityHelper.IsCompatible(p, s, From2, Single)),
                    Bit(CompatibilityHelper.IsCompatible(p, s, Below2, Double)),
                    Bit(CompatibilityHelper.IsCompatible(p, s, From2, Double)) });
                // Expected is indexed by the property's numeric value, so it needs one entry per
                // DaliProperty, in that order. The property name is appended to both sides only so
                // that a failure message shows which property differs.
                Assert.Equal(Expected[(int)p] + p, actual + p);
                // A switch with no GTIN is never compatible, whatever its firmware.
                Assert.False(CompatibilityHelper.IsCompatible(p, s, From2, null));
                Assert.False(CompatibilityHelper.IsCompatible(p, s, Below2, null));
            }
        }

        [Fact]
        public void SensorsFollowSingleSwitchWhateverTheGtin()
        {
            var sensors = new[] { DaliConst.DEVICE_TYPE_SENSOR, DaliConst.DEVICE_TYPE_SENSOR_MOD, DaliConst.DEVICE_TYPE_SENSOR_PE };
            foreach (var type in sensors)
                foreach (DaliProperty p in Enum.GetValues(typeof(DaliProperty)))
                {
                    var actual = new string(new[] {
                        Bit(CompatibilityHelper.IsCompatible(p, type, Below2, Double)),
                        Bit(CompatibilityHelper.IsCompatible(p, type, From2, null)) });
                    // Only the first two characters, the single-switch cases, apply. A sensor
                    // below the boundary with a double switch GTIN, and one from the boundary with
                    // no GTIN, must both match them.
                    Assert.Equal(Expected[(int)p].Substring(0, 2) + p + type, actual + p + type);
                }
        }

        [Fact]
        public void UnknownDeviceTypeOrPropertyThrows()
        {
            // Device type 0 is rejected. So is the undefined property value 99, on the switch path
            // and on the sensor path alike.
            Assert.Throws<AppException>(() => CompatibilityHelper.IsCompatible(DaliProperty.SwitchSlave, 0, From2, Single));
            Assert.Throws<AppException>(() => CompatibilityHelper.IsCompatible((DaliProperty)99, DaliConst.DEVICE_TYPE_SWITCH, From2, Single));
            Assert.Throws<AppException>(() => CompatibilityHelper.IsCompatible((DaliProperty)99, DaliConst.DEVICE_TYPE_SENSOR, From2, Single));
        }

        [Fact]
        public void GtinLookups()
        {
            Assert.Equal(1, CompatibilityHelper.GetSwitchCount((int)GTIN.SingleSwitchWithSwitchModeLEDStatus));
            Assert.Equal(2, CompatibilityHelper.GetSwitchCount((int)GTIN.DoubleSwitchNoLED));
            Assert.Equal(4, CompatibilityHelper.GetSwitchCount((int)GTIN.QuadSwitch));
            // A GTIN that is not a switch reports zero switches.
            Assert.Equal(0, CompatibilityHelper.GetSwitchCount((int)GTIN.SensorPE));

            Assert.Equal(DaliConst.DEVICE_TYPE_SWITCH, CompatibilityHelper.GetDeviceType((int)GTIN.QuadSwitch));
            // GetDeviceType follows its table rather than the enum name: this switch-named GTIN is
            // expected to give the sensor device type.
            Assert.Equal(DaliConst.DEVICE_TYPE_SENSOR, CompatibilityHelper.GetDeviceType((int)GTIN.SingleSwitchWithSwitchModeLEDStatus));
            Assert.Equal(DaliConst.DEVICE_TYPE_SENSOR_MOD, CompatibilityHelper.GetDeviceType((int)GTIN.SensorMOD));
            Assert.Equal(DaliConst.DEVICE_TYPE_SENSOR_PE, CompatibilityHelper.GetDeviceType((int)GTIN.SensorPE));
            // A GTIN with no device type gives 0.
            Assert.Equal(0, CompatibilityHelper.GetDeviceType((int)GTIN.DC0402));

            Assert.True(CompatibilityHelper.IsValidGTIN((int)GTIN.Switch31M2));
            Assert.False(CompatibilityHelper.IsValidGTIN(12345));
        }
    }
}
