/*
 * Dialog that lists two memo kinds; tapping one shows a short toast with that label.
 */
using Android.OS;
using Android.Views;
using Android.Support.V4.App;
using Android.Widget;

namespace Dratador.Mobile.Droid.Views
{
    public class MemoDialogFragment : DialogFragment
    {
        ListView filterView;
        ArrayAdapter adapter;
        string[] filters = { "Text Memo", "Voice Memo" };

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.filterDialog, container, false);
            Dialog.SetTitle("Filters");
            filterView = view.FindViewById<ListView>(Resource.Id.filter_lv);
            adapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleListItem1, filters);
            filterView.Adapter = adapter;
            filterView.ItemClick += filterView_ItemClick;
            return view;
        }

        private void filterView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
           // The adapter is built from the same array, so the tapped position maps straight to its
           // label; position 1 shows "Voice Memo".
           Toast.MakeText(Activity, filters[e.Position], ToastLength.Short).Show();
        }
    }

}
