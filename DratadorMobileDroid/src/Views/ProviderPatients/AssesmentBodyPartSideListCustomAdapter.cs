/*
 * Binds one row per body-part side, each showing up to two displayed assessments with left and
 * right arrows for paging. OnBindViewHolder fills the row from that side's Assessments list and
 * wires each arrow once per holder. A tap runs LoadAssessmentPage on a background task, which sets
 * the shared view model's filter fields and awaits its fetch under a one-slot semaphore. It then
 * asks the fragment's current side adapter to redraw that row on the UI thread. The constructor's
 * list is held by reference and read on every bind and tap.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    public class AssesmentBodyPartSideListCustomAdapter:RecyclerView.Adapter
    {
        private ProviderPatientAssessmentsViewModel _providerPatientAssessmentsViewModel;
        private ProviderPatientAssessmentsFragment _providerPatientAssessmentsFragment;
        /// <summary>
        /// One-slot lock so arrow fetches run one at a time; each fetch writes body part, side and
        /// paging fields on the shared view model, and the lock stops a second tap from changing
        /// them while the first request awaits.
        /// </summary>
        private readonly SemaphoreSlim _assessmentFetchLock = new SemaphoreSlim(1, 1);
        private readonly LayoutInflater inflater;
        private Context acontext;
        List<ProviderPatientAssesmentBodyPartSides> _providerPatientAssesmentBodyPartSides;

        public AssesmentBodyPartSideListCustomAdapter(Context context, ProviderPatientAssessmentsFragment _fragment, List<ProviderPatientAssesmentBodyPartSides> providerPatientAssesments)
        {
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            _providerPatientAssessmentsFragment = _fragment;
            _providerPatientAssessmentsViewModel = _fragment.ViewModel;
            acontext = context;
            _providerPatientAssesmentBodyPartSides = providerPatientAssesments;
        }
        /// <summary>
        /// A null list counts as zero rows instead of throwing.
        /// </summary>
        public override int ItemCount => _providerPatientAssesmentBodyPartSides != null ? Convert.ToInt32(_providerPatientAssesmentBodyPartSides.Count) : 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.ProviderPatientAssessmentSideListItem, parent, false);
            return new AssessmentBodyPartSideViewHolder(itemView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                var VH = holder as AssessmentBodyPartSideViewHolder;     
                var bodyPartSides = _providerPatientAssesmentBodyPartSides[position];

                // The right arrow shows only while the side reports another page; Invisible rather
                // than Gone keeps its space so the row layout does not shift.
                if (bodyPartSides.EnableNext)
                {
                    VH.AssessmentArrowRightIcon.Visibility = ViewStates.Visible;
                }
                else
                {
                    VH.AssessmentArrowRightIcon.Visibility = ViewStates.Invisible;
                }

                // The left arrow hides on page 1 only: PageNumber 1 with EnableNext true shows
                // just the right arrow, PageNumber 2 with EnableNext false shows just the left.
                if (bodyPartSides.PageNumber == 1)
                {
                    VH.AssessmentArrowLeftIcon.Visibility = ViewStates.Invisible;
                }
                else
                {
                    VH.AssessmentArrowLeftIcon.Visibility = ViewStates.Visible;
                }

                // Only assessments flagged IsDisplayed fill the row: the first goes to the first
                // slot, a second to the second slot, and any further ones are not shown. If none
                // are flagged, indexing the empty list throws and the catch below posts the
                // exception.
                var assessment = bodyPartSides.Assessments.Where(a => a.IsDisplayed.Equals(true)).ToList();
                
                ProviderPatientAssesment assessment2 = null;                
                var currentAppointmentAssessment = assessment[0];
                // A null AppointmentDate gives null text, which the TextView shows as empty.
                VH.AssessmentFirstAppointmentDate.Text = currentAppointmentAssessment.AppointmentDate?.ToString("MM/dd/yyyy");
                VH.AssessmentFirstBodyPartSideName.Text = currentAppointmentAssessment.BodyPartSide;
                VH.AssessmentFirstDisabilityText.Text = currentAppointmentAssessment.Disablity;
                VH.AssessmentFirstDisabilityPersentageText.Text = currentAppointmentAssessment.DegreeOfDisability.ToString();
                VH.AssessmentFirstProgressText.Text = currentAppointmentAssessment.ProgressPercent;
                VH.AssessmentFirstPainScaleText.Text = currentAppointmentAssessment.PainScale;
                VH.AssessmentFirstCPTcodeText.Text = currentAppointmentAssessment.CPTCodes;
                VH.AssessmentFirstDXcodeText.Text = currentAppointmentAssessment.DxCodes;

                if (assessment.Count > 1)
                {
                    assessment2 = assessment[1];
                    VH.AssessmentSecondAppointmentDate.Text = assessment2.AppointmentDate?.ToString("MM/dd/yyyy");
                    VH.AssessmentSecondBodyPartSideName.Text = assessment2.BodyPartSide;
                    VH.AssessmentSecondDisabilityText.Text = assessment2.Disablity;
                    VH.AssessmentSecondDisabilityPersentageText.Text = assessment2.DegreeOfDisability.ToString();
                    VH.AssessmentSecondProgressText.Text = assessment2.ProgressPercent;
                    VH.AssessmentSecondPainScaleText.Text = assessment2.PainScale;
                    VH.AssessmentSecondCPTcodeText.Text = assessment2.CPTCodes;
                    VH.AssessmentSecondDXcodeText.Text = assessment2.DxCodes;
                }
                else
                {
                    // Holders are recycled, so the second slot is cleared explicitly; otherwise a
                    // row with one assessment would keep the second assessment of whichever row
                    // last used this holder.
                    VH.AssessmentSecondAppointmentDate.Text = string.Empty;
                    VH.AssessmentSecondBodyPartSideName.Text = string.Empty;
                    VH.AssessmentSecondDisabilityText.Text = string.Empty;
                    VH.AssessmentSecondDisabilityPersentageText.Text = string.Empty;
                    VH.AssessmentSecondProgressText.Text = string.Empty;
                    VH.AssessmentSecondPainScaleText.Text = string.Empty;
                    VH.AssessmentSecondCPTcodeText.Text = string.Empty;
                    VH.AssessmentSecondDXcodeText.Text = string.Empty;
                }

                // The check keeps a recycled holder from gaining another handler on every bind;
                // the handler reads the holder's position at tap time, so one handler serves
                // whatever row the holder later shows.
                if (!VH.AssessmentArrowRightIcon.HasOnClickListeners)
                {
                    VH.AssessmentArrowRightIcon.Click += delegate { LoadAssessmentPage(VH, true); };
                }

                if (!VH.AssessmentArrowLeftIcon.HasOnClickListeners)
                {
                    VH.AssessmentArrowLeftIcon.Click += delegate { LoadAssessmentPage(VH, false); };
                }
            }
            catch (Exception ex)
            {
                // Bind errors go to the view model instead of propagating out of the bind.
                _providerPatientAssessmentsViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// An arrow tap loads the next (or previous) page of assessments for the row the holder
        /// shows when tapped, one fetch at a time, and then redraws that row.
        /// </summary>
        private void LoadAssessmentPage(AssessmentBodyPartSideViewHolder VH, bool loadNextPage)
        {
            // Read on the UI thread before the background task starts, so the fetch and the redraw
            // both use the row that was tapped.
            var clickedPosition = VH.AdapterPosition;
            // NoPosition means the holder is not bound to a row at the moment, so there is nothing
            // to page.
            if (clickedPosition == RecyclerView.NoPosition)
                return;
            Task.Run(async () =>
            {
                // Waits without blocking a thread; later taps queue behind the fetch in progress.
                await _assessmentFetchLock.WaitAsync();
                try
                {
                    var _providerPatientAssesment = _providerPatientAssesmentBodyPartSides[clickedPosition];

                    // These shared view model fields select the body part and side the fetch
                    // reads; ItemsPerPage 2 matches the two assessment slots in a row.
                    _providerPatientAssessmentsViewModel.AppointmentDate = null;
                    _providerPatientAssessmentsViewModel.BodyPartId = Convert.ToInt64(_providerPatientAssesment.BodyPartId);
                    _providerPatientAssessmentsViewModel.BodyPartSideId = Convert.ToInt64(_providerPatientAssesment.BodyParSideId);
                    _providerPatientAssessmentsViewModel.ItemsPerPage = 2;
                    await _providerPatientAssessmentsViewModel.GetProviderPatientAssesments(loadNextPage);
                }
                finally
                {
                    // Released in finally so a failing fetch does not leave later taps waiting
                    // forever.
                    _assessmentFetchLock.Release();
                }

                // RecyclerView must be changed on the UI thread; NotifyItemChanged rebinds only
                // the tapped row, which re-reads that list entry, and goes through the fragment's
                // field, i.e. the side adapter currently attached.
                _providerPatientAssessmentsFragment._thisActivity.RunOnUiThread(() =>
                {
                    _providerPatientAssessmentsFragment.assesmentBodyPartSideListCustomAdapter.NotifyItemChanged(clickedPosition);
                });
            });
        }
    }
}
