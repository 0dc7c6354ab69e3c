/*
 * Identifies switch settings that fall outside the standard DALI control set. The values start at
 * zero and rise in declaration order, so inserting a member shifts every later value, and any
 * value already stored would then point at a different setting.
 */
using System.Linq;

namespace Lorsalix.App.Common
{
    // Identify specific DALI Address control property that is different from 
    // standard DALI control available in the DALI interface specification, eg. DALI switch device.
    // Property can only change via ELV device, eg. C-bus switch.
    public enum DaliProperty
    {
        SwitchSlave = 0,                // type of slave connected to C-bus Dali switch
        SwitchLEDColor,                 // C-bus Dali switch single/double/rotary LED color
        SwitchLEDCommunicationMode,     // C-bus Dali switch single/double LED communication mode
        SwitchLEDEcoMode,               // C-bus Dali switch single/double LED ECO return mode
        SwitchTimeInSecond,             // C-bus Dali switch time setting in second
        SwitchPowerOnMode,              // C-bus Dali switch power on status
    }
}
