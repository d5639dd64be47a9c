// Stand-in for the Plugin.KeyChain package (the platform key chain, not served here):
// the keys are kept in a "key=value" file in the user's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Plugin.KeyChain
{
    public static class CrossKeyChain
    {
        public static KeyChainImplementation Current { get; } = new KeyChainImplementation();
    }

    public class KeyChainImplementation
    {
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".keychain");

        Dictionary<string, string> Read() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Where(l => l.Contains("=")).ToDictionary(l => Uri.UnescapeDataString(l.Substring(0, l.IndexOf('='))), l => Uri.UnescapeDataString(l.Substring(l.IndexOf('=') + 1)))
            : new Dictionary<string, string>();

        void Write(Dictionary<string, string> keys) =>
            File.WriteAllLines(FilePath, keys.Select(k => Uri.EscapeDataString(k.Key) + "=" + Uri.EscapeDataString(k.Value)));

        public string GetKey(string key) => Read().TryGetValue(key, out var value) ? value : null;

        public bool SetKey(string key, string value)
        {
            var keys = Read();
            keys[key] = value;
            Write(keys);
            return true;
        }

        public bool DeleteKey(string key)
        {
            var keys = Read();
            var removed = keys.Remove(key);
            Write(keys);
            return removed;
        }
    }
}
