/*
 * Bus kind that a device applies to: extended, non-extended or both.
 */
namespace Lorsalix.App.Common
{
    public enum DeviceBusType
    {
        Extended,
        NonExtended,
        Both
    }
}
