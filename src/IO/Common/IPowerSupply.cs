/*
 * Groups a power supply's two lines, A and B, lets a caller pick one by DaliLine value, and saves
 * and loads the supply as XML.
 */
using Lorsalix.App.Common;

namespace Lorsalix.App.IO.Common
{
    public interface IPowerSupply
    {
        IPowerSupplyLine LineA { get; set; }

        IPowerSupplyLine LineB { get; set; }

        void SaveAsXml(string fileName);

        IPowerSupply LoadXml(string fileName);

        IPowerSupplyLine GetLine(DaliLine line);
    }
}
