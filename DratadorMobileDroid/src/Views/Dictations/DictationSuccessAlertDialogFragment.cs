using Android.OS;
using Android.Views;
using Android.Widget;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Dratador.Mobile.Droid.Views.Dictations
{
    /// <summary>
    /// Tells the user the dictation was submitted; OK closes it.
    /// </summary>
    public class DictationSuccessAlertDialogFragment : DialogFragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.DictationSuccessAlertDialogView, container, false);
            Cancelable = false;
            var ok = view.FindViewById<Button>(Resource.Id.ok_btn);
            if (ok != null)
                ok.Click += (s, e) => Dismiss();
            return view;
        }
    }
}
