/*
 * Presents a patient invite form inside the main activity's view container and switches on header
 * controls that belong to the activity. A one-time intro dialog is shown on first use, tracked
 * with a flag in default shared preferences, and can be reopened from the header info icon. Date
 * fields open CustomDatePicker instead of the keyboard and write formatted text to both the view
 * model and the field. The in-person button opens InviteLocationListFragment, whose list is
 * refreshed through a weak subscription to the view model's location search string. Sending and
 * leaving run on background tasks that report faults through ViewModel.PostException. Static flags
 * in Common and Constants block repeated taps and mark in-person mode.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Constraints;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;
using EventHandler = System.EventHandler;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

namespace Dratador.Mobile.Droid.Views.Invite
{
    /// <summary>
    /// Hosted under MainViewModel in view_container and added to the back stack. The registered
    /// Java name is the same string the cancel and confirmation handlers compare against back-stack
    /// entry names.
    /// </summary>
    [MvxFragmentPresentationAttribute(typeof(MainViewModel), Resource.Id.view_container, true,
        popBackStackImmediateFlag: MvxPopBackStack.Inclusive)]
    [Register("dratador.mobile.droid.views.InviteViewFragment")]
    public class InviteViewFragment : MvxFragment<InviteViewModel>
    {
        public Button inviteOnlineButton;
        public Button inviteInPersonButton;
        private Dialog submitDialog;
        private InviteLocationListFragment inviteLocationDialogFragment;
        public MainActivity _thisActivity;
        public InviteViewFragment inviteViewFragment;
        public ISharedPreferences invitePreferences;
        public ISharedPreferencesEditor editor;
        public RelativeLayout inviteHeader;
        public ImageView inviteInfoView;
        public TextView inviteCancelView;
        public bool ShowIntroWindow;
        public EditText PatientName, DateOfBirth, Email, PhoneNumber, AppointmentDate, Comments;
        public ConstraintLayout selectedLocationLayout;
        public TextView locationName, address, InviteHeaderText;
        public TextView SendInvite;
        private IDisposable _locationSearchNameChanged;
        public int OldSelectedPosition = -1;
        /// <summary>
        /// Stays null until a location is chosen; SendInvite_Click turns a null into 0 through
        /// GetValueOrDefault.
        /// </summary>
        public int? selectedlocationId, confirmLocationId;
        public GradientDrawable shapeInpersonButton, shapeOnlineButton;
        public string LocationName
        {
            get; set;
        }
        public string LocationAddress
        {
            get; set;
        }
        /// <summary>
        /// Hides the base property with the same typed view model so callers such as
        /// InviteLocationListFragment get an InviteViewModel.
        /// </summary>
        public new InviteViewModel ViewModel
        {
            get { return base.ViewModel; }
            set { base.ViewModel = value; }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.fragment_invite_view, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _thisActivity = this.Activity as MainActivity;

            _thisActivity.SetCustomTitle("");

            // These header views live in the activity layout, not in this fragment's view, so they
            // outlive the fragment; OnDestroyView hides the header and detaches their handlers.
            inviteHeader = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.header);
            inviteCancelView = _thisActivity.FindViewById<TextView>(Resource.Id.inviteCancelView);
            inviteInfoView = _thisActivity.FindViewById<ImageView>(Resource.Id.inviteInfoView);
            InviteHeaderText = _thisActivity.FindViewById<TextView>(Resource.Id.InviteHeaderText);

            inviteHeader.Visibility = ViewStates.Visible;
            inviteCancelView.Visibility = ViewStates.Visible;
            inviteInfoView.Visibility = ViewStates.Visible;
            InviteHeaderText.Visibility = ViewStates.Visible;

            inviteInfoView.Click -= InviteInfoView_Click;
            inviteInfoView.Click += InviteInfoView_Click;

            inviteCancelView.Click -= InviteCancelView_Click;
            inviteCancelView.Click += InviteCancelView_Click;

            invitePreferences = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(_thisActivity);
            editor = invitePreferences.Edit();

            // A missing key reads as false, so the intro is shown on the first visit only; the
            // flag is stored before the dialog opens, so a crash while it shows does not bring it
            // back.
            ShowIntroWindow = invitePreferences.GetBoolean("is_invite_intro_shown", false);

            if (!ShowIntroWindow)
            {
                editor.PutBoolean("is_invite_intro_shown", true);
                editor.Apply();

                showInviteWindow();
            }

            PatientName = view.FindViewById<EditText>(Resource.Id.editPatientName);
            DateOfBirth = view.FindViewById<EditText>(Resource.Id.editDateOfBirth);
            Email = view.FindViewById<EditText>(Resource.Id.editEmail);
            PhoneNumber = view.FindViewById<EditText>(Resource.Id.editPhoneNumber);
            AppointmentDate = view.FindViewById<EditText>(Resource.Id.editAppointmentDate);
            Comments = view.FindViewById<EditText>(Resource.Id.editComments);
            SendInvite = view.FindViewById<TextView>(Resource.Id.textviewInviteSendInvite);

            // Non-focusable date fields take a tap as a click that opens the picker rather than
            // the keyboard.
            DateOfBirth.Focusable = false;
            AppointmentDate.Focusable = false;

            DateOfBirth.Click -= DateOfBirth_Click;
            DateOfBirth.Click += DateOfBirth_Click;

            AppointmentDate.Click -= AppointmentDate_Click;
            AppointmentDate.Click += AppointmentDate_Click;

            // Each button gets its own drawable so that recoloring the in-person button in its
            // click handler leaves the online button unchanged.
            shapeOnlineButton = new GradientDrawable();
            shapeOnlineButton.SetCornerRadius(12f);
            shapeOnlineButton.SetColor(Android.Graphics.Color.ParseColor("#eef2f9"));

            inviteOnlineButton = view.FindViewById<Button>(Resource.Id.btninviteOnline);
            inviteOnlineButton.Background = shapeOnlineButton;

            shapeInpersonButton = new GradientDrawable();
            shapeInpersonButton.SetCornerRadius(12f);
            shapeInpersonButton.SetColor(Android.Graphics.Color.ParseColor("#eef2f9"));

            inviteInPersonButton = view.FindViewById<Button>(Resource.Id.btninviteInperson);
            inviteInPersonButton.Background = shapeInpersonButton;

            inviteInPersonButton.Click -= InviteInPersonButton_Click;
            inviteInPersonButton.Click += InviteInPersonButton_Click;

            SendInvite.Click -= SendInvite_Click;
            SendInvite.Click += SendInvite_Click;

            selectedLocationLayout = view.FindViewById<ConstraintLayout>(Resource.Id.selectedLocationLayout);
            locationName = view.FindViewById<TextView>(Resource.Id.textviewInviteLocationName);
            address = view.FindViewById<TextView>(Resource.Id.textviewInviteAddress);
        }

        /// <summary>
        /// Removes this fragment and pops every back-stack entry carrying its registered name,
        /// inclusive, then asks the view model to navigate to the dashboard. The try/catch only
        /// covers starting the task; errors inside it reach PostException through the OnlyOnFaulted
        /// continuation.
        /// </summary>
        private void InviteCancelView_Click(object sender, EventArgs e)
        {
            try
            {
                Task.Run(async () =>
                {
                    string tag = "dratador.mobile.droid.views.InviteViewFragment";

                    FragmentManager fm = _thisActivity.SupportFragmentManager;
                    FragmentTransaction ft1 = fm.BeginTransaction();
                    ft1.Remove(this);
                    // CommitAllowingStateLoss lets the removal go through even if the activity has
                    // already saved its state.
                    ft1.CommitAllowingStateLoss();

                    // The count is read once before the loop, so entries popped during it do not
                    // change the number of iterations.
                    var count = _thisActivity.SupportFragmentManager.BackStackEntryCount;
                    for (int i = 0; i < count; i++)
                    {
                        var name = _thisActivity.SupportFragmentManager.GetBackStackEntryAt(i).Name;
                        if (tag.Equals(name))
                        {
                            fm.PopBackStack(name, FragmentManager.PopBackStackInclusive);
                        }
                    }

                    await ViewModel.NavigateToDashboard();
                }).ContinueWith(t => ViewModel.PostException(t.Exception.GetBaseException()), TaskContinuationOptions.OnlyOnFaulted);
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private void AppointmentDate_Click(object sender, EventArgs e)
        {
            try
            {
                // The callback stores the chosen date as two-digit month, two-digit day and
                // four-digit year, separated by dashes, in both the view model and the visible
                // field.
                CustomDatePicker newFragment = CustomDatePicker.NewInstance(delegate (DateTime time)
                {
                    ViewModel.AppointmentDate = time.ToString("MM-dd-yyyy");
                    AppointmentDate.Text = time.ToString("MM-dd-yyyy");
                });

                // Appointment dates are picked with earlier dates disabled, whereas the
                // date-of-birth picker below allows them.
                newFragment.IsPreviousDateEnable = false;
                newFragment.Show(this.FragmentManager, CustomDatePicker.TAG);

                // Closes any keyboard left open by another field, since the date field itself
                // never takes focus.
                HideSoftInputWindow(AppointmentDate);
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private void InviteInfoView_Click(object sender, EventArgs e)
        {
            try
            {
                showInviteWindow();
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private void DateOfBirth_Click(object sender, EventArgs e)
        {
            try
            {
                CustomDatePicker newFragment = CustomDatePicker.NewInstance(delegate (DateTime time)
                {
                    ViewModel.PatientDOB = time.ToString("MM-dd-yyyy");
                    DateOfBirth.Text = time.ToString("MM-dd-yyyy");
                });

                // Earlier dates are allowed here because a date of birth lies in the past.
                newFragment.IsPreviousDateEnable = true;
                newFragment.Show(this.FragmentManager, CustomDatePicker.TAG);

                HideSoftInputWindow(DateOfBirth);
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private void SendInvite_Click(object sender, EventArgs e)
        {
            try
            {
                // Common.IsPdfDocumentLoaded serves as a busy flag: while a send is running,
                // further taps are ignored. It is cleared after a success, after a failure status
                // and after a faulted task.
                if (!Common.IsPdfDocumentLoaded)
                {
                    Common.IsPdfDocumentLoaded = true;

                    // An empty label sends an empty name; otherwise the label text is copied into
                    // the view model.
                    ViewModel.LocationName = locationName.Text.ToString().Equals("") ? "" : locationName.Text.ToString();
                    // With no location chosen the view model receives 0 as the location id.
                    ViewModel.LocationId = selectedlocationId.GetValueOrDefault();

                    Task.Run(async () =>
                    {
                        bool status = await ViewModel.SendInviteRequest();

                        // The result arrives on a pool thread, so the dialog is built and shown on
                        // the UI thread.
                        _thisActivity.RunOnUiThread(() =>
                        {
                            if (status)
                            {
                                submitDialog = new Dialog(_thisActivity);
                                submitDialog.SetContentView(Resource.Layout.view_confirmation_success);

                                submitDialog.SetCancelable(false);
                                submitDialog.SetCanceledOnTouchOutside(false);

                                // The confirmation dialog's continue text is what leads back to
                                // the dashboard, through ConfirmationSentView_Click.
                                View inviteSentView = submitDialog.FindViewById<TextView>(Resource.Id.textviewContinueSentConf);

                                inviteSentView.Click -= ConfirmationSentView_Click;
                                inviteSentView.Click += ConfirmationSentView_Click;

                                submitDialog.Show();

                                Common.IsPdfDocumentLoaded = false;
                            }
                            else
                            {
                                Common.IsPdfDocumentLoaded = false;
                            }
                        });
                    }).ContinueWith(t =>
                    {
                        // Runs only when SendInviteRequest or the UI callback throws, releasing
                        // the busy flag before reporting the base exception.
                        Common.IsPdfDocumentLoaded = false;
                        ViewModel.PostException(t.Exception.GetBaseException());
                    }, TaskContinuationOptions.OnlyOnFaulted);
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Closes the success dialog and then leaves the screen the same way as the cancel button:
        /// it removes the fragment, pops the entries carrying its name and navigates to the
        /// dashboard.
        /// </summary>
        private void ConfirmationSentView_Click(object sender, EventArgs e)
        {
            try
            {
                submitDialog.Dismiss();

                Task.Run(async () =>
                {
                    string tag = "dratador.mobile.droid.views.InviteViewFragment";

                    FragmentManager fm = _thisActivity.SupportFragmentManager;
                    FragmentTransaction ft1 = fm.BeginTransaction();
                    ft1.Remove(this);
                    ft1.CommitAllowingStateLoss();

                    var count = _thisActivity.SupportFragmentManager.BackStackEntryCount;
                    for (int i = 0; i < count; i++)
                    {
                        var name = _thisActivity.SupportFragmentManager.GetBackStackEntryAt(i).Name;
                        if (tag.Equals(name))
                        {
                            fm.PopBackStack(name, FragmentManager.PopBackStackInclusive);
                        }
                    }

                    await ViewModel.NavigateToDashboard();
                }).ContinueWith(t => ViewModel.PostException(t.Exception.GetBaseException()), TaskContinuationOptions.OnlyOnFaulted);
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private void InviteInPersonButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Common.IsDialogFrgamentLoaded blocks opening a second location list while one is
                // pending; it is not reset in this class.
                if (!Common.IsDialogFrgamentLoaded)
                {
                    Common.IsDialogFrgamentLoaded = true;
                    shapeInpersonButton.SetColor(Android.Graphics.Color.ParseColor("#5C88D9"));
                    inviteInPersonButton.Background = shapeInpersonButton;
                    inviteInPersonButton.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));

                    // Marks in-person mode for other code that reads Constants; OnDestroyView sets
                    // it back to false.
                    Constants.IsPatientInPerson = true;
                    FragmentManager fm = _thisActivity.SupportFragmentManager;
                    // The list fragment receives this fragment and the shared view model, and it
                    // cannot be dismissed by back press or outside touch.
                    inviteLocationDialogFragment = new InviteLocationListFragment(this, ViewModel);
                    inviteLocationDialogFragment.Cancelable = false;
                    inviteLocationDialogFragment.Show(fm, "Invite Dialog Fragment");
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Used for the first-visit intro and from the info icon. Each call builds a new dialog,
        /// which is non-cancelable, so only its continue text closes it.
        /// </summary>
        private void showInviteWindow()
        {
            Dialog inviteIntroDialog;
            try
            {
                inviteIntroDialog = new Dialog(_thisActivity);
                inviteIntroDialog.SetContentView(Resource.Layout.view_invite_intro);

                inviteIntroDialog.SetCancelable(false);
                inviteIntroDialog.SetCanceledOnTouchOutside(false);
                View continueView = inviteIntroDialog.FindViewById<TextView>(Resource.Id.textviewInviteIntroContinue);

                continueView.Click -= (sender, e) => ConfirmationView_Click(sender, e, inviteIntroDialog);
                // The lambda captures this dialog instance so the handler dismisses the same
                // dialog it was attached to.
                continueView.Click += (sender, e) => ConfirmationView_Click(sender, e, inviteIntroDialog);

                inviteIntroDialog.Show();
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private void ConfirmationView_Click(Object sender, EventArgs e, Dialog inviteIntroDialog)
        {
            try
            {
                inviteIntroDialog.Dismiss();
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Detaches handlers from the activity-owned header views, which outlive this fragment's
        /// view, hides the header and clears in-person mode.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();

            inviteHeader.Visibility = ViewStates.Gone;

            inviteCancelView.Click -= InviteCancelView_Click;
            inviteInfoView.Click -= InviteInfoView_Click;
            inviteCancelView.Click -= InviteCancelView_Click;
            Constants.IsPatientInPerson = false;
        }

        public override void OnResume()
        {
            base.OnResume();
            try
            {
                // The previous token is disposed before subscribing again, so repeated resumes
                // keep only one live subscription in the field.
                _locationSearchNameChanged?.Dispose();
                _locationSearchNameChanged = ViewModel.WeakSubscribe(() => this.ViewModel.PatientLocationNameSearchString, (sender, eventArgs) =>
                 {
                     OnLocationSearchNameChanged(sender, eventArgs);
                 });
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        private void OnLocationSearchNameChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Refreshes the open location list whenever the view model's location search string
            // changes.
            inviteLocationDialogFragment.UpdateList();
        }

        public void HideSoftInputWindow(object sender)
        {
            // The sender is cast directly, so a null sender skips the call, while a non-EditText
            // sender throws.
            var editText = (EditText)sender;
            if (editText != null)
            {
                InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                // Hides the keyboard using the window token of the tapped field, with no flags.
                imm.HideSoftInputFromWindow(editText.WindowToken, 0);
            }
        }
    }
}
