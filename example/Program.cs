/*
 * Each step feeds the next: the built supply goes to a temporary XML file and back, and the loaded
 * copy's line-A control devices are listed with whether CompatibilityHelper accepts each
 * DaliProperty for them. The bus part queries line A only after the port named by GetFred opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorsalix.App.Common;
using Lorsalix.App.DALI.Common;
using Lorsalix.App.IO.Common;
using Lorsalix.App.IO.Maco;

namespace Lorsalix.App.Example
{
    /// <summary>
    /// Builds a small power supply, saves and loads it, asks about its devices and reads a bus.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // A double switch and a light sensor on line A
            var doubleSwitch = new MacoSwitch { Address = 0, Gtin = (int)GTIN.DoubleSwitch, FirmwareRevision = 0x0201, SwitchCount = 2 };
            doubleSwitch.Profiles[0].FunctionType = 2;
            doubleSwitch.LEDColor = 0x1B;
            var sensor = new MacoSensor { Address = 1, Gtin = (int)GTIN.SensorPE, DeviceType = DaliConst.DEVICE_TYPE_SENSOR_PE, FirmwareRevision = 0x0105 };
            sensor.LuxFollowing = 0x5;

            IPowerSupply supply = new PowerSupply();
            // AddDevice files each device into ControlGears or ControlDevices by its IsExtended
            // flag and replaces any device already at that address; the distinct addresses 0 and 1
            // keep these two apart.
            supply.LineA.Devices.AddDevice(doubleSwitch);
            supply.LineA.Devices.AddDevice(sensor);

            string fileName = Path.Combine(Path.GetTempPath(), "lorsalix-example-supply.xml");
            supply.SaveAsXml(fileName);
            // The listing below reads this loaded instance, not the built one, so the output shows
            // what survived the round trip.
            IPowerSupply loaded = supply.LoadXml(fileName);
            File.Delete(fileName);
            Console.WriteLine("Saved and loaded line A:");

            foreach (IMacoDevice device in loaded.GetLine(DaliLine.LineA).Devices.ControlDevices.Values)
            {
                // Only a switch has an LED colour to show; any other device prints a dash.
                Console.WriteLine("  device {0:00}: type {1}, GTIN {2}, firmware {3}, LED colour switch {4}",
                    device.Address, device.DeviceType, device.Gtin, FormatHelper.GetDeviceFirmwareText(device.FirmwareRevision),
                    device is IMacoSwitch ? ((IMacoSwitch)device).LEDColor.ToString() : "-");

                foreach (DaliProperty property in Enum.GetValues(typeof(DaliProperty)))
                {
                    bool compatible = CompatibilityHelper.IsCompatible(property, device.DeviceType, device.FirmwareRevision, device.Gtin);
                    Console.WriteLine("    {0,-27} {1}", property, compatible ? "supported" : "not supported");
                }
            }

            // The options of the first action of a toggle switch
            IList<ActionTag> actionTags;
            int defaultAction;
            string description;
            bool isConfigurable;
            ActionTag.GetActionOptions(1, 1, out actionTags, out defaultAction, out description, out isConfigurable);
            // First throws when no option carries the default value.
            Console.WriteLine("Toggle switch {0} default {1}, {2} options: {3}", description,
                actionTags.First(tag => tag.Value == defaultAction).Text, actionTags.Count, string.Join(", ", actionTags.Select(tag => tag.Text)));

            // The control gear on line A of the Mode-3 power supply and their groups
            IPowerSupplyCommM3 comm = new PowerSupplyCommM3();
            string port = comm.GetFred();
            if (!comm.OpenMode3(port))
            {
                Console.WriteLine("Power supply port '{0}' does not open.", port);
                return;
            }

            Console.WriteLine("Control gear on line A of the supply on {0}:", port);
            // Probes short addresses 0 to 63; the byte counter stops before reaching 64.
            for (byte address = 0; address < 64; address++)
            {
                if (comm.QueryECGAddress((byte)DaliLine.LineA, address))
                {
                    // The gear is built only to decode and print its groups; it is added to no
                    // line.
                    var gear = new MacoDevice { Address = address, Line = (short)DaliLine.LineA };
                    // DecodeGroup turns bit n of the returned mask into group n, so a mask of
                    // 0x0005 gives groups 0 and 2.
                    gear.DecodeGroup(comm.QueryECGGroups((byte)DaliLine.LineA, address));
                    Console.WriteLine("  gear {0:00}: groups {1}", gear.Address, string.Join(",", gear.Groups));
                }
            }
            // Reached only when the port opened, since the failed-open branch returns first.
            comm.Close();
        }
    }
}
