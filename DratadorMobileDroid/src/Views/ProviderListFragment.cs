/*
 * Shows the view model's provider members as a tappable list and opens appointment creation for
 * the tapped provider. OnResume subscribes once to the view model's ProvidersList and rebinds the
 * ListView on every resume. The subscription callback copies each non-empty MemberList into
 * providerlist and either builds a new adapter or pushes the list into the existing one.
 * OnDestroyView disposes the subscription and resets the flags, so the next resume subscribes
 * again. The nested adapter inflates a fresh row per position and forwards taps to the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using Dratador.Mobile.Core.Model;
using MvvmCross.WeakSubscription;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Content;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Activities;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Dratador.Mobile.Droid.Views
{

    [MvxFragmentPresentationAttribute(typeof(MainViewModel), Resource.Id.content_frame, addToBackStack: true)]
    [Register("dratador.mobile.droid.views.ProviderListFragment")]
    public class ProviderListFragment : MvxFragment<ProviderListViewModel>
    {
        #region Variable declarations
        /// <summary>
        /// Latest member list from the view model; it stays null until the first non-empty
        /// ProvidersList arrives, and the adapter accepts null.
        /// </summary>
        public List<Member> providerlist;
        bool isFetching, isDataLoaded;
        ListView ProviderRecyclerViewList;
        LinearLayoutManager mLayoutManager;
        ProviderListAdapter mAdapter;
        /// <summary>
        /// Handle of the weak subscription to ProvidersList; null means not subscribed, which
        /// OnResume checks so it subscribes only once per view.
        /// </summary>
        IDisposable _providerlist;
        public MainActivity _thisActivity;
        #endregion

        #region Life-cycle methods
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_provider_list, null);
        }

        public override void OnViewCreated(Android.Views.View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (this.Activity as MainActivity).SetCustomTitle("Providers");
            _thisActivity = this.Activity as MainActivity;
            // The activity's filter control is shown while this view exists and hidden again in
            // OnDestroyView.
            _thisActivity.epiosde_filter.Visibility = Android.Views.ViewStates.Visible;
            ProviderRecyclerViewList = view.FindViewById<ListView>(Resource.Id.provider_list_recycle_view);
        }

        public override void OnResume()
        {
            base.OnResume();
            // The null check avoids a second subscription when the fragment resumes without its
            // view being destroyed, so each change triggers one callback.
            if (this._providerlist == null)
                this._providerlist = ViewProviderList();
            // Runs even before data arrives: providerlist may still be null, and the adapter's
            // Count then reports 0, giving an empty list.
            BindProvidersListView();
        }

        /// <summary>
        /// Replaces the ListView's adapter with a new one over the current providerlist; any
        /// exception is passed to the view model's PostException instead of propagating.
        /// </summary>
        public void BindProvidersListView()
        {
            try
            {
                mAdapter = new ProviderListAdapter(providerlist, this, this.ViewModel, this.Activity);
                ProviderRecyclerViewList.Adapter = mAdapter;
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Disposing and clearing the handle makes the next OnResume create a fresh
            // subscription for the new view.
            _providerlist?.Dispose();
            _providerlist = null;
            isFetching = false;
            isDataLoaded = false;
            _thisActivity.epiosde_filter.Visibility = Android.Views.ViewStates.Gone;
        }
        #endregion

        #region Private methods
        private IDisposable ViewProviderList()
        {
            return this.ViewModel.WeakSubscribe(() => ViewModel.ProvidersList, (sender, eventArgs) =>
            {
                // Null or empty results are ignored, so the list keeps showing the previous
                // members.
                if (ViewModel.ProvidersList != null && ViewModel.ProvidersList.MemberList.Count > 0)
                {
                    providerlist = ViewModel.ProvidersList.MemberList;
                    // While isDataLoaded is false a new adapter is built; otherwise the existing
                    // adapter gets the list and is told to redraw.
                    if (!isDataLoaded)
                    {
                        BindProvidersListView();
                    }
                    else
                    {
                        mAdapter.SetItems(providerlist);
                        mAdapter.NotifyDataSetChanged();
                    }
                }
            });
        }
        #endregion

        public class ProviderListAdapter : BaseAdapter
        {
            List<Member> _providerList;
            ProviderListFragment _providerListFragment;
            ProviderListViewModel _viewModel;
            Context _context;
            public Member currentProvider = null;

            private readonly LayoutInflater inflater;
            public ImageView ProviderProfileImage;
            public TextView ProviderName;
            public TextView ProviderSpecialities;
            public CardView CardViewItem;

            public ProviderListAdapter(List<Member> providerList, ProviderListFragment providerListFragment, ProviderListViewModel viewModel, Context context)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _providerList = providerList;
                _providerListFragment = providerListFragment;
                _viewModel = viewModel;
                _context = context;
            }

            public override int Count
            {
                get
                {
                    // A null list counts as 0 rows.
                    return _providerList != null ? System.Convert.ToInt32(_providerList.Count()) : 0;
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
            {
                // The row's member is read by position from the list last passed in the
                // constructor or SetItems.
                currentProvider = _providerList[position];
                convertView = inflater.Inflate(Resource.Layout.design_provider_list_choices, null);
                ProviderProfileImage = convertView.FindViewById<ImageView>(Resource.Id.provider_list_image);
                ProviderName = convertView.FindViewById<TextView>(Resource.Id.provider_list_name);
                ProviderSpecialities = convertView.FindViewById<TextView>(Resource.Id.provider_list_title);
                CardViewItem = convertView.FindViewById<CardView>(Resource.Id.cardview);

                // The trim only affects the check: a whitespace-only name such as "  " shows
                // "-NA-", while a real name is shown untrimmed.
                ProviderName.Text = !string.IsNullOrEmpty(currentProvider.DisplayName?.Trim()) ? ProviderName.Text = currentProvider.DisplayName : "-NA-";

                // The speciality is not trimmed, so a whitespace-only value is shown as it is;
                // only null or "" becomes "-NA-".
                ProviderSpecialities.Text = !string.IsNullOrEmpty(currentProvider.SpecialityName) ? ProviderSpecialities.Text = currentProvider.SpecialityName : "-NA-";

                CardViewItem.Click += delegate (object sender, EventArgs e) {
                    // The list is indexed when the tap happens, so after SetItems the tap resolves
                    // against the current list.
                    CardViewItemBtn_Click(sender, e, _providerList[position], position);
                };
                return convertView;
            }

            private void CardViewItemBtn_Click(object sender, EventArgs e, Member currentProvider, int position)
            {
                _viewModel.NavigateToCreateAppointment(currentProvider);
            }

            public void SetItems(List<Member> members)
            {

                // Null input is ignored, leaving the previous list in place.
                if (members != null)
                {
                    _providerList = members;
                }
            }


        }
    }
}
