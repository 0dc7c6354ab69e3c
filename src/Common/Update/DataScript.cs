/*
 * XML-mapped entry for one data script. DataUpdateAction sorts its scripts by OrderNo and collects
 * their non-empty warning messages.
 */
using System.Xml.Serialization;

namespace Lorsalix.App.Common.Update
{
    public class DataScript
    {
        [XmlAttribute("name")]
        public string ScriptName { get; set; }

        [XmlAttribute("orderNo")]
        public int OrderNo { get; set; }

        [XmlAttribute("warningMessage")]
        public string WarningMessage { get; set; }

        [XmlAttribute("isOptional")]
        public bool IsOptional { get; set; }
    }
}
