/*
 * Timer kinds with explicit values 0 to 4. Custom is the default.
 */
namespace Lorsalix.App.Common
{
    /// <summary>
    /// Timer type definition for timer lookup table
    /// </summary>
    public enum TimerType
    {
        Custom = 0,
        Sunrise = 1,
        Sunset = 2,
        Repeat = 3,
        External = 4
    }
}
