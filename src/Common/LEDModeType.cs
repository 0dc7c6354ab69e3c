/*
 * LED mode codes for a switch. Disabled is listed last but equals 4, so declaration order differs
 * from value order. GroupStatus, at 1, has no entry in the summary list.
 */
namespace Lorsalix.App.Common
{
    /// <summary>
    /// LED Mode type definition, correspond to LED mode value for C-bus Dali Switch.  
    /// For C-bus 31M Twin and 31M Quad SELV Touch Switch LED mode is 
    /// 0 = Communication status/Off indication
    /// 2 = Scene status/Off indication
    /// 3 = Night Light mode/Off indication
    /// 4 = Disabled/Off indication
    /// 5 = Toggle mode/LED Off
    /// 6 = Motion mode/LED On/Off
    /// 7 = Power Energy Management mode/Off indication
    /// </summary>
    public enum LEDModeType
    {
        CommunicationStatus = 0x00,
        GroupStatus = 0x01,
        SceneStatus = 0x02,
        NightLight = 0x03,
        Toggle = 0x05,
        Motion = 0x06,
        Eco = 0x07,
        Disabled = 0x04
    }
}
