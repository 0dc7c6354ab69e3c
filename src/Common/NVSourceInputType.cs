/*
 * Byte codes for the input control used to pick a source: combo box, text box or group selection,
 * numbered 0 to 2.
 */
using System;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// NV Source Input Type definition
    /// </summary>
    public enum NVSourceInputType : byte
    {
        //-----------------------------------------//
        // Source Type Definition for NV GroupView //
        //-----------------------------------------//

        // Source Type Name
        ComboBox = 0x00,
        TextBox = 0x01,
        GroupSelection = 0x02,
    }
}
