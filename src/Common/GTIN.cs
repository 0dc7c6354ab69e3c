/*
 * Product numbers for the device models the tool recognises. The numeric values are the
 * identifiers themselves, so they must never be renumbered or derived from position.
 */
namespace Lorsalix.App.Common
{
    /// <summary>
    /// Global Trade Item Number for various DALI devices
    /// </summary>
    public enum GTIN
    {
        // Switches
        SingleSwitch = 46204001,
        DoubleSwitch = 46204002,
        QuadSwitch = 46204003,
        Switch31M = 46204004,
        InfraRed = 46204005,
        Sensor360 = 46204006,
        
        DoubleSwitchNoLED = 46204007,
        SingleSwitchWithSwitchModeLEDStatus = 46204009,

        // Misc
        DC0402 = 46204008,
        DC0202 = 46204011,
        
        RelayController = 46204012,
        SevenSegment = 46204019,

        SensorMOD = 46204020,
        SensorPE = 46204021,
        Switch31M2 = 46204022,
    }
}
