/*
 * Shows telemedicine appointments in two ViewPager tabs, Upcoming at position 0 and Past at
 * position 1, and both tab fragments share this fragment and its view model. When the view is
 * created it shows header controls that belong to the activity and relabels the toolbar quick
 * appointment button "Add"; OnDestroyView hides them again and puts back the down-arrow icon.
 * Search, the calendar dialog, the date clear button and tab changes all reload the list through
 * the view model, choosing the upcoming or past call by currentPosition. OnResume subscribes to
 * the view model's status list and keeps a local copy, and the subscription is disposed on the
 * next resume and in OnDestroyView. The static flags on Common mark that the header is showing and
 * that the calendar dialog is open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.CustomControls;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.TeleMedicine
{
    /// <summary>
    /// The fragment is placed in the WorkAreaContainer of the view hosting MainViewModel, and the
    /// true argument adds it to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.WorkAreaContainer, true)]
    [Register("dratador.mobile.droid.views.TeleMedicineFragment")]
    public class TeleMedicineFragment : MvxFragment<TeleMedicineViewModel>, ViewPager.IOnPageChangeListener
    {
        public List<string> SelectedVirtualStatus = new List<string>();
        private MainActivity _thisActivity;
        private ViewPager _viewPager;
        private TabLayout _tabLayout;
        private CustomControls.PagerAdapter _adapter;
        /// <summary>
        /// Index of the selected tab, 0 for Upcoming and 1 for Past. Only OnPageSelected changes
        /// it, so until the user switches tabs every reload goes to the upcoming list.
        /// </summary>
        private int currentPosition;
        private TextView PatientTeleMedicineHeaderText;
        private RelativeLayout PatientTeleMedicineHeaderLayout;
        public ImageButton PatientTelemedicineCalenderClearBtn;
        public ImageView PatientTelemedicineCalenderButton;
        private TelemedicineUpcomingAppointmentFragment _telemedicineUpcomingAppointmentFragment;
        private TelemedicinePastAppointmentFragment _telemedicinePastAppointmentFragment;
        /// <summary>
        /// Public date range; this class only resets both to null, in ClearDateFilter.
        /// </summary>
        public DateTime? StartDate, EndDate;
        public EditText TelemedicineAppointmentSearchText;
        public Button TelemedicineAppointmentSearchCancelBtn;
        /// <summary>
        /// Local copy of the view model's status list, refreshed by the OnResume subscription. A
        /// null value from the view model is ignored, so the last non-null list is kept.
        /// </summary>
        private List<Status> _virtualVisitStatusesList = new List<Status>();
        private IDisposable _appointmentStatusChanged;
        /// <summary>
        /// Reset to null with the other filters in ClearDateFilter.
        /// </summary>
        public int? confirmvirtualvisitId;
        public string PreviousVirtualSelectedItem;


        /// <summary>
        /// Inflating through BindingInflate attaches the layout's MvvmCross bindings to ViewModel.
        /// The parent is null, so the view is not attached here; the fragment manager attaches the
        /// returned view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.TelemedicineAppointment, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The header views and the clear button are looked up on the activity, not on the
            // fragment view, because they sit in the activity's layout. If the host is not a
            // MainActivity the cast yields null and the next line throws.
            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("TeleMedicine");
            PatientTeleMedicineHeaderLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.TeleMedicineFragment);
            PatientTeleMedicineHeaderText = _thisActivity.FindViewById<TextView>(Resource.Id.textViewTeleMedicineHeader);
            // The calendar button comes from this fragment's own layout, while the clear button
            // below comes from the activity.
            PatientTelemedicineCalenderButton = view.FindViewById<ImageView>(Resource.Id.imageButtonMiniSelectDates);
            PatientTelemedicineCalenderClearBtn = _thisActivity.FindViewById<ImageButton>(Resource.Id.imageButtonDateClear);


            //Show Telemedicine Header on Title
            PatientTeleMedicineHeaderLayout.Visibility = ViewStates.Visible;
            PatientTeleMedicineHeaderText.Visibility = ViewStates.Visible;

            #region Quick Appointment Filter Button
            //Make Visibility Quick Appointment Button as Visible
            _thisActivity.tlbrFilterQuickAppointment.Visibility = ViewStates.Visible;
            // The button is relabelled and its drawables removed; OnDestroyView restores empty
            // text and the icon_down drawable.
            _thisActivity.tlbrFilterQuickAppointment.Text = "Add";
            _thisActivity.tlbrFilterQuickAppointment.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
            #endregion

            PatientTeleMedicineHeaderText.Text = "Telemedicine";
            // Stays true while this screen's header is shown and is set back to false in
            // OnDestroyView.
            Common.IsQuickAppointmentTMHeaderText = true;

            _viewPager = view.FindViewById<ViewPager>(Resource.Id.vpMainViewProject);
            // The adapter must be set before SetupWithViewPager so the tabs are built from its
            // page titles, "Upcoming" and "Past".
            SetupViewPager(_viewPager);

            _tabLayout = view.FindViewById<TabLayout>(Resource.Id.tlStations);
            _tabLayout.SetupWithViewPager(_viewPager);

            // Page changes come back to this fragment so it can track currentPosition and clear
            // filters.
            _viewPager.AddOnPageChangeListener(this);

            // Removing before adding keeps exactly one handler even if this runs again with a
            // control that outlives the fragment view, as the activity-owned clear button does.
            PatientTelemedicineCalenderButton.Click -= PatientTelemedicineCalenderButton_Click;
            PatientTelemedicineCalenderButton.Click += PatientTelemedicineCalenderButton_Click;

            PatientTelemedicineCalenderClearBtn.Click -= PatientTelemedicineCalenderClearBtn_Click;
            PatientTelemedicineCalenderClearBtn.Click += PatientTelemedicineCalenderClearBtn_Click;

            TelemedicineAppointmentSearchText = view.FindViewById<EditText>(Resource.Id.editTextTeleMedicineSearch);
            TelemedicineAppointmentSearchCancelBtn =  view.FindViewById<Button>(Resource.Id.buttonCancelSearchQuery);

            // The search views are null-checked because FindViewById returns null when the layout
            // lacks them.
            if (TelemedicineAppointmentSearchText != null)
            {
                TelemedicineAppointmentSearchText.FocusChange -= TelemedicineAppointmentSearchText_FocusChange;
                TelemedicineAppointmentSearchText.FocusChange += TelemedicineAppointmentSearchText_FocusChange;

                TelemedicineAppointmentSearchText.EditorAction -= TelemedicineAppointmentSearchText_EditorAction;
                TelemedicineAppointmentSearchText.EditorAction += TelemedicineAppointmentSearchText_EditorAction;
            }

            if (TelemedicineAppointmentSearchCancelBtn != null)
            {
                TelemedicineAppointmentSearchCancelBtn.Click -= TelemedicineAppointmentSearchCancelBtn_Click;
                TelemedicineAppointmentSearchCancelBtn.Click += TelemedicineAppointmentSearchCancelBtn_Click;
            }


        }

        public override void OnResume()
        {
            base.OnResume();
            _appointmentStatusChanged?.Dispose();
            // The weak subscription does not let the view model keep the fragment alive, and the
            // earlier subscription is disposed first so repeated resumes don't stack handlers.
            _appointmentStatusChanged = ViewModel.WeakSubscribe(() => ViewModel.VirtualVisitStatusesList,
                (sender, eventArgs) =>
                {
                    if (ViewModel.VirtualVisitStatusesList != null)
                    {
                        _virtualVisitStatusesList = ViewModel.VirtualVisitStatusesList;
                    }
                });
            
        }

        void PatientTelemedicineCalenderClearBtn_Click(object sender, System.EventArgs e)
        {
            ClearDateFilter();
        }
        /// <summary>
        /// Any editor action starts a search, but only when the trimmed text is not empty; for
        /// example " flu " is searched as "flu", while "   " does nothing and leaves the keyboard
        /// open.
        /// </summary>
        void TelemedicineAppointmentSearchText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (!string.IsNullOrEmpty(TelemedicineAppointmentSearchText.Text.Trim()))
            {
                if (currentPosition == 0)
                {
                    // Task.Run starts the load on a thread-pool thread and is not awaited, so the
                    // handler returns at once.
                    Task.Run(async () => await ViewModel.GetTelemedicineUpcomingAppointmentList(false, TelemedicineAppointmentSearchText.Text.Trim(), null, null));

                }
                else
                {
                    Task.Run(async () => await ViewModel.GetTelemedicinePastAppointmentList(false, TelemedicineAppointmentSearchText.Text.Trim(), null, null));
                }
                //Hide Keyboarsd on search
                HideSoftInputWindow(TelemedicineAppointmentSearchText);
            }
        }

        /// <summary>
        /// Hides the keyboard as soon as the search box loses focus.
        /// </summary>
        void TelemedicineAppointmentSearchText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                //Hide Keyboarsd on search
                HideSoftInputWindow(sender);
            }

        }

        /// <summary>
        /// Clears the text and always reloads the current tab with default arguments, even when the
        /// box was already empty.
        /// </summary>
        void TelemedicineAppointmentSearchCancelBtn_Click(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(TelemedicineAppointmentSearchText.Text))
            {
                TelemedicineAppointmentSearchText.Text = string.Empty;
            }
            if (currentPosition == 0)
            {
                Task.Run(async () => await ViewModel.GetTelemedicineUpcomingAppointmentList());
            }
            else
            {
                Task.Run(async () => await ViewModel.GetTelemedicinePastAppointmentList());
            }
            //Hide Keyboarsd on search
            HideSoftInputWindow(TelemedicineAppointmentSearchText);

        }

        //This Method is Used To Hide the in Screen softKeyboard
        private void HideSoftInputWindow(object sender)
        {
            // A null sender passes the cast and is skipped, while a sender that is not an EditText
            // makes the cast throw. The keyboard is hidden through the box's window token.
            EditText txtBox = (EditText)sender;
            if (txtBox != null)
            {
                InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(txtBox.WindowToken, HideSoftInputFlags.None);
            }
        }

        /// <summary>
        /// Unlike the cancel button, this reloads only when the box actually held non-blank text.
        /// </summary>
        private void ClearSearchStringFilter()
        {
            if (!string.IsNullOrEmpty(TelemedicineAppointmentSearchText.Text.Trim()))
            {
                TelemedicineAppointmentSearchText.Text = string.Empty;
                if (currentPosition == 0)
                {
                    Task.Run(async () => await ViewModel.GetTelemedicineUpcomingAppointmentList());

                }
                else
                {
                    Task.Run(async () => await ViewModel.GetTelemedicinePastAppointmentList());

                }
            }
        }

        /// <summary>
        /// The static flag is set before the dialog is shown, so further taps open nothing while it
        /// stays true.
        /// </summary>
        void PatientTelemedicineCalenderButton_Click(object sender, System.EventArgs e)
        {
            if (!Common.IsDialogFrgamentLoaded)
            {
                Common.IsDialogFrgamentLoaded = true;
                if (currentPosition == 0)
                {
                    FragmentTransaction transaction = _thisActivity.SupportFragmentManager.BeginTransaction();

                    // The first argument, 0 or 1, matches currentPosition; the dialog also
                    // receives the shared view model and this fragment.
                    var telemedicineCalenderDialogFragment = new TelemedicineCalenderDialogFragment(0, ViewModel, this);
                    //Prevent the calendar to be outside of device if cancel outside is enabled
                    telemedicineCalenderDialogFragment.Cancelable = false;

                    telemedicineCalenderDialogFragment.Show(transaction, "Dialog Fragment");
                }
                else
                {
                    FragmentTransaction transaction = _thisActivity.SupportFragmentManager.BeginTransaction();

                    var telemedicineCalenderDialogFragment = new TelemedicineCalenderDialogFragment(1, ViewModel, this);
                    telemedicineCalenderDialogFragment.Cancelable = false;

                    telemedicineCalenderDialogFragment.Show(transaction, "Dialog Fragment");
                }
            }

        }

        /// <summary>
        /// The dates are reset only when the clear button is visible, which is taken as the sign
        /// that a date range is applied. The status id, confirmvirtualvisitId and every status
        /// IsSelected flag are always reset, and the current tab is always reloaded.
        /// </summary>
        public void ClearDateFilter()
        {
            if (PatientTelemedicineCalenderClearBtn.Visibility == ViewStates.Visible)
            {
                StartDate = null;
                EndDate = null;
                PatientTelemedicineCalenderClearBtn.Visibility = ViewStates.Gone;
            }
            // to clear dateFilter status filter
            ViewModel.VirtualVisitStatusId = null;
            confirmvirtualvisitId = null;
            if(ViewModel.VirtualVisitStatusesList != null)
            {
                foreach (var cal in ViewModel.VirtualVisitStatusesList)
                {
                    cal.IsSelected = false;
                }
            }
            if (currentPosition == 0)
            {
                Task.Run(async () => await ViewModel.GetTelemedicineUpcomingAppointmentList());
            }
            else
            {
                Task.Run(async () => await ViewModel.GetTelemedicinePastAppointmentList());
            }

        }

        /// <summary>
        /// The header views and toolbar button belong to the activity and outlive this view, so
        /// their changes must be undone here or they would stay on the next screen.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();

            if (PatientTelemedicineCalenderButton != null)
            {
                PatientTelemedicineCalenderButton.Click -= PatientTelemedicineCalenderButton_Click;
            }
            if (PatientTelemedicineCalenderClearBtn != null)
            {
                PatientTelemedicineCalenderClearBtn.Click -= PatientTelemedicineCalenderClearBtn_Click;
            }

            PatientTeleMedicineHeaderLayout.Visibility = ViewStates.Gone;
            PatientTeleMedicineHeaderText.Visibility = ViewStates.Gone;
            PatientTelemedicineCalenderClearBtn.Visibility = ViewStates.Gone;

            _thisActivity.tlbrFilterQuickAppointment.Visibility = ViewStates.Gone;

            _thisActivity.tlbrFilterQuickAppointment.Text = "";

            // Restores the down-arrow icon on the right of the toolbar button.
            Android.Graphics.Drawables.Drawable img = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, Resource.Drawable.icon_down);

            _thisActivity.tlbrFilterQuickAppointment.SetCompoundDrawablesWithIntrinsicBounds(null, null, img, null);

            Common.IsQuickAppointmentTMHeaderText = false;
            _appointmentStatusChanged?.Dispose();
        }


        /// <summary>
        /// The order of addFragment fixes the positions: Upcoming is 0 and Past is 1, which every
        /// currentPosition check relies on. ChildFragmentManager is used because the pages are
        /// nested inside this fragment.
        /// </summary>
        public void SetupViewPager(ViewPager viewPager)
        {
            InditialFragment();
            _adapter = new CustomControls.PagerAdapter(ChildFragmentManager);
            _adapter.addFragment(_telemedicineUpcomingAppointmentFragment, "Upcoming");
            _adapter.addFragment(_telemedicinePastAppointmentFragment, "Past");
            viewPager.Adapter = _adapter;
        }

        private void InditialFragment()
        {
            // Both pages get this fragment and the same view model, so filters and lists set here
            // are seen by both tabs.
            _telemedicineUpcomingAppointmentFragment = new TelemedicineUpcomingAppointmentFragment(this, ViewModel);
            _telemedicinePastAppointmentFragment = new TelemedicinePastAppointmentFragment(this, ViewModel);
        }
        /// <summary>
        /// Required by ViewPager.IOnPageChangeListener; scroll progress is not used.
        /// </summary>
        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }
        public void OnPageScrollStateChanged(int state)
        {
        }

        /// <summary>
        /// Changing tabs drops all filters. ClearDateFilter always starts a load for the new tab,
        /// and ClearSearchStringFilter starts a second one if search text was present; for example,
        /// swiping to Past with "smith" entered starts two past-list loads.
        /// </summary>
        public void OnPageSelected(int position)
        {
            currentPosition = position;
            ClearDateFilter();
            ClearSearchStringFilter();
        }
    }
}
