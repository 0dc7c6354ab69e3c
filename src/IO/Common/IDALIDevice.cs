/*
 * Identifies a DALI device by address, line, device type and an extended flag; the enhanced device
 * types are byte codes.
 */
namespace Lorsalix.App.IO.Common
{
    public interface IDALIDevice
    {
        short Address { get; set; }
        short Line { get; set; }
        int DeviceType { get; set; }
        bool IsExtended { get; set; }
    }

    public enum EnhancedDeviceType : byte
    {
        Switch = 0xB5,
        Sensor = 0xB7
    }

}
