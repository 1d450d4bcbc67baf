using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// The chat list: the member's contacts and groups (bound in the layout); a contact opens its chat, and the screen leads to the calls and to adding a contact.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, AddToBackStack = true)]
    [Register("dratador.mobile.droid.views.InstantMessageContactFragment")]
    public class InstantMessageContactFragment : MvxFragment<InstantMessageContactViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_instantmessagecontact, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("Chats");
            view.FindViewById<ListView>(Resource.Id.im_contact_list).ItemClick += (s, e) =>
                Task.Run(async () => await ViewModel.NavigateToChat(ViewModel.ChatUsers[e.Position]));
            view.FindViewById<View>(Resource.Id.im_calls_click).Click += (s, e) => Task.Run(async () => await ViewModel.NavigateToCalls());
            view.FindViewById<View>(Resource.Id.im_add_contact).Click += (s, e) => Task.Run(async () => await ViewModel.NavigateToAddContact());
        }
    }
}
