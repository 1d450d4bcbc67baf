/*
 * Shows the inbox detail screen. It inflates its layout with MvvmCross bindings against
 * InboxDetailViewModel, then sets the host MainActivity's title. For patient logins, it also hides
 * the activity's filter view.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Shown in the content_frame of the MainViewModel host activity and added to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.InboxDetailFragment")]
    public class InboxDetailFragment : MvxFragment<InboxDetailViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_inboxdetail, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (this.Activity as MainActivity).SetCustomTitle("Inbox Detail");
            // Only patient logins hide the filter; for other logins it keeps whatever visibility
            // it already had.
            if (Constants.IsPatientLogin)
            {
                (this.Activity as MainActivity).epiosde_filter.Visibility = ViewStates.Gone;
            }
        }
    }
}
