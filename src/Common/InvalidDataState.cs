/*
 * Reasons data is invalid. Unknown is zero, while ControlDeviceInvalidAddressing is set apart at
 * 99.
 */
namespace Lorsalix.App.Common
{
    // Invalid data state.
    public enum InvalidDataState
    {
        Unknown = 0,
        None,
        ObjectNotInDatabase,    // C-Bus object not available in database
        LampError,     
        DeviceMissing,
        DeviceTypeMismatch,
        ControlDeviceInvalidAddressing = 99,
    }
}
