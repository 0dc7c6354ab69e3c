/*
 * Looks up a resource by name; the result is typed object, so callers cast it.
 */
namespace Lorsalix.App.Common.Update
{
    public interface IManifestResourceProvider
    {
        object GetResource(string resourceName);
    }
}
