using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Hardware.Fingerprints;
using Android.OS;
using Java.Interop;
using Java.Lang;
using Java.Lang.Reflect;
using Java.Security;
using Java.Security.Spec;
using Javax.Crypto;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Droid.Fragments;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Symelix.NFP.App.Droid.Dependencies
{
    public class BioAuthenticationService : IBioAuthenticationService
    {
        /// <summary>
        /// Each call shows a new fingerprint dialog and returns its result once the dialog is
        /// dismissed.
        /// </summary>
        public async Task<BiometricsAuthenticationResult> Authenticate(string userName)
        {
            return await new FingerprintFragment().ShowAsync();
        }

        /// <summary>
        /// FingerprintManager needs API 23, so older devices always get false. Otherwise this is
        /// true only when USE_FINGERPRINT is granted, hardware is detected, at least one
        /// fingerprint is enrolled and the keyguard is secure.
        /// </summary>
        public bool IsAvailable()
        {
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                var context = Android.App.Application.Context;

                // If device has Android version >= 23, check it has finger identification

                // Check for permission - Have we asked for permission to use fingerprint - in manifest?
                if (context.CheckCallingOrSelfPermission(Android.Manifest.Permission.UseFingerprint) != Android.Content.PM.Permission.Granted)
                {
                    // if not, return false
                    return false;
                }
                else
                {
                    var fingerprintManager = AndroidX.Core.Hardware.Fingerprint.FingerprintManagerCompat.From(Android.App.Application.Context);
                    // A null KeyguardManager counts as unavailable.
                    var keyguardManager = Android.App.Application.Context.GetSystemService(Java.Lang.Class.FromType(typeof(KeyguardManager))) as KeyguardManager;

                    // Identify if fingerprint recognition available then run our method
                    if (fingerprintManager?.HasEnrolledFingerprints == true && fingerprintManager?.IsHardwareDetected == true)
                    {
                        // If has finger recognition, need to check if keyguard is secure
                        if (keyguardManager == null)
                        {
                            return false;
                        }
                        else
                        {
                            return keyguardManager.IsKeyguardSecure;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return false;
        }
    }
}
