/*
 * Shows a dialog that lists the existing patients already found by the quick appointment search,
 * and lets the user either pick one of them or start a new patient. The dialog borrows its data
 * and its parent screen from the QuickAppointmentViewModel and QuickAppointmentFragment passed to
 * its constructor. OnViewCreated wires the layout and hides the parent's patient details panel,
 * and OnResume then attaches ExistingPatientsRecyclerAdapter, which builds one
 * ExistingPatientItemRecyclerViewHolder row per patient. Both exits write back into the same view
 * model and parent fragment: a row click marks the patient as existing and refreshes the parent,
 * while the create button marks a new patient and case, and each exit dismisses the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Helpers;

namespace Dratador.Mobile.Droid.Views.QuickAppointment
{
    // This is a fragment to show Search Dialog.
    public class QuickAppointmentPatientSearchDialogFragment : DialogFragment
    {
        /// <summary>
        /// The parent fragment and view model are shared with the caller, so every change made here
        /// is visible on the parent screen once the dialog closes.
        /// </summary>
        private QuickAppointmentFragment _quickAppointmentFragment;
        private QuickAppointmentViewModel _quickAppointmentViewModel;
        private RecyclerView PatientSearchRecyclerView;
        private ExistingPatientsRecyclerAdapter _madapter;
        private MainActivity _thisActivity;
        private LinearLayoutManager mLayoutManager;
        private Button CreateNewPatient;
        private TextView NoRecordsFoundText;

        /// <summary>
        /// This constructor leaves every field null, so a dialog created through it dismisses
        /// itself in OnViewCreated.
        /// </summary>
        public QuickAppointmentPatientSearchDialogFragment()
        {
        }

        public QuickAppointmentPatientSearchDialogFragment(QuickAppointmentViewModel quickAppointmentViewModel, QuickAppointmentFragment quickAppointmentFragment)
        {
            _quickAppointmentViewModel = quickAppointmentViewModel;
            _quickAppointmentFragment = quickAppointmentFragment;
            // The activity is read from the parent fragment here, so the parent must already hold
            // its activity when this dialog is built.
            _thisActivity = _quickAppointmentFragment._thisActivity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.quick_appointment_patient_dialog, container, false);
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The style is set in OnAttach, which runs before the dialog window is created, so
            // DialogTheme applies to it.
            SetStyle(0, Resource.Style.DialogTheme);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Without a view model or parent fragment nothing can be shown or written back, so the
            // dialog closes at once.
            if (_quickAppointmentFragment == null || _quickAppointmentViewModel == null)
            {
                Dismiss();
                return;
            }

            NoRecordsFoundText = (TextView)view.FindViewById(Resource.Id.NoRecordsFoundTextExisting);

            CreateNewPatient = (Button)view.FindViewById(Resource.Id.CreateNewPatientButton);

            // Removing the handler before adding it keeps a single subscription if this method
            // runs more than once.
            CreateNewPatient.Click -= CreateNewPatient_Click;
            CreateNewPatient.Click += CreateNewPatient_Click;

            // The parent's patient details panel stays hidden while the search results are on
            // screen; the create path refills it through ClearAppointmentFields.
            _quickAppointmentFragment.PatientDetailsAddingLinearLayout.Visibility = ViewStates.Gone;

            PatientSearchRecyclerView = (RecyclerView)view.FindViewById(Resource.Id.PatientSearchRecyclerView);
            PatientSearchRecyclerView.AddItemDecoration(new DividerItemDecoration(PatientSearchRecyclerView.Context, DividerItemDecoration.Vertical));
            mLayoutManager = new LinearLayoutManager(Activity);
            PatientSearchRecyclerView.SetLayoutManager(mLayoutManager);

            // With no results the list is swapped for the no-records text, and
            // BindSearchForExistingPatient later attaches no adapter, so only the create button is
            // left to use.
            if (_quickAppointmentViewModel.SearchedExistingPatients.Count == 0)
            {
                NoRecordsFoundText.Visibility = ViewStates.Visible;
                PatientSearchRecyclerView.Visibility = ViewStates.Gone;
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // The adapter is attached here, after OnViewCreated has created and configured the
            // RecyclerView it is set on.
            if (_quickAppointmentViewModel != null && _quickAppointmentViewModel.SearchedExistingPatients != null)
            {
                BindSearchForExistingPatient();
            }

        }

        //Creates a new patient and dismisses this dialog
        private void CreateNewPatient_Click(object sender, EventArgs e)
        {
            try
            {
                // The parent's toolbar button is relabelled and its fields cleared before the
                // flags are set, so the parent shows an empty new patient form.
                _quickAppointmentFragment.QickAppointmentToolBarButton.Text = "New Patient";
                _quickAppointmentFragment.ClearAppointmentFields();
                _quickAppointmentViewModel.IsNewPatient = true;
                _quickAppointmentViewModel.IsNewCase = true;
                Dialog.Dismiss();
            }
            catch (Exception ex)
            {
                // Any failure is handed to the view model, and the dialog then stays open.
                _quickAppointmentViewModel.PostException(ex);
            }

        }
        // Show Search for existing patients
        private void BindSearchForExistingPatient()
        {
            if (_quickAppointmentViewModel.SearchedExistingPatients != null && _quickAppointmentViewModel.SearchedExistingPatients.Count > 0)
            {
                // A new adapter is created on every resume; it reads the view model's list
                // directly, so it shows whatever that list holds at that moment.
                _madapter = new ExistingPatientsRecyclerAdapter(this, _thisActivity, _quickAppointmentFragment);
                PatientSearchRecyclerView.SetAdapter(_madapter);
            }
        }

        // This is a RecyclerView Adapter class to bind the list of existing patient search results.
        public class ExistingPatientsRecyclerAdapter : RecyclerView.Adapter
        {
            /// <summary>
            /// Holds the dialog so a row click can dismiss it, and the parent fragment so the
            /// selection can be handed back.
            /// </summary>
            private QuickAppointmentPatientSearchDialogFragment _quickAppointmentPatientSearchDialogFragment;
            private MainActivity _thisActivity;
            private List<QuickAppointmentPatient> _searchedExistingPatientsList;
            private QuickAppointmentFragment _quickAppointmentFragment;

            public ExistingPatientsRecyclerAdapter(QuickAppointmentPatientSearchDialogFragment quickAppointmentPatientSearchDialogFragment, MainActivity thisActivity, QuickAppointmentFragment quickAppointmentFragment)
            {
                _quickAppointmentPatientSearchDialogFragment = quickAppointmentPatientSearchDialogFragment;
                _thisActivity = thisActivity;
                // The adapter keeps a reference to the view model's list rather than its own copy,
                // so ItemCount and binding follow that list.
                _searchedExistingPatientsList = quickAppointmentFragment.ViewModel.SearchedExistingPatients;
                _quickAppointmentFragment = quickAppointmentFragment;
            }

            public override int ItemCount
            {
                get
                {
                    if (_searchedExistingPatientsList != null)
                    {
                        // Gives the list's element count, or 0 when the list is null.
                        return _searchedExistingPatientsList.ToArray().Length;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View roomItemView;

                using (var binding = LayoutInflater.From(parent.Context).
                                                    Inflate(Resource.Layout.existing_patient_dialog_item, parent, false))
                {
                    roomItemView = binding;

                    // Each holder gets the shared list and the activity, with the activity passed
                    // as its Context.
                    return new ExistingPatientItemRecyclerViewHolder(roomItemView, _searchedExistingPatientsList, _thisActivity);
                }
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {

                ExistingPatientItemRecyclerViewHolder recycleItemViewHolder = holder as ExistingPatientItemRecyclerViewHolder;

                var getGuestResultItem = _searchedExistingPatientsList[position];

                // Rows whose holder is of another type or whose patient entry is null are left
                // unbound.
                if (recycleItemViewHolder != null && getGuestResultItem != null)
                {
                    recycleItemViewHolder.CaseNumber.Text = getGuestResultItem.CaseNumber;

                    string patientDetails = "";

                    // The name part is "LastName, FirstName", or just LastName when FirstName is
                    // empty; when only FirstName is set the name part stays empty.
                    if (!string.IsNullOrEmpty(getGuestResultItem.LastName) || !string.IsNullOrEmpty(getGuestResultItem.FirstName))
                    {
                        if (!string.IsNullOrEmpty(getGuestResultItem.FirstName))
                        {
                            patientDetails = getGuestResultItem.LastName + ", " + getGuestResultItem.FirstName;
                        }
                        else
                        {
                            patientDetails = getGuestResultItem.LastName;
                        }
                    }

                    // Sex and DOB go inside one pair of brackets and are joined by " - " only when
                    // both are present; for example, last name Doe, first name Jan and Sex F with
                    // no DOB give "Doe, Jan ( F )".
                    if (!string.IsNullOrEmpty(getGuestResultItem.DOB) || !string.IsNullOrEmpty(getGuestResultItem.Sex))
                    {
                        patientDetails = patientDetails + " ( ";
                        if (!string.IsNullOrEmpty(getGuestResultItem.Sex))
                        {
                            patientDetails = patientDetails + getGuestResultItem.Sex;

                        }
                        if (!string.IsNullOrEmpty(getGuestResultItem.Sex) && !string.IsNullOrEmpty(getGuestResultItem.DOB))
                        {
                            patientDetails = patientDetails + " - ";
                        }
                        if (!string.IsNullOrEmpty(getGuestResultItem.DOB))
                        {
                            patientDetails = patientDetails + getGuestResultItem.DOB;
                        }
                        patientDetails = patientDetails + " )";
                    }

                    recycleItemViewHolder.PatientName.Text = patientDetails;

                    recycleItemViewHolder.PatientCaseType.Text = getGuestResultItem.CaseType;

                    // A recycled holder still carries the handler from its previous patient, so it
                    // is removed before the new one is added; otherwise one tap would select
                    // several patients.
                    if (recycleItemViewHolder.SelectExistingPatientHandler != null)
                    {
                        recycleItemViewHolder.ButtonSelectExistingPatient.Click -= recycleItemViewHolder.SelectExistingPatientHandler;
                    }
                    // The lambda captures this row's patient, and storing it on the holder lets
                    // the next bind remove exactly this delegate.
                    recycleItemViewHolder.SelectExistingPatientHandler = (sender, eventArgs) =>
                    {
                        ButtonSelectExistingPatient_CheckedChange(sender, eventArgs, getGuestResultItem);
                    };
                    recycleItemViewHolder.ButtonSelectExistingPatient.Click += recycleItemViewHolder.SelectExistingPatientHandler;
                }
            }

            private void ButtonSelectExistingPatient_CheckedChange(object sender, EventArgs eventArgs, QuickAppointmentPatient _selectedExistingPatient)
            {

                // The order matters: the patient is marked as existing and stored on the parent
                // before the parent's OnResume is called to redraw with it, and only then is the
                // dialog closed.
                _quickAppointmentFragment.ViewModel.IsNewPatient = false;
                _quickAppointmentFragment._selectedExistingPatientItem = _selectedExistingPatient;
                _quickAppointmentFragment.OnResume();
                _quickAppointmentPatientSearchDialogFragment.Dialog.Dismiss();
            }
        }

        // View holder to show an existing patient item
        public class ExistingPatientItemRecyclerViewHolder : RecyclerView.ViewHolder
        {
            private Context _context;
            public TextView CaseNumber
            {
                get; private set;
            }
            public TextView PatientName
            {
                get; private set;
            }
            public TextView PatientCaseType
            {
                get; private set;
            }
            public RelativeLayout ButtonSelectExistingPatient
            {
                get; private set;
            }
            /// <summary>
            /// Keeps the click delegate currently attached to ButtonSelectExistingPatient, so
            /// OnBindViewHolder can detach it when the holder is reused.
            /// </summary>
            public EventHandler SelectExistingPatientHandler
            {
                get; set;
            }

            /// <summary>
            /// Looks up the row's three text views and the clickable layout once, so binding only
            /// sets their values.
            /// </summary>
            public ExistingPatientItemRecyclerViewHolder(View itemView, List<QuickAppointmentPatient> scheduleResponseWrappers, Context context) : base(itemView)
            {
                _context = context;

                CaseNumber = itemView.FindViewById<TextView>(Resource.Id.CaseNumberText);
                PatientName = itemView.FindViewById<TextView>(Resource.Id.PatientDetailsText);
                PatientCaseType = itemView.FindViewById<TextView>(Resource.Id.CaseTypeText);
                ButtonSelectExistingPatient = itemView.FindViewById<RelativeLayout>(Resource.Id.ButtonSelectExistingPatient);
            }
        }
    }
}
