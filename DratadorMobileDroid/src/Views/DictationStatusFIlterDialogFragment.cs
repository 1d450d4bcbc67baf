/*
 * Lists the dictation status names from DataStore.DictationStatus and passes the Id of a clicked
 * status to MainActivity.DictationFilterSelected. When DictationStatus is null, the layout is
 * returned without an adapter, a click handler or a visible header.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Utility;
using Android.Support.V4.App;
using Android.Runtime;
using Dratador.Mobile.Droid.Activities;

namespace Dratador.Mobile.Droid.Views
{
    public class DictationStatusFIlterDialogFragment : Android.Support.V4.App.DialogFragment
    {
        ListView lvDictationStatus;
        /// <summary>
        /// Status names in DataStore order, so a list position indexes straight into this array.
        /// </summary>
        string[] dictataionStatus;
        ArrayAdapter adapter;        

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.dictation_status_filter_dialogfragment, container, false);
            if (DataStore.DictationStatus != null)
            {
                dictataionStatus = DataStore.DictationStatus.Select(s => { return s.Name; }).ToArray();
                lvDictationStatus = view.FindViewById<ListView>(Resource.Id.lvDictationfilterStatus);
                adapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleListItem1, dictataionStatus);
                lvDictationStatus.Adapter = adapter;
                lvDictationStatus.ChoiceMode = ChoiceMode.Multiple;
                lvDictationStatus.ItemClick -= lvDictationStatus_ItemClick;
                lvDictationStatus.ItemClick += lvDictationStatus_ItemClick;
                (view.FindViewById<TextView>(Resource.Id.patient_header_text)).Visibility = ViewStates.Visible;
            }
            return view;
        }

        /// <summary>
        /// Maps the clicked name back to the first status with that name, so duplicate names
        /// resolve to the earliest entry's Id, which is then passed on as a string.
        /// </summary>
        void lvDictationStatus_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            (Activity as MainActivity).DictationFilterSelected(Convert.ToString(DataStore.DictationStatus.Where(w => w.Name.Equals(dictataionStatus[e.Position])).Select(s => { return s.Id; }).FirstOrDefault()));                        
        }
    }
}
