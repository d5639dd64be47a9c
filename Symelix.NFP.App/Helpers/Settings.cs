/*
 * Stores two user settings, tutorial-seen and telemetry opt-in, as booleans in Xamarin.Essentials
 * Preferences.
 */
using Xamarin.Essentials;

namespace Symelix.NFP.App.Helpers
{
    public static class Settings
    {
        private const string SeenTutorialKey = "seen_tutorial_key";
        private const string TelemetryOptionKey = "telemetry_option_key";

        /// <summary>
        /// Until a value is set, the tutorial counts as unseen and telemetry as enabled.
        /// </summary>
        private static readonly bool SeenTutorialDefault = false;
        private static readonly bool TelemetryOptionDefault = true;

        public static bool SeenTutorial 
        {
            get => Preferences.Get(SeenTutorialKey, SeenTutorialDefault);
            set => Preferences.Set(SeenTutorialKey, value);
        }
        
        public static bool TelemetryOption 
        {
            get => Preferences.Get(TelemetryOptionKey, TelemetryOptionDefault);
            set => Preferences.Set(TelemetryOptionKey, value);
        }
    }
}
