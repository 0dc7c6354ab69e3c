using System;
using System.Diagnostics.CodeAnalysis;
using System.Data.Common;

namespace Lorsalix.App.Common.Cache
{
    /// <summary>
    /// This class provides a cache service implementation.
    /// </summary>
    public interface ICacheService
    {
        /// <summary>
        /// Check if the key is existed in cache
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>True if key exists in the cache, false otherwise.</returns>
        bool ContainsKey(string key);

        /// <summary>
        /// Cache the data, 
        /// using <see cref="CacheDurationConfiguration.CacheDurationInMinutes"/> to control cache life time
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="cachedObject">data for caching</param>
        void Set( string key, object cachedObject );

        /// <summary>
        /// Cache the data by the specified offset,
        /// using <see cref="CacheDurationConfiguration.CacheDurationInMinutes"/> to control cache life time
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="cachedObject">data for caching</param>
        /// <param name="offset">Offset value</param>
        void Set( string key, object cachedObject, DateTimeOffset offset );        

        /// <summary>
        /// Gets the cached item associated with the specific key.
        /// </summary>
        /// <param name="key">key</param>
        /// <returns> the cached item associated with the specific key. otherwise, null</returns>
        object Get( string key );
        
        /// <summary>
        /// Remove a cached item associated with the specific key.
        /// </summary>
        /// <param name="key">key</param> 
        void Remove( string key );
    }
}
