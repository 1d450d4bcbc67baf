/*
 * Shows the patient's medications from PatientHealthProfileViewModel as a list inside
 * MainActivity. OnViewCreated caches the host activity, and OnResume uses it to find the list and
 * the no-records text. OnResume then subscribes to changes of PatientMedicationsList and rebinds
 * on each change, as well as once immediately. OnDestroyView drops that subscription and hides the
 * shared activity views. The nested adapter inflates one row per medication, shows "-NA-" for
 * missing values and opens a detail dialog when a name is tapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Xamarin.Essentials;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views.PatientHealthProfileFragments
{
    /// <summary>
    /// Hosted in MainActivity's content_frame for MainViewModel and added to the back stack, with
    /// an inclusive pop when MvvmCross pops back to it.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, PopBackStackImmediateFlag = MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.Inclusive)]
    [Register("dratador.mobile.droid.views.PatientMedicationsFragment")]
    public class PatientMedicationsFragment : MvxFragment
    {
        private PatientHealthProfileViewModel _viewmodel;
        /// <summary>
        /// Handle of the weak subscription to PatientMedicationsList; it is disposed before each
        /// resubscribe and in OnDestroyView, so handlers don't pile up across resume cycles.
        /// </summary>
        private IDisposable _PatientMedicationList;
        PatientMedicationsListCustomAdapter PatientMedicationsListAdapter;
        /// <summary>
        /// Set in OnViewCreated; OnResume, BindPatientMedicationsList and OnDestroyView all
        /// dereference it, so they rely on that call having run first.
        /// </summary>
        private MainActivity _thisActivity;
        public ListView MedicationsList;
        TextView NoRecordsFoundText;


        public PatientMedicationsFragment(PatientHealthProfileViewModel viewmodel)
        {
            _viewmodel = viewmodel;
        }

        public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflates through MvvmCross so the layout's bindings resolve against this fragment's
            // binding context; the null root leaves the view unattached here.
            var view = this.BindingInflate(Resource.Layout.ph_profile_patient_medications, null);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _thisActivity = Activity as MainActivity;
            (Activity as MainActivity).SetCustomTitle("My Health");
            _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;

        }

        public override void OnResume()
        {
            base.OnResume();

            // Looked up through the activity rather than this fragment's view, so these resolve to
            // whichever views with these ids are attached to the activity at resume time.
            MedicationsList = _thisActivity.FindViewById<ListView>(Resource.Id.medications_list);
            NoRecordsFoundText = _thisActivity.FindViewById<TextView>(Resource.Id.tv_records_found);

            // Disposing any earlier subscription first keeps a single handler live even when the
            // fragment resumes several times.
            _PatientMedicationList?.Dispose();
            _PatientMedicationList = _viewmodel.WeakSubscribe(() => _viewmodel.PatientMedicationsList, (sender, eventArgs) =>
            {
                BindPatientMedicationsList();
            });

            // Binds once right away because the subscription fires only on later changes.
            BindPatientMedicationsList();
        }

        /// <summary>
        /// Uses the list only when it has at least one item. It builds a new adapter each time
        /// because the adapter keeps the list reference it was constructed with. A null or empty
        /// list only shows the no-records text and leaves the list view's current adapter as it
        /// was.
        /// </summary>
        private void BindPatientMedicationsList()
        {
            if (_viewmodel.PatientMedicationsList != null && _viewmodel.PatientMedicationsList.Count > 0)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
                PatientMedicationsListAdapter = new
                PatientMedicationsListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)BindingContext, _viewmodel);

                MedicationsList.Adapter = PatientMedicationsListAdapter;

            }
            else
            {
                NoRecordsFoundText.Visibility = ViewStates.Visible;
            }
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _PatientMedicationList?.Dispose();
            // Resets the no-records text and the episode filter so they don't stay visible for
            // whatever is shown next.
            NoRecordsFoundText.Visibility = ViewStates.Gone;
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Row adapter over the view model's list object as it was when the adapter was built, held
        /// by reference and not copied. Count is 0 for a null list, and positions serve as both
        /// item ids and items.
        /// </summary>
        public class PatientMedicationsListCustomAdapter : BaseAdapter
        {
            PatientHealthProfileViewModel _viewModel;
            private readonly LayoutInflater inflater;
            Context acontext;
            private List<EpisodeMedication> patientMedicationList;

            public PatientMedicationsListCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext, PatientHealthProfileViewModel ViewModel)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

                _viewModel = ViewModel;
                acontext = context;
                patientMedicationList = _viewModel.PatientMedicationsList;
            }

            public override int Count
            {
                get
                {
                    if (patientMedicationList != null)
                    {
                        return Convert.ToInt32(patientMedicationList.Count());
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            public override long GetItemId(int position)
            {
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var item = patientMedicationList[position];

                // A fresh row is inflated on every call instead of reusing convertView, so each
                // row gets its own text views and click handler.
                convertView = inflater.Inflate(Resource.Layout.patient_medications_list_item, null);
                var _tvMedicationName = convertView.FindViewById<TextView>(Resource.Id.custom_medications_list_child_tv_medication_name);
                var _tvMedicationProviderName = convertView.FindViewById<TextView>(Resource.Id.custom_medications_list_child_tv_medication_provider_name);
                var _tvMedicationDose = convertView.FindViewById<TextView>(Resource.Id.custom_medications_list_child_tv_medication_Dose);
                var _tvMedicationStartDt = convertView.FindViewById<TextView>(Resource.Id.custom_medications_list_child_tv_medication_startdt);
                var _tvMedicationEndDt = convertView.FindViewById<TextView>(Resource.Id.custom_medications_list_child_tv_medication_enddt);
                var _tvMedicationStatus = convertView.FindViewById<TextView>(Resource.Id.custom_medications_list_child_tv_medication_Status);

                _tvMedicationName.Text = string.IsNullOrEmpty(item.MedicationName) ? "-NA-" : item.MedicationName;
                _tvMedicationProviderName.Text = string.IsNullOrEmpty(item.ProviderName) ? "-NA-" : item.ProviderName;
                // A null or empty field shows "-NA-". A dose of "10 mg" becomes "Dose : 10 mg",
                // and the label is left out when the dose is missing.
                _tvMedicationDose.Text = string.IsNullOrEmpty(item.Dose) ? "-NA-" : "Dose : " + item.Dose;
                // Dates print as two-digit month, two-digit day and four-digit year separated by
                // slashes; a null date shows "-NA-".
                _tvMedicationStartDt.Text = item.Startdate != null ? item.Startdate.Value.ToString("MM/dd/yyyy"):"-NA-";
                _tvMedicationEndDt.Text = item.EndDate != null ? item.EndDate.Value.ToString("MM/dd/yyyy"):"-NA-";
                _tvMedicationStatus.Text = string.IsNullOrEmpty(item.MedicationStatus) ? "-NA-" : item.MedicationStatus;
                _tvMedicationName.Click -= (objSender, eArgs) => MedicationFullText_DailogFragmentClick(objSender, eArgs, item);
                // The lambda captures this row's item, so tapping the name opens the dialog for
                // that medication.
                _tvMedicationName.Click += (objSender, eArgs) => MedicationFullText_DailogFragmentClick(objSender, eArgs, item);

                return convertView;
            }
            /// <summary>
            /// Casts the adapter's context to Activity, so the adapter must be built with an
            /// activity (the fragment passes MainActivity). Shows the dialog through that
            /// activity's framework FragmentManager under the tag "medication_tag".
            /// </summary>
            private void MedicationFullText_DailogFragmentClick(object objSender, EventArgs eArgs, EpisodeMedication episodeMedication)
            {
                var trans = ((Android.App.Activity)acontext).FragmentManager;
                var dialog = new MedicationNameDialogFragment(episodeMedication);
                dialog.Show(trans, "medication_tag");

            }

        }
    }
}
