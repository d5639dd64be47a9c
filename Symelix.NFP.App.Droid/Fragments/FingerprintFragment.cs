using Android.App;
using Android.Content;
using Android.Hardware.Fingerprints;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.IO;
using Symelix.NFP.App.Droid.Auth;
using Symelix.NFP.App.Droid.Helpers;
using System.Threading;
using System.Threading.Tasks;
using Plugin.CurrentActivity;
using Symelix.NFP.App.Base;

namespace Symelix.NFP.App.Droid.Fragments
{
    /// <summary>
    /// Receives the outcomes of FingerprintCallback.
    /// </summary>
    public interface IFingerprintResultListener
    {
        void NotifyError(FingerprintState errorCode, Java.Lang.ICharSequence errString);

        void NotifySuccess();
    }

    /// <summary>
    /// Dialog that shows fingerprint status. ShowAsync's task completes on dismissal with the last
    /// recorded result, which defaults to Cancelled.
    /// </summary>
    public class FingerprintFragment : DialogFragment, IFingerprintResultListener
    {
        private TaskCompletionSource<BiometricsAuthenticationResult> _resultTaskCompletionSource;
        private BiometricsAuthenticationResult _result = BiometricsAuthenticationResult.Cancelled;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var layout = inflater.Inflate(Resource.Layout.fingerprint, container, false);

            _fingerprintImage = layout.FindViewById<ImageView>(Resource.Id.fingerprint_image);
            _fingerStatusText = layout.FindViewById<TextView>(Resource.Id.font_status);

            var cancelButton = layout.FindViewById<Button>(Resource.Id.cancel_btn);
            cancelButton.Click += CancelButton_Click;

            return layout;
        }

        protected override void Dispose(bool disposing)
        {
            _fingerprintManager?.Dispose();
            
            base.Dispose(disposing);
        }

        private void OnExternalCancel()
        {
            _result = BiometricsAuthenticationResult.Cancelled;
            this.Dismiss();
        }
        /// <summary>
        /// TrySetResult ignores later calls, so only the first dismissal sets the result.
        /// </summary>
        public override void Dismiss()
        {
            base.Dismiss();
            _resultTaskCompletionSource.TrySetResult(_result);
        }

        /// <summary>
        /// Every way of closing goes through here, Back and a tap outside too (they do not call
        /// Dismiss): the sensor stops and the task completes with the recorded result.
        /// </summary>
        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            _cancellationSignal?.Cancel();
            _resultTaskCompletionSource?.TrySetResult(_result);
        }

        private CryptoObjectHelper _cryptoObjectHelper = new CryptoObjectHelper();

        private CancellationTokenSource _cancelationTokenSource;
        private CancellationSignal _cancellationSignal;
        private FingerprintManager _fingerprintManager;
        private ImageView _fingerprintImage;
        private TextView _fingerStatusText;

        private FingerprintCallback _callback;

        /// <summary>
        /// The cancel signal, token source and completion source are created before Show, because
        /// the cancel button and Dismiss use them. A null handler delivers callbacks on the main
        /// looper.
        /// </summary>
        public async Task<BiometricsAuthenticationResult> ShowAsync()
        {
            _cancellationSignal = new CancellationSignal();
            _cancelationTokenSource = new CancellationTokenSource();
            _resultTaskCompletionSource = new TaskCompletionSource<BiometricsAuthenticationResult>();


            Show(MainActivity.GetCurrentActivity().FragmentManager, "Fingerprint Fragment");

            _callback = new FingerprintCallback(this);

            _fingerprintManager = Android.App.Application.Context.GetSystemService("fingerprint") as FingerprintManager;

            var cryptoObject = _cryptoObjectHelper.BuildCryptoObject();

            _fingerprintManager.Authenticate(cryptoObject, _cancellationSignal, 0, _callback, null);

            // Cancelling the token records Cancelled and dismisses. The registration ends once
            // the result arrives.
            using (_cancelationTokenSource.Token.Register(OnExternalCancel))
            {
                return await _resultTaskCompletionSource.Task;
            }
        }

        /// <summary>
        /// Help and error only change the status and record Failed. The dialog stays open, so the
        /// user can try again or cancel.
        /// </summary>
        public void NotifyError(FingerprintState errorCode, Java.Lang.ICharSequence errString)
        {
            _fingerStatusText.SetTextColor(Android.Graphics.Color.Rgb(244, 81, 30));
            _fingerStatusText.Text = "Não foi possível validar a biometria.";
            _fingerprintImage.SetBackgroundResource(Resource.Drawable.ic_error_red);

            _result = BiometricsAuthenticationResult.Failed;
        }

        /// <summary>
        /// Success is shown for 300 ms before the result is recorded and the dialog dismissed, on
        /// the UI thread that delivered the callback.
        /// </summary>
        public void NotifySuccess()
        {
            _fingerStatusText.SetTextColor(Android.Graphics.Color.Rgb(0, 150, 136));
            _fingerStatusText.Text = "Autenticação realizada com sucesso.";
            _fingerprintImage.SetBackgroundResource(Resource.Drawable.ic_fingerprint_success);

            System.Threading.Tasks.Task.Delay(300).ContinueWith(t =>
            {
                _result = BiometricsAuthenticationResult.Success;
                this.Dismiss();
            }, TaskScheduler.FromCurrentSynchronizationContext());

        }

        /// <summary>
        /// Cancelling the token records Cancelled and dismisses first, so the Dismiss that
        /// follows no longer changes the result.
        /// </summary>
        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            _cancellationSignal.Cancel();
            _cancelationTokenSource.Cancel();
            this.Dismiss();
        }
    }
}
