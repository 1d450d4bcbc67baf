using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments
{
    /// <summary>
    /// A past visit of the patient: its type, date, provider, place and status (bound in the layout), leading to its report and its assessments.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientPastAppointmentSummaryFragment")]
    public class PatientPastAppointmentSummaryFragment : MvxFragment<PatientPastAppointmentSummaryViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_patientpastappointmentsummary, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("Appointment Summary");
            view.FindViewById<View>(Resource.Id.pastsummary_report).Click += (s, e) => Task.Run(async () => await ViewModel.NavigateToPastAppointmentsReportView());
            view.FindViewById<View>(Resource.Id.pastsummary_assessments).Click += (s, e) => Task.Run(async () => await ViewModel.NavigateToPastAppointmentsAssessments());
        }
    }
}
