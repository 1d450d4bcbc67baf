/*
 * Drives the horizontal body-part selector: each body part is a button, one is selected at a time,
 * and binding the selected row starts loading that part's sides. The load runs on a background
 * task under a one-slot lock. It fetches the sides, then for each side sets the shared view
 * model's filters and fetches its assessments. Finally it has the fragment build the side list
 * adapter. The body-part list is read from the view model once, in the constructor, so a changed
 * list needs a new adapter.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using System;
using System.Threading;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    public class AssessmentBodyPartsCustomAdapter : RecyclerView.Adapter
    {
        private MainActivity _mainActivity;
        private ProviderPatientAssessmentsViewModel _providerPatientAssessmentsViewModel;
        private ProviderPatientAssessmentsFragment _providerPatientAssessmentsFragment;
        public ProviderPatientAssesmentBodyPartList _patientBodyParts;
        /// <summary>
        /// Starts at 0, so on the first bind the first body part is highlighted and its sides load
        /// without a tap.
        /// </summary>
        private int SelectedBodyPartIndex;
        private readonly SemaphoreSlim _loadLock = new SemaphoreSlim(1, 1);

        public AssessmentBodyPartsCustomAdapter(MainActivity mainActivity, ProviderPatientAssessmentsFragment providerPatientAssessmentsFragment)
        {
            _mainActivity = mainActivity;
            _providerPatientAssessmentsFragment = providerPatientAssessmentsFragment;
            _providerPatientAssessmentsViewModel = _providerPatientAssessmentsFragment.ViewModel;
            _patientBodyParts = _providerPatientAssessmentsFragment.ViewModel.ProviderPatientAssesmentBodyPartList;
        }

        /// <summary>
        /// No null check here; the fragment creates this adapter only when the list is non-null and
        /// non-empty.
        /// </summary>
        public override int ItemCount => _patientBodyParts.providerPatientAssesmentBodyParts.Count;
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.ProviderPatientBodyPartsListItem, parent, false);
            var viewHolder = new AssessmentBodyPartsViewHolder(itemView);
            // Attached once per holder at creation, and reading AdapterPosition at tap time keeps
            // it right after recycling. NotifyDataSetChanged rebinds every row, so the old
            // selection loses its highlight and the new one gains it.
            viewHolder.BodyPartNameButton.Click += delegate
            {
                SelectedBodyPartIndex = viewHolder.AdapterPosition;
                NotifyDataSetChanged();
            };
            return viewHolder;
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                var VH = holder as AssessmentBodyPartsViewHolder;

                var bodyparts = _patientBodyParts.providerPatientAssesmentBodyParts[position];

                VH.BodyPartNameButton.Text = bodyparts.BodyPartName;
                VH.BodyPartNameButton.SetAllCaps(false);
                VH.BodyPartNameButton.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);

                // Any rebind of the selected row, including one from scrolling it back into view
                // or from NotifyDataSetChanged, starts another side load.
                if (SelectedBodyPartIndex == position)
                {
                    VH.BodyPartNameButton.SetBackgroundColor(Color.ParseColor("#C6E1FF"));
                    VH.BodyPartNameButton.SetTextColor(Color.ParseColor("#55A6FF"));
                    VH.BodyPartNameButton.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

                    //Load Sides------------------------------------
                    LoadBodyPartSideForPatientAssesments(_patientBodyParts.providerPatientAssesmentBodyParts[position].BodyPartId);
                }
                else
                {
                    VH.BodyPartNameButton.SetBackgroundColor(Color.ParseColor("#F1F1F2"));
                    VH.BodyPartNameButton.SetTextColor(Color.ParseColor("#69B1FF"));
                    VH.BodyPartNameButton.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
                }
            }
            catch (Exception ex)
            {
                _providerPatientAssessmentsViewModel.PostException(ex);
            }
        }

        public void LoadBodyPartSideForPatientAssesments(int? bodyPartId)
        {
            try
            {
                // Runs off the UI thread; LoadAssesmentAdapter switches back to it before touching
                // views.
                Task.Run(async () =>
                {
                    await _loadLock.WaitAsync();
                    try
                    {
                        var BodyPartSide = await _providerPatientAssessmentsViewModel.GetProviderPatientAssesmentsBodyPartSides(bodyPartId);
                        // Every side writes the same view model filter fields, so the sides are
                        // fetched one after another, each awaited before the next starts.
                        foreach (var bodyPart in BodyPartSide)
                        {
                            _providerPatientAssessmentsViewModel.AppointmentDate = null;
                            _providerPatientAssessmentsViewModel.BodyPartId = Convert.ToInt64(bodyPart.BodyPartId);
                            _providerPatientAssessmentsViewModel.BodyPartSideId = Convert.ToInt64(bodyPart.BodyParSideId);
                            _providerPatientAssessmentsViewModel.ItemsPerPage = 2;
                            await _providerPatientAssessmentsViewModel.GetProviderPatientAssesments(false);
                        }

                        _providerPatientAssessmentsFragment.LoadAssesmentAdapter(bodyPartId);
                    }
                    catch (Exception ex)
                    {
                        _providerPatientAssessmentsViewModel.PostException(ex);
                    }
                    finally
                    {
                        _loadLock.Release();
                    }
                });
            }
            catch (Exception ex)
            {
                // This catch only sees errors from starting the task; errors inside the task are
                // posted by the inner catch.
                _providerPatientAssessmentsViewModel.PostException(ex);
            }
        }
    }
}
