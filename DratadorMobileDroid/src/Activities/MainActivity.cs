using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Views;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Dratador.Mobile.Droid.Activities
{
    /// <summary>
    /// The host of every screen after sign-in (the fragments of MainViewModel): toolbar and its filter buttons,
    /// side menu, bottom tab menu, the schedule/claims/past-appointment filters, and the permission checks.
    /// </summary>
    [Activity(Label = "Dratador", Theme = "@style/MyTheme.Base", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait,
        Name = "dratador.mobile.droid.activities.MainActivity", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MainActivity : MvxAppCompatActivity<MainViewModel>
    {
        const int PermissionRequestCode = 1001;

        /// <summary>The filters in force, one extra per filter name (a filter dialog ticks those it finds).</summary>
        public static Intent dataPage = new Intent();

        public Android.Support.V7.Widget.Toolbar toolbar;
        public AppCompatImageButton epiosde_filter;
        public ImageButton tlbrHasFilter;
        public Button tlbrFilterQuickAppointment;
        public LinearLayout PatientBottomMenuLayout;
        public LinearLayout RadialMenuLinearLayout;
        public DrawerLayout _drawerLayout;
        BottomNavigationView _bottomNavigation;
        DialogFragment _filterDialog;
        IDisposable _tabMenuChanged;

        public EventHandler<string> OnBackPressKeyEvent;
        public EventHandler<string> OnMenuDrawerOpenedEvent;

        public Schedule ScheduleItem;
        public DateTime DosUserSelected;
        public long ScheduleId;
        public bool isVideoCallRequest;
        public bool IsDictationStatusCompleted;
        public bool IsClearFilter;
        public bool IsLocationServiceEnabled;
        public int ScheduleBackStackCount;
        public int InstantMessageGroupBackStackCount;
        public int InstantMessageNewGroupBackStackCount;
        public int ProfileHistoryBackStackCount;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MainView);
            toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            epiosde_filter = FindViewById<AppCompatImageButton>(Resource.Id.epiosde_filter);
            tlbrHasFilter = FindViewById<ImageButton>(Resource.Id.toolbar_patientpast_filter);
            tlbrFilterQuickAppointment = FindViewById<Button>(Resource.Id.toolbar_filter_quickAppointment);
            PatientBottomMenuLayout = FindViewById<LinearLayout>(Resource.Id.patient_bottom_menu_layout);
            RadialMenuLinearLayout = FindViewById<LinearLayout>(Resource.Id.RadialMenuLinearLayout);
            _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            _bottomNavigation = FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation);

            FindViewById<ImageButton>(Resource.Id.toolbar_filter).Click += (s, e) =>
                ShowFilterDialog(CurrentFragment is BillingClaimFragment ? new ClaimsFiltersDialogFragment() : (DialogFragment)new FiltersDialogFragment());
            tlbrHasFilter.Click += (s, e) => ShowFilterDialog(new PastAppointmentsFiltersDialogFragment());
            epiosde_filter.Click += (s, e) => ShowFilterDialog(new EpisodesFilterDialogFragment(this, ViewModel, ViewModel.EpisodeType));
            _drawerLayout.DrawerOpened += (s, e) => OnMenuDrawerOpenedEvent?.Invoke(this, "DrawerOpened");
            _bottomNavigation.NavigationItemSelected += async (s, e) => await ShowTab((BottomMenuItems)e.Item.ItemId);
            _tabMenuChanged = ViewModel.WeakSubscribe(() => ViewModel.TabMenuList, (s, e) => RunOnUiThread(ShowBottomTabMenu));
            ShowBottomTabMenu();
        }

        protected override void OnDestroy()
        {
            _tabMenuChanged?.Dispose();
            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            if (OnBackPressKeyEvent != null)
                OnBackPressKeyEvent.Invoke(this, "BackPressKeyEvent");
            else if (SupportFragmentManager.BackStackEntryCount > 1)
                base.OnBackPressed();
            else
                Finish();
        }

        /// <summary>The screen's title in the toolbar (screens call it on the activity as well as through the extension).</summary>
        public void SetCustomTitle(string title) => Extensions.ActivityExtensions.SetCustomTitle(this, title);

        Android.Support.V4.App.Fragment CurrentFragment => SupportFragmentManager.FindFragmentById(Resource.Id.content_frame);

        #region Toolbar, side menu and tabs

        /// <summary>A screen takes the toolbar: the controls other screens added are hidden again.</summary>
        public void AddToolbarControls(int screenId)
        {
            epiosde_filter.Visibility = ViewStates.Gone;
            tlbrHasFilter.Visibility = ViewStates.Gone;
            tlbrFilterQuickAppointment.Visibility = ViewStates.Gone;
            FindViewById<ImageButton>(Resource.Id.toolbar_filter).Visibility = ViewStates.Gone;
        }

        public void CloseDrawerMenu()
        {
            _drawerLayout.CloseDrawers();
        }

        /// <summary>The bottom tabs are the menu items the user chose, in the chosen order.</summary>
        public void ShowBottomTabMenu()
        {
            var tabs = ViewModel.TabMenuList?.Where(t => t.IsSelected && t.Id != null).OrderBy(t => t.SelectedOrderNo).ToList();
            if (tabs == null || tabs.Count == 0)
                return;
            var menu = _bottomNavigation.Menu;
            menu.Clear();
            foreach (var tab in tabs)
                menu.Add(0, tab.Id.Value, tab.SelectedOrderNo ?? 0, tab.MenuName);
            _bottomNavigation.Visibility = ViewStates.Visible;
        }

        async System.Threading.Tasks.Task ShowTab(BottomMenuItems item)
        {
            switch (item)
            {
                case BottomMenuItems.DashBoard: await ViewModel.ShowDashboard(); break;
                case BottomMenuItems.Schedules: await ViewModel.ShowSchedules(); break;
                case BottomMenuItems.Billing_Claims: await ViewModel.ShowBillingClaims(); break;
                case BottomMenuItems.Instant_Message: await ViewModel.ShowInstantMessageing(); break;
                case BottomMenuItems.Message_Center: await ViewModel.ShowMessageCenterMenu(); break;
                case BottomMenuItems.Manual_Dictation: await ViewModel.ShowManualDictationMenu(); break;
                case BottomMenuItems.External_Attachment: await ViewModel.ShowExternalAttachmentMenu(); break;
                case BottomMenuItems.Settings: await ViewModel.ShowSettingsMenu(); break;
                default: ViewModel.ShowMenu(); break;
            }
        }

        #endregion

        #region Filters

        void ShowFilterDialog(DialogFragment dialog)
        {
            _filterDialog?.DismissAllowingStateLoss();
            _filterDialog = dialog;
            dialog.Show(SupportFragmentManager, "filter_dialog");
        }

        /// <summary>Closes the open filter dialog and marks the filter as in force.</summary>
        void FilterApplied(string filterName)
        {
            _filterDialog?.DismissAllowingStateLoss();
            _filterDialog = null;
            IsClearFilter = false;
            dataPage.RemoveExtra("Clear Filters");
            dataPage.PutExtra(filterName, filterName);
        }

        /// <summary>An option of the schedule's filter list.</summary>
        public void FilterOptionSelected(string option) => OpenFilter(option);

        /// <summary>An option of the claims' filter list.</summary>
        public void ClaimsFilterOptionSelected(string option) => OpenFilter(option);

        /// <summary>An option of the patient's past appointments filter list.</summary>
        public void PatientPastAppointmentsFilterOptionSelected(string option)
        {
            if (option == "Providers")
                ChooseProviders();
            else if (option == "Appointment Types")
                ShowFilterDialog(new AppointmentTypeFilterDialogFragment(this));
            else
                OpenFilter(option);
        }

        void OpenFilter(string option)
        {
            switch (option)
            {
                case "Date": ShowFilterDialog(new CalendarDialogFragment()); break;
                case "Location": ShowFilterDialog(new LocationDialogFragment()); break;
                case "Dictation Status": ShowFilterDialog(new DictationStatusFIlterDialogFragment()); break;
                case "Claims Status": ShowFilterDialog(new ClaimsStatusFIlterDialogFragment()); break;
                case "Provider": ChooseProvider(); break;
                case "Patient": AskPatientName(); break;
                case "Clear Filters": ClearFilters(); break;
            }
        }

        /// <summary>The calendar dialog published the chosen dates.</summary>
        public void DateFilterSelected() => FilterApplied("Date");

        public void LocationFilterSelected(string locationId)
        {
            FilterApplied("Location");
            new PublishMessage().PublishLocationFilterChangedMessage(locationId);
        }

        public void DictationFilterSelected(string dictationStatusId)
        {
            FilterApplied("Dictation Status");
            new PublishMessage().PublishDictationStatusFilterChangedMessage(dictationStatusId);
        }

        /// <summary>The claims list takes its status filter through the dictation status message.</summary>
        public void ClaimsFilterSelected(string claimStatusId)
        {
            FilterApplied("Claims Status");
            new PublishMessage().PublishDictationStatusFilterChangedMessage(claimStatusId);
        }

        public void AppointmentTypeFilterSelected(string appointmentTypeIds)
        {
            FilterApplied("Appointment Types");
            new PublishMessage().PublishAppointmentTypeFilterChangedMessage(appointmentTypeIds);
        }

        public void PatientSearchFilterSelected(string patientName)
        {
            if (string.IsNullOrEmpty(patientName))
                dataPage.RemoveExtra("Patient");
            else
                FilterApplied("Patient");
            new PublishMessage().PublishPatientNameFilterChangedMessage(patientName);
        }

        void ClearFilters()
        {
            foreach (var name in new[] { "Date", "Provider", "Providers", "Location", "Patient", "Dictation Status", "Claims Status", "Appointment Types" })
                dataPage.RemoveExtra(name);
            FilterApplied("Clear Filters");
            IsClearFilter = true;
            new PublishMessage().PublishClearFilterChangedMessage(true);
        }

        void ChooseProvider()
        {
            var providers = DataStore.Providers ?? new List<Provider>();
            _filterDialog?.DismissAllowingStateLoss();
            new AlertDialog.Builder(this)
                .SetTitle("Provider")
                .SetItems(providers.Select(p => p.Displayname).ToArray(), (s, e) =>
                {
                    FilterApplied("Provider");
                    new PublishMessage().PublishProviderFilterChangedMessage(Convert.ToString(providers[e.Which].MemberId));
                })
                .Show();
        }

        void ChooseProviders()
        {
            var providers = DataStore.Providers ?? new List<Provider>();
            var chosen = new bool[providers.Count];
            _filterDialog?.DismissAllowingStateLoss();
            new AlertDialog.Builder(this)
                .SetTitle("Providers")
                .SetMultiChoiceItems(providers.Select(p => p.Displayname).ToArray(), chosen, (s, e) => chosen[e.Which] = e.IsChecked)
                .SetPositiveButton("OK", (s, e) =>
                {
                    FilterApplied("Providers");
                    new PublishMessage().PublishProviderListFilterChangedMessage(string.Join(",", providers.Where((p, i) => chosen[i]).Select(p => p.MemberId)));
                })
                .SetNegativeButton("Cancel", (s, e) => { })
                .Show();
        }

        void AskPatientName()
        {
            _filterDialog?.DismissAllowingStateLoss();
            var name = new EditText(this) { Hint = "Patient name" };
            new AlertDialog.Builder(this)
                .SetTitle("Patient")
                .SetView(name)
                .SetPositiveButton("OK", (s, e) => PatientSearchFilterSelected(name.Text))
                .SetNegativeButton("Cancel", (s, e) => { })
                .Show();
        }

        #endregion

        #region Permissions and location

        /// <summary>True when every permission is granted; otherwise asks for the missing ones and answers false.</summary>
        bool CheckPermissions(params string[] permissions)
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.M)
                return true;
            var missing = permissions.Where(p => ContextCompat.CheckSelfPermission(this, p) != Permission.Granted).ToArray();
            if (missing.Length == 0)
                return true;
            RequestPermissions(missing, PermissionRequestCode);
            return false;
        }

        public bool CheckAudioPermissions() => CheckPermissions("android.permission.RECORD_AUDIO", "android.permission.WRITE_EXTERNAL_STORAGE");

        public bool CheckVideoPermissions() => CheckPermissions("android.permission.CAMERA", "android.permission.WRITE_EXTERNAL_STORAGE");

        public bool CheckVideoCallPermissions() => CheckPermissions("android.permission.CAMERA", "android.permission.RECORD_AUDIO", "android.permission.MODIFY_AUDIO_SETTINGS");

        public bool CheckLocationPermissions() => CheckPermissions("android.permission.ACCESS_FINE_LOCATION", "android.permission.ACCESS_COARSE_LOCATION");

        public bool CheckContactsPermissions() => CheckPermissions("android.permission.READ_CONTACTS");

        /// <summary>Sets IsLocationServiceEnabled and the last known position; when location is off, offers its settings.</summary>
        public void CheckLocationServiceEnabled()
        {
            var locationManager = (LocationManager)GetSystemService(LocationService);
            IsLocationServiceEnabled = locationManager.IsProviderEnabled(LocationManager.GpsProvider) || locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
            if (IsLocationServiceEnabled)
            {
                var location = locationManager.GetLastKnownLocation(LocationManager.GpsProvider) ?? locationManager.GetLastKnownLocation(LocationManager.NetworkProvider);
                if (location != null)
                {
                    Utility.Common.LocationLatitude = location.Latitude;
                    Utility.Common.LocationLongitude = location.Longitude;
                }
                return;
            }
            new AlertDialog.Builder(this)
                .SetMessage("Location services are turned off. Turn them on to find nearby locations.")
                .SetPositiveButton("Settings", (s, e) => StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings)))
                .SetNegativeButton("Cancel", (s, e) => { })
                .Show();
        }

        #endregion
    }
}
