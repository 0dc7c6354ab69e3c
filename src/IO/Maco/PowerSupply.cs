/*
 * Models a power supply with two lines, A and B, and saves or loads both to an XML file. SaveAsXml
 * writes a PowerSupply root holding one element per line with three flags and the line's devices;
 * LoadXml reads that same layout into a new object rather than into this one. GetLine maps a
 * DaliLine value to one of the two lines.
 */
using System;
using System.ComponentModel.Composition;
using System.Xml.Linq;
using Lorsalix.App.Common;
using Lorsalix.App.Common.Loggers;
using Lorsalix.App.IO.Common;

namespace Lorsalix.App.IO.Maco
{
    [Export(typeof(IPowerSupply))]
    public class PowerSupply : IPowerSupply
    {
        public IPowerSupplyLine LineA { get; set; }

        public IPowerSupplyLine LineB { get; set; }

        /// <summary>
        /// Both lines exist from the start, so LineA and LineB are non-null unless a caller sets
        /// them to null.
        /// </summary>
        public PowerSupply() { 
            LineA = new PowerSupplyLine();
            LineB = new PowerSupplyLine();
        }

        /// <summary>
        /// Writes both lines: their flags and their devices.
        /// </summary>
        public void SaveAsXml(string fileName)
        {
            new XElement("PowerSupply", WriteLine("LineA", LineA), WriteLine("LineB", LineB)).Save(fileName);
        }

        /// <summary>
        /// Reads a power supply written by SaveAsXml. A missing or unreadable file is logged and gives null.
        /// </summary>
        public IPowerSupply LoadXml(string fileName)
        {
            try
            {
                XElement element = XElement.Load(fileName);

                // The initializer replaces the two lines the constructor made. A missing LineA or
                // LineB element makes ReadLine fail, which lands in the catch below.
                return new PowerSupply { LineA = ReadLine(element.Element("LineA")), LineB = ReadLine(element.Element("LineB")) };
            }
            catch (Exception ex)
            {
                AppLoggerService.DefaultService.Error(string.Format("Unable to load the power supply from '{0}'.", fileName), ex);
                return null;
            }
        }

        private static XElement WriteLine(string name, IPowerSupplyLine line)
        {
            return new XElement(name,
                new XElement("ShortCircuit", line.ShortCircuit),
                new XElement("Traffic", line.Traffic),
                new XElement("LineEmpty", line.LineEmpty),
                MacoDevices.ToXml(line.Devices));
        }

        /// <summary>
        /// The explicit bool casts throw when a flag element is missing or its text is not a
        /// boolean; LoadXml turns that into a logged null.
        /// </summary>
        private static IPowerSupplyLine ReadLine(XElement element)
        {
            return new PowerSupplyLine
            {
                ShortCircuit = (bool)element.Element("ShortCircuit"),
                Traffic = (bool)element.Element("Traffic"),
                LineEmpty = (bool)element.Element("LineEmpty"),
                Devices = MacoDevices.FromXml(element.Element("MacoDevices"))
            };
        }

        public IPowerSupplyLine GetLine(DaliLine line)
        {
            IPowerSupplyLine psLine;

            // All has no single line and gives null; any value other than All and LineA falls
            // through to LineB.
            if (line == DaliLine.All)
            {
                psLine = null;
            }
            else if (line == DaliLine.LineA)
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
