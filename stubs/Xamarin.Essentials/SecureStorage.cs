// Stand-in for Xamarin.Essentials (the phone's secure storage and connectivity): SecureStorage
// keeps its keys in a JSON file; Connectivity reports what the host says the network is.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly object Lock = new object();

        /// <summary>The file the keys live in; the host (or a test) may point it elsewhere.</summary>
        public static string StorageFile { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Dratador", "securestorage.json");

        public static Task<string> GetAsync(string key)
        {
            lock (Lock)
                return Task.FromResult(Load().TryGetValue(key, out var value) ? value : null);
        }

        public static Task SetAsync(string key, string value)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (Lock)
            {
                var values = Load();
                // The app stores null for a value it does not have; that leaves no value.
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
                Save(values);
            }
            return Task.FromResult(true);
        }

        public static bool Remove(string key)
        {
            lock (Lock)
            {
                var values = Load();
                var removed = values.Remove(key);
                Save(values);
                return removed;
            }
        }

        public static void RemoveAll()
        {
            lock (Lock)
                Save(new Dictionary<string, string>());
        }

        static Dictionary<string, string> Load()
            => File.Exists(StorageFile)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(StorageFile)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();

        static void Save(Dictionary<string, string> values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(StorageFile)));
            File.WriteAllText(StorageFile, JsonConvert.SerializeObject(values));
        }
    }

    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }

    public static class Connectivity
    {
        /// <summary>The phone's network state; the host sets None to play a phone without network.</summary>
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }
}
