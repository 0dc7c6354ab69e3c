namespace Lorsalix.App.IO.Maco
{
  using System.ComponentModel.Composition;
  using Lorsalix.App.Common;
  using Lorsalix.App.IO.Common;

  /// <summary>
  /// Represents a class to manage and inscapsulate the sensor profile device at Maco equipment level.
  /// </summary>
  [PartCreationPolicy(CreationPolicy.NonShared)]
  [Export(typeof(IMacoSensorProfile))]
  public class MacoSensorProfile : BasePropertyAwareObject, IMacoSensorProfile
  {
    #region "Private fields"

    private int _Mode;
    private int _MotionOn;
    private int _OffMode;
    private int _ListenOffMode;
    private int _ListenOnMode;
    private int _PIRSensitivity;
    private double _TargetLux;
    private bool _IsAdjustTargetDynamically;
    private IMacoSensorProfilePE _PESettings;
    private bool _IsLuxDisabledForScenes;
    private double _luxTwiligthOffTarget;
    private double _luxTwiligthOnTarget;
    private int _sensorIdleOffTime;
    private bool _luxTwilightEnabled;
    private int _luxTwilightUsePir;

    #endregion

    #region IMacoSensorProfile - Properties

    /// <summary>
    /// Monitoring type.
    /// </summary>
    public int Mode
    {
      get
      {
        return _Mode;
      }
      set
      {
        if (_Mode != value)
        {
          _Mode = value;

          // Send property changed notifications
          SendPropertyChanged(() => Mode);
          SendPropertyChanged(() => IsPIREnabled);
          SendPropertyChanged(() => IsLuxEnabled);
          SendPropertyChanged(() => DetectionMode);
        }
      }
    }

    /// <summary>
    /// In-band MACO message send event.
    /// </summary>
    public int MotionOn
    {
      get
      {
        return _MotionOn;
      }
      set
      {
        if (_MotionOn != value)
        {
          _MotionOn = value;

          // Send property changed notifications
          SendPropertyChanged(() => MotionOn);
          SendPropertyChanged(() => IsMotionOn);
          SendPropertyChanged(() => DetectionMode);
        }
      }
    }

    /// <summary>
    /// Get or set whether the device is PIR enabled.
    /// </summary>
    public bool IsPIREnabled
    {
      get
      {
        return _Mode == 1 || _Mode == 2;
      }
      set
      {
        if (value)
        {
          // PIR on.
          Mode = IsLuxEnabled ? 1 : 2;
        }
        else
        {
          // PIR off.
          Mode = IsLuxEnabled ? 3 : 4;
        }

        SendPropertyChanged(() => IsPIREnabled);
      }
    }

    /// <summary>
    /// Get or set whether the device is LUX enabled.
    /// </summary>
    public bool IsLuxEnabled
    {
      get
      {
        return _Mode == 1 || _Mode == 3;
      }
      set
      {
        if (value)
        {
          // Lux on.
          Mode = IsPIREnabled ? 1 : 3;
        }
        else
        {
          // Lux off.
          Mode = IsPIREnabled ? 2 : 4;
        }

        SendPropertyChanged(() => IsLuxEnabled);
      }
    }

    /// <summary>
    /// Get or set whether movement is on.
    /// </summary>
    public bool IsMotionOn
    {
      get
      {
        return _MotionOn == 1;
      }
      set
      {
        MotionOn = value ? 1 : 0;
        SendPropertyChanged(() => IsMotionOn);
      }
    }

    /// <summary>
    /// Details the detection mode of the profile.
    /// </summary>
    public SensorMode DetectionMode
    {
      get
      {
        if (IsPIREnabled)
        {
          return IsMotionOn ? SensorMode.Presence : SensorMode.Absence;
        }
        else
        {
          return SensorMode.Disabled;
        }
      }
      set
      {
        switch (value)
        {
          case SensorMode.Presence:
            IsPIREnabled = true;
            IsMotionOn = true;
            break;

          case SensorMode.Absence:
            IsPIREnabled = true;
            IsMotionOn = false;
            break;

          case SensorMode.Disabled:
            IsPIREnabled = false;
            break;
        }

        SendPropertyChanged(() => DetectionMode);
      }
    }

    /// <summary>
    /// Target save option.
    /// </summary>
    public int OffMode
    {
      get
      {
        return _OffMode;
      }
      set
      {
        if (_OffMode != value)
        {
          _OffMode = value;

          // Send property changed notifications
          SendPropertyChanged(() => OffMode);
        }
      }
    }

    /// <summary>
    /// For any trigger of type on or off this sensor will take the lux reading and adjust its targets accordingly.
    /// </summary>
    public int ListenOffMode
    {
      get
      {
        return _ListenOffMode;
      }
      set
      {
        if (_ListenOffMode != value)
        {
          _ListenOffMode = value;

          // Send property changed notifications
          SendPropertyChanged(() => ListenOffMode);
        }
      }
    }

    /// <summary>
    /// For any trigger of type on or off this sensor will take the lux reading and adjust its targets accordingly.
    /// </summary>
    public int ListenOnMode
    {
      get
      {
        return _ListenOnMode;
      }
      set
      {
        if (_ListenOnMode != value)
        {
          _ListenOnMode = value;

          // Send property changed notifications
          SendPropertyChanged(() => ListenOnMode);
        }
      }
    }

    /// <summary>
    /// Sensor detection sensitivity.
    /// </summary>
    public int PIRSensitivity
    {
      get
      {
        return _PIRSensitivity;
      }
      set
      {
        if (_PIRSensitivity != value)
        {
          _PIRSensitivity = value;

          // Send property changed notifications
          SendPropertyChanged(() => PIRSensitivity);
        }
      }
    }

    /// <summary>
    /// A value indicating the lux level the sensors lux "off target" points will be set to after a midday call.
    /// </summary>
    public double LuxTwiligthOffTarget
    {
      get
      {
        return _luxTwiligthOffTarget;
      }
      set
      {
        if (_luxTwiligthOffTarget != value)
        {
          _luxTwiligthOffTarget = value;

          // Send property changed notifications
          SendPropertyChanged(() => LuxTwiligthOffTarget);
        }
      }
    }

    /// <summary>
    /// A value indicating the lux level the sensors lux "on target" points will be set to after a midday call.
    /// </summary>
    public double LuxTwiligthOnTarget
    {
      get
      {
        return _luxTwiligthOnTarget;
      }
      set
      {
        if (_luxTwiligthOnTarget != value)
        {
          _luxTwiligthOnTarget = value;

          // Send property changed notifications
          SendPropertyChanged(() => LuxTwiligthOnTarget);
        }
      }
    }

    /// <summary>
    /// The number of seconds the sensor will remain open for after the lux level has been auto-set to its "off target" levels by a midday call.
    /// </summary>
    public int SensorIdleOffTime
    {
      get
      {
        return _sensorIdleOffTime;
      }
      set
      {
        if (_sensorIdleOffTime != value)
        {
          _sensorIdleOffTime = value;

          // Send property changed notifications
          SendPropertyChanged(() => SensorIdleOffTime);
        }
      }
    }

    /// <summary>
    /// Target lux level.
    /// </summary>
    public double TargetLux
    {
      get
      {
        return _TargetLux;
      }
      set
      {
        if (_TargetLux != value)
        {
          _TargetLux = value;

          // Send property changed notifications
          SendPropertyChanged(() => TargetLux);
        }
      }
    }

    /// <summary>
    /// Get or set whether the sensor will continue reading ambient lux values after the "on-target" and adjust to account for increased daylight.
    /// </summary>
    public bool IsAdjustTargetDynamically
    {
      get
      {
        return _IsAdjustTargetDynamically;
      }
      set
      {
        if (_IsAdjustTargetDynamically != value)
        {
          _IsAdjustTargetDynamically = value;

          // Send property changed notifications
          SendPropertyChanged(() => IsAdjustTargetDynamically);
        }
      }
    }

    /// <summary>
    /// A value representing the lux following rules for its given profile.
    /// </summary>
    public IMacoSensorProfilePE PESettings
    {
      get
      {
        return _PESettings;
      }
      set
      {
        if (_PESettings != value)
        {
          _PESettings = value;

          // Send property changed notifications
          SendPropertyChanged(() => PESettings);
        }
      }
    }

    /// <summary>
    /// Get or set whether the lux value is omitted when the control scene is triggered.
    /// </summary>
    public bool IsLuxDisabledForScenes
    {
      get
      {
        return _IsLuxDisabledForScenes;
      }
      set
      {
        if (_IsLuxDisabledForScenes != value)
        {
          _IsLuxDisabledForScenes = value;

          // Send property changed notifications
          SendPropertyChanged(() => IsLuxDisabledForScenes);
        }
      }
    }

    /// <summary>
    /// Get or set whether sensor should Lux off at the midday swimming pool event.
    /// </summary>
    public bool LuxTwilightEnabled
    {
      get
      {
        return _luxTwilightEnabled;
      }
      set
      {
        if (_luxTwilightEnabled != value)
        {
          _luxTwilightEnabled = value;

          // Send property changed notifications
          SendPropertyChanged(() => LuxTwilightEnabled);
        }
      }
    }

    /// <summary>
    /// Get or set whether sensor should use PIR or not on the twilight midday swimming pool events
    /// </summary>
    public int LuxTwilightUsePir
    {
      get
      {
        return _luxTwilightUsePir;
      }
      set
      {
        if (_luxTwilightUsePir != value)
        {
          _luxTwilightUsePir = value;

          // Send property changed notifications
          SendPropertyChanged(() => LuxTwilightUsePir);
        }
      }
    }

    #endregion
  }
}
