/*
 * Shows a dialog menu over MainActivity with a grid of icon buttons built from the view model's
 * TabMenuList and a panel of appointment and workload counts. OnViewCreated finds the count labels
 * and wires four shortcut labels. Then OnResume locks portrait, builds the grid through the nested
 * ButtonAdapter and copies ProviderPatientAppointmentsCount into the labels on the UI thread. A
 * tap on a grid button or shortcut usually dismisses the dialog and asks the MvvmCross navigation
 * service, resolved from the IoC container, for the matching view model, sometimes with status
 * filter parameters. OnPause releases the orientation lock, and OnDestroyView clears the static
 * adapter and the Common loaded flag; most handlers pass caught exceptions to
 * MainViewModel.PostException.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross;
using MvvmCross.Navigation;
using System;
using System.Collections;
using System.Collections.Generic;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Dratador.Mobile.Droid.Utility;
using ListView = Android.Widget.ListView;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using BillingClaimStatus = Dratador.Mobile.Core.Utility.Enumeration.BillingClaimStatus;
using DictationStatus = Dratador.Mobile.Core.Utility.Enumeration.DictationStatus;

namespace Dratador.Mobile.Droid.Views
{

    public class MenuCollectionDialogFragment : DialogFragment
    {
        /// <summary>
        /// Activity given to the constructor; it is handed on to ButtonAdapter, which uses it for
        /// the location checks and as the owner of the location alert dialog.
        /// </summary>
        private Activities.MainActivity _mainActivity;
        /// <summary>
        /// Supplies TabMenuList, the appointment counts and PostException; every catch block in
        /// this file, the adapter's included, reports through this same view model instance.
        /// </summary>
        private MainViewModel _viewModel;

        private GridView gridView;
        /// <summary>
        /// Static, so one adapter reference is shared by all instances of this dialog; it is
        /// replaced on each resume with a non-empty menu list and set to null in OnDestroyView.
        /// </summary>
        public static ButtonAdapter buttonAdapter;
        /// <summary>
        /// Activity this fragment is attached to, cast in OnViewCreated and null if that activity
        /// is not a MainActivity; OnResume and OnPause set orientation on it, and the adapter
        /// reaches the fragment manager through it at log out.
        /// </summary>
        public Activities.MainActivity _thisActivity;
        /// <summary>
        /// Disposed in OnDestroyView when not null; nothing in this class assigns it.
        /// </summary>
        public IDisposable _providerPatientAppointmentCountChanged;

        /// <summary>
        /// Count labels, looked up in OnViewCreated and filled by
        /// BindProviderPatientAppointmentsCount, so they stay null until the view has been created.
        /// </summary>
        private TextView InitialEvaluationCountText;
        private TextView FollowupTextCountText;
        private TextView ProcedureCountText;
        private TextView NarrativeCountText;
        private TextView DepositionsCountText;
        private TextView AssesmentsCountText;
        private TextView ClaimsCountText;
        private TextView DictationsCountText;
        private TextView PendingDictationApprovalCountText;
        /// <summary>
        /// Only stores the two references; no view work happens here because no view exists until
        /// OnCreateView.
        /// </summary>
        public MenuCollectionDialogFragment(Activities.MainActivity mainActivity, MainViewModel viewModel)
        {
            _mainActivity = mainActivity;
            _viewModel = viewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the DialogFragment adds the returned view to its
            // dialog itself.
            View view = inflater.Inflate(Resource.Layout.menu_collection, container, false);
            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // Setting the style on attach puts the normal style and slide theme in place before
            // the dialog is created, which happens later in the lifecycle.
            SetStyle(DialogFragment.StyleNormal, Resource.Style.FragmentDialogRightSlide);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            try
            {
                base.OnViewCreated(view, savedInstanceState);
                // The dialog exists once the view is created, so its window animation can be
                // overridden here.
                this.Dialog.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
                _thisActivity = Activity as Activities.MainActivity;

                gridView = view.FindViewById<GridView>(Resource.Id.gridview);
                View buttonClose = view.FindViewById<ImageView>(Resource.Id.btnClose);
                var mainGreetingsLayout = view.FindViewById<TableLayout>(Resource.Id.mainGreetingsLayout);
                // For a patient login the greeting table is hidden; Invisible keeps its space in
                // the layout, unlike Gone.
                if (Constants.IsPatientLogin)
                {
                    mainGreetingsLayout.Visibility = ViewStates.Invisible;

                }
                // Removing before adding keeps a single subscription if this method runs again for
                // the same close button.
                buttonClose.Click -= MenuCollectionDismissBtn_Click;
                buttonClose.Click += MenuCollectionDismissBtn_Click;

                var InitialEvaluationText = view.FindViewById<TextView>(Resource.Id.InitialEvaluationText);
                InitialEvaluationCountText = view.FindViewById<TextView>(Resource.Id.InitialEvaluationCountText);

                var FollowupText = view.FindViewById<TextView>(Resource.Id.FollowupText);
                FollowupTextCountText = view.FindViewById<TextView>(Resource.Id.FollowupTextCountText);

                var ProcedureText = view.FindViewById<TextView>(Resource.Id.ProcedureText);
                ProcedureCountText = view.FindViewById<TextView>(Resource.Id.ProcedureCountText);

                var NarrativeText = view.FindViewById<TextView>(Resource.Id.NarrativeText);
                NarrativeCountText = view.FindViewById<TextView>(Resource.Id.NarrativeCountText);

                var AssesmentsText = view.FindViewById<TextView>(Resource.Id.AssesmentsText);
                AssesmentsCountText = view.FindViewById<TextView>(Resource.Id.AssesmentsCountText);

                var ClaimsText = view.FindViewById<TextView>(Resource.Id.ClaimsText);
                ClaimsCountText = view.FindViewById<TextView>(Resource.Id.ClaimsCountText);

                var DictationsText = view.FindViewById<TextView>(Resource.Id.DictationsText);
                DictationsCountText = view.FindViewById<TextView>(Resource.Id.DictationsCountText);

                var PendingDictationApprovalText = view.FindViewById<TextView>(Resource.Id.PendingDictationApprovalText);
                PendingDictationApprovalCountText = view.FindViewById<TextView>(Resource.Id.PendingDictationApprovalCountText);

                var DepositionsText = view.FindViewById<TextView>(Resource.Id.DepositionsText);
                DepositionsCountText = view.FindViewById<TextView>(Resource.Id.DepositionsCountText);

                // Only these four labels react to taps; the other text labels found above are
                // display only.
                InitialEvaluationText.Click += InitialEvaluationText_Click;
                ClaimsText.Click += ClaimsText_Click;
                DictationsText.Click += DictationsText_Click;
                PendingDictationApprovalText.Click += PendingDictationApprovalText_Click;

                // The date button shows the abbreviated weekday, abbreviated month and two-digit
                // day of the local time in the current culture; it is set once per view creation,
                // so it does not change while the dialog stays open.
                DateTime dt = DateTime.Now;
                var customerTextView = view.FindViewById<Button>(Resource.Id.bt_date);
                customerTextView.Text = dt.ToString("ddd MMM dd");
            }
            catch (Exception ex)
            {

                // A failure while finding or wiring views is reported here; the steps before it
                // stay done and the steps after it are skipped.
                _viewModel.PostException(ex);
            }

        }

        /// <summary>
        /// Claims shortcut: dismisses first, then opens BillingClaimViewModel with no date range
        /// and the in-process claim status; the status is sent as the enum's integer value in text,
        /// so a member with value 2 would be sent as "2".
        /// </summary>
        private void ClaimsText_Click(object sender, EventArgs e)
        {
            try
            {
                Dismiss();
                BillingClaimViewModelParams billingClaimVMParameters = new BillingClaimViewModelParams();
                billingClaimVMParameters.FromDate = null;
                billingClaimVMParameters.ToDate = null;
                billingClaimVMParameters.ClaimStatusId = Convert.ToInt32(BillingClaimStatus.InProcess).ToString();
                // The navigation task is not awaited, so the handler returns before navigation
                // completes and only exceptions thrown synchronously reach the catch block.
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<BillingClaimViewModel, BillingClaimViewModelParams>(billingClaimVMParameters).ConfigureAwait(false);
            }
            catch (Exception ex)
            {

                _viewModel.PostException(ex);
            }

        }

        /// <summary>
        /// Dictations shortcut: opens the schedule with no date range, filtered to the Completed
        /// dictation status.
        /// </summary>
        private void DictationsText_Click(object sender, EventArgs e)
        {
            try
            {
                Dismiss();
                ScheduleViewModelParams scheduleVMParameters = new ScheduleViewModelParams();

                scheduleVMParameters.FromDate = null;
                scheduleVMParameters.ToDate = null;
                scheduleVMParameters.DictationStatusId = Convert.ToInt32(DictationStatus.Completed).ToString();
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ScheduleViewModel, ScheduleViewModelParams>(scheduleVMParameters).ConfigureAwait(false);
            }
            catch (Exception ex)
            {

                _viewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Pending approval shortcut: same target and empty dates as the dictations shortcut,
        /// differing only in the Submitted dictation status.
        /// </summary>
        private void PendingDictationApprovalText_Click(object sender, EventArgs e)
        {
            try
            {
                Dismiss();
                ScheduleViewModelParams scheduleVMParameters = new ScheduleViewModelParams();

                scheduleVMParameters.FromDate = null;
                scheduleVMParameters.ToDate = null;
                scheduleVMParameters.DictationStatusId = Convert.ToInt32(DictationStatus.Submitted).ToString();
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ScheduleViewModel, ScheduleViewModelParams>(scheduleVMParameters).ConfigureAwait(false);
            }
            catch (Exception ex)
            {

                _viewModel.PostException(ex);
            }
        }
        /// <summary>
        /// Unlike the other shortcuts, this one asks for navigation before dismissing and passes no
        /// parameters, so the schedule opens unfiltered.
        /// </summary>
        private void InitialEvaluationText_Click(object sender, EventArgs e)
        {
            try
            {
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ScheduleViewModel>().ConfigureAwait(false);
                Dismiss();
            }
            catch (Exception ex)
            {

                _viewModel.PostException(ex);
            }
        }
        private void MenuCollectionDismissBtn_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Runs each time the dialog comes back to the foreground, so the grid and the counts are
        /// rebuilt from the view model's current state every time; portrait is locked while the
        /// dialog is visible.
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();
                // Relies on _thisActivity from OnViewCreated; when it is null the resulting
                // exception is caught below and the grid and counts are not bound.
                _thisActivity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                //Bind MenuItems
                BindaMenuCollectionViews();
                BindProviderPatientAppointmentsCount();

            }
            catch (Exception ex)
            {

                _viewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Copies nine counters into the labels; when ProviderPatientAppointmentsCount is null the
        /// labels keep their layout text. RunOnUiThread lets this be called from any thread and
        /// runs the block at once when already on the UI thread.
        /// </summary>
        private void BindProviderPatientAppointmentsCount()
        {
            try
            {
                if (_viewModel.ProviderPatientAppointmentsCount != null)
                {
                    _thisActivity.RunOnUiThread(() =>
                    {
                        InitialEvaluationCountText.Text = _viewModel.ProviderPatientAppointmentsCount.IECount.ToString();
                        FollowupTextCountText.Text = _viewModel.ProviderPatientAppointmentsCount.FUPCount.ToString();
                        ProcedureCountText.Text = _viewModel.ProviderPatientAppointmentsCount.ProceduresCount.ToString();
                        DepositionsCountText.Text = _viewModel.ProviderPatientAppointmentsCount.DepositionsCount.ToString();
                        NarrativeCountText.Text = _viewModel.ProviderPatientAppointmentsCount.NarrativesCount.ToString();
                        AssesmentsCountText.Text = _viewModel.ProviderPatientAppointmentsCount.AssessmentsCount.ToString();
                        ClaimsCountText.Text = _viewModel.ProviderPatientAppointmentsCount.ClaimsCount.ToString();
                        DictationsCountText.Text = _viewModel.ProviderPatientAppointmentsCount.DictationsCount.ToString();
                        // The pending dictation approval label shows ReportsCount.
                        PendingDictationApprovalCountText.Text = _viewModel.ProviderPatientAppointmentsCount.ReportsCount.ToString();
                    });
                }
            }
            catch (Exception ex)
            {

                _viewModel.PostException(ex);
            }

        }

        public override void OnPause()
        {
            base.OnPause();
            // Unspecified lets the system choose the orientation again once the dialog leaves the
            // foreground.
            _thisActivity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Unspecified;

        }
        public static ArrayList btnList = new ArrayList();

        /// <summary>
        /// The grid is rebuilt only when TabMenuList has at least one item; otherwise the grid
        /// keeps whatever adapter it already had. With three columns, seven items fill rows of 3, 3
        /// and 1.
        /// </summary>
        private void BindaMenuCollectionViews()
        {
            if (_viewModel.TabMenuList != null && _viewModel.TabMenuList.Count > 0)
            {
                gridView.SetNumColumns(3);
                buttonAdapter = new ButtonAdapter(this.Activity, _viewModel.TabMenuList, _viewModel, this, _mainActivity);
                gridView.Adapter = buttonAdapter;
            }
        }

        /// <summary>
        /// Releases what the dialog held when its view goes away.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _providerPatientAppointmentCountChanged?.Dispose();
            buttonAdapter = null;
            // Cleared so code reading this flag sees the dialog as no longer loaded.
            Common.IsDialogFrgamentLoaded = false;
        }

        /// <summary>
        /// Maps each TabMenuItem to a Button; the item's Id chooses both the icon and the click
        /// target, while its MenuName supplies the label.
        /// </summary>
        public class ButtonAdapter : BaseAdapter
        {
            private Context mContext;
            private List<TabMenuItem> _tabMenuItems;
            private MainViewModel _viewModel;
            private MenuCollectionDialogFragment _menuCollectionDialogFragment;
            private Activities.MainActivity _mainActivity;
            public ButtonAdapter(Context context, List<TabMenuItem> tabMenuItems, MainViewModel viewModel, MenuCollectionDialogFragment menuCollectionDialogFragment, Activities.MainActivity mainActivity)
            {
                this.mContext = context;
                this._tabMenuItems = tabMenuItems;
                this._viewModel = viewModel;
                this._menuCollectionDialogFragment = menuCollectionDialogFragment;
                this._mainActivity = mainActivity;
            }

            /// <summary>
            /// Number of menu items, or 0 when the list is null; the array copy's length equals the
            /// list's Count.
            /// </summary>
            public override int Count
            {
                get
                {
                    if (_tabMenuItems != null)
                    {
                        return Convert.ToInt32(_tabMenuItems.ToArray().Length);
                    }
                    return 0;
                }
            }

            /// <summary>
            /// The position doubles as the item id.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// No Java object is returned for a position; the adapter reads items straight from
            /// _tabMenuItems by position instead.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return null;
            }

            /// <summary>
            /// Builds a new Button on every call and ignores convertView, so each created button
            /// carries exactly one click handler and no handler piles up on a recycled view.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                Button btn = new Button(mContext);

                try
                {

                    // Indexing first means a position outside the list throws here, is reported
                    // below, and a plain unlabeled button is still returned.
                    var hh = _tabMenuItems[position];

                    btn.SetAllCaps(false);
                    btn.CompoundDrawablePadding = 10;
                    btn.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold);
                    btn.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    // Ids are matched one by one; an Id with no branch here, such as 16 or any
                    // value above 20, still gets a transparent bold button but no icon and no
                    // text.
                    if (_tabMenuItems[position].Id == 1) //Home
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.menuHome);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName;
                    }
                    else if (_tabMenuItems[position].Id == 2) //My Schedule
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.menuSchedule);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName;
                    }
                    else if (_tabMenuItems[position].Id == 3) //Claims
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.menuClaims);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        // For Ids 3, 4, 5, 6, 7 and 11 underscores in the name become spaces, so
                        // "A_B_C" shows as "A B C"; the other Ids show MenuName unchanged.
                        btn.Text = _tabMenuItems[position].MenuName.Replace("_", " ");

                    }
                    else if (_tabMenuItems[position].Id == 4) //InstanMessages
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.instantmessages);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName.Replace("_", " ");

                    }
                    else if (_tabMenuItems[position].Id == 5) //Notification
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.notification);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName.Replace("_", " ");

                    }
                    else if (_tabMenuItems[position].Id == 6) //eRadOrder
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.eRadOrder);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName.Replace("_", " ");

                    }
                    else if (_tabMenuItems[position].Id == 7) //Dictations
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.dictations);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName.Replace("_", " ");

                    }
                    else if (_tabMenuItems[position].Id == 8) //Settings
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.menuSettings);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName;

                    }
                    else if (_tabMenuItems[position].Id == 9) //LogOut
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.menuLogout);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName;

                    }

                    else if (_tabMenuItems[position].Id == 10) //Profile Patient
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.menuProfile);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName;

                    }
                    else if (_tabMenuItems[position].Id == 11) //HealtProfile Patient
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.menuHealth);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName.Replace("_", " ");

                    }
                    else if (_tabMenuItems[position].Id == 12) //ScheduleAppointment Patient
                    {
                        // Ids 12 and 13 share the menuAppointment icon.
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.menuAppointment);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName;
                    }
                    else if (_tabMenuItems[position].Id == 13) //My Scheduled Appointments Patient
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.menuAppointment);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName;
                    }
                    else if (_tabMenuItems[position].Id == 14) //Claims Patient
                    {
                        // Id 14 uses the same eRadOrder icon as Id 6.
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.eRadOrder);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName;
                    }
                    else if (_tabMenuItems[position].Id == 15) //PaymentHistory Patient
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.paymentHistory);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName;
                    }
                    else if (_tabMenuItems[position].Id == 17) //Patients
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.patients);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName;
                    }
                    else if (_tabMenuItems[position].Id == 18) //My Invitations
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.Invitation);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName;
                    }
                    else if (_tabMenuItems[position].Id == 19) //My Appointments
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.menuMyAppointments);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName;
                    }
                    else if (_tabMenuItems[position].Id == 20) //TeleMedicine
                    {
                        Android.Graphics.Drawables.Drawable img = ContextCompat.GetDrawable(mContext, Resource.Drawable.telemedicine);
                        btn.SetCompoundDrawablesWithIntrinsicBounds(null, img, null, null);
                        btn.Text = _tabMenuItems[position].MenuName;
                    }
                    // The lambda captures position and reads the item when tapped, so the click
                    // uses the list's content at that moment.
                    btn.Click += (objSender, eArgs) =>
                    {
                        MenuButtonClick(objSender, eArgs, _tabMenuItems[position]);
                    };
                }

                catch (Exception ex)
                {

                    _viewModel.PostException(ex);
                }

                return btn;
            }

            /// <summary>
            /// Dispatches a tapped menu item by Id; most branches dismiss the dialog before asking
            /// for navigation. Ids 13, 15 and any Id without a branch do nothing, and the dialog
            /// stays open.
            /// </summary>
            private void MenuButtonClick(object objSender, EventArgs eArgs, TabMenuItem tabMenuItem)
            {
                try
                {
                    if (tabMenuItem.Id == 1) //Home
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<DashboardViewModel>().ConfigureAwait(false);
                    }
                    else if (tabMenuItem.Id == 2) //My Schedule
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        // Patients go to their appointment list with the past-appointment flag
                        // reset to false; other users go to the provider schedule.
                        if (Constants.IsPatientLogin)
                        {
                            Utility.Common.IsRecordPastAppointmentClick = false;
                            Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<PatientAppointmentsViewModel>().ConfigureAwait(false);
                        }
                        else
                        {
                            Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ScheduleViewModel>().ConfigureAwait(false);
                        }
                    }

                    else if (tabMenuItem.Id == 3) //Claims
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<BillingClaimViewModel>().ConfigureAwait(false);
                    }
                    else if (tabMenuItem.Id == 4) //InstantMessages
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<InstantMessageContactViewModel>().ConfigureAwait(false);
                    }
                    else if (tabMenuItem.Id == 5) //Notification
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<InboxListViewModel>().ConfigureAwait(false);
                    }
                    else if (tabMenuItem.Id == 6) //eRadOrders
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ExternalDictationViewModel>().ConfigureAwait(false);
                    }
                    else if (tabMenuItem.Id == 7) //Atachments
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ExternalAttachmentViewModel>().ConfigureAwait(false);
                    }
                    else if (tabMenuItem.Id == 8) //Settings
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<SettingsViewModel>().ConfigureAwait(false);
                    }
                    else if (tabMenuItem.Id == 9) //Log out
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        // Saved credentials are deleted only when a login account and a user exist
                        // and the user name is null or empty; the device token flag is set to true
                        // on both paths.
                        if ((UserAccount.LoginAccount != null) && (UserAccount.User != null) && String.IsNullOrEmpty(UserAccount.UserName))
                        {
                            Constants.IsDeviceTokenChanged = true;
                            UserAccount.DeleteCredentials();
                        }
                        Constants.IsDeviceTokenChanged = true;
                        // The back stack is cleared and the activity finished before the login
                        // navigation is requested.
                        ClearingAllBackstackCounts();
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<LoginViewModel>().ConfigureAwait(false);
                    }

                    else if (tabMenuItem.Id == 10) //Profile Patient
                    {
                        // Outside a patient login this item does nothing and the dialog stays
                        // open.
                        if (Constants.IsPatientLogin)
                        {
                            _menuCollectionDialogFragment.Dismiss();
                            Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<PatientProfileMenuViewModel>().ConfigureAwait(false);
                        }
                    }
                    else if (tabMenuItem.Id == 11) //HealtProfile Patient
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        // The flag is set before navigation so the health profile screen can see
                        // how it was reached.
                        Constants.IsNavigatedFromMyHealthTab = true;
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<PatientHealthProfileViewModel>().ConfigureAwait(false);

                    }
                    else if (tabMenuItem.Id == 12) //ScheduleAppointment Patient
                    {
                        // Needs both a patient login and a true result from
                        // CheckLocationPermissions; otherwise nothing happens and the dialog stays
                        // open.
                        if (Constants.IsPatientLogin && _mainActivity.CheckLocationPermissions())
                        {
                            // Called before IsLocationServiceEnabled is read on the next line.
                            _mainActivity.CheckLocationServiceEnabled();
                            if (_mainActivity.IsLocationServiceEnabled)
                            {
                                _menuCollectionDialogFragment.Dismiss();
                                // Both visit-type flags are reset before the scheduling flow
                                // starts.
                                Constants.IsPatientInPerson = false;
                                Constants.IsPatientOnline = false;
                                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate(typeof(ScheduleAnAppointmentViewModel)).ConfigureAwait(false);
                            }
                            else
                            {
                                // Shown when location service is off: the alert belongs to the
                                // main activity and cannot be dismissed by back or an outside
                                // touch, so the user must choose a button; the menu dialog stays
                                // open underneath.
                                AlertDialog.Builder builder1 = new AlertDialog.Builder(_mainActivity);
                                var alert = builder1.Create();
                                alert.SetTitle("Info");
                                alert.SetCancelable(false);
                                alert.SetCanceledOnTouchOutside(false);
                                alert.SetMessage("To create an appointment we need location service to be enabled!!");
                                alert.SetIcon(Resource.Drawable.LocationIcon);
                                alert.SetButton("Settings", (c, ev) =>
                                {
                                    // This action string opens the system location settings
                                    // screen.
                                    var intent = new Intent("android.settings.LOCATION_SOURCE_SETTINGS");
                                    _mainActivity.StartActivity(intent);
                                    alert.Dismiss();

                                });
                                alert.SetButton2("No", (c, ev) =>
                                {
                                    alert.Dismiss();

                                });
                                alert.Show();
                            }
                        }
                    }
                    else if (tabMenuItem.Id == 14) //Claims Patient
                    {
                        // Id 14 opens the schedule filtered to Completed dictations with no date
                        // range, the same request as DictationsText_Click.
                        _menuCollectionDialogFragment.Dismiss();
                        ScheduleViewModelParams scheduleVMParameters = new ScheduleViewModelParams();

                        scheduleVMParameters.FromDate = null;
                        scheduleVMParameters.ToDate = null;
                        scheduleVMParameters.DictationStatusId = Convert.ToInt32(DictationStatus.Completed).ToString();
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ScheduleViewModel, ScheduleViewModelParams>(scheduleVMParameters).ConfigureAwait(false);

                    }
                    else if (tabMenuItem.Id == 17) //Patients
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ProviderPatientListViewModel>().ConfigureAwait(false);
                    }
                    else if (tabMenuItem.Id == 18) //My Invitations
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<InviteViewModel>().ConfigureAwait(false);
                    }
                    else if (tabMenuItem.Id == 19) //My Appointments
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        // Id 19 opens the same patient list as Id 17.
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ProviderPatientListViewModel>().ConfigureAwait(false);
                    }
                    else if (tabMenuItem.Id == 20) //TeleMedicine
                    {
                        _menuCollectionDialogFragment.Dismiss();
                        Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<TeleMedicineViewModel>().ConfigureAwait(false);
                    }
                }
                catch (Exception ex)
                {

                    _viewModel.PostException(ex);
                }


            }

            /// <summary>
            /// Pops each back stack entry by its id, inclusive, then finishes the activity. The
            /// count is read once; PopBackStack only queues each pop, so the entries are still in
            /// place while the loop reads them by index.
            /// </summary>
            private void ClearingAllBackstackCounts()
            {
                try
                {
                    // fm and the SupportFragmentManager read again below are the same manager of
                    // the attached activity.
                    FragmentManager fm = _menuCollectionDialogFragment._thisActivity.SupportFragmentManager;
                    var fragmentstackCount = _menuCollectionDialogFragment._thisActivity.SupportFragmentManager.BackStackEntryCount;
                    for (int i = 0; i < fragmentstackCount; ++i)
                    {
                        int backStackId = _menuCollectionDialogFragment._thisActivity.SupportFragmentManager.GetBackStackEntryAt(i).Id;
                        fm.PopBackStack(backStackId, FragmentManager.PopBackStackInclusive);
                    }
                    // Closes the attached MainActivity after the pops have been queued.
                    _menuCollectionDialogFragment._thisActivity.Finish();
                }
                catch (Exception ex)
                {

                    _viewModel.PostException(ex);
                }
            }

        }
    }
}
