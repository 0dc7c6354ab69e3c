/*
 * Progress of device addressing. Normal means no confirmation is awaited, and it is also the
 * default value.
 */
namespace Lorsalix.App.Common
{
    // Device sorting/addressing state
    public enum DeviceSortingState
    {
        Normal,
        WaitingForOnOffConfirmation,        // waiting for device state change confirmation
        WaitingForAddressingConfirmation    // waiting for ELV confirmation to proceed with addressing
    }
}
