/*
 * Shows the health-records menu, with entries for imaging, lab reports and past appointments; each
 * entry starts a navigation in PatientHealthRecordsViewModel. While the fragment's view exists,
 * the activity toolbar is enlarged to 300 and the activity's health-records header shows the text
 * "Health Records". OnDestroyView hides the header and sets the toolbar back to 150. Like the
 * detail screen, this fragment hides the activity's episode filter button when its view is created
 * and shows it again when the view is destroyed.
 */
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.PatientProfileFragments
{
    [MvxFragmentPresentation(typeof(MainViewModel),Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientHealthRecordsFragment")]
    public class PatientHealthRecordsFragment : MvxFragment<PatientHealthRecordsViewModel>
    {
        /// <summary>
        /// Set in OnViewCreated and used again in OnDestroyView, so OnDestroyView depends on
        /// OnViewCreated having run first.
        /// </summary>
        public MainActivity _thisActivity;

        #region UI Controls

        RelativeLayout PatientHealthRecordsLayout;
        TextView PatientHealthRecordsLayoutHeader;
        TextView PatientHealthRecordsLayoutText;
        private AppCompatImageButton epiosde_filter;
        #endregion

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.fragment_patient_records, null);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle(" ");
            _thisActivity = Activity as MainActivity;
            // The cast requires the toolbar's parent to be a RelativeLayout; the height is in
            // pixels, and assigning LayoutParameters back makes the toolbar lay out again at the
            // new size.
            var pp = (RelativeLayout.LayoutParams)_thisActivity.toolbar.LayoutParameters;
            pp.Height = 300;
            _thisActivity.toolbar.LayoutParameters = pp;

            var imagingLayout = view.FindViewById<RelativeLayout>(Resource.Id.ImagingRecordsLayout);
            var labReportLayout = view.FindViewById<RelativeLayout>(Resource.Id.LabReportRecordsLayout);
            var pastAppointmentLayout = view.FindViewById<RelativeLayout>(Resource.Id.PastAppointmentsLayout);

            // Removing each handler before adding it means a handler is never attached twice to
            // the same view if this code runs again for it.
            imagingLayout.Click -= ImagingRecordsLayout_Click;
            imagingLayout.Click += ImagingRecordsLayout_Click;
            labReportLayout.Click -= LabRecordsLayout_Click;
            labReportLayout.Click += LabRecordsLayout_Click;
            pastAppointmentLayout.Click -= PastAppointmentsLayout_Click;
            pastAppointmentLayout.Click += PastAppointmentsLayout_Click;

            // These header views live in the activity's layout, outside this fragment, so they
            // would stay on screen for other fragments unless OnDestroyView hides them.
            PatientHealthRecordsLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.PatientHealthRecordsLayout);
            PatientHealthRecordsLayoutHeader = _thisActivity.FindViewById<TextView>(Resource.Id.PatientHealthRecordsLayoutHeader);
            PatientHealthRecordsLayoutText = _thisActivity.FindViewById<TextView>(Resource.Id.PatientHealthRecordsLayoutText);

            PatientHealthRecordsLayout.Visibility = ViewStates.Visible;
            PatientHealthRecordsLayoutHeader.Visibility = ViewStates.Visible;
            PatientHealthRecordsLayoutText.Visibility = ViewStates.Visible;

            PatientHealthRecordsLayoutText.Text = "Health Records";

            epiosde_filter = _thisActivity.FindViewById<AppCompatImageButton>(Resource.Id.epiosde_filter);
            epiosde_filter.Visibility = ViewStates.Gone;
            
        }

        private void ImagingRecordsLayout_Click(object sender, System.EventArgs e)
        {
            // Document type 1 selects imaging, and the detail screen titles itself "Imaging" for 1
            // and "Labs" for anything else; navigation runs on a thread-pool thread and is not
            // awaited.
            Task.Run(async () =>{   await ViewModel.NavigateToPatientRecordDetailViewModel(1);});
        }

        private void LabRecordsLayout_Click(object sender, System.EventArgs e)
        {
            Task.Run(async () => { await ViewModel.NavigateToPatientRecordDetailViewModel(2); });
        }

        private void PastAppointmentsLayout_Click(object sender, System.EventArgs e)
        {
            // The shared flag ignores repeat taps once navigation to past appointments has
            // started; this fragment only ever sets it, so the entry stays blocked until other
            // code clears it.
            if (!Common.IsRecordPastAppointmentClick)
            {
                Common.IsRecordPastAppointmentClick = true;
                Task.Run(async () => { await ViewModel.NavigateToPatientPastAppointmentsViewModel(); });
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            PatientHealthRecordsLayout.Visibility = ViewStates.Gone;
            PatientHealthRecordsLayoutHeader.Visibility = ViewStates.Gone;
            PatientHealthRecordsLayoutText.Visibility = ViewStates.Gone;
            // While navigating to another screen restore the toolbar height.
            var pp = (RelativeLayout.LayoutParams)_thisActivity.toolbar.LayoutParameters;
            pp.Height = 150;
            _thisActivity.toolbar.LayoutParameters = pp;
            epiosde_filter.Visibility = ViewStates.Visible;
        }
    }
}
