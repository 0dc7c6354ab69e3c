/*
 * Slave kinds numbered 0 to 3 by position, with Disabled fixed at 0xFF so it stays separate.
 */
using System;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// Switch slave type
    /// </summary>
    /// 
    public enum SwitchSlaveType
    {
        Single = 0,
        Double,
        Rotary,
        Speaker,        // Speaker (Single+Double)

        // of interest to user
        Disabled = 0xff
    }
}
