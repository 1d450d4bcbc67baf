/*
 * Shows the patient's social history screen in the main activity's content frame, inflating its
 * layout with MvvmCross bindings and setting the activity title to "My Health".
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using System.Linq.Expressions;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views.PatientHealthProfileFragments
{
    [MvxFragmentPresentation(activityHostViewModelType: typeof(MainViewModel), fragmentContentId: Resource.Id.frameLayoutmain, addToBackStack: true, popBackStackImmediateFlag: MvxPopBackStack.Inclusive)]
    [Register("dratador.mobile.droid.views.SocialHxFragment")]
    public class SocialHxFragment : MvxFragment
    {
        private PatientHealthProfileViewModel _viewmodel;
        /// <summary>
        /// The parameterless constructor lets Android re-create the fragment by itself, in which
        /// case no view model is stored.
        /// </summary>
        public SocialHxFragment()
        {
        }

        /// <summary>
        /// Used when the caller supplies the view model, which is kept in _viewmodel.
        /// </summary>
        public SocialHxFragment(PatientHealthProfileViewModel viewmodel)
        {
            this._viewmodel = viewmodel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The null root keeps the bound layout unattached until the fragment manager adds it.
            return this.BindingInflate(Resource.Layout.fragment_social_history, null);
        }


        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // The host must be a MainActivity; any other host makes the cast yield null and the
            // title call throw.
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("My Health");

        }       
    }
}
