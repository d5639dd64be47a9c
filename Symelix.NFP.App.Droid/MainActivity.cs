using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Plugin.CurrentActivity;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Common;
using Symelix.NFP.App.Droid.Dependencies;
using Symelix.NFP.App.Droid.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Symelix.NFP.App.Droid
{
    /// <summary>
    /// The app's only Forms activity; SplashActivity starts it. The services are registered before
    /// the App is made, because App's constructor already asks for the navigation service.
    /// </summary>
    [Activity(Label = "Nota Fiscal Paulista", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// ShareHelper asks for the storage permission with this code.
        /// </summary>
        internal const int StoragePermissionRequest = 684;

        /// <summary>
        /// Text of a share that waits for the answer to the storage permission request.
        /// </summary>
        string _pendingShare;

        /// <summary>
        /// The activity in the foreground, for the fingerprint dialog and the permission request.
        /// </summary>
        public static Activity GetCurrentActivity() => CrossCurrentActivity.Current.Activity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Forms.Init(this, savedInstanceState);
            ZXing.Net.Mobile.Forms.Android.Platform.Init();
            OxyPlot.Xamarin.Forms.Platform.Android.PlotViewRenderer.Init();

            VersionService.Register(this);
            DependencyService.Register<IBioAuthenticationService, BioAuthenticationService>();
            DependencyService.Register<IPhoneProperties, PhoneProperties>();
            DependencyService.Register<IVersionService, VersionService>();
            DependencyService.Register<ITokenProvider, TokenProvider>();
            DependencyService.Register<IMessageService, MessageService>();
            DependencyService.Register<INavigationService, NavigationService>();
            DependencyService.Register<IServiceContract, NetworkService>();

            MessagingCenter.Subscribe<Dictionary<string, object>>(this, "Share", d => Share(d["Mensagem"]?.ToString(), true));

            LoadApplication(new App(() => StartActivity(new Intent(Intent.ActionView,
                Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + PackageName)))));
        }

        /// <summary>
        /// Opens the share sheet with the text and, when it could be saved, a screenshot of the
        /// screen. Without the storage permission ShareHelper asks for it and the share waits for
        /// the answer; a failure to save shares the text alone.
        /// </summary>
        async void Share(string text, bool withScreenshot)
        {
            var intent = new Intent(Intent.ActionSend).SetType("text/plain").PutExtra(Intent.ExtraText, text);
            try
            {
                var uri = withScreenshot ? await ShareHelper.SaveToDisk(ShareHelper.GetScreenshot(Window.DecorView.RootView), ContentResolver) : null;
                if (uri == string.Empty)
                {
                    _pendingShare = text;
                    return;
                }
                if (uri != null)
                    intent.SetType("image/png").PutExtra(Intent.ExtraStream, Android.Net.Uri.Parse(uri)).AddFlags(ActivityFlags.GrantReadUriPermission);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, nameof(Share));
            }
            StartActivity(Intent.CreateChooser(intent, "Compartilhar"));
        }

        /// <summary>
        /// Essentials (and ZXing through it) get every answer. The answer to the storage request
        /// sends the waiting share, with the screenshot only if the permission was granted.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            if (requestCode == StoragePermissionRequest && _pendingShare != null)
            {
                var text = _pendingShare;
                _pendingShare = null;
                Share(text, grantResults.Length > 0 && grantResults[0] == Permission.Granted);
            }
        }
    }
}
