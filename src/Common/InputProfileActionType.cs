/*
 * Byte codes for what an input profile does. Values 0 to 10 come from position, the enhanced kinds
 * are fixed at 11 to 14, and None is 15, so the order must not change.
 */
using System;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// Input Profile Action Type
    /// </summary>
    public enum InputProfileActionType : byte
    {
        DaliCommand = 0,
        DaliArcLevel,
        StartSequence,
        MoveStep,
        DaliEmergency,
        CommandList,
        SetProfile,
        InputControl,
        GuardOverride,
        GroupSettings,
        ExternalTimer,
        
        EnhancedSwitch = 11,    // Enhanced Switch
        EnhancedSeq,            // Enhanced Sequence
        EnhancedProfile,        // Enhanced Profile
        EnhancedExtended,       // Enhanced Extended

        /// <summary>
        /// Input Profile not used
        /// </summary>
        None = 15
    }
}
