/*
 * Shows the draft detail screen, bound to DraftDetailViewModel, inside the main activity's content
 * frame, and sets the title and the toolbar. For patient logins it also hides the episode filter.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// The third argument adds this fragment to the back stack, so back returns to the previous
    /// content; Register fixes the Java class name.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.DraftDetailFragment")]
    public class DraftDetailFragment : MvxFragment<DraftDetailViewModel>
    {
        public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Inflated with the binding-aware inflater and no parent, so the MvvmCross bindings in
            // draft_detail attach to this fragment's view model.
            return this.BindingInflate(Resource.Layout.draft_detail, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("Draft Detail");
            (Activity as MainActivity).AddToolbarControls(12345);
            if (Constants.IsPatientLogin)
            {
                (Activity as MainActivity).epiosde_filter.Visibility = ViewStates.Gone;
            }
        }
    }
}
