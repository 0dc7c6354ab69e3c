using System.Collections.Generic;
using Lorsalix.App.Common;
using Lorsalix.App.IO.Common;

namespace Lorsalix.App.DALI.Logic
{
    public interface IDeviceManager
    {
        DaliLine Line
        {
            get;
            set;
        }
        int AddressesScanned
        {
            get;
        }
        int TotalAddressesToScan
        {
            get;
        }
        //a variable that tracks the individual update to the address column (from 0 to 255).
        //The values should be in the following format:
        //0: 0, 1:~63, 2:64~127, 3:128~191, 4: 192~255
        int DeviceAddressed
        {
            get;
        }
        ///<param name="scanVersionExtended">Indicates that the extended data should be scanned from the device.</param>
        ///<param name="startAddress">The start address of the scan (between 0 and 63).</param>
        ///<param name="endAddress">The end address of the scan (between 0 and 63).</param>
        bool StartScan(bool extended, bool fastScan, bool scanVersionExtended = false, byte startAddress = 0x00, byte endAddress = 0x3F);
        ///<param name="scanVersionExtended">Indicates that the extended data should be scanned from the device.</param>
        ///<param name="startAddress">The start address of the scan (between 0 and 63).</param>
        ///<param name="endAddress">The end address of the scan (between 0 and 63).</param>
        bool Scan(bool enhanced, bool fastScan, bool scanVersionExtended = false, byte startAddress = 0x00, byte endAddress = 0x3F);
        bool MoveAddress(byte oldAddress, byte newAddress, bool extended);

        bool SwapAddress(byte fromAddress, byte toAddress, bool extended);

        bool StartFindNew(byte startAddress, bool extended, DeviceIndentification identificationMethod);

        bool FindNew(byte startAddress, bool enhanced, DeviceIndentification identificationMethod);

        bool StartRemoveShortAddress(byte address, bool extended, bool removeFromDatabase = true);

        bool RemoveShortAddress(byte address, bool enhanced, bool removeFromDatabase = true);

        /// <summary>
        /// Start to identify a device.
        /// Should only call when device manager is not busy.
        /// </summary>
        /// <param name="device">The device to identify.</param>
        /// <param name="identificationType">Identification method.</param>
        void StartIdentify(IDALIDevice device, DeviceIndentification identificationType);

        void Identify(IDALIDevice device, DeviceIndentification identificationType, bool forceOnceOff = false, bool hideOthers = true);

        byte GetECGNextFreeAddress(bool startFromLast = true);

        void EndIdentify();

        void StartWaitPhysicalEnhancedIdentification(IList<DaliLine> linesToWaitFor);

        void StopWaitPhysicalEnhancedIdentification(bool success = false, string reason = "");

        bool IsWaitingPhysicalIdentification { get; }

        void StartSendCommand(byte address, byte command);

        void SendCommand(byte address, byte command);

        void Stop();

        event DeviceScanCompleteHandler DeviceScanCompleted;

        event DeviceScanErrorHandler DeviceScanError;

        event DeviceRemovedHandler DeviceRemoved;

        event DeviceSelectedHandler DeviceSelected;


        void TestWiring();

        void StopTestWiring();
    }
}
