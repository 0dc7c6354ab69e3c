/*
 * Decides from device type, firmware number and product code (GTIN) whether a device supports a
 * given switch property. It also maps a GTIN to a switch count or a device type. Switch devices
 * are checked against their own GTIN, while sensor-family devices are always checked as a single
 * switch. An unknown device type or property throws AppException, while an unknown GTIN in the
 * lookup methods gives 0.
 */
using System;
using Lorsalix.App.Common.Exceptions;
namespace Lorsalix.App.Common
{
  public class CompatibilityHelper
  {

    private const string UnableToDetermineCompatibilityErrorMessage = "Unable to determine compatibility";
    /// <summary>
    /// In the 8:8 firmware encoding used by FormatHelper, 512 is 2 &lt;&lt; 8, shown as "2.0".
    /// Numbers below it fall on the older side of each check.
    /// </summary>
    private const int Version2 = 512;

    public static bool IsCompatible(DaliProperty property, int deviceType, int firmwareVersion, int? gtin)
    {
      switch (deviceType)
      {
        case DaliConst.DEVICE_TYPE_SWITCH:
          return IsSwitchPropertyCompatible(property, firmwareVersion, gtin);
        case DaliConst.DEVICE_TYPE_SENSOR:
        case DaliConst.DEVICE_TYPE_SENSOR_MOD:
        case DaliConst.DEVICE_TYPE_SENSOR_PE:
          return IsSensorPropertyCompatible(property, firmwareVersion, gtin);
        default:
          throw new AppException(UnableToDetermineCompatibilityErrorMessage);
      }
    }

    private static bool IsSwitchPropertyCompatible(DaliProperty property, int firmwareVersion, int? gtin)
    {
      switch (property)
      {
        case DaliProperty.SwitchLEDCommunicationMode:
          // True only for firmware below 512 on a single switch. A null gtin compares unequal, so
          // it gives false.
          return (firmwareVersion < Version2 && gtin == (int)GTIN.SingleSwitch);
        case DaliProperty.SwitchSlave:
        case DaliProperty.SwitchLEDColor:
        case DaliProperty.SwitchLEDEcoMode:
          // Requires firmware 512 or later and the double-switch GTIN. A null gtin gives false.
          return (firmwareVersion >= Version2 && gtin == (int)GTIN.DoubleSwitch);
        case DaliProperty.SwitchTimeInSecond:
        case DaliProperty.SwitchPowerOnMode:
          return (firmwareVersion >= Version2 && (gtin == (int)GTIN.SingleSwitch || gtin == (int)GTIN.DoubleSwitch));
        default:
          throw new AppException(UnableToDetermineCompatibilityErrorMessage);
      }
    }

    private static bool IsSensorPropertyCompatible(DaliProperty property, int firmwareVersion, int? gtin)
    {
      switch (property)
      {
        case DaliProperty.SwitchSlave:
        case DaliProperty.SwitchLEDColor:
        case DaliProperty.SwitchLEDCommunicationMode:
        case DaliProperty.SwitchLEDEcoMode:
        case DaliProperty.SwitchTimeInSecond:
        case DaliProperty.SwitchPowerOnMode:
          // The real gtin is replaced by SingleSwitch, so for sensors the result depends only on
          // property and firmware. LEDCommunicationMode is true below 512, TimeInSecond and
          // PowerOnMode are true from 512, and Slave, Color and EcoMode are always false.
          return IsSwitchPropertyCompatible(property, firmwareVersion, (int)GTIN.SingleSwitch);
        default:
          throw new AppException(UnableToDetermineCompatibilityErrorMessage);
      }
    }

    public static bool IsValidGTIN(int gtin)
    {
      // True only when the value equals a named member of the GTIN enum.
      return Enum.IsDefined(typeof(GTIN), gtin);
    }

    /// <summary>
    /// Number of switches per GTIN device
    /// </summary>
    public static int GetSwitchCount(int gtin)
    {
      switch (gtin)
      {
        case (int)GTIN.SingleSwitch:
        case (int)GTIN.SingleSwitchWithSwitchModeLEDStatus:
          return 1;
        case (int)GTIN.DoubleSwitch:
        case (int)GTIN.DoubleSwitchNoLED:
          return 2;
        case (int)GTIN.QuadSwitch:
          return 4;
        default:
          return 0; // Unknown GTIN
      }
    }

    public static int GetDeviceType(int gtin)
    {
      switch (gtin)
      {
        case (int)GTIN.SingleSwitch:
        case (int)GTIN.QuadSwitch:
        case (int)GTIN.DoubleSwitch:
        case (int)GTIN.DoubleSwitchNoLED:
          return DaliConst.DEVICE_TYPE_SWITCH;
        case (int)GTIN.SingleSwitchWithSwitchModeLEDStatus:
          // This single-switch variant is classed as a sensor-type device, so IsCompatible applies
          // the sensor rules to it.
          return DaliConst.DEVICE_TYPE_SENSOR;
        case (int)GTIN.SensorMOD:
          return DaliConst.DEVICE_TYPE_SENSOR_MOD;
        case (int)GTIN.SensorPE:
          return DaliConst.DEVICE_TYPE_SENSOR_PE;
        default:
          return 0; // Unknown GTIN
      }
    }
  }
}
