/*
 * Holds the process-wide cache service set by Initialise and falls back to a do-nothing cache
 * while none is set. Passing null restores the fallback.
 */
using Lorsalix.App.Common.Cache;

namespace Lorsalix.App.Common.Cache
{
  public class CacheServiceFactory
  {
    public static ICacheService DefaultService
    {
      get
      {
        return _defaultService ?? _noCacheService;
      }
      protected set
      {
        _defaultService = value;
      }
    }

    private static ICacheService _defaultService = null;
    private static ICacheService _noCacheService = new NoCacheService();

    public static void Initialise(ICacheService defaultService)
    {
      DefaultService = defaultService;
    }
  }
}
