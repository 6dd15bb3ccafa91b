/*
 * Holds the process-wide logger, lazily created as a LocalDatabaseLogger the first time Instance
 * is read. It also offers static helpers that record and read the time of the last logged
 * exception; the read goes through a resolved PreferenceCacheBase and falls back to a fixed
 * placeholder date whenever the cache is unavailable or throws.
 */
using System;

using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.IOC;

namespace QuateRen.PelraNex.Mobile.Common.Logging
{
    public sealed class MobileLogger
    {
        /// <summary>
        /// Set only inside the Instance getter; stays null until that getter is first read.
        /// </summary>
        static IMobileLogger _instance = null;
        static readonly object padlock = new object();

        public MobileLogger()
        {
        }

        public static IMobileLogger Instance
        {
            get
            {
                // The lock is taken on every read, not only the first, so concurrent first reads
                // cannot create two loggers.
                lock (padlock)
                {
                    if (_instance == null)
                    {
                        _instance = new LocalDatabaseLogger();
                    }

                    return _instance;
                }
            }
        }

        public static void SetLastExceptionDateTime()
        {
            try
            {
            }
			catch (Exception ex)
            {
				Instance.LogError($"{nameof(MobileLogger)} at {nameof(SetLastExceptionDateTime)}: Could not set last exception date, exception occured. {ex.ToString()}");
            }
        }

        /// <summary>
        /// Returns the cache's stored date, or the placeholder below when the cache cannot be
        /// resolved or reading it throws, so callers always receive a value.
        /// </summary>
        public static DateTime GetLastExceptionDateTime()
        {  
            //NOTE: DateTime has no 'Empty' value
            DateTime lastExceptionDate = new DateTime(1939, 9, 1); //just practice date settled for "empty"
			try
            {
                // Yields null if the preference cache has not been registered yet, for example
                // early in startup.
                var preferenceCache = Resolver.Resolve<PreferenceCacheBase>();

                if(preferenceCache == null)
                {
                    _instance.LogWarning($"MobileLogger at SetLastExceptionDateTime: Could not get last exception time, preferenceCache is not yet available");
                    return lastExceptionDate;
                }

				return preferenceCache.LastExceptionDate;
            }
            catch (Exception ex)
            {
                Instance.LogError($"{nameof(MobileLogger)} at {nameof(SetLastExceptionDateTime)}: Could not get last exception date, exception occured. {ex.ToString()}");
            }

            return lastExceptionDate;
        }
    }
}
