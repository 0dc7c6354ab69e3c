/*
 * Byte codes for how a timer's time is entered, from 0x00 to 0x03.
 */
using System;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// Timer Type Input Type
    /// </summary>
    public enum TimerTypeInputType : byte
    {
        FixedTime = 0x00,
        Offset = 0x01,
        RangeTime = 0x02,
        ExternalTimer = 0x03,
    }
}
