/*
 * Cache that stores nothing. Set and Remove are ignored, ContainsKey is always false and Get
 * always returns null, so callers always take the uncached path.
 */
using Lorsalix.App.Common.Cache;

namespace Lorsalix.App.Common.Cache
{
  public class NoCacheService : ICacheService
  {
    public bool ContainsKey(string key)
    {
      return false;
    }

    public void Set(string key, object cachedObject)
    {
      // do nothing
    }

    public void Set(string key, object cachedObject, System.DateTimeOffset offset)
    {
      // do nothing
    }

    public object Get(string key)
    {
      return null;
    }

    public void Remove(string key)
    {
      // do nothing
    }
  }
}
