// Stand-in for the AppFabric caching client (Microsoft.ApplicationServer.Caching, not served by
// NuGet here): the members that CacheHelper calls. Each named cache keeps its objects in memory
// in this process, shared by every factory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.ApplicationServer.Caching
{
    public enum DataCacheSecurityMode { None, Transport, Message }

    public enum DataCacheProtectionLevel { None, Sign, EncryptAndSign }

    public class DataCacheServerEndpoint
    {
        public DataCacheServerEndpoint(string hostName, int cachePort)
        {
            HostName = hostName;
            CachePort = cachePort;
        }

        public string HostName { get; private set; }
        public int CachePort { get; private set; }
    }

    public class DataCacheLocalCacheProperties
    {
    }

    public class DataCacheSecurity
    {
        public DataCacheSecurity(DataCacheSecurityMode securityMode, DataCacheProtectionLevel protectionLevel)
        {
            SecurityMode = securityMode;
            ProtectionLevel = protectionLevel;
        }

        public DataCacheSecurityMode SecurityMode { get; private set; }
        public DataCacheProtectionLevel ProtectionLevel { get; private set; }
    }

    public class DataCacheFactoryConfiguration
    {
        public IEnumerable<DataCacheServerEndpoint> Servers { get; set; }
        public DataCacheLocalCacheProperties LocalCacheProperties { get; set; }
        public TimeSpan RequestTimeout { get; set; }
        public DataCacheSecurity SecurityProperties { get; set; }
    }

    public static class DataCacheClientLogManager
    {
        public static TraceLevel LogLevel { get; private set; }

        public static void ChangeLogLevel(TraceLevel traceLevel)
        {
            LogLevel = traceLevel;
        }
    }

    public class DataCacheFactory
    {
        private static readonly ConcurrentDictionary<string, DataCache> caches = new ConcurrentDictionary<string, DataCache>();

        public DataCacheFactory(DataCacheFactoryConfiguration configuration)
        {
            // The configuration is only kept here, and no server is contacted, unlike AppFabric,
            // whose factory connects to the listed servers.
            Configuration = configuration;
        }

        public DataCacheFactoryConfiguration Configuration { get; private set; }

        public DataCache GetCache(string cacheName)
        {
            // A name that was never created gives a new empty cache in this stub, unlike
            // AppFabric, which throws DataCacheException. The dictionary is static, so every
            // factory shares these caches.
            return caches.GetOrAdd(cacheName, name => new DataCache(name));
        }
    }

    public class DataCache
    {
        private readonly ConcurrentDictionary<string, object> items = new ConcurrentDictionary<string, object>();

        internal DataCache(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public object Get(string key)
        {
            object value;
            return items.TryGetValue(key, out value) ? value : null;
        }

        public void Put(string key, object value)
        {
            items[key] = value;
        }

        public bool Remove(string key)
        {
            object value;
            return items.TryRemove(key, out value);
        }
    }
}
