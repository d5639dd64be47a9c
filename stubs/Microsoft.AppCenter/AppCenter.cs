// Stand-in for the Microsoft.AppCenter, Microsoft.AppCenter.Analytics and Microsoft.AppCenter.Crashes
// packages (an analytics service, not served here): events are written to standard error.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services) { }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            var details = properties == null ? "" : " " + string.Join("; ", properties.Select(p => p.Key + "=" + p.Value));
            Console.Error.WriteLine("[analytics] " + name + details);
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes { }
}
