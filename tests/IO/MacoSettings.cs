/*
 * Filled walks a device's public properties by reflection and gives each writable value the next
 * number of a running seed. AssertSame walks two object graphs side by side and names the path of
 * the first setting that differs. Tests use the pair to check that saving and loading keeps every
 * setting.
 */
using System;
using System.Collections;
using System.Reflection;
using Lorsalix.App.IO.Maco;
using Xunit;

namespace Lorsalix.App.Tests.IO
{
    /// <summary>Gives every setting of a device a value of its own, and compares every setting of two devices.</summary>
    internal static class MacoSettings
    {
        public static T Filled<T>(T device, short address, int seed) where T : MacoDevice
        {
            // Fill only descends into sub-objects that are already set, so the ones left null on a
            // new device are created first.
            if (device is MacoSwitch sw)
            {
                sw.Timing = new MacoSwitchTiming();
                foreach (var profile in sw.Profiles) profile.ProfileSequence = new MacoSequence();
            }
            if (device is MacoSensor sensor)
                foreach (var profile in sensor.Profiles) profile.PESettings = new MacoSensorProfilePE();
            // Fill may change IsExtended like any other writable flag, so its value is restored;
            // Address and groups are set after filling.
            bool isExtended = device.IsExtended;
            Fill(device, ref seed);
            device.DecodeGroup(seed * 37);
            device.Address = address;
            device.IsExtended = isExtended;
            return device;
        }

        private static void Fill(object item, ref int seed)
        {
            foreach (PropertyInfo property in item.GetType().GetProperties())
            {
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                object value = property.GetValue(item, null);
                if (type.IsEnum)
                    property.SetValue(item, Enum.GetValues(type).GetValue(++seed % Enum.GetValues(type).Length), null);
                else if (type.IsPrimitive && property.GetSetMethod() != null)
                    property.SetValue(item, Convert.ChangeType(type == typeof(bool) ? (object)(++seed % 2 == 0) : ++seed % 120 + 1, type), null);
                else if (value is IList list)
                    foreach (object element in list) Fill(element, ref seed);
                else if (value != null && !type.IsPrimitive)
                    Fill(value, ref seed);
            }
        }

        public static void AssertSame(object expected, object actual, string name = "")
        {
            // Strings, numbers, enums and null are compared by Equals. Anything else must match in
            // type and is then compared by keys, by elements, or by every public property except
            // IsDirty.
            if (expected == null || expected is IConvertible)
            {
                Assert.True(Equals(expected, actual), name + ": " + expected + " <> " + actual);
                return;
            }
            Assert.Equal(expected.GetType(), actual.GetType());
            if (expected is IDictionary map)
            {
                Assert.Equal(map.Keys, ((IDictionary)actual).Keys);
                foreach (object key in map.Keys) AssertSame(map[key], ((IDictionary)actual)[key], name + "[" + key + "]");
                return;
            }
            if (expected is IList list)
            {
                Assert.Equal(list.Count, ((IList)actual).Count);
                for (int i = 0; i < list.Count; i++) AssertSame(list[i], ((IList)actual)[i], name + i);
                return;
            }
            foreach (PropertyInfo property in expected.GetType().GetProperties())
                if (property.Name != "IsDirty")
                    AssertSame(property.GetValue(expected, null), property.GetValue(actual, null), name + "." + property.Name);
        }
    }
}
