/*
 * Keeps control gears and control devices in two dictionaries with short keys, loads them from XML
 * and saves them to XML, and adds, looks up or swaps devices by address, where isExtended tells
 * which kind of address is meant. LoadXml returns a devices object, and SaveAsXml writes the
 * instance passed to it rather than the object it is called on.
 */
using System.Collections.Generic;

namespace Lorsalix.App.IO.Common
{
    public interface IMacoDevices
    {
        IDictionary<short, IMacoDevice> ControlGears { get; set; }

        IDictionary<short, IMacoDevice> ControlDevices { get; set; }

        IMacoDevices LoadXml(string fileName);

        void SaveAsXml(IMacoDevices device, string fileName);

        void SwapAddress(byte address1, byte address2, bool isExtended);

        void AddDevice(IMacoDevice newDevice);

        IMacoDevice GetDevice(byte address, bool isExtended);
    }
}
