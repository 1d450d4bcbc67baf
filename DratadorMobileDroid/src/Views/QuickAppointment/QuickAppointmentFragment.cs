using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.QuickAppointment
{
    /// <summary>
    /// Books a quick appointment: find the patient (or start a new one), then case, type, place, provider, date and time.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, addToBackStack: true)]
    [Register("dratador.mobile.droid.views.quickappointment.QuickAppointmentFragment")]
    public class QuickAppointmentFragment : MvxFragment<QuickAppointmentViewModel>
    {
        public MainActivity _thisActivity;
        public LinearLayout PatientDetailsAddingLinearLayout;
        public Button QickAppointmentToolBarButton;
        public QuickAppointmentPatient _selectedExistingPatientItem;

        EditText _firstName, _lastName;
        TextView _dateOfBirth, _dateOfAccident, _dateOfService;
        readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.QuickAppointmentView, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("Quick Appointment");
            QickAppointmentToolBarButton = _thisActivity.tlbrFilterQuickAppointment;
            QickAppointmentToolBarButton.Visibility = ViewStates.Visible;
            QickAppointmentToolBarButton.Text = "Existing Patient";
            QickAppointmentToolBarButton.Click += SearchPatient_Click;
            PatientDetailsAddingLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.qa_patient_details_layout);

            _firstName = view.FindViewById<EditText>(Resource.Id.userfirstName);
            _lastName = view.FindViewById<EditText>(Resource.Id.userLastName);
            _firstName.TextChanged += (s, e) => ViewModel.FirstName = _firstName.Text;
            _lastName.TextChanged += (s, e) => ViewModel.LastName = _lastName.Text;
            _dateOfBirth = BindDate(view, Resource.Id.date_of_birth, date => ViewModel.DateOfBirth = date);
            _dateOfAccident = BindDate(view, Resource.Id.date_of_accident, date => ViewModel.DateOfAccident = date);
            _dateOfService = BindDate(view, Resource.Id.date_of_service, date => ViewModel.DateOfService = date);

            BindSpinner(view, Resource.Id.casetype_spinner, nameof(QuickAppointmentViewModel.CaseTypeNames), () => ViewModel.CaseTypeNames, name => ViewModel.CaseTypeName = name);
            BindSpinner(view, Resource.Id.casetypestate_spinner, nameof(QuickAppointmentViewModel.CaseTypeStateNames), () => ViewModel.CaseTypeStateNames, name => ViewModel.CaseTypeStateName = name);
            BindSpinner(view, Resource.Id.appointmenttype_spinner, nameof(QuickAppointmentViewModel.AppointmentTypeNames), () => ViewModel.AppointmentTypeNames, name => ViewModel.AppointmentTypeName = name);
            BindSpinner(view, Resource.Id.practicelocation_spinner, nameof(QuickAppointmentViewModel.PracticeLocationNames), () => ViewModel.PracticeLocationNames, name => ViewModel.PracticeLocationName = name);
            BindSpinner(view, Resource.Id.provider_spinner, nameof(QuickAppointmentViewModel.ProviderNames), () => ViewModel.ProviderNames, name => ViewModel.ProviderName = name);
            // The view model gives the slots alone: the spinner shows their times and a choice sets the slot's name and id.
            BindSpinner(view, Resource.Id.time_spinner, nameof(QuickAppointmentViewModel.AppointmentTimeSlots), () => ViewModel.AppointmentTimeSlots?.Select(t => t.StandardTime).Prepend("Select").ToList(), name =>
            {
                ViewModel.AppointmentTimeSlotName = name;
                ViewModel.AppointmentTimeSlotId = ViewModel.AppointmentTimeSlots?.FirstOrDefault(t => t.StandardTime == name)?.Id;
            });

            view.FindViewById<Button>(Resource.Id.qa_search_btn).Click += SearchPatient_Click;
            view.FindViewById<Button>(Resource.Id.submit_appointment).Click += Submit_Click;
        }

        /// <summary>Shows the chosen existing patient, if any (the patient search dialog calls this after a choice).</summary>
        public override void OnResume()
        {
            base.OnResume();
            var patient = _selectedExistingPatientItem;
            if (patient == null || _firstName == null)
                return;
            ViewModel.PatientId = patient.PatientId;
            ViewModel.EpisodeId = patient.EpisodeId;
            _firstName.Text = patient.FirstName;
            _lastName.Text = patient.LastName;
            ViewModel.DateOfBirth = _dateOfBirth.Text = patient.DOB;
            PatientDetailsAddingLinearLayout.Visibility = ViewStates.Visible;
            QickAppointmentToolBarButton.Text = "Existing Patient";
        }

        public override void OnDestroyView()
        {
            QickAppointmentToolBarButton.Click -= SearchPatient_Click;
            QickAppointmentToolBarButton.Visibility = ViewStates.Gone;
            _subscriptions.ForEach(subscription => subscription.Dispose());
            _subscriptions.Clear();
            base.OnDestroyView();
        }

        /// <summary>Empties the patient and appointment fields, for a new patient.</summary>
        public void ClearAppointmentFields()
        {
            _selectedExistingPatientItem = null;
            ViewModel.PatientId = null;
            ViewModel.EpisodeId = null;
            _firstName.Text = _lastName.Text = string.Empty;
            _dateOfBirth.Text = _dateOfAccident.Text = _dateOfService.Text = string.Empty;
            ViewModel.DateOfBirth = ViewModel.DateOfAccident = ViewModel.DateOfService = null;
            PatientDetailsAddingLinearLayout.Visibility = ViewStates.Visible;
        }

        async void SearchPatient_Click(object sender, EventArgs e)
        {
            if (await ViewModel.GetSearchForExistingPatient() && ViewModel.SearchedExistingPatients != null)
                new QuickAppointmentPatientSearchDialogFragment(ViewModel, this).Show(FragmentManager, "patient_search");
        }

        /// <summary>A booked appointment takes the view model back to the schedule (or telemedicine).</summary>
        async void Submit_Click(object sender, EventArgs e)
        {
            await ViewModel.PostQuickAppointment();
        }

        TextView BindDate(View view, int id, Action<string> set)
        {
            var text = view.FindViewById<TextView>(id);
            text.Click += (s, e) => CustomDatePicker.NewInstance(date =>
            {
                text.Text = date.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                set(text.Text);
            }).Show(FragmentManager, CustomDatePicker.TAG);
            return text;
        }

        void BindSpinner(View view, int spinnerId, string propertyName, Func<List<string>> names, Action<string> select)
        {
            var spinner = view.FindViewById<Spinner>(spinnerId);
            void Fill() => _thisActivity.RunOnUiThread(() =>
                spinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, names() ?? new List<string>()));
            spinner.ItemSelected += (s, e) => select(names()?.ElementAtOrDefault(e.Position));
            Fill();
            _subscriptions.Add(ViewModel.WeakSubscribe((s, e) =>
            {
                if (e.PropertyName == propertyName)
                    Fill();
            }));
        }
    }
}
