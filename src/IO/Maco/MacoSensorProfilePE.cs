namespace Lorsalix.App.IO.Maco
{
  using Lorsalix.App.Common;
  using Lorsalix.App.IO.Common;

  /// <summary>
  /// Represents a class to manage and inscapsulate the sensor device at Maco equipment level.
  /// </summary>
  public class MacoSensorProfilePE : BasePropertyAwareObject, IMacoSensorProfilePE
  {
    #region "Private fields"

    private short _RatioTarget1;
    private short _RatioTarget2;
    private short _RatioTarget3;
    private short _RatioTarget4;

    #endregion

    #region IMacoSensorProfilePE - Properties

    /// <summary>
    /// Value of ratio 1.
    /// </summary>
    public short RatioTarget1
    {
      get
      {
        return _RatioTarget1;
      }
      set
      {
        if (_RatioTarget1 != value)
        {
          _RatioTarget1 = value;

          // Send property changed notifications
          SendPropertyChanged(() => RatioTarget1);
        }
      }
    }

    /// <summary>
    /// Value of ratio 2.
    /// </summary>
    public short RatioTarget2
    {
      get
      {
        return _RatioTarget2;
      }
      set
      {
        if (_RatioTarget2 != value)
        {
          _RatioTarget2 = value;

          // Send property changed notifications
          SendPropertyChanged(() => RatioTarget2);
        }
      }
    }

    /// <summary>
    /// Value of ratio 3.
    /// </summary>
    public short RatioTarget3
    {
      get
      {
        return _RatioTarget3;
      }
      set
      {
        if (_RatioTarget3 != value)
        {
          _RatioTarget3 = value;

          // Send property changed notifications
          SendPropertyChanged(() => RatioTarget3);
        }
      }
    }

    /// <summary>
    /// Value of ratio 4.
    /// </summary>
    public short RatioTarget4
    {
      get
      {
        return _RatioTarget4;
      }
      set
      {
        if (_RatioTarget4 != value)
        {
          _RatioTarget4 = value;

          // Send property changed notifications
          SendPropertyChanged(() => RatioTarget4);
        }
      }
    }

    #endregion
  }
}
