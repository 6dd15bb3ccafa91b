/*
 * An in-memory dictionary of values by string key, guarded by a lock and lost when the process
 * ends. The typed getters fall back to a caller-supplied default instead of throwing.
 */
using QuateRen.PelraNex.Mobile.Common.Logging;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.Mobile.Common.Cache
{
    public class RuntimeCache
    {
        private object _cacheLock;
        private Dictionary<string, object> _cache;

        public RuntimeCache()
        {
            _cacheLock = new object();
            _cache = new Dictionary<string, object>();
        }

        public bool GetBoolValueSafe(string key, bool defaultValue)
        {
            return GetValueSafe(key, defaultValue);
        }

        public DateTime GetDateTimeValueSafe(string key, DateTime defaultValue)
        {
            return GetValueSafe(key, defaultValue);
        }

        public void AddValueToCache(string key, object value)
        {
            MobileLogger.Instance.LogInfo($"{nameof(RuntimeCache)} at {nameof(AddValueToCache)}: Adding value to the cache with key: '{key}', and value: {value}.");

            lock (_cacheLock)
            {
                // Indexer assignment overwrites an existing key instead of throwing, as Add would.
                _cache[key] = value;
            }
        }

        private T GetValueSafe<T>(string key, T defaultValue)
        {
            try
            {
                lock (_cacheLock)
                {
                    // A missing key throws KeyNotFoundException, and a value of another type, or a
                    // stored null read as bool or DateTime, fails the cast. Both cases land in the
                    // catch and return defaultValue.
                    return (T)_cache[key];
                }
            }
            catch
            {
                return defaultValue;
            }
        }
    }
}
