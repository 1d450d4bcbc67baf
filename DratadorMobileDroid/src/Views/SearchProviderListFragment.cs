/*
 * Shows the provider search screen for SearchProviderListViewModel, inflated with MvvmCross
 * bindings into the main activity's content frame. Once the view exists it sets the activity
 * title, finds the body-part and specialty text boxes, and shows the activity's episode filter,
 * which OnDestroyView hides again. On resume it subscribes to the view model's body-part and
 * specialty lists and caches their inner lists in fields. The two Get…Text methods turn a
 * selection into display names for the text box and view model, plus comma-separated ids, and hand
 * any exception to the view model's PostException.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Views.PatientRequestAppointmentsFragments;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// The third argument asks MvvmCross to add this fragment to the back stack, so Back returns to
    /// the previous screen.
    /// </summary>
    [MvxFragmentPresentation(typeof(Core.ViewModels.MainViewModel), Resource.Id.content_frame, true)]
    [Register ("dratador.mobile.droid.views.SearchProviderListFragment")]
    public class SearchProviderListFragment : MvxFragment<SearchProviderListViewModel>
    {
        public MainActivity _thisActivity;
        private EditText BodyParts, SpecalityEditText;
        private BodyPartRangeListDialogFragment _bodyPartRangeListDialogFragment;
        private List<ChiefComplaintBodyPart> bodypartsList;
        private PatientSpecialitySelectDialogFragment _patientSpecialitySelectDialogFragment;
        private List<Speciality> providerSpecialties;
        IDisposable _bodyparts, _providerSpecialist;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Binding inflation attaches the layout's bindings to ViewModel; the base call's
            // result is discarded in favour of this view.
            var view = this.BindingInflate(Resource.Layout.SearchProviderList, null);
            return view;
        }

        public override void OnViewCreated (View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle ("Search ProviderList");
            // Kept in a field so OnDestroyView can reach the same activity to hide the filter.
            _thisActivity = Activity as MainActivity;
            BodyParts = view.FindViewById<EditText> (Resource.Id.Body_parts);
            SpecalityEditText = view.FindViewById<EditText> (Resource.Id.Speciality_EditText);
            _thisActivity.epiosde_filter.Visibility = ViewStates.Visible;
        }

        public override void OnResume()
        {
            base.OnResume();
            
            // The null checks make each subscription only once, so later resumes reuse the stored
            // token instead of adding another handler.
            if (_bodyparts == null)
            {
                _bodyparts = ViewModel.WeakSubscribe(() => ViewModel.BodyPartList, (sender, eventArgs) =>
                {
                    // A null list is ignored, which leaves the previously cached list in place.
                    if (ViewModel.BodyPartList != null)
                    {
                        bodypartsList = ViewModel.BodyPartList.ChiefComplaintBodyPartsList;
                    }
                });
            }
            if (_providerSpecialist == null)
            {
                _providerSpecialist = ViewModel.WeakSubscribe(() => ViewModel.ProviderSpecialities, (sender, eventArgs) =>
                {
                    if (ViewModel.ProviderSpecialities != null)
                    {
                        providerSpecialties = ViewModel.ProviderSpecialities.SpecialityList;
                    }
                });
            }
        }

        public void GetBodyPartText(List<ChiefComplaintBodyPart> selectedbodyPartList)
        {
            try 
            {
                var msg = string.Empty;

                // Cleared first so an empty or null selection leaves no ids from an earlier pick.
                ViewModel.BodyPartIds = string.Empty;
                if (selectedbodyPartList != null && selectedbodyPartList.Count > 0)
                {
                    msg = selectedbodyPartList != null ? String.Join(", ", selectedbodyPartList.Select(s => s.Name).ToArray()) : string.Empty;
                    // For items (3, "Knee") and (7, "Hip"), msg becomes "Knee, Hip" and
                    // BodyPartIds becomes "3,7"; the ids use no space after the comma.
                    ViewModel.BodyPartIds = selectedbodyPartList != null ? String.Join<int>(",", selectedbodyPartList.Select(s => s.Id).ToArray()) : string.Empty;
                }
               
                BodyParts.Text = msg;
                ViewModel.BodyPartsNames = msg;
            } 
            catch (Exception e) 
            {
                // A failure here does not reach the caller, and fields assigned before the throw
                // keep their new values.
                ViewModel.PostException(e);
            }
        }

         
        public void GetProviderSpecialityText(List<Speciality> providerSpecalitiy)
        {
            try 
            {
                var msg = string.Empty;
                ViewModel.SpecialityIds = string.Empty;
                if (providerSpecalitiy != null && providerSpecalitiy.Count > 0)
                {
                    msg = providerSpecalitiy != null ? String.Join(", ", providerSpecalitiy.Select(s => s.Name).ToArray()) : string.Empty;
                    // Ids are nullable, so a null id becomes an empty entry: ids 4 and null give
                    // "4,".
                    ViewModel.SpecialityIds = providerSpecalitiy != null ? String.Join<int?>(",", providerSpecalitiy.Select(s => s.Id).ToArray()) : string.Empty;
                }
              
                SpecalityEditText.Text = msg;
                ViewModel.SpecialityNames = msg;
            } 
            catch (Exception e) 
            {
                ViewModel.PostException(e);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Undoes the Visible set in OnViewCreated so other screens start with the filter
            // hidden.
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }       
    }
}
