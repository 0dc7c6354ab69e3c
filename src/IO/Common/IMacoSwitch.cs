using System.Collections.Generic;
using System.ComponentModel;

namespace Lorsalix.App.IO.Common
{
    /// <summary>
    /// Interface to deal with the restrialized object
    /// </summary>
    public interface IMacoSwitch : IMacoDevice
    {
        int DebounceTime { get; set; }

        int SpDebounceTime { get; set; }

        int DebounceReleaseTime { get; set; }

        int ShortTime { get; set; }

        int LongPressStart { get; set; }

        int LongPressRepeatRate { get; set; }

        int SensorTarget { get; set; }

        int SensorComfortTarget { get; set; }

        IMacoSwitchTiming Timing { get; set; }

        int OverrideSequence { get; set; }

        int SequenceTrigger { get; set; }

        int EnableOnAndUp { get; set; }

        int EnhancedToggleReset { get; set; }

        IList<IMacoSwitchProfile> Profiles { get; }

        IList<IMacoSequence> UserSequences { get; }

        short LEDColor { get; set; }

        /// <summary>
        /// How many switch section implemented within the switch, for example : 
        /// DC0112 has 1 switch section with 1 on/off switch
        /// DT2212 has 2 switch sections each has an independent on/up/down/off switch
        /// DG2214 has 4 switch sections each has an independent on/off switch
        /// </summary>
        int SwitchCount { get; set; }

        // The slave switch implemented within the same switch unit
        IMacoSwitch SwitchSlave { get; set; }
    }

    public interface IMacoSwitchProfile : INotifyPropertyChanged
    {
        int FunctionType { get; set; }

        int LedBrightness { get; set; }

        int LedMode { get; set; }

        int AdvancedFunction { get; set; }

        int SequenceOverrideTime { get; set; }

        int SequenceOverrideMode { get; set; }

        bool IsPresenceSensor { get; set; }

        bool IsInverted { get; set; }

        IMacoSequence ProfileSequence { get; set; }

        IList<IMacoAction> Actions { get; }

        #region missing values

        int LEDMode { get; set; }

        short LEDColor { get; set; }

        #endregion missing values
    }

    /// <summary>
    /// Interface for setting the switch timing settings
    /// </summary>
    public interface IMacoSwitchTiming
    {
        byte Debounce { get; set; }

        byte ShortPress { get; set; }

        byte LongPressStart { get; set; }

        byte LongPressRepeat { get; set; }

        byte ReleaseDebounce { get; set; }

        byte ShortCircuitTime { get; set; }
    }
}
