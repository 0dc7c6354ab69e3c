/*
 * Objects that supply their own string key, for storing under that key in a cache.
 */
namespace Lorsalix.App.Common.Cache
{
    /// <summary>
    /// Cache Interface.
    /// </summary>
    public interface ICacheable
    {
        /// <summary>
        /// Every instance which implements this interface should return a unique key for caching. This unique key should be considered before the object is cached.
        /// </summary>
        string Key
        {
            get;
        }

    }
}
