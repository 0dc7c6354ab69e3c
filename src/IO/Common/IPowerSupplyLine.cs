/*
 * Reports one line's short-circuit, traffic and empty states, holds the devices on it, and exposes
 * a read-only passed result.
 */
namespace Lorsalix.App.IO.Common
{
    public interface IPowerSupplyLine
    {
        bool ShortCircuit { get; set; }

        bool Traffic { get; set; }

        bool LineEmpty { get; set; }

        IMacoDevices Devices { get; set; }

        bool LinePassed { get; }
    }


    public enum SensorMode
    {
        Presence = 0,

        Absence = 1,

        Disabled = 2
    };
}
