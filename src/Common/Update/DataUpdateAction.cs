/*
 * Data-update action read from XML. Its script array is re-sorted by OrderNo every time it is
 * assigned. OrderBy is stable, so scripts that share an OrderNo keep their document order.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Lorsalix.App.Common.Update
{
    public class DataUpdateAction : UpdateAction
    {
        private DataScript[] _Scripts;

        [XmlElement("script")]
        public DataScript[] Scripts
        {
            get
            {
                return _Scripts;
            }
            set
            {
                _Scripts = value;
                SortScripts();
            }
        }

        protected void SortScripts()
        {
            if (_Scripts != null)
            {
                _Scripts = _Scripts.OrderBy(stp => stp.OrderNo).ToArray();
            }
        }

        /// <summary>
        /// Joins the non-empty warnings with newlines in script order. The result is an empty
        /// string when no script has a warning.
        /// </summary>
        public override string GetWarningMessages()
        {
            if (_Scripts != null)
            {
                var warningMessages = from script in _Scripts
                    where (!String.IsNullOrEmpty(script.WarningMessage))
                    select script.WarningMessage;

                return string.Join(Environment.NewLine, warningMessages);
            }

            return base.GetWarningMessages();
        }
    }
}
