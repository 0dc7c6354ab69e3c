/*
 * Base manifest that forwards resource lookups to a provider. The provider is excluded from XML,
 * so it must be attached after deserialization. Without one, lookups return null. The default
 * Validate returns true.
 */
using System.Xml.Serialization;

namespace Lorsalix.App.Common.Update
{
    public abstract class UpdateManifest
    {
        [XmlIgnore]
        public IManifestResourceProvider ResourceProvider { get; set; }

        public virtual bool Validate()
        {
            return true;
        }

        public virtual object GetResource(string resourceName)
        {
            if (ResourceProvider != null)
            {
                return ResourceProvider.GetResource(resourceName);
            }

            return null;
        }
    }
}
