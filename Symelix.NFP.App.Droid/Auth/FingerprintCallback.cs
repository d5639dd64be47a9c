/*
 * Turns FingerprintManager authentication callbacks into calls on an IFingerprintResultListener. A
 * success that carries a cipher is passed on only if that cipher can finish an operation over a
 * fixed byte array. A success without a cipher is passed on at once. Help messages, hard errors
 * and an unrecognised finger all reach the listener through NotifyError, so the listener has a
 * single error path.
 */
using Android.Hardware.Fingerprints;
using Android.Runtime;
using Java.Lang;
using Javax.Crypto;
using Symelix.NFP.App.Droid.Fragments;
using System.Security;

namespace Symelix.NFP.App.Droid.Auth
{
    public class FingerprintCallback : FingerprintManager.AuthenticationCallback
    {
        private static readonly string TAG = $"X:{typeof(FingerprintCallback).Name}";
        /// <summary>
        /// Input run through the authenticated cipher. The output is discarded; only whether
        /// DoFinal completes matters.
        /// </summary>
        private static readonly byte[] SECRET_BYTES = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
        private readonly IFingerprintResultListener fingerprintResultListener;

        public FingerprintCallback(IFingerprintResultListener fingerprintResultListener)
        {
            this.fingerprintResultListener = fingerprintResultListener;
        }

        public override void OnAuthenticationSucceeded(FingerprintManager.AuthenticationResult result)
        {
            base.OnAuthenticationSucceeded(result);

            // A null result, CryptoObject or Cipher takes the else branch, which still reports
            // success.
            if (result?.CryptoObject?.Cipher != null)
            {
                try
                {
                    result.CryptoObject.Cipher.DoFinal(SECRET_BYTES);
                    fingerprintResultListener.NotifySuccess();
                }
                catch (BadPaddingException e)
                {
                    // Padding and block-size failures are only logged, and the listener is not
                    // notified, so it keeps whatever state it last recorded.
                    Android.Util.Log.Error(TAG, "Failed to encrypt the data with the generated key." + e);
                }
                catch (IllegalBlockSizeException e)
                {
                    Android.Util.Log.Error(TAG, "Failed to encrypt the data with the generated key." + e);
                }
            }
            else
            {
                fingerprintResultListener.NotifySuccess();
            }
        }

        public override void OnAuthenticationHelp([GeneratedEnum] FingerprintState helpCode, ICharSequence helpString)
        {
            base.OnAuthenticationHelp(helpCode, helpString);
            fingerprintResultListener.NotifyError(helpCode, helpString);
        }

        public override void OnAuthenticationError([GeneratedEnum] FingerprintState errorCode, ICharSequence errString)
        {
            base.OnAuthenticationError(errorCode, errString);
            fingerprintResultListener.NotifyError(errorCode, errString);
        }

        public override void OnAuthenticationFailed()
        {
            base.OnAuthenticationFailed();
            // A finger that was read but not recognised comes with no message, so a fixed code and
            // default text are sent instead.
            fingerprintResultListener.NotifyError(FingerprintState.ErrorUnableToProcess, default);
        }
    }
}
