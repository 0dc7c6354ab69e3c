using System.Collections.Generic;
using Lorsalix.App.IO.Common;

namespace Lorsalix.App.IO.Maco
{
    /// <summary>
    /// The devices of a DALI line: control gear and control devices, each keyed by short address.
    /// </summary>
    public class MacoDevices : IMacoDevices
    {
        public MacoDevices()
        {
            ControlGears = new Dictionary<short, IMacoDevice>();
            ControlDevices = new Dictionary<short, IMacoDevice>();
        }

        public IDictionary<short, IMacoDevice> ControlGears { get; set; }

        public IDictionary<short, IMacoDevice> ControlDevices { get; set; }

        public IMacoDevices LoadXml(string fileName)
        {
            throw new System.NotImplementedException();
        }

        public void SaveAsXml(IMacoDevices device, string fileName)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The two devices trade their addresses. A missing device leaves its address free.
        /// </summary>
        public void SwapAddress(byte address1, byte address2, bool isExtended)
        {
            IDictionary<short, IMacoDevice> devices = GetDictionary(isExtended);
            IMacoDevice device1 = GetDevice(address1, isExtended);
            IMacoDevice device2 = GetDevice(address2, isExtended);

            devices.Remove(address1);
            devices.Remove(address2);

            if (device1 != null)
            {
                device1.Address = address2;
                devices[address2] = device1;
            }

            if (device2 != null)
            {
                device2.Address = address1;
                devices[address1] = device2;
            }
        }

        /// <summary>
        /// Adds the device at its address, replacing any device held there.
        /// </summary>
        public void AddDevice(IMacoDevice newDevice)
        {
            GetDictionary(newDevice.IsExtended)[newDevice.Address] = newDevice;
        }

        /// <summary>
        /// Returns the device at the address, or null when there is none.
        /// </summary>
        public IMacoDevice GetDevice(byte address, bool isExtended)
        {
            IMacoDevice device;
            GetDictionary(isExtended).TryGetValue(address, out device);
            return device;
        }

        private IDictionary<short, IMacoDevice> GetDictionary(bool isExtended)
        {
            return isExtended ? ControlDevices : ControlGears;
        }
    }
}
