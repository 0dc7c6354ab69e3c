/*
 * Byte codes for how an input behaves, numbered 0 to 6 by declaration order.
 */
using System;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// Input Profile Input Type
    /// </summary>
    public enum InputProfileInputType : byte
    {
        NoChange = 0,
        MaintainedSwitch,
        ActionButton,
        ToggleButton,
        AdvancedToggle,
        SingleButtonDimmer,
        LightLevelSwitch,
    }
}
