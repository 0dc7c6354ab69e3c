/*
 * Plain sequential values from 0 to 3, not separate bits, so they cannot be combined.
 */
namespace Lorsalix.App.Common
{
    public enum MaskFlags
    {
        OnlyIfUnoccupied = 0,
        OnlyIfOff = 1,
        OnlyIfOn = 2,
        Enabled = 3,
    }
}
