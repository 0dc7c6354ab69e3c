using System.Collections.Generic;
using System.ComponentModel;

namespace Lorsalix.App.IO.Common
{
    public interface IMacoGroup : INotifyPropertyChanged
    {
        int GroupId { get; set; }

        IList<IMacoDevice> Devices { get; }

        int DeviceCount { get; }

        /// <summary>
        /// Check to see if a device still in the group
        /// </summary>
        /// <param name="address">The address (short or extended address) of the device to be checked </param>
        /// <param name="isExtended">Indicate if address is short or extended</param>
        bool ContainDevice(int address, bool isExtended);

        /// <summary>
        /// Add a new device to the current group
        /// </summary>
        /// <param name="device">Device to be added</param>
        /// <returns>True if add is successful, false otherwise</returns>
        bool AddDevice(IMacoDevice device);

        /// <summary>
        /// Remove a device from the current group
        /// </summary>
        /// <param name="device">Device to be removed</param>
        /// <returns>True if remove is successful, false otherwise</returns>
        bool RemoveDevice(IMacoDevice device);
    }
}
