using System.ComponentModel.Composition;
using Lorsalix.App.IO.Common;

namespace Lorsalix.App.IO.Maco
{
    [Export(typeof(IPowerSupply))]
    public class PowerSupply : IPowerSupply
    {
        public IPowerSupplyLine LineA { get; set; }

        public IPowerSupplyLine LineB { get; set; }

        public PowerSupply() { 
            LineA = new PowerSupplyLine();
            LineB = new PowerSupplyLine();
        }

        public void SaveAsXml(string fileName)
        {
        }

        public IPowerSupply LoadXml(string fileName)
        {
            return null;
        }

        public IPowerSupplyLine GetLine(Lorsalix.App.Common.DaliLine line)
        {
            IPowerSupplyLine psLine;

            if (line == Lorsalix.App.Common.DaliLine.All)
            {
                psLine = null;
            }
            else if (line == Lorsalix.App.Common.DaliLine.LineA)
            {
                psLine = LineA;
            }
            else
            {
                psLine = LineB;
            }

            return psLine;
        }
    }
}
