/*
 * Holds Patient objects in a named AppFabric cache under string keys. The static constructor runs
 * InitialiseAppFabricCache once, before the class is first used. That method reads the
 * configuration, builds the factory and gets the named cache, and sets the initialised flag only
 * if every step succeeds. If caching is disabled, or any step throws, the flag stays false. The
 * exception goes to ExceptionHandler.ProcessException, and from then on the get, put and remove
 * methods check the flag and return without touching the cache. No code here retries
 * initialisation, so a failed start leaves caching off for the rest of the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using Microsoft.ApplicationServer.Caching;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Helper
{
    /// <summary>
    /// Helper class for handling Caching.
    /// </summary>
    public static class CacheHelper
    {
        #region Static Variables
        /// <summary>
        /// Set to true only as the last step of a successful initialisation; stays false when
        /// caching is disabled or any step fails.
        /// </summary>
        private static Boolean isAppFabricCacheInitialised;        
        #endregion

        #region Static Properties
        
        
        /// <summary>
        /// Stays null unless initialisation reached GetCache, so every accessor checks the flag
        /// before using it.
        /// </summary>
        private static DataCache PatientCache { get; set; }

        public static Boolean IsAppFabricCacheInitialised
        {
            get
            {
                return isAppFabricCacheInitialised;
            }
        }

        /// <summary>
        /// Can be assigned even when a later step fails (for example GetCache throwing), so a
        /// non-null GlobalCacheFactory does not mean the cache is ready.
        /// </summary>
        private static DataCacheFactory cacheFactory { get; set; }
        public static DataCacheFactory GlobalCacheFactory
        {
            get
            {
                return cacheFactory;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Construct the Cache Helper.
        /// Initialise the AppFabric cache.
        /// </summary>
        static CacheHelper()
        {
            // The static constructor runs before the first member access, so even
            // IsAppFabricCacheInitialised triggers the connection attempt.
            InitialiseAppFabricCache();
        }

        #endregion

        #region Methods

        #region AppFabricCache
        private static void InitialiseAppFabricCache()
        {
            try
            {
                // Returning here leaves the flag false, which turns every cache call below into a
                // no-op.
                if (!ConfigurationHelper.AppSettingIsCachingEnabled)
                {
                    return;
                }

                // Specify Cache Host Details 
                List<DataCacheServerEndpoint> cacheHostList = new List<DataCacheServerEndpoint>(1);
                
                // All three values are read first and then checked in order: address, then name,
                // then port. The first missing one is reported.
                string cacheServerAddress = ConfigurationHelper.GetConfigrationValue("CacheServerAddress");
                string cacheServerPortString = ConfigurationHelper.GetConfigrationValue("CacheServerPort");
                string cacheName = ConfigurationHelper.GetConfigrationValue("CacheName");

                if (string.IsNullOrEmpty(cacheServerAddress))
                {
                    throw new ApplicationException("The cache server address is not specified");
                }

                if (string.IsNullOrEmpty(cacheName))
                {
                    throw new ApplicationException("The cache name is not specified");
                }

                if (string.IsNullOrEmpty(cacheServerPortString))
                {
                    throw new ApplicationException("The cache server port is not specified");
                }

                int cacheServerPort;
                // A value such as "5000" parses to 5000, while "5k" fails and throws here.
                if(!Int32.TryParse(cacheServerPortString, out cacheServerPort))
                {
                    throw new ApplicationException("The cache server port must be an integer");
                }


                // Only one server endpoint is configured.
                cacheHostList.Add(new DataCacheServerEndpoint(cacheServerAddress, cacheServerPort));

                // Create cache configuration 
                cacheFactory = new DataCacheFactory(new DataCacheFactoryConfiguration()
                {
                    Servers = cacheHostList,
                    LocalCacheProperties = new DataCacheLocalCacheProperties(),
                    RequestTimeout = TimeSpan.FromSeconds(5),
                    SecurityProperties = new DataCacheSecurity(DataCacheSecurityMode.None, DataCacheProtectionLevel.None)
                });

                // Disable cache client logging 
                DataCacheClientLogManager.ChangeLogLevel(TraceLevel.Off);

                // Get the named cache
                PatientCache = GlobalCacheFactory.GetCache(cacheName);

                // A null cache is treated as a failure, so the flag is never set without a usable
                // cache.
                if (PatientCache == null)
                {
                    throw new ApplicationException("The patient cache is null");
                }

                
                // All cache items are initialised succesfully
                isAppFabricCacheInitialised = true;
            }
            catch (Exception ex)
            {
                // Records the failure before the exception is handled, so later calls see caching
                // as off.
                isAppFabricCacheInitialised = false;
                ExceptionHandler.ProcessException(ex);
            }
        }
        #endregion

        #region Patient Cache
        /// <summary>
        /// Get the patient from the cache.
        /// </summary>
        /// <param name="key">Patient Id</param>
        /// <returns>Patient. null if not found.</returns>
        public static Patient CacheGetPatient(string key)
        {
            // When caching is off, the result is null, the same as a cache miss, so callers cannot
            // tell the two apart.
            if (!IsAppFabricCacheInitialised)
            {
                return null;
            }

            object patientObject = PatientCache.Get(key);
            if (patientObject == null)
            {
                return null;
            }
            // The cast throws InvalidCastException if the stored object under this key is not a
            // Patient.
            return (Patient)patientObject;
        }

        /// <summary>
        /// Place a patient into the cache.
        /// </summary>
        /// <param name="key">Patient Id</param>
        /// <param name="value">Patient</param>
        public static void CachePutPatient(string key, Patient value)
        {
            if (!IsAppFabricCacheInitialised)
            {                
                return;
            }

            // Put stores the value under the key, replacing any value already held for it.
            PatientCache.Put(key, value);
        }

        /// <summary>
        /// Remove a patient from the cache.
        /// </summary>
        /// <param name="key">Patient Id</param>
        public static void CacheRemovePatient(string key)
        {
            if (!IsAppFabricCacheInitialised)
            {                
                return;
            }

            // Removal is skipped entirely when caching is off, so a stale entry left on a shared
            // server stays in place.
            PatientCache.Remove(key);
        }
        #endregion

        #endregion
    }
}
