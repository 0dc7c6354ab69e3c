/*
 * Identification modes for a device. None is zero and the default.
 */
namespace Lorsalix.App.Common
{
    public enum DeviceIndentification
    {
        None,
        MaxOff,
        MaxMin,
        MinMax,
        FlashOff,
        Enhanced,
        EnhancedPhysical,
    }
}
