/*
 * Shows a dialog with one TextView holding a medication's name. The name comes from the
 * EpisodeMedication given to the constructor, and is also copied into the Arguments bundle so it
 * can still be shown when the fragment is rebuilt through the parameterless constructor and the
 * field is null.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Droid.Views.PatientHealthProfileFragments
{
    public class MedicationNameDialogFragment : Android.App.DialogFragment
    {
        EpisodeMedication _episodeMedication;
        public MedicationNameDialogFragment()
        {
        }
        public MedicationNameDialogFragment(EpisodeMedication episodeMedication)
        {
            _episodeMedication = episodeMedication;
            var args = new Bundle();
            args.PutString("medicationName", episodeMedication?.MedicationName);
            Arguments = args;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.MedicationNameDialogFragment, container, false);
            return view;
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            var medicationName = view.FindViewById<TextView>(Resource.Id.medicationName);
                // Prefers the live object's name and falls back to the saved argument; when both
                // are null the text is left empty.
                medicationName.Text = _episodeMedication?.MedicationName ?? Arguments?.GetString("medicationName");
        }
    }
}
