using System;
using System.Collections.Concurrent;

namespace Welrotec.PatchPublisher.Controls.Core.Cache
{
    public interface IPatchPublisherMemoryCache
    {
        T Get<T>(string key) where T : class;

        void Set(string key, object value, TimeSpan expiresIn);
    }

    /// <summary>
    /// In-memory key/value cache with an expiry per entry; an expired, missing or null entry (or
    /// one of another type) reads as null.
    /// </summary>
    public class PatchPublisherMemoryCache : IPatchPublisherMemoryCache
    {
        private readonly ConcurrentDictionary<string, (object Value, DateTime Expires)> entries = new ConcurrentDictionary<string, (object, DateTime)>();

        public T Get<T>(string key) where T : class
        {
            if (key == null || !entries.TryGetValue(key, out var entry))
                return null;
            if (entry.Expires <= DateTime.UtcNow)
            {
                entries.TryRemove(key, out _);
                return null;
            }
            return entry.Value as T;
        }

        public void Set(string key, object value, TimeSpan expiresIn)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            entries[key] = (value, DateTime.UtcNow + expiresIn);
        }
    }
}
