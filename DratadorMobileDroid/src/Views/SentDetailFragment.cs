/*
 * Shows the sent-item detail screen for SentDetailViewModel, inflated with MvvmCross bindings from
 * the SentPage layout into the main activity's content frame. After the view is built it sets the
 * activity title and, for patient logins, hides the activity's episode filter.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Dratador.Mobile.Droid.Views
{
    [MvxFragmentPresentation(typeof(Core.ViewModels.MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.SentDetailFragment")]
    public class SentDetailFragment : MvxFragment<SentDetailViewModel>
    {
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.SentPage, null);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("Sent Detail");
            // Non-patient logins leave the filter's visibility untouched, so whatever an earlier
            // screen set stays in effect.
            if (Dratador.Mobile.Core.Utility.Constants.IsPatientLogin)
                (Activity as MainActivity).epiosde_filter.Visibility = ViewStates.Gone;
        }
    }
}
