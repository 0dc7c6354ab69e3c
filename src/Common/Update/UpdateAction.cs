/*
 * Base class for update actions; unless overridden, an action reports no warnings.
 */
using System.Xml.Serialization;

namespace Lorsalix.App.Common.Update
{
    public abstract class UpdateAction
    {
        public virtual string GetWarningMessages()
        {
            return string.Empty;
        }
    }
}
