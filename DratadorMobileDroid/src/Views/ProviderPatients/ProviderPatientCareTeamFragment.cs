/*
 * Shows a patient's care team as a grouped list inside the main activity's content frame. When the
 * view is created, it shows the activity's toolbar header with a fixed title and sets up the
 * RecyclerView. Each OnResume renews a weak subscription to the view model's GroupedCareTeamList
 * and binds at once. Binding flattens the groups into one list of header and member entries for
 * PatientCareTeamListAdapter, or hides the list when there are none. OnDestroyView hides the
 * toolbar header again and drops the subscription.
 */
using System;
using Android.Support.V7.Widget;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Core.Model;
using System.Collections.Generic;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.Linq.Expressions;
using MvvmCross.WeakSubscription;
using FFImageLoading;
using FFImageLoading.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.BindingContext;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    /// <summary>
    /// Presented inside MainViewModel's host in its content_frame container and added to the back
    /// stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.ProviderPatientCareTeamFragment")]
    public class ProviderPatientCareTeamFragment : MvxFragment<ProviderPatientCareTeamViewModel>
    {
        MainActivity _thisActivity;
        TextView PatientCareTeamToolbarHeaderText;
        TextView NoCareTeamMemberText;
        RelativeLayout PatientCareTeamToolbarHeaderLayout;

        RecyclerView PatientCareTeamRecyclerView;
        RecyclerView.LayoutManager mLayoutManager;
        public PatientCareTeamListAdapter mAdapter;
        /// <summary>
        /// Token for the property-change subscription; disposing it stops further rebinds.
        /// </summary>
        public IDisposable _careTeamListChanged;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.my_dratador_update_details, null);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            try
            {
                base.OnViewCreated(view, savedInstanceState);
                (Activity as MainActivity).SetCustomTitle("");

                _thisActivity = Activity as MainActivity;

                // These toolbar views belong to the activity, not to this fragment's layout, so
                // they stay on screen after the fragment is gone unless OnDestroyView hides them.
                PatientCareTeamToolbarHeaderLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.provider_toolbar_header_layout);
                PatientCareTeamToolbarHeaderText = _thisActivity.FindViewById<TextView>(Resource.Id.provider_toolbar_header_text);
                PatientCareTeamToolbarHeaderLayout.Visibility = ViewStates.Visible;
                PatientCareTeamToolbarHeaderText.Visibility = ViewStates.Visible;
                PatientCareTeamToolbarHeaderText.Text = "Care Team";

                NoCareTeamMemberText = view.FindViewById<TextView>(Resource.Id.NoCareTeamMembersText);
                NoCareTeamMemberText.Visibility = ViewStates.Gone;

                PatientCareTeamRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.PatientCareTeamListRecyclerView);
                mLayoutManager = new LinearLayoutManager(Context);
                PatientCareTeamRecyclerView.SetLayoutManager(mLayoutManager);
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            _careTeamListChanged?.Dispose();
            // WeakSubscribe listens for property-changed notifications on GroupedCareTeamList
            // without the view model holding a strong reference to this fragment. Disposing the
            // previous token first keeps a single subscription across repeated resumes.
            _careTeamListChanged = this.ViewModel.WeakSubscribe(() => this.ViewModel.GroupedCareTeamList,
               (sender, eventArgs) =>
               {
                   BindPatientCareTeamMembers(true);
               });

            // The immediate bind passes false, so an empty list here hides the recycler but leaves
            // the empty-state text hidden; only a change notification can show that text.
            BindPatientCareTeamMembers(false);
        }


        private void BindPatientCareTeamMembers(bool isInitialLoad)
        {
            try
            {
                if (ViewModel.GroupedCareTeamList != null && ViewModel.GroupedCareTeamList.Count > 0)
                {
                    NoCareTeamMemberText.Visibility = ViewStates.Gone;
                    PatientCareTeamRecyclerView.Visibility = ViewStates.Visible;

                    List<CareTeamMember> groupedItems = new List<CareTeamMember>();

                    foreach (var item in ViewModel.GroupedCareTeamList)
                    {
                        // A synthetic entry with only AlphabeticHeader set becomes a header row in
                        // the adapter. For group "A" with two members and group "B" with one, the
                        // flat list is header A, member, member, header B, member: five rows.
                        groupedItems.Add(new CareTeamMember()
                        {
                            AlphabeticHeader = item.HeaderTitle,
                            type = ItemType.Header
                        });

                        foreach (var childItem in item.CareTeamMembers)
                        {
                            // This sets the type on the view model's own member objects, since
                            // they are added to the new list by reference.
                            childItem.type = ItemType.Item;
                            groupedItems.Add(childItem);
                        }

                    }

                    // A new adapter is built on every bind instead of updating the old one.
                    mAdapter = new PatientCareTeamListAdapter(_thisActivity, this, groupedItems);
                    PatientCareTeamRecyclerView.SetAdapter(mAdapter);

                }
                else
                {
                    PatientCareTeamRecyclerView.Visibility = ViewStates.Gone;
                    if (isInitialLoad)
                    {
                        NoCareTeamMemberText.Visibility = ViewStates.Visible;
                    }
                }

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }


        public override void OnDestroyView()
        {
            base.OnDestroyView();

            PatientCareTeamToolbarHeaderLayout.Visibility = ViewStates.Gone;
            PatientCareTeamToolbarHeaderText.Visibility = ViewStates.Gone;

            // Dropping the subscription here stops change notifications from rebinding views that
            // were just destroyed.
            _careTeamListChanged?.Dispose();
        }
    }
}
