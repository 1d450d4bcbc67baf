/*
 * Shows a provider the overview of one patient: the name in the activity's toolbar and a list of
 * the patient's cases that open case details when tapped. The fragment gets its view model through
 * MvvmCross; OnViewCreated shows toolbar header views that belong to MainActivity, and
 * OnDestroyView hides them again. Each OnResume builds a new PatientCasesListAdapter when the view
 * model's episode list has items. The add-prescription button asks the view model to load an eRx
 * URL off the UI thread, then either navigates or shows an error dialog on the UI thread. Errors
 * are passed to the view model's PostException.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Core.Model;
using System.Collections.Generic;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Droid.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using System.Threading.Tasks;
using Refractored.Controls;
using Android.Support.Constraints;
using Android.Graphics;
using Dratador.Mobile.Core.Utility;
using FFImageLoading;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.ProviderPatientOverviewFragment")]
    public class ProviderPatientOverviewFragment : MvxFragment<ProviderPatientOverviewViewModel>
    {
        /// <summary>
        /// Public so the adapter can map a clicked row view back to its adapter position.
        /// </summary>
        public RecyclerView mRecyclerView;
        RecyclerView.LayoutManager mLayoutManager;
        public PatientCasesListAdapter mAdapter;
        MainActivity _thisActivity;
        TextView PatientOverviewToolbarHeaderText;
        RelativeLayout PatientOverviewToolbarHeaderLayout;
        TextView AddRXButton;
        Dialog ERXRegistrationDialog;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_patient_overview, null);
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // Any failure during setup, such as a toolbar view not found in the activity, is
            // reported to the view model.
            try
            {
                base.OnViewCreated(view, savedInstanceState);
                _thisActivity = Activity as MainActivity;
                _thisActivity.SetCustomTitle("");
                // These views live in the activity's toolbar, not in this fragment's layout, so
                // they outlast the fragment and must be hidden in OnDestroyView.
                PatientOverviewToolbarHeaderLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.toolbarpatientname);
                PatientOverviewToolbarHeaderText = _thisActivity.FindViewById<TextView>(Resource.Id.toolbarpateintheadertext);
                PatientOverviewToolbarHeaderLayout.Visibility = ViewStates.Visible;
                PatientOverviewToolbarHeaderText.Visibility = ViewStates.Visible;
                PatientOverviewToolbarHeaderText.Text = ViewModel.PatientName;
                var gender = view.FindViewById<TextView>(Resource.Id.genderna);
                // The gender view is hidden when the view model has no gender value.
                if (String.IsNullOrEmpty(ViewModel.PatientGender))
                {
                    gender.Visibility = ViewStates.Gone;
                }
                mRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.patientcases_list);
                mLayoutManager = new LinearLayoutManager(_thisActivity);
                mRecyclerView.SetLayoutManager(mLayoutManager);

                AddRXButton = view.FindViewById<TextView>(Resource.Id.searchCloseBtn);
                if (UserAccount.User.IsErxMember)
                {
                    AddRXButton.Visibility = ViewStates.Gone;
                }
                else
                {
                    AddRXButton.Visibility = ViewStates.Gone;
                }
                // Removing before adding keeps exactly one handler even if this runs again on the
                // same button.
                AddRXButton.Click -= AddRXButton_Click;
                AddRXButton.Click += AddRXButton_Click;
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// LoadErxUrl runs on the thread pool; on false the error dialog is built inside
        /// RunOnUiThread because views may only be touched on the UI thread, and on true the view
        /// model navigates.
        /// </summary>
        void AddRXButton_Click(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                var ErxStatus = await ViewModel.LoadErxUrl();
                if (!ErxStatus)
                {
                    _thisActivity.RunOnUiThread(() =>
                    {
                        ERXRegistrationDialog = new Dialog(_thisActivity);
                        ERXRegistrationDialog.SetContentView(Resource.Layout.erxregistrationerror);
                        // Neither the back key nor an outside touch closes the dialog, so only the
                        // OK button does; its message comes from the view model's Errormessage.
                        ERXRegistrationDialog.SetCancelable(false);
                        ERXRegistrationDialog.SetCanceledOnTouchOutside(false);
                        var dialogOkBtn = ERXRegistrationDialog.FindViewById<TextView>(Resource.Id.previewOkBtn);
                        var dialogmessagetext = ERXRegistrationDialog.FindViewById<TextView>(Resource.Id.erxdialogmessage);
                        dialogmessagetext.Text = ViewModel.Errormessage;
                        dialogOkBtn.Click -= ERXRegistrationDialogOKBtn_Click;
                        dialogOkBtn.Click += ERXRegistrationDialogOKBtn_Click;
                        ERXRegistrationDialog.Show();
                    });
                }
                else
                {
                    ViewModel.NavigateToErxViewmodel();
                }
            });
        }

        private void ERXRegistrationDialogOKBtn_Click(object sender, EventArgs e)
        {
            // Dismisses the dialog most recently stored in the field.
            ERXRegistrationDialog.Dismiss();
        }

        public override void OnResume()
        {
            base.OnResume();
            // Rebinding on every resume picks up changes to the episode list made while the screen
            // was away.
            BindPatientEpisodeList();
        }
        private void BindPatientEpisodeList()
        {
            // A null or empty list leaves any earlier adapter in place.
            if (ViewModel.ProviderPatientEpisodeList != null && ViewModel.ProviderPatientEpisodeList.Count > 0)
            {
                mAdapter = new PatientCasesListAdapter(this, _thisActivity);
                mRecyclerView.SetAdapter(mAdapter);
            }
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Reverses the toolbar changes made in OnViewCreated.
            PatientOverviewToolbarHeaderLayout.Visibility = ViewStates.Gone;
            PatientOverviewToolbarHeaderText.Visibility = ViewStates.Gone;
        }

    }
    /// <summary>
    /// Binds the view model's episode list, captured once in the constructor; the fragment only
    /// creates it when that list has items.
    /// </summary>
    public class PatientCasesListAdapter : RecyclerView.Adapter
    {
        ProviderPatientOverviewFragment _providerPatientOverviewFragment;
        ProviderPatientOverviewViewModel _providerPatientOverviewViewModel;
        MainActivity _mainActivity;
        List<ProviderPatientEpisode> EpisodesList;
        public PatientCasesListAdapter(ProviderPatientOverviewFragment providerPatientOverviewFragment, MainActivity mainActivity) : base()
        {
            _providerPatientOverviewFragment = providerPatientOverviewFragment;
            _providerPatientOverviewViewModel = providerPatientOverviewFragment.ViewModel;
            _mainActivity = mainActivity;
            if (providerPatientOverviewFragment.ViewModel.ProviderPatientEpisodeList != null)
            {
                EpisodesList = providerPatientOverviewFragment.ViewModel.ProviderPatientEpisodeList;
            }
        }
        /// <summary>
        /// Count of the list captured in the constructor.
        /// </summary>
        public override int ItemCount { get { return EpisodesList.Count; } }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.lable_value_mobile_item, parent, false);
            return new PatientCasesListItemViewHolder(itemView);
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                var viewHolder = holder as PatientCasesListItemViewHolder;
                viewHolder.PatientDateofAccidentHeader.Text = "DOA";
                // The DOA value is shown as a short date in the current culture, or "N/A" when
                // absent.
                viewHolder.PatientDateofAccidentText.Text = EpisodesList[position].DOA.HasValue ? EpisodesList[position].DOA.Value.ToShortDateString() : "N/A";
                viewHolder.PatientCasesHeader.Text = "Case";
                viewHolder.PatientCasesText.Text = EpisodesList[position].CaseNumber;
                // Remove then add, so a recycled row does not collect extra handlers; the one
                // shared handler finds its row from the sender.
                viewHolder.PatientCaseLayout.Click -= PatientCaseLayout_Click;
                viewHolder.PatientCaseLayout.Click += PatientCaseLayout_Click;
            }
            catch (Exception ex)
            {
                _providerPatientOverviewViewModel.PostException(ex);
            }
        }

        private void PatientCaseLayout_Click(object sender, EventArgs e)
        {
            try
            {
                // The position is resolved at click time, not captured at bind, so it stays
                // correct after rows are recycled and moved.
                var position = _providerPatientOverviewFragment.mRecyclerView.GetChildAdapterPosition((View)sender);
                // Navigation runs on the thread pool; the inner catch is needed because exceptions
                // inside Task.Run are not seen by the outer catch.
                Task.Run(async () =>
                {
                    try
                    {
                        var _pastcase = EpisodesList[position];
                        await _providerPatientOverviewViewModel.NavigateToPatientCaseDetailsViewModel(_pastcase);
                    }
                    catch (Exception ex)
                    {
                        _providerPatientOverviewViewModel.PostException(ex);
                    }
                });
            }
            catch (Exception ex)
            {
                _providerPatientOverviewViewModel.PostException(ex);
            }
        }
    }
    /// <summary>
    /// Finds each row view once; the generic first and second header and value ids are filled with
    /// the accident date and the case number.
    /// </summary>
    class PatientCasesListItemViewHolder : RecyclerView.ViewHolder
    {
        public TextView PatientDateofAccidentHeader { get; private set; }
        public TextView PatientDateofAccidentText { get; private set; }
        public TextView PatientCasesHeader { get; private set; }
        public TextView PatientCasesText { get; private set; }
        public ConstraintLayout PatientCaseLayout { get; private set; }
        public PatientCasesListItemViewHolder(View itemView) : base(itemView)
        {
            PatientCaseLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.patientcasemain);
            PatientDateofAccidentHeader = itemView.FindViewById<TextView>(Resource.Id.firstItemHeader);
            PatientDateofAccidentText = itemView.FindViewById<TextView>(Resource.Id.firstItemValue);
            PatientCasesHeader = itemView.FindViewById<TextView>(Resource.Id.secondItemHeader);
            PatientCasesText = itemView.FindViewById<TextView>(Resource.Id.secondItemValue);
        }
    }
}
