/*
 * Reports exceptions and named events to App Center Analytics as tracked events, swallowing any
 * error so logging does not disrupt the caller.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;
using System.Runtime.CompilerServices;

namespace Symelix.NFP.App.Base
{
    public static class Logger
    {
        /// <summary>
        /// The source defaults to the calling member's name, so the event name is "Exception: "
        /// followed by that member name.
        /// </summary>
        public static void WriteException(Exception ex, [CallerMemberName] string source = null, bool fatal = false)
        {
            try
            {
                // Stack trace and message go in as event properties; a null ex fails here and is
                // swallowed by the catch.
                var properties = new Dictionary<string, string>
                    {
                        { "StackTrace", ex.StackTrace },
                        { "Message", ex.Message}
                    };

                Analytics.TrackEvent("Exception: " + source, properties);
            }
            catch
            {
                // N0P
            }
        }

        public static void TrackEvent(string eventName)
        {
            try
            {
                Analytics.TrackEvent("Event: " + eventName);
            }
            catch
            {
                // N0P
            }
        }
    }
}
