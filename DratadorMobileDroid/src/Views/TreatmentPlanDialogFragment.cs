/*
 * Shows a searchable list of specialist members from the SuperBillViewModel in a dialog and
 * reports the chosen member back to the pager adapter. OnCreateView wires up the cancel button,
 * the search box and the list view. The list stays empty until LoadDataToListView runs, which
 * builds an id-to-name map and the ArrayAdapter that the search box filters. A row click maps the
 * shown name back to its member id, then passes the name, the id and the constructor's speciality
 * id to ProviderFilterSelected.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using static Dratador.Mobile.Droid.Views.SuperBillFragment;

namespace Dratador.Mobile.Droid.Views
{
    public class TreatmentPlanDialogFragment : DialogFragment
    {
        public Button provider_cancel_btn;
        public EditText provider_name_search;
        private int specalityId;
        private SuperBillViewModel superBillViewModel;
        private ListView listView;
        private ArrayAdapter adapter;
        SamplePagerAdapter _pagerAdapter;
        Dictionary<long, string> providerDictionary;
        /// <summary>
        /// Stores the speciality id and the collaborators for later use; the speciality id is used
        /// only when a row is clicked.
        /// </summary>
        public TreatmentPlanDialogFragment(int _specalityId, SuperBillViewModel _superBillViewModel, SamplePagerAdapter pagerAdapter)
        {
            specalityId = _specalityId;
            superBillViewModel = _superBillViewModel;
            _pagerAdapter = pagerAdapter;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_treatment_plan_dialog, container, false);
            provider_cancel_btn = view.FindViewById<Button>(Resource.Id.provider_cancel_btn);
            provider_name_search = view.FindViewById<EditText>(Resource.Id.provider_name_search);
            provider_cancel_btn.Click += Provider_cancel_btn_Click;
            provider_name_search.TextChanged += Provider_name_search_TextChanged;
            provider_name_search.FocusChange += Provider_name_search_FocusChange; ;
            listView = view.FindViewById<ListView>(Resource.Id.lvProviderStatus);
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public void LoadDataToListView()
        {
            // Rebuilt on each call and keyed by MemberId; Dictionary.Add throws ArgumentException
            // if two members share an id.
            providerDictionary = new Dictionary<long, string>();
            foreach (var member in superBillViewModel.SpecialistMemberList.MemberList)
            {
                providerDictionary.Add(member.MemberId, member.DisplayName);
            }
            // The adapter gets only the names, in the dictionary's enumeration order; the ids stay
            // in providerDictionary for the click lookup.
            var memberlist = providerDictionary.Select(s => s.Value).ToArray();
            adapter = new ArrayAdapter(Activity, Android.Resource.Layout.SimpleListItem1, memberlist);
            listView.Adapter = adapter;
            adapter.NotifyDataSetChanged();

            listView.ItemClick += LvProviderStatus_ItemClick;

        }
        private void LvProviderStatus_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (providerDictionary != null)
            {
                // Matching on the clicked row's text rather than e.Position keeps the lookup right
                // after filtering, when row positions no longer line up with the dictionary. If
                // two members share a display name, the first one enumerated wins.
                foreach (var item in providerDictionary)
                {
                    if (item.Value == ((TextView)e.View).Text)
                    {
                        _pagerAdapter.ProviderFilterSelected(item.Value.Trim(), item.Key, specalityId);
                        return;
                    }

                }
            }

        }
        private void Provider_name_search_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                HideSoftInputWindow(sender);
            }
        }

        private void Provider_name_search_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // adapter is assigned only in LoadDataToListView, so that method must run before the
            // user types; the filter narrows the visible rows to names matching the typed text.
            adapter.Filter.InvokeFilter(((EditText)sender).Text);
        }

        private void Provider_cancel_btn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(provider_name_search.Text))
            {
                // Clearing the text raises TextChanged with an empty string, which resets the
                // filter so every name shows again.
                provider_name_search.Text = string.Empty;
            }
            HideSoftInputWindow(provider_name_search);
        }
        private void HideSoftInputWindow(object sender)
        {
            // The cast throws InvalidCastException for a sender that is not an EditText; a null
            // sender passes the cast and nothing is hidden.
            EditText edittext = (EditText)sender;
            if (edittext != null)
            {
                InputMethodManager inputMethodManager = Activity.GetSystemService(Context.InputMethodService) as InputMethodManager;
                inputMethodManager.HideSoftInputFromWindow(edittext.WindowToken, HideSoftInputFlags.None);
            }

        }
    }
}
