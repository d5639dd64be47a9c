// Stand-in for the Xamarin.Essentials package (its netstandard build throws on this host):
// Preferences kept in a file in the user's folder, Connectivity read from System.Net.NetworkInformation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".preferences");

        static Dictionary<string, string> Read() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Where(l => l.Contains("=")).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
            : new Dictionary<string, string>();

        public static bool Get(string key, bool defaultValue) => Read().TryGetValue(key, out var value) && bool.TryParse(value, out var result) ? result : defaultValue;

        public static void Set(string key, bool value)
        {
            var values = Read();
            values[key] = value.ToString();
            // Each Set rereads the whole file and writes it back with every key, whereas
            // Xamarin.Essentials writes only the one key to the platform's settings store
            // (SharedPreferences on Android).
            File.WriteAllLines(FilePath, values.Select(v => v.Key + "=" + v.Value));
        }
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access) => NetworkAccess = access;
        public NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        static Connectivity() => NetworkChange.NetworkAvailabilityChanged += (s, e) => ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(NetworkAccess));

        /// <summary>
        /// The loopback interface counts: the app's server stand-in runs on this machine.
        /// </summary>
        public static NetworkAccess NetworkAccess => NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up)
            ? NetworkAccess.Internet : NetworkAccess.None;

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}
