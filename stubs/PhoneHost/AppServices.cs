// Stand-in for the Android head's MainActivity: the registrations (its own SQliteHelper.cs and
// TokenProvider.cs are linked in), the API address, "Share", and `new App(feedback)`; and for its
// Dependencies/PhoneProperties, VersionService and BioAuthenticationService (the fingerprint
// sensor becomes a dialog answered ok / fail / cancel).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Symelix.NFP.App;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Common;
using Symelix.NFP.App.Droid;
using Symelix.NFP.App.Services;
using Xamarin.Forms;

namespace PhoneHost
{
    public static partial class Platform
    {
        /// <summary>The ApiServer stand-in on this machine, used when neither an argument nor NFP_API_URL gives one.</summary>
        public const string DefaultApiUrl = "http://127.0.0.1:5080/api";

        /// <summary>Whether the phone has an enrolled fingerprint sensor (IBioAuthenticationService.IsAvailable).</summary>
        public static bool FingerprintAvailable = true;

        /// <summary>BaseService.BaseUrl: apiUrl, else the NFP_API_URL environment variable, else DefaultApiUrl.</summary>
        static void SetApiUrl(string apiUrl)
        {
            BaseService.BaseUrl = new[] { apiUrl, Environment.GetEnvironmentVariable("NFP_API_URL"), DefaultApiUrl }
                .First(u => !string.IsNullOrWhiteSpace(u)).TrimEnd('/');
        }

        /// <summary>MainActivity.OnCreate's registrations; ISQLite comes from SQLiteHelper's [assembly: Dependency].</summary>
        static void RegisterServices()
        {
            DependencyService.Register<IBioAuthenticationService, Fingerprint>();
            DependencyService.Register<IPhoneProperties, PhoneProperties>();
            DependencyService.Register<IVersionService, VersionService>();
            DependencyService.Register<ITokenProvider, TokenProvider>();
            DependencyService.Register<IMessageService, MessageService>();
            DependencyService.Register<INavigationService, NavigationService>();
            DependencyService.Register<IServiceContract, NetworkService>();
            // MainActivity's share: the "Compartilhar" chooser with the text and a screenshot.
            MessagingCenter.Subscribe<Dictionary<string, object>>(_loop, "Share", d =>
                Tell("share", d.TryGetValue("Mensagem", out var m) ? m?.ToString() : ""));
        }

        /// <summary>
        /// LoadApplication(new App(feedback)) and the activity's start: the App is made and
        /// started (OnStart) on the main thread; its page then appears.
        /// </summary>
        public static App StartApp()
        {
            return Invoke(() =>
            {
                var app = new App(() => Tell("feedback", "the Android head opens the app's page in the Play Store"));
                app.SendStart();
                return app;
            });
        }

        sealed class PhoneProperties : IPhoneProperties
        {
            public string GetID() => "unknown";    // Build.Serial reads "unknown" on Android 8 and later
            public string GetOS() => "Android 10";
            public string GetDetails() => "PhoneHost/" + Environment.MachineName + "/" + GetOS();
        }

        sealed class VersionService : IVersionService
        {
            static readonly Version V = typeof(App).Assembly.GetName().Version ?? new Version(1, 0, 0);
            public string VersionName => V.ToString(3);
            public int VersionCode => V.Major * 10000 + V.Minor * 100 + Math.Max(V.Build, 0);
        }

        sealed class Fingerprint : IBioAuthenticationService
        {
            public bool IsAvailable() => FingerprintAvailable;

            public Task<BiometricsAuthenticationResult> Authenticate(string userName)
            {
                var result = new TaskCompletionSource<BiometricsAuthenticationResult>();
                Open("fingerprint", "Fingerprint", "Touch the sensor (" + userName + ")", new[] { "ok", "fail", "cancel" },
                    a => result.TrySetResult(a == "ok" ? BiometricsAuthenticationResult.Success
                        : a == "cancel" ? BiometricsAuthenticationResult.Cancelled : BiometricsAuthenticationResult.Failed));
                return result.Task;
            }
        }
    }
}
