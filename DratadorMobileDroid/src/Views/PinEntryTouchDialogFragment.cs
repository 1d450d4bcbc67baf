using Android.App;
using Android.Hardware.Fingerprints;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Asks for a fingerprint in place of the PIN; a recognised finger signs the user in.
    /// </summary>
    public class PinEntryTouchDialogFragment : DialogFragment
    {
        readonly PinEntryViewModel _viewModel;
        readonly PinActivity _pinActivity;
        CancellationSignal _cancellationSignal;
        TextView _message;

        public PinEntryTouchDialogFragment(PinEntryViewModel viewModel, PinActivity pinActivity)
        {
            _viewModel = viewModel;
            _pinActivity = pinActivity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.PINEntryTouchDialogView, container, false);
            _message = view.FindViewById<TextView>(Resource.Id.fingerprint_text);
            view.FindViewById<Button>(Resource.Id.fingerprint_cancel).Click += (s, e) => Dismiss();
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            var fingerprintManager = (FingerprintManager)_pinActivity.GetSystemService(Android.Content.Context.FingerprintService);
            _cancellationSignal = new CancellationSignal();
            fingerprintManager?.Authenticate(null, _cancellationSignal, 0, new AuthenticationCallback(this), null);
        }

        public override void OnPause()
        {
            _cancellationSignal?.Cancel();
            base.OnPause();
        }

        class AuthenticationCallback : FingerprintManager.AuthenticationCallback
        {
            readonly PinEntryTouchDialogFragment _dialog;

            public AuthenticationCallback(PinEntryTouchDialogFragment dialog)
            {
                _dialog = dialog;
            }

            public override async void OnAuthenticationSucceeded(FingerprintManager.AuthenticationResult result)
            {
                _dialog.Dismiss();
                await _dialog._viewModel.ValidateFingerPrint();
            }

            public override void OnAuthenticationFailed()
            {
                if (_dialog._message != null)
                    _dialog._message.Text = "Fingerprint not recognized. Try again.";
            }
        }
    }
}
