/*
 * Power-on values held as raw codes, so the numbers are not sequential.
 */
namespace Lorsalix.App.Common
{
    /// <summary>
    /// Light status at power on state for C-bus Dali switch
    /// </summary>
    public enum SwitchPowerOnModeType
    {
        On = 0,
        Off = 0x55,
        RestoreLast = 0xFF,
    }
}
