namespace Lorsalix.App.IO.Maco
{
  using System.Collections.Generic;
  using System.ComponentModel.Composition;
  using Lorsalix.App.Common;
  using Lorsalix.App.IO.Common;

  /// <summary>
  /// Represents a class to manage and inscapsulate the switch device at the Maco equipment level.
  /// </summary>
  [Export(typeof(IMacoSwitch))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
  public class MacoSwitch : MacoDevice, IMacoSwitch
  {
    #region "Public constants"

    /// <summary>
    /// A constant containing the number of available profile settings contained within this device instance.
    /// </summary>
    public const int ProfileCount = 4;

    /// <summary>
    /// A constant containing the number of available user sequences contained within this device instance.
    /// </summary>
    public const int UserSequenceCount = 2;

    /// <summary>
    /// A constant containing the number of switchs expected on a DC0402 dimmer.
    /// </summary>
    public const int DC0402SwitchCount = 4;

    #endregion

    #region "Private fields"

    private int _DebounceTime;
    private int _SpDebounceTime;
    private int _DebounceReleaseTime;
    private int _ShortTime;
    private int _LongPressStart;
    private int _LongPressRepeatRate;
    private int _SensorTarget;
    private int _SensorComfortTarget;
    private IMacoSwitchTiming _Timing;
    private int _OverrideSequence;
    private int _SequenceTrigger;
    private int _EnableOnAndUp;
    private int _EnhancedToggleReset;
    private IList<IMacoSwitchProfile> _Profiles;
    private IList<IMacoSequence> _UserSequences;
    private int _SwitchCount;
    private IMacoSwitch _SwitchSlave;

    #endregion

    #region ".ctor"

    /// <summary>
    /// Initializes a new instance of <seealso cref="MacoSwitch"/> class.
    /// </summary>
    [ImportingConstructor]
    public MacoSwitch()
    {
      IsExtended = true;
      DeviceType = DaliConst.DEVICE_TYPE_SWITCH;
      _Profiles = new List<IMacoSwitchProfile>();

      for (int i = 0; i < ProfileCount; i++)
      {
        _Profiles.Add(new MacoSwitchProfile());
      }

      _UserSequences = new List<IMacoSequence>();
      for (int i = 0; i < UserSequenceCount; i++)
      {
        _UserSequences.Add(new MacoSequence());
      }
    }

    #endregion

    #region IMacoSwitch - Properties

    /// <summary>
    /// Time in milliseconds from input change until switch state changes. Rounded to nearest 25ms.
    /// </summary>
    public int DebounceTime
    {
      get
      {
        return _DebounceTime;
      }
      set
      {
        if (_DebounceTime != value)
        {
          _DebounceTime = value;

          // Send property changed notifications
          SendPropertyChanged(() => DebounceTime);
        }
      }
    }

    /// <summary>
    /// Time in milliseconds from input change until switch state changes. Rounded to nearest 25ms.
    /// </summary>
    public int SpDebounceTime
    {
      get
      {
        return _SpDebounceTime;
      }
      set
      {
        if (_SpDebounceTime != value)
        {
          _SpDebounceTime = value;

          // Send property changed notifications
          SendPropertyChanged(() => SpDebounceTime);
        }
      }
    }

    /// <summary>
    /// Time in milliseconds that switch must be in released state before output will change. Rounded to nearest 25ms.
    /// </summary>
    public int DebounceReleaseTime
    {
      get
      {
        return _DebounceReleaseTime;
      }
      set
      {
        if (_DebounceReleaseTime != value)
        {
          _DebounceReleaseTime = value;

          // Send property changed notifications
          SendPropertyChanged(() => DebounceReleaseTime);
        }
      }
    }

    /// <summary>
    /// Time in milliseconds from switch release until a new user sequence is allowed to be triggered. Rounded to nearest 50ms.
    /// </summary>
    public int ShortTime
    {
      get
      {
        return _ShortTime;
      }
      set
      {
        if (_ShortTime != value)
        {
          _ShortTime = value;

          // Send property changed notifications
          SendPropertyChanged(() => ShortTime);
        }
      }
    }

    /// <summary>
    /// Long press time. Time in milliseconds from switch press to start of long press. Set to 0 to disable long presses. Rounded to nearest 50ms.
    /// </summary>
    public int LongPressStart
    {
      get
      {
        return _LongPressStart;
      }
      set
      {
        if (_LongPressStart != value)
        {
          _LongPressStart = value;

          // Send property changed notifications
          SendPropertyChanged(() => LongPressStart);
        }
      }
    }

    /// <summary>
    /// Time between repeat messages while long pressing on momentary wall switch. Rounded to nearest 50ms.
    /// </summary>
    public int LongPressRepeatRate
    {
      get
      {
        return _LongPressRepeatRate;
      }
      set
      {
        if (_LongPressRepeatRate != value)
        {
          _LongPressRepeatRate = value;

          // Send property changed notifications
          SendPropertyChanged(() => LongPressRepeatRate);
        }
      }
    }

    /// <summary>
    /// Get or set the sensor target while out of office hours. Can be a value between 0 and 1000 for luxiculence. A value of  0 disables the sensor. No effect on DC0402.
    /// </summary>
    public int SensorTarget
    {
      get
      {
        return _SensorTarget;
      }
      set
      {
        if (_SensorTarget != value)
        {
          _SensorTarget = value;

          // Send property changed notifications
          SendPropertyChanged(() => SensorTarget);
        }
      }
    }

    /// <summary>
    /// Get or set the sensor target while within office hours. Can be a value between 0 and 1000 for luxiculence. A value of  0 disables the sensor. No effect on DC0402.
    /// </summary>
    public int SensorComfortTarget
    {
      get
      {
        return _SensorComfortTarget;
      }
      set
      {
        if (_SensorComfortTarget != value)
        {
          _SensorComfortTarget = value;

          // Send property changed notifications
          SendPropertyChanged(() => SensorComfortTarget);
        }
      }
    }

    /// <summary>
    /// Get or set the office hours relative to the operation of the device.
    /// </summary>
    public IMacoSwitchTiming Timing
    {
      get
      {
        return _Timing;
      }
      set
      {
        if (_Timing != value)
        {
          _Timing = value;

          // Send property changed notifications
          SendPropertyChanged(() => Timing);
        }
      }
    }

    /// <summary>
    /// Get or set the user sequence override. Index 0 is night sequence. Index 1 is evening sequence.
    /// </summary>
    public int OverrideSequence
    {
      get
      {
        return _OverrideSequence;
      }
      set
      {
        if (_OverrideSequence != value)
        {
          _OverrideSequence = value;

          // Send property changed notifications
          SendPropertyChanged(() => OverrideSequence);
        }
      }
    }

    /// <summary>
    /// Get or set the off sequence trigger passcode. Use of passcode determined by sequence triggers.
    /// </summary>
    public int SequenceTrigger
    {
      get
      {
        return _SequenceTrigger;
      }
      set
      {
        if (_SequenceTrigger != value)
        {
          _SequenceTrigger = value;

          // Send property changed notifications
          SendPropertyChanged(() => SequenceTrigger);
        }
      }
    }

    /// <summary>
    /// Get or set the on and up device enablements. Bit 0: on. Bit 1: down. Bit 2: up.
    /// </summary>
    public int EnableOnAndUp
    {
      get
      {
        return _EnableOnAndUp;
      }
      set 
      {
        if (_EnableOnAndUp != value)
        {
          _EnableOnAndUp = value;

          // Send property changed notifications
          SendPropertyChanged(() => EnableOnAndUp);
        }
      }
    }

    /// <summary>
    /// Get or set enhanced toggle reset behavior. Only applies to devices of type switch. Bit 0: toggle reset to on. Bit 1: raise only. Bit 2: lower only.
    /// </summary>
    public int EnhancedToggleReset
    {
      get
      {
        return _EnhancedToggleReset;
      }
      set
      {
        if (_EnhancedToggleReset != value)
        {
          _EnhancedToggleReset = value;

          // Send property changed notifications
          SendPropertyChanged(() => EnhancedToggleReset);
        }
      }
    }

    /// <summary>
    /// Get or set alternate MACO profile settings when dimming. One entry per switch profile.
    /// </summary>
    public IList<IMacoSwitchProfile> Profiles
    {
      get
      {
        return _Profiles;
      }
      protected set
      {
        if (_Profiles != value)
        {
          _Profiles = value;

          // Send property changed notifications
          SendPropertyChanged(() => Profiles);
        }
      }
    }

    /// <summary>
    /// Get or set user sequences for state transitions and events such as OFF to ON to dim level.
    /// </summary>
    public IList<IMacoSequence> UserSequences
    {
      get
      {
        return _UserSequences;
      }
      protected set
      {
        if (_UserSequences != value)
        {
          _UserSequences = value;

          // Send property changed notifications
          SendPropertyChanged(() => UserSequences);
        }
      }
    }

    /// <summary>
    /// Get or set LED color mappings when dimming. Two bits per switch profile are used to select one of four predefined colors.
    /// </summary>
    public short LEDColor
    {
      get
      {
        short result = 0;

        if (Profiles != null)
          for (int index = 0; index < ProfileCount; index++)
            if (index < Profiles.Count)
              result = (short)BitwiseHelper.Store(result, Profiles[index].LEDColor, index * 2, 2);

        return result;
      }
      set
      {
        if (Profiles != null)
          for (int index = 0; index < ProfileCount; index++)
            if (index < Profiles.Count)
              Profiles[index].LEDColor = (short)BitwiseHelper.Extract(value, index * 2, 2);
      }
    }

    /// <summary>
    /// Get or set the number of switches supported by the device. 2 for DC0208 dimmer. 4 for DC0402.
    /// </summary>
    public int SwitchCount
    {
      get
      {
        return _SwitchCount;
      }
      set
      {
        if (_SwitchCount != value)
        {
          _SwitchCount = value;

          // Send property changed notifications
          SendPropertyChanged(() => SwitchCount);
        }
      }
    }

    /// <summary>
    /// Verifies whether this dimmer is a DC0402.
    /// </summary>
    /// <returns>A value indicating whether this instance is of the type DC0402.</returns>
    public override bool IsDC0402()
    {
      return _SwitchCount == DC0402SwitchCount;
    }

    /// <summary>
    /// Get or set the slave switch of the DC0402. No effect on other dimmers.
    /// </summary>
    public IMacoSwitch SwitchSlave
    {
      get
      {
        return _SwitchSlave;
      }
      set
      {
        if (_SwitchSlave != value)
        {
          _SwitchSlave = value;

          // Send property changed notifications
          SendPropertyChanged(() => SwitchSlave);
        }
      }
    }

    #endregion
  }
}
