namespace Lorsalix.App.IO.Maco
{
  using System.Collections.Generic;
  using System.ComponentModel.Composition;
  using Lorsalix.App.Common;
  using Lorsalix.App.IO.Common;

  /// <summary>
  /// Represents a class to manage and inscapsulate the sensor device at Maco equipment level.
  /// </summary>
  [Export(typeof(IMacoSensor))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
  public class MacoSensor : MacoDevice, IMacoSensor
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

    #endregion

    #region "Private fields"

    private int _DebounceTime;
    private int _SpDebounceTime;
    private int _DebounceReleaseTime;
    private int _ShortTime;
    private int _LongPressStart;
    private int _LongPressRepeatRate;
    private IList<IMacoSensorProfile> _Profiles;
    private IList<IMacoSequence> _UserSequences;
    private IMacoSwitch _SwitchDevice;

    #endregion

    #region ".ctor"

    /// <summary>
    /// Initializes a new instance of <seealso cref="MacoSensor"/> class.
    /// </summary>
    [ImportingConstructor]
    public MacoSensor()
    {
      IsExtended = true;
      DeviceType = DaliConst.DEVICE_TYPE_SENSOR;
      _Profiles = new List<IMacoSensorProfile>();

      for (int i = 0; i < ProfileCount; i++)
      {
        _Profiles.Add(new MacoSensorProfile());
      }

      _UserSequences = new List<IMacoSequence>();
      for (int i = 0; i < UserSequenceCount; i++)
      {
        _UserSequences.Add(new MacoSequence());
      }
    }

    #endregion

    #region IMacoSensor - Properties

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
    /// Alternate MACO profile settings containing parameters for detection in PIR and LUX mode.
    /// </summary>
    public IList<IMacoSensorProfile> Profiles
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
    /// User sequences on the event changes, eg. trigger action 1(night override).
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
    /// Get or set whether the correct switch profile is range detected and used. One entry per switch profile.
    /// </summary>
    public int LuxFollowing
    {
      get
      {
        short result = 0;

        if (Profiles != null)
          for (int index = 0; index < ProfileCount; index++)
            if (index < Profiles.Count)
              result = (short)BitwiseHelper.Store(result, Profiles[index].IsAdjustTargetDynamically ? 1 : 0, index, 1);

        return result;
      }
      set
      {
        if (Profiles != null)
          for (int index = 0; index < ProfileCount; index++)
            if (index < Profiles.Count)
              Profiles[index].IsAdjustTargetDynamically = BitwiseHelper.GetBit(value, index) == 1;
      }
    }

    /// <summary>
    /// Link this sensor with a maco dimmer that supports turning occupancy sensor events into dimmer events.
    /// </summary>
    public IMacoSwitch SwitchDevice
    {
      get
      {
        return _SwitchDevice;
      }
      set
      {
        if (_SwitchDevice != value)
        {
          _SwitchDevice = value;

          // Send property changed notifications
          SendPropertyChanged(() => SwitchDevice);
        }
      }
    }

    /// <summary>
    /// Get or set whether to refresh the lux setting of the sensor when the light scene enters occupied state.
    /// </summary>
    public int PEOffOnScene
    {
      get
      {
        short result = 0;

        if (Profiles != null)
          for (int index = 0; index < ProfileCount; index++)
            if (index < Profiles.Count)
              result = (short)BitwiseHelper.Store(result, Profiles[index].IsLuxDisabledForScenes ? 0 : 1, index, 1);

        return result;
      }
      set
      {
        if (Profiles != null)
          for (int index = 0; index < ProfileCount; index++)
            if (index < Profiles.Count)
              Profiles[index].IsLuxDisabledForScenes = BitwiseHelper.GetBit(value, index) != 1;
      }
    }

    #endregion
  }
}
