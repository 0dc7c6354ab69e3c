/*
 * Extends a DALI device with firmware revision, master and slave role, group list and an optional
 * gtin, and raises PropertyChanged; DecodeGroup takes groups packed into one integer.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Lorsalix.App.Common;

namespace Lorsalix.App.IO.Common
{
    public interface IMacoDevice : IDALIDevice, INotifyPropertyChanged
    {
        int FirmwareRevision { get; set; }

        bool IsMaster { get; set; }

        SwitchSlaveType SlaveType { get; set; }

        IList<int> Groups { get; }

        void DecodeGroup(int encodedGroups);

        bool IsDC0402();

        int? Gtin { get; set; }
    }
}
