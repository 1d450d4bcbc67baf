/*
 * Shows a list of providers in a ListView and lets the user narrow it by speciality or by
 * availability through dialog fragments. On resume the fragment weakly subscribes to the view
 * model's provider list and specialities. Each provider list change rebuilds the adapter, and each
 * non-empty speciality change is cached for the speciality dialog. The speciality dialog hands its
 * choice back through GetProviderSpecialityText, which writes joined names and ids onto the view
 * model and starts a search; the results return through the provider list subscription. Destroying
 * the view drops that subscription, hides the activity's filter view and sets a shared back stack
 * flag.
 */
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;
using Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Presented inside the MainViewModel host's content frame and added to the back stack, with
    /// inclusive popping.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, popBackStackImmediateFlag: MvxPopBackStack.Inclusive)]
    [Register("dratador.mobile.droid.views.ExistingProviderListFragment")]
    public class ExistingProviderListFragment : MvxFragment<ExistingProviderListViewModel>
    {
        /// <summary>
        /// Null when the view model has no members; the adapter treats null as zero rows.
        /// </summary>
        public List<Member> existingproviderlist;
        private ListView ExistingProviderListRecyclerVew;
        private ExistingProviderListAdapter mAdapter;
        /// <summary>
        /// Subscription token; null means not subscribed yet, so OnResume subscribes once per view,
        /// and OnDestroyView clears it to allow resubscribing.
        /// </summary>
        private IDisposable _existingproviderlist;
        /// <summary>
        /// Once set, this token is never cleared here, so the speciality subscription is made only
        /// on the first resume.
        /// </summary>
        private IDisposable _providerSpecialist;
        public MainActivity _thisActivity;
        private TextView SearchBySpecality;
        private TextView SearchByProviderAvailability;
        /// <summary>
        /// Filled only by a non-empty speciality list, so a later empty update keeps the previous
        /// entries.
        /// </summary>
        private List<Speciality> providerSpecialties;
        private PatientSpecialitySelectDialogFragment _patientSpecialitySelectDialogFragment;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflating with a null root makes the layout itself the fragment's view, with
            // bindings attached.
            var ignored = this.BindingInflate(Resource.Layout.existing_providers_list_fragment, null);
            return ignored;
        }

        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("Providers");
            // Kept so OnDestroyView can reach the activity's filter view.
            _thisActivity = Activity as MainActivity;

            ExistingProviderListRecyclerVew = view.FindViewById<ListView>(Resource.Id.provider_list_view);
            SearchBySpecality = view.FindViewById<TextView>(Resource.Id.txt_search_specality);
            // Removing before adding leaves a single handler even if this runs again for the same
            // view.
            SearchBySpecality.Click -= SearchBySpecality_Click;
            SearchBySpecality.Click += SearchBySpecality_Click;
            SearchByProviderAvailability = view.FindViewById<TextView>(Resource.Id.txt_search_availability);
            SearchByProviderAvailability.Click -= SearchByProviderAvailability_Click;
            SearchByProviderAvailability.Click += SearchByProviderAvailability_Click;
            // Shown while this list is on screen and hidden again in OnDestroyView.
            _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;
        }

        public override void OnResume()
        {
            base.OnResume();
            if (_existingproviderlist == null)
            {
                _existingproviderlist = ViewModel.WeakSubscribe(() => this.ViewModel.ExistingProvidersList, (sender, eventArgs) =>
                {
                    // For example, a MemberList with 0 entries stores null, so the rebuilt adapter
                    // reports 0 rows and the list appears empty.
                    if (ViewModel.ExistingProvidersList != null && ViewModel.ExistingProvidersList.MemberList.Count > 0)
                    {
                        existingproviderlist = ViewModel.ExistingProvidersList.MemberList;
                        BindProvidersListView();
                    }
                    else
                    {
                        existingproviderlist = null;
                        BindProvidersListView();
                    }
                });
            }
            if (_providerSpecialist == null)
            {
                _providerSpecialist = ViewModel.WeakSubscribe(() => this.ViewModel.ProviderSpecialities, (sender, eventArgs) =>
                {
                    if (ViewModel.ProviderSpecialities != null && ViewModel.ProviderSpecialities.SpecialityList != null && ViewModel.ProviderSpecialities.SpecialityList.Count > 0)
                    {
                        providerSpecialties = ViewModel.ProviderSpecialities.SpecialityList;
                    }
                });
            }
            // Binds right away with whatever list is cached, so rows show before any new change
            // notification.
            BindProvidersListView();
        }

        /// <summary>
        /// Builds a new adapter on every call rather than notifying the old one; failures go to the
        /// view model's PostException.
        /// </summary>
        public void BindProvidersListView()
        {
            try
            {
                mAdapter = new ExistingProviderListAdapter(existingproviderlist, this, ViewModel, Activity);
                ExistingProviderListRecyclerVew.Adapter = mAdapter;
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private void SearchBySpecality_Click(object sender, EventArgs e)
        {
            // The dialog opens only when specialities have already arrived; otherwise a short
            // toast is shown.
            if (providerSpecialties != null && providerSpecialties.Count > 0)
            {
                FragmentManager manager = this.FragmentManager;
                _patientSpecialitySelectDialogFragment = new PatientSpecialitySelectDialogFragment(this, ViewModel, providerSpecialties);
                _patientSpecialitySelectDialogFragment.Show(manager, "Dialog Fragment");
            }
            else
                Toast.MakeText(this.Context, "There are no Specalities", ToastLength.Short).Show();
        }

        /// <summary>
        /// Called with the chosen specialities. For [{Id 3, Name "Cardiology"}, {Id 7, Name
        /// "Dermatology"}], names become "Cardiology, Dermatology" and SpecialityIds becomes "3,7".
        /// For null, names are empty and SpecialityIds keeps its old value.
        /// </summary>
        public void GetProviderSpecialityText(List<Speciality> providerSpecalitiy)
        {
            string ProviderSpecialitycodetext;
            try
            {
                ProviderSpecialitycodetext = string.Empty;

                // Attach IDs and names of selected specialities to each other
                if (providerSpecalitiy != null)
                {
                    ProviderSpecialitycodetext = providerSpecalitiy != null ? string.Join(", ", providerSpecalitiy.Select(s => s.Name).ToArray()) : string.Empty;
                    ViewModel.SpecialityIds = providerSpecalitiy != null ? string.Join(",", providerSpecalitiy.Select(s => s.Id).ToArray()) : string.Empty;
                }

                // The search runs on a background task; its result reaches the list through the
                // ExistingProvidersList subscription set up in OnResume.
                Task.Run(async () =>
                {
                    ViewModel.SpecialityNames = ProviderSpecialitycodetext;
                    await ViewModel.GetSearchedProviderList();
                }
                );
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private void SearchByProviderAvailability_Click(object sender, EventArgs e)
        {
            FragmentManager manager = this.FragmentManager;
            // A new availability dialog is made on each click and given this fragment and the view
            // model.
            ProviderAvailabilityFilterDialogFragment _providerAvailability = new ProviderAvailabilityFilterDialogFragment(this, ViewModel);
            _providerAvailability.Show(manager, "Dialog Fragment");
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Disposing and nulling the token stops updates to a destroyed view and lets the next
            // OnResume subscribe again.
            _existingproviderlist?.Dispose();
            _existingproviderlist = null;
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
            Common.IsBackStackEventSelected = true;
        }

        /// <summary>
        /// Feeds member rows to the ListView and sends row taps to appointment creation.
        /// </summary>
        public class ExistingProviderListAdapter : BaseAdapter
        {
            List<Member> _existingproviderList;
            ExistingProviderListFragment _existingProviderListFragment;
            ExistingProviderListViewModel _viewModel;
            Android.Content.Context _context;
            /// <summary>
            /// Overwritten for each row GetView builds, so it holds the most recently bound member.
            /// </summary>
            public Member currentProvider;
            private readonly LayoutInflater inflater;
            public ImageView ProviderProfileImage;
            public TextView ProviderName, ProviderSpecialities;
            public CardView CardViewItem;

            public ExistingProviderListAdapter(List<Member> existingproviderList, ExistingProviderListFragment existingProviderListFragment, ExistingProviderListViewModel viewModel, Android.Content.Context context)
            {
                inflater = (LayoutInflater)context.GetSystemService(Android.Content.Context.LayoutInflaterService);
                _existingproviderList = existingproviderList;
                _existingProviderListFragment = existingProviderListFragment;
                _viewModel = viewModel;
                _context = context;
            }
            /// <summary>
            /// A null list counts as 0, so GetView is never asked for a row.
            /// </summary>
            public override int Count
            {
                get
                {
                    if (_existingproviderList != null)
                        return Convert.ToInt32(_existingproviderList.Count());
                    else
                        return 0;
                }
            }
            public override long GetItemId(int position)
            {
                return position;
            }
            /// <summary>
            /// Returns the boxed position, not the member.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                Java.Lang.Object ret = position;
                return ret;
            }
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // A fresh row layout is inflated on every call, so convertView is never reused.
                currentProvider = _existingproviderList[position];
                convertView = inflater.Inflate(Resource.Layout.existing_provider_list_row, null);
                ProviderProfileImage = convertView.FindViewById<ImageView>(Resource.Id.provider_profile_picture);
                ProviderName = convertView.FindViewById<TextView>(Resource.Id.txt_provider_name);
                ProviderSpecialities = convertView.FindViewById<TextView>(Resource.Id.txt_providers_specialities);
                CardViewItem = convertView.FindViewById<CardView>(Resource.Id.provider_list_item);
                //for setting data
                ProviderName.Text = !string.IsNullOrEmpty(currentProvider.DisplayName?.Trim()) ? ProviderName.Text = currentProvider.DisplayName : "-NA-";
                // Each label falls back to "-NA-": the name when it is null, empty or only
                // whitespace after trimming, and the speciality only when null or empty.
                ProviderSpecialities.Text = !string.IsNullOrEmpty(currentProvider.SpecialityName) ? ProviderSpecialities.Text = currentProvider.SpecialityName : "-NA-";
                CardViewItem.Click -= (sender, e) => CardViewItemBtn_Click(sender, e, _existingproviderList[position], position);
                // The handler reads the member at this row's position when tapped.
                CardViewItem.Click += (sender, e) => CardViewItemBtn_Click(sender, e, _existingproviderList[position], position);
                return convertView;
            }
            /// <summary>
            /// Only the member is used; it is handed to the view model to open appointment creation
            /// for that provider.
            /// </summary>
            void CardViewItemBtn_Click(object sender, EventArgs e, Member currentProvider, int position)
            {
                _viewModel.NavigateToCreateAppointment(currentProvider);
            }
        }
    }
}
