/*
 * Two delay modes, with Mode0 at zero as the default.
 */
namespace Lorsalix.App.Common
{
    /// <summary>
    /// Status switch short delay configuration for all non-Rotary switch type.
    /// </summary>
    /// 
    public enum SwitchDelayConfig
    {
        Mode0 = 0,
        Mode1,
    }
}
