/*
 * Lists the patient's problems (diagnoses) from PatientHealthProfileViewModel inside MainActivity.
 * The fragment caches the host activity in OnViewCreated, and OnResume uses it to find the problem
 * list and the no-records text. OnResume then subscribes to changes of PatientDiagnosisList and
 * binds once immediately. Each bind either installs a new adapter or shows the no-records text.
 * OnDestroyView disposes the subscription and hides the episode filter and that text.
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
using FFImageLoading.Views;
using FFImageLoading;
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
using static Android.Graphics.BitmapFactory;

namespace Dratador.Mobile.Droid.Views.PatientHealthProfileFragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, PopBackStackImmediateFlag = MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.Inclusive)]
    [Register("dratador.mobile.droid.views.PatientProblemsFragment")]
    public class PatientProblemsFragment : MvxFragment
    {
        private PatientHealthProfileViewModel _viewmodel;
        /// <summary>
        /// Weak subscription handle for PatientDiagnosisList changes; it is replaced on each resume
        /// and disposed when the view is destroyed, so at most one handler is live.
        /// </summary>
        private IDisposable _PatientProblemsList;
        PatientProblemListCustomAdapter ProblemListAdapter;
        /// <summary>
        /// Assigned in OnViewCreated and dereferenced by every later lifecycle method here, so
        /// those calls depend on it.
        /// </summary>
        private MainActivity _thisActivity;
        public ListView ProblemList;
        TextView NoRecordsFoundText;

        public PatientProblemsFragment(PatientHealthProfileViewModel viewmodel)
        {
            _viewmodel = viewmodel;
        }

        public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.ph_profile_patient_problems, null);
            return view;
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _thisActivity = Activity as MainActivity;
            (Activity as MainActivity).SetCustomTitle("My Health");

            // Made visible here and hidden in OnDestroyView, so the episode filter shows only
            // while this fragment's view exists.
            _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Found through the activity, not this fragment's view, so these lookups rely on the
            // inflated layout already being attached to the activity.
            ProblemList = _thisActivity.FindViewById<ListView>(Resource.Id.problem_list);
            NoRecordsFoundText = _thisActivity.FindViewById<TextView>(Resource.Id.tv_records_found);

            _PatientProblemsList?.Dispose();
            _PatientProblemsList = _viewmodel.WeakSubscribe(() => _viewmodel.PatientDiagnosisList, (sender, eventArgs) =>
            {
                BindProblemList();
            });

            // The immediate bind covers a list that is already loaded, since the subscription
            // reports only later changes.
            BindProblemList();
        }

        /// <summary>
        /// Rebuilds the adapter on every call because the adapter keeps the list reference it was
        /// created with. A null or empty list only shows the no-records text and leaves the
        /// existing adapter attached.
        /// </summary>
        private void BindProblemList()
        {
            if (_viewmodel.PatientDiagnosisList != null && _viewmodel.PatientDiagnosisList.Count > 0)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
                ProblemListAdapter = new PatientProblemListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)BindingContext, _viewmodel);
                ProblemList.Adapter = ProblemListAdapter;
            }
            else
            {
                NoRecordsFoundText.Visibility = ViewStates.Visible;
            }
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _PatientProblemsList?.Dispose();
            NoRecordsFoundText.Visibility = ViewStates.Gone;
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Row adapter over the diagnosis list captured at construction. Count is 0 for a null
        /// list, and positions double as item ids and items.
        /// </summary>
        public class PatientProblemListCustomAdapter : BaseAdapter
        {
            PatientHealthProfileViewModel _viewModel;
            private readonly LayoutInflater inflater;
            Context acontext;
            private List<EpisodeTreatmentCurrentDiagnosis> patientDiagnosisList;

            public PatientProblemListCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext, PatientHealthProfileViewModel ViewModel)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

                _viewModel = ViewModel;
                acontext = context;

                patientDiagnosisList = _viewModel.PatientDiagnosisList;
            }

            public override int Count
            {
                get
                {
                    if (patientDiagnosisList != null)
                        return Convert.ToInt32(patientDiagnosisList.Count());
                    else return 0;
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
                var item = patientDiagnosisList[position];

                // Inflates a new row on each call instead of reusing convertView.
                convertView = inflater.Inflate(Resource.Layout.patient_problem_list_item, null);
                var _tvDiagnosisName = convertView.FindViewById<TextView>(Resource.Id.custom_problem_list_child_tv_problem_name);
                var _tvBodyPartSide = convertView.FindViewById<TextView>(Resource.Id.custom_problem_list_child_tv_problem_body_part_side);
                var _tvDiagnosisDate = convertView.FindViewById<TextView>(Resource.Id.custom_problem_list_child_tv_problem_date);
                var _tvDiagnosisProviderName = convertView.FindViewById<TextView>(Resource.Id.custom_problem_list_child_tv_problem_provider_name);
                var _tvStatusName = convertView.FindViewById<TextView>(Resource.Id.custom_problem_list_child_tv_problem_status);
                var _tvComments = convertView.FindViewById<TextView>(Resource.Id.custom_problem_list_child_tv_problem_comments);

                // ProblemMstr, ChiefComplaintBodyPart and ChiefComplaintBodyPartSide are
                // dereferenced directly, so each must be non-null; only their string fields fall
                // back to "-NA-".
                _tvDiagnosisName.Text = string.IsNullOrEmpty(item.ProblemMstr.Description) ? "-NA-" : item.ProblemMstr.Description;

                var bodyPartName = string.IsNullOrEmpty(item.ChiefComplaintBodyPart.Name) ? "-NA-" : item.ChiefComplaintBodyPart.Name;
                var bodyPartSideName = string.IsNullOrEmpty(item.ChiefComplaintBodyPartSide.Name) ? "-NA-" : item.ChiefComplaintBodyPartSide.Name;
                // Joins body part and side as "name - side", with each part falling back on its
                // own; an empty part name with side "Left" gives "-NA- - Left".
                _tvBodyPartSide.Text = bodyPartName + " - " + bodyPartSideName;

                // Dates print as MM/dd/yyyy, a two-digit month and day with a four-digit year; a
                // null date shows "-NA-".
                _tvDiagnosisDate.Text = item.DiagnosisDate != null ? item.DiagnosisDate.Value.ToString("MM/dd/yyyy") : "-NA-";
                _tvDiagnosisProviderName.Text = string.IsNullOrEmpty(item.ProviderName) ? "-NA-" : item.ProviderName;
                _tvStatusName.Text = string.IsNullOrEmpty(item.StatusName) ? "-NA-" : item.StatusName;
                _tvComments.Text = string.IsNullOrEmpty(item.Comments) ? "-NA-" : item.Comments;

                return convertView;
            }

        }
    }
}
