/*
 * Checks how Maco devices pack per-profile settings into bit fields and unpack them, and how a
 * sensor profile's Mode follows its detection mode and lux flag. It also checks how sequence
 * delays switch between minutes and seconds, and how a group mask becomes group numbers.
 */
using System.Linq;
using Lorsalix.App.IO.Common;
using Lorsalix.App.IO.Maco;
using Xunit;

namespace Lorsalix.App.Tests.IO
{
    public class MacoDeviceSettingsTests
    {
        [Fact]
        public void SwitchPacksTwoLedColorBitsPerProfileAndIsDC0402ByItsSwitchCount()
        {
            var sw = new MacoSwitch();
            for (short i = 0; i < 4; i++) sw.Profiles[i].LEDColor = (short)((i + 1) % 4);
            // Profile i uses bits 2i and 2i+1, so colours 1, 2, 3, 0 give 01, 10, 11, 00 from the
            // low end, and setting 0b10_01_11_00 reads back as 0, 3, 1, 2.
            Assert.Equal(0b00_11_10_01, sw.LEDColor);

            sw.LEDColor = 0b10_01_11_00;
            Assert.Equal(new short[] { 0, 3, 1, 2 }, sw.Profiles.Select(p => p.LEDColor));

            sw.SwitchCount = 4;
            Assert.True(sw.IsDC0402());
            sw.SwitchCount = 2;
            Assert.False(sw.IsDC0402());
            Assert.False(new MacoDevice().IsDC0402());
        }

        [Fact]
        public void SensorPacksOneBitPerProfileWithPEOffOnSceneInverted()
        {
            var sensor = new MacoSensor();
            sensor.Profiles[0].IsAdjustTargetDynamically = true;
            sensor.Profiles[2].IsAdjustTargetDynamically = true;
            sensor.Profiles[0].IsLuxDisabledForScenes = true;
            // Profiles 0 and 2 set bits 0 and 2 of LuxFollowing. PEOffOnScene sets a bit for each
            // profile without IsLuxDisabledForScenes, so only bit 0 is clear.
            Assert.Equal(0b0101, sensor.LuxFollowing);
            Assert.Equal(0b1110, sensor.PEOffOnScene);

            sensor.LuxFollowing = 0b1010;
            sensor.PEOffOnScene = 0b0001;
            Assert.Equal(new[] { false, true, false, true }, sensor.Profiles.Select(p => p.IsAdjustTargetDynamically));
            Assert.Equal(new[] { false, true, true, true }, sensor.Profiles.Select(p => p.IsLuxDisabledForScenes));
        }

        [Fact]
        public void SensorProfileModeFollowsPirLuxAndDetectionMode()
        {
            var profile = new MacoSensorProfile();
            Assert.Equal(SensorMode.Disabled, profile.DetectionMode);

            profile.DetectionMode = SensorMode.Presence;
            // Presence gives Mode 2, or 1 with lux. Absence with lux keeps 1 and clears MotionOn,
            // and Disabled gives 3 with lux and 4 without.
            Assert.Equal(2, profile.Mode);
            Assert.True(profile.IsMotionOn);
            profile.IsLuxEnabled = true;
            Assert.Equal(1, profile.Mode);

            profile.DetectionMode = SensorMode.Absence;
            Assert.Equal(new object[] { 1, 0, SensorMode.Absence }, new object[] { profile.Mode, profile.MotionOn, profile.DetectionMode });

            profile.DetectionMode = SensorMode.Disabled;
            Assert.Equal(3, profile.Mode);
            Assert.True(profile.IsLuxEnabled);
            profile.IsLuxEnabled = false;
            Assert.Equal(4, profile.Mode);
            Assert.False(profile.IsPIREnabled);
        }

        [Fact]
        public void SequenceDelaysAreMinutesUnlessSecondsAreSupported()
        {
            var sequence = new MacoSequence { Delay1 = 200 };
            Assert.True(sequence.IsDelay1InMinute);
            Assert.Equal(200, sequence.Delay1Value);
            Assert.Equal(200, sequence.Delay1);

            // With seconds supported, bit 7 marks minutes, so 0x85 is 5 minutes. A raw 10 is 20
            // seconds, and Delay2Value 21 writes back as 10, dropping the odd second.
            sequence.SupportDelayInSecond = true;
            sequence.Delay1 = 0x85;
            sequence.Delay2 = 10;
            Assert.Equal(new object[] { true, (byte)5, false, (byte)20 },
                new object[] { sequence.IsDelay1InMinute, sequence.Delay1Value, sequence.IsDelay2InMinute, sequence.Delay2Value });
            Assert.Equal(0x85, sequence.Delay1);

            sequence.Delay2Value = 21;
            Assert.Equal(10, sequence.Delay2);
        }

        [Fact]
        public void DecodeGroupTurnsTheSixteenBitMaskIntoGroups()
        {
            var device = new MacoDevice();
            // 0x18005 has bits 0, 2, 15 and 16 set; bit 16 lies outside the sixteen groups and is
            // dropped.
            device.DecodeGroup(0x18005);
            Assert.Equal(new[] { 0, 2, 15 }, device.Groups);
            device.DecodeGroup(0);
            Assert.Empty(device.Groups);
        }
    }
}
