/*
 * Shows the patient's allergy records in a list inside the main activity's content frame, with a
 * "no records" text when there are none. The view model comes in through the constructor.
 * OnViewCreated stores the host activity, and OnResume depends on it: OnResume finds the list and
 * empty-state views in the activity, subscribes weakly to changes of PatientAllergyList, and binds
 * once straight away. Each bind builds a new nested adapter that reads the list reference at
 * construction and inflates one row per allergy. OnDestroyView drops the subscription and hides
 * the views the fragment showed.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Newtonsoft.Json;
using PCLCrypto;
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;
using CircleImageView = Refractored.Controls.CircleImageView;
using Dratador.Mobile.Core.Utility.Enumeration;
using MvvmCross.WeakSubscription;
using Xamarin.Auth;
using Android.Net;
using Android.Graphics.Drawables;
using Android.Provider;
using Android.Content;
using Android.Support.V4.Content;
using Android.Support.V4.Content.Res;
using LayoutInflater = Android.Views.LayoutInflater;
using Uri = Android.Net.Uri;

namespace Dratador.Mobile.Droid.Views.PatientHealthProfileFragments
{
    /// <summary>
    /// Hosts the fragment in content_frame of the activity that presents MainViewModel; the final
    /// true asks MvvmCross to add the transaction to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.PatientAllergiesFragment")]
    public class PatientAllergiesFragment : MvxFragment
    {

        /// <summary>
        /// Given in the constructor rather than taken from MvvmCross's own ViewModel property;
        /// every list read in this fragment goes through it.
        /// </summary>
        PatientHealthProfileViewModel _viewmodel;
        /// <summary>
        /// Token for the PatientAllergyList subscription. It is disposed before each resubscribe
        /// and in OnDestroyView, so at most one handler is live.
        /// </summary>
        private IDisposable _PatientAllergiesList;
        PatientAllergiesListCustomAdapter PatientAllergiesListAdapter;
        /// <summary>
        /// Assigned in OnViewCreated; OnResume and OnDestroyView dereference it, so they rely on
        /// that call having run first.
        /// </summary>
        MainActivity _thisActivity;
        public ListView AllergiesList;
        private TextView NoRecordsFoundText;

        public PatientAllergiesFragment(PatientHealthProfileViewModel ViewModel)
        {
            _viewmodel = ViewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflates with a null parent so the view is not attached here; the view from
            // base.OnCreateView is discarded and this binding-aware view is returned instead.
            var ignore = this.BindingInflate(Resource.Layout.fragment_patient_allergies, null);
            return ignore;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The as-cast gives null if the host is not a MainActivity, and the next lines would
            // then throw.
            _thisActivity = Activity as MainActivity;
            (Activity as MainActivity).SetCustomTitle("My Health");
            // The episode filter stays visible only while this view exists; OnDestroyView sets it
            // back to Gone.
            _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;

        }

        public override void OnResume()
        {
            base.OnResume();
            // Looked up through the activity, not this fragment's view, so it returns the first
            // view with this id anywhere in the activity's hierarchy.
            AllergiesList = _thisActivity.FindViewById<ListView>(Resource.Id.patientAllergies);

            NoRecordsFoundText = _thisActivity.FindViewById<TextView>(Resource.Id.noRecordsFoundText);

            // Without this, every resume would stack another change handler on the view model.
            _PatientAllergiesList?.Dispose();
            // Fires when the view model raises a property change for PatientAllergyList, for
            // example when the list is reassigned after loading, and rebuilds the adapter from the
            // new value.
            _PatientAllergiesList = _viewmodel.WeakSubscribe(() => _viewmodel.PatientAllergyList, (sender, eventArgs) =>
            {
                BindPatientAllergiesList();
            });
            // Covers data already loaded before the subscription existed, since no change event
            // will arrive for it.
            BindPatientAllergiesList();
        }

        /// <summary>
        /// Binds patient Allergies list 
        /// </summary>
        private void BindPatientAllergiesList()
        {
            // A null or empty list shows the empty-state text; in that branch the list's adapter
            // is not touched.
            if (_viewmodel.PatientAllergyList != null && _viewmodel.PatientAllergyList.Count > 0)
            {
                NoRecordsFoundText.Visibility = ViewStates.Gone;
                // A fresh adapter per bind captures the current list reference; the binding
                // context argument is not stored by the adapter.
                PatientAllergiesListAdapter = new PatientAllergiesListCustomAdapter(_thisActivity, BindingContext as IMvxAndroidBindingContext, _viewmodel);
                AllergiesList.Adapter = PatientAllergiesListAdapter;
            }
            else
            {
                NoRecordsFoundText.Visibility=ViewStates.Visible;
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _PatientAllergiesList?.Dispose();
            // Hides the empty-state text found in OnResume so it does not linger in the shared
            // activity layout.
            NoRecordsFoundText.Visibility= ViewStates.Gone;
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Read-only adapter over the allergy list; rows are never reused and item identity is just
        /// the position.
        /// </summary>
        public class PatientAllergiesListCustomAdapter : BaseAdapter
        {
            PatientHealthProfileViewModel _viewModel;
            private readonly LayoutInflater inflater;
            Context acontext;
            /// <summary>
            /// Captured once in the constructor, so a later reassignment of PatientAllergyList is
            /// seen only through a new adapter.
            /// </summary>
            private List<EpisodeAssessmentAllergy> patientAllergiesList;

            public PatientAllergiesListCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext, PatientHealthProfileViewModel ViewModel)
            {
                inflater = (Android.Views.LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = ViewModel;
                acontext = context;
                patientAllergiesList = _viewModel.PatientAllergyList;
            }

            /// <summary>
            /// No. of allergies to be displayed
            /// </summary>
            public override int Count
            {
                get
                {
                    if (patientAllergiesList != null)
                    {
                        // A null list reports zero rows, which keeps GetView from indexing into
                        // null.
                        return Convert.ToInt32(patientAllergiesList.Count());
                    }
                    return 0;
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }
            /// <summary>
            /// Returns the boxed position rather than the allergy object; callers get an index, not
            /// data.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            /// <summary>
            /// Set value to allergy row and its controls
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var displayItem = patientAllergiesList[position];
                // Inflates a new row on every call and ignores the recycled convertView, so each
                // row starts from the layout's defaults.
                convertView = inflater.Inflate(Resource.Layout.custom_view_patient_allergies_list_item, null);

                TextView txtAllergyTypeName = convertView.FindViewById<TextView>(Resource.Id.txtAllergyTypeName);
                TextView txtAllergyName = convertView.FindViewById<TextView>(Resource.Id.txtAllergyName);
                TextView txtFirstObservedIn = convertView.FindViewById<TextView>(Resource.Id.txtFirstObservedIn);
                TextView txtReactionName = convertView.FindViewById<TextView>(Resource.Id.txtReactionName);
                TextView txtSeverityName = convertView.FindViewById<TextView>(Resource.Id.txtSeverityName);
                TextView txtCommentName = convertView.FindViewById<TextView>(Resource.Id.txtCommentName);

                // Null or empty fields show "-NA-" instead of a blank cell; the same rule applies
                // to the next four fields.
                txtAllergyTypeName.Text = !string.IsNullOrEmpty(displayItem.AllergyTypeName) ? displayItem.AllergyTypeName : "-NA-";
                txtAllergyName.Text = !string.IsNullOrEmpty(displayItem.AllergyName) ? displayItem.AllergyName : "-NA-";
                txtReactionName.Text = !string.IsNullOrEmpty(displayItem.ReactionName) ? displayItem.ReactionName : "-NA-";
                txtSeverityName.Text = !string.IsNullOrEmpty(displayItem.SeverityName) ? displayItem.SeverityName : "-NA-";
                txtCommentName.Text = !string.IsNullOrEmpty(displayItem.Comments) ? displayItem.Comments : "-NA-";
                // FirstObservedIn holds the enum's decimal value as a string; ToString("d")
                // formats each member the same way, and a match shows that member's name. A
                // non-empty string that matches no member leaves the layout's default text.
                if (!string.IsNullOrEmpty(displayItem.FirstObservedIn))
                {
                    if (PatientAllergieObserved.NA.ToString("d") == displayItem.FirstObservedIn)
                    {
                        txtFirstObservedIn.Text = Enum.GetName(typeof(PatientAllergieObserved), PatientAllergieObserved.NA);
                    }
                    else if (PatientAllergieObserved.Current.ToString("d") == displayItem.FirstObservedIn)
                    {
                        txtFirstObservedIn.Text = Enum.GetName(typeof(PatientAllergieObserved), PatientAllergieObserved.Current);
                    }
                    else if (PatientAllergieObserved.Prior.ToString("d") == displayItem.FirstObservedIn)
                    {
                        txtFirstObservedIn.Text = Enum.GetName(typeof(PatientAllergieObserved), PatientAllergieObserved.Prior);
                    }
                }
                else
                {
                    txtFirstObservedIn.Text = "-NA-";
                }
                return convertView;
            }
        }
    }
}
