namespace Lorsalix.App.IO.Maco
{
  using System.ComponentModel;
  using System.ComponentModel.Composition;
  using Lorsalix.App.Common;
  using Lorsalix.App.IO.Common;

  /// <summary>
  /// A class to encapsulate the sequence device at Maco equipment level.
  /// </summary>
  [PartCreationPolicy(CreationPolicy.NonShared)]
  [Export(typeof(IMacoSequence))]
  public class MacoSequence : BasePropertyAwareObject, IMacoSequence, INotifyPropertyChanged
  {
    #region "Private fields"

    private bool _SupportDelayInSecond;
    private byte _Action1;
    private byte _Action2;
    private byte _Action3;
    private byte _Delay1Value;
    private bool _IsDelay1InMinute;
    private byte _Delay2Value;
    private bool _IsDelay2InMinute;

    #endregion

    #region IMacoSequence - Properties

    /// <summary>
    /// Get or set whether the delay supports in unit of second.
    /// </summary>
    public bool SupportDelayInSecond
    {
      get
      {
        return _SupportDelayInSecond;
      }
      set
      {
        if (_SupportDelayInSecond != value)
        {
          _SupportDelayInSecond = value;

          // Send property changed notifications
          SendPropertyChanged(() => SupportDelayInSecond);
        }
      }
    }

    /// <summary>
    /// Get or set the action 1 of the sequence.
    /// </summary>
    public byte Action1
    {
      get
      {
        return _Action1;
      }
      set
      {
        if (_Action1 != value)
        {
          _Action1 = value;

          // Send property changed notifications
          SendPropertyChanged(() => Action1);
        }
      }
    }

    /// <summary>
    /// Get or set the action 2 of the sequence.
    /// </summary>
    public byte Action2
    {
      get
      {
        return _Action2;
      }
      set
      {
        if (_Action2 != value)
        {
          _Action2 = value;

          // Send property changed notifications
          SendPropertyChanged(() => Action2);
        }
      }
    }

    /// <summary>
    /// Get or set the action 3 of the sequence.
    /// </summary>
    public byte Action3
    {
      get
      {
        return _Action3;
      }
      set
      {
        if (_Action3 != value)
        {
          _Action3 = value;

          // Send property changed notifications
          SendPropertyChanged(() => Action3);
        }
      }
    }

    /// <summary>
    /// Get or set the delay of action 1.
    /// </summary>
    public byte Delay1
    {
      get
      {
        return EncodeDelay(_IsDelay1InMinute, _Delay1Value);
      }
      set
      {
        bool isMinute;
        byte delay;

        DecodeDelay(value, out isMinute, out delay);

        IsDelay1InMinute = isMinute;
        Delay1Value = delay;
      }
    }

    /// <summary>
    /// Get or set the delay of action 2.
    /// </summary>
    public byte Delay2
    {
      get
      {
        return EncodeDelay(_IsDelay2InMinute, _Delay2Value);
      }
      set
      {
        bool isMinute;
        byte delay;

        DecodeDelay(value, out isMinute, out delay);

        IsDelay2InMinute = isMinute;
        Delay2Value = delay;
      }
    }

    /// <summary>
    /// Get or set whether delay time of action 1 is in minute.
    /// </summary>
    public bool IsDelay1InMinute
    {
      get
      {
        return _IsDelay1InMinute;
      }
      set
      {
        if (_IsDelay1InMinute != value)
        {
          _IsDelay1InMinute = value;

          // Send property changed notifications
          SendPropertyChanged(() => IsDelay1InMinute);
          SendPropertyChanged(() => Delay1);
        }
      }
    }

    /// <summary>
    /// Get or set a encoded value representing the delay in seconds or minute of action 1.
    /// </summary>
    public byte Delay1Value
    {
      get
      {
        return _Delay1Value;
      }
      set
      {
        if (_Delay1Value != value)
        {
          _Delay1Value = value;

          // Send property changed notifications
          SendPropertyChanged(() => Delay1Value);
          SendPropertyChanged(() => Delay1);
        }
      }
    }

    /// <summary>
    /// Get or set whether delay time of action 2 is in minute.
    /// </summary>
    public bool IsDelay2InMinute
    {
      get
      {
        return _IsDelay2InMinute;
      }
      set
      {
        if (_IsDelay2InMinute != value)
        {
          _IsDelay2InMinute = value;

          // Send property changed notifications
          SendPropertyChanged(() => IsDelay2InMinute);
          SendPropertyChanged(() => Delay2);
        }
      }
    }

    /// <summary>
    /// Get or set a encoded value representing the delay in seconds or minute of action 2.
    /// </summary>
    public byte Delay2Value
    {
      get
      {
        return _Delay2Value;
      }
      set
      {
        if (_Delay2Value != value)
        {
          _Delay2Value = value;

          // Send property changed notifications
          SendPropertyChanged(() => Delay2Value);
          SendPropertyChanged(() => Delay2);
        }
      }
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Encodes the specified delay from the specified delay unit and the value.
    /// </summary>
    /// <param name="isDelayInMinute">Indicates whether the delay unit is minute.</param>
    /// <param name="delayValue">The value of delay.</param>
    /// <returns>Encoded delay.</returns>
    protected byte EncodeDelay(bool isDelayInMinute, byte delayValue)
    {
      if (_SupportDelayInSecond)
      {
        if (isDelayInMinute)
          return (byte)((delayValue & 0x7F) | 0x80);

        return (byte)((delayValue / 2) & 0x7F);
      }

      return delayValue;
    }

    /// <summary>
    /// Decodes the specified delay.
    /// </summary>
    /// <param name="delay">The delay.</param>
    /// <param name="isDelayInMinute">if set to <c>true</c> [is delay in minute].</param>
    /// <param name="delayValue">The delay value.</param>
    protected void DecodeDelay(byte delay, out bool isDelayInMinute, out byte delayValue)
    {
      if (_SupportDelayInSecond)
      {
        isDelayInMinute = BitwiseHelper.GetBit(delay, 7) == 1;
        delayValue = (byte)BitwiseHelper.ClearBit(delay, 7);

        if (isDelayInMinute == false)
          delayValue = (byte)(delayValue * 2);
      }
      else
      {
        isDelayInMinute = true;
        delayValue = delay;
      }
    }

    #endregion
  }
}
