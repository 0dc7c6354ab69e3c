namespace Lorsalix.App.IO.Maco
{
  using System.Collections.Generic;
  using Lorsalix.App.Common;
  using Lorsalix.App.IO.Common;

  /// <summary>
  /// Represents a DALI device at the Maco equipment level: a control gear, and the base of the switch and sensor devices.
  /// </summary>
  public class MacoDevice : BasePropertyAwareObject, IMacoDevice
  {
    #region "Public constants"

    /// <summary>
    /// A constant containing the number of DALI groups a device can belong to.
    /// </summary>
    public const int GroupCount = 16;

    #endregion

    #region "Private fields"

    private short _Address;
    private short _Line;
    private int _DeviceType;
    private bool _IsExtended;
    private int _FirmwareRevision;
    private bool _IsMaster;
    private SwitchSlaveType _SlaveType;
    private int? _Gtin;
    private readonly IList<int> _Groups = new List<int>();

    #endregion

    #region IMacoDevice - Properties

    /// <summary>
    /// Get or set the short address of the device on its line.
    /// </summary>
    public short Address
    {
      get
      {
        return _Address;
      }
      set
      {
        if (_Address != value)
        {
          _Address = value;

          // Send property changed notifications
          SendPropertyChanged(() => Address);
        }
      }
    }

    /// <summary>
    /// Get or set the DALI line of the device.
    /// </summary>
    public short Line
    {
      get
      {
        return _Line;
      }
      set
      {
        if (_Line != value)
        {
          _Line = value;

          // Send property changed notifications
          SendPropertyChanged(() => Line);
        }
      }
    }

    /// <summary>
    /// Get or set the device type.
    /// </summary>
    public int DeviceType
    {
      get
      {
        return _DeviceType;
      }
      set
      {
        if (_DeviceType != value)
        {
          _DeviceType = value;

          // Send property changed notifications
          SendPropertyChanged(() => DeviceType);
        }
      }
    }

    /// <summary>
    /// Get or set whether the device is a control device (extended addressing) rather than a control gear.
    /// </summary>
    public bool IsExtended
    {
      get
      {
        return _IsExtended;
      }
      set
      {
        if (_IsExtended != value)
        {
          _IsExtended = value;

          // Send property changed notifications
          SendPropertyChanged(() => IsExtended);
        }
      }
    }

    /// <summary>
    /// Get or set the firmware revision.
    /// </summary>
    public int FirmwareRevision
    {
      get
      {
        return _FirmwareRevision;
      }
      set
      {
        if (_FirmwareRevision != value)
        {
          _FirmwareRevision = value;

          // Send property changed notifications
          SendPropertyChanged(() => FirmwareRevision);
        }
      }
    }

    /// <summary>
    /// Get or set whether the device is a master.
    /// </summary>
    public bool IsMaster
    {
      get
      {
        return _IsMaster;
      }
      set
      {
        if (_IsMaster != value)
        {
          _IsMaster = value;

          // Send property changed notifications
          SendPropertyChanged(() => IsMaster);
        }
      }
    }

    /// <summary>
    /// Get or set the slave type.
    /// </summary>
    public SwitchSlaveType SlaveType
    {
      get
      {
        return _SlaveType;
      }
      set
      {
        if (_SlaveType != value)
        {
          _SlaveType = value;

          // Send property changed notifications
          SendPropertyChanged(() => SlaveType);
        }
      }
    }

    /// <summary>
    /// Get or set the Global Trade Item Number of the device, when known.
    /// </summary>
    public int? Gtin
    {
      get
      {
        return _Gtin;
      }
      set
      {
        if (_Gtin != value)
        {
          _Gtin = value;

          // Send property changed notifications
          SendPropertyChanged(() => Gtin);
        }
      }
    }

    /// <summary>
    /// Get the groups the device belongs to.
    /// </summary>
    public IList<int> Groups
    {
      get
      {
        return _Groups;
      }
    }

    #endregion

    #region IMacoDevice - Methods

    /// <summary>
    /// Fills the groups from the 16-bit group mask, bit n standing for group n.
    /// </summary>
    /// <param name="encodedGroups">The group mask.</param>
    public void DecodeGroup(int encodedGroups)
    {
      _Groups.Clear();

      for (int group = 0; group < GroupCount; group++)
      {
        if (BitwiseHelper.GetBit(encodedGroups, group) != 0)
        {
          _Groups.Add(group);
        }
      }

      // Send property changed notifications
      SendPropertyChanged(() => Groups);
    }

    /// <summary>
    /// Verifies whether this device is a DC0402 dimmer.
    /// </summary>
    /// <returns>A value indicating whether this instance is of the type DC0402.</returns>
    public virtual bool IsDC0402()
    {
      return false;
    }

    #endregion
  }
}
