/*
 * Holds one line's three status flags and its devices, and derives LinePassed from the flags; for
 * example ShortCircuit false, LineEmpty false and Traffic true give false.
 */
using System.ComponentModel.Composition;
using Lorsalix.App.IO.Common;

namespace Lorsalix.App.IO.Maco
{
    [Export(typeof(IPowerSupplyLine))]
    public class PowerSupplyLine : IPowerSupplyLine
    {
        public PowerSupplyLine()
        {
            Devices = new MacoDevices();
        }

        public bool ShortCircuit { get; set; }

        public bool Traffic { get; set; }

        public bool LineEmpty { get; set; }

        public IMacoDevices Devices { get; set; }

        public bool LinePassed { get { return (!ShortCircuit && !LineEmpty && !Traffic); } }
    }
}
