/*
 * Switch input types numbered 0 to 9 by declaration order. The presence and absence sensor kinds
 * are fixed at 100 and 101, so adding members before them cannot shift their values.
 */
using System;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// DALI Input Type (Switch Type)
    /// </summary>
    public enum SwitchType
    {
        Action = 0,
        Toggle,
        Dimmer,
        Memory,         // Memory-Action
        Maintained,

        InfraRed,  // PDAC
        Sensor,    // Presence and Absence share the same value (consistent with 5500PC)
        MaintainedSensor,
        Rotary,
        MemoryRotary,

        // of interest to GUI
        SensorPresence = 100,
        SensorAbsence = 101
    }

}
