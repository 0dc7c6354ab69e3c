/*
 * XML-mapped install point: a target version plus the update actions to run, with each
 * "datascripts" element read as a DataUpdateAction.
 */
using System.Xml.Serialization;

namespace Lorsalix.App.Common.Update
{
    public class InstallPoint
    {
        [XmlAttribute("toVersion")]
        public string ToVersion { get; set; }

        [XmlElement("datascripts", typeof (DataUpdateAction))]
        public UpdateAction[] Actions { get; set; }

    }
}
