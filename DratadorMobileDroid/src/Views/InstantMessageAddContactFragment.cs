using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Finds a contact (the search, what it found and all contacts are bound in the layout; a contact opens its chat), starts a new group,
    /// and syncs the phone's contacts: the address book's numbers go to the view model, whose answer becomes the contacts.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, AddToBackStack = true)]
    [Register("dratador.mobile.droid.views.InstantMessageAddContactFragment")]
    public class InstantMessageAddContactFragment : MvxFragment<InstantMessageAddContactViewModel>
    {
        MainActivity _thisActivity;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_instantmessageaddcontact, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("Add Contact");
            view.FindViewById<View>(Resource.Id.im_new_group).Click += (s, e) => Task.Run(async () => await ViewModel.NavigateToCreatingNewGroup());
            view.FindViewById<View>(Resource.Id.im_sync_contacts).Click += SyncContacts_Click;
        }

        async void SyncContacts_Click(object sender, EventArgs e)
        {
            if (!_thisActivity.CheckContactsPermissions())
                return;
            var numbers = new List<string>();
            using (var cursor = _thisActivity.ContentResolver.Query(ContactsContract.CommonDataKinds.Phone.ContentUri, new[] { ContactsContract.CommonDataKinds.Phone.Number }, null, null, null))
                while (cursor != null && cursor.MoveToNext())
                    numbers.Add(cursor.GetString(0));
            await ViewModel.PostDeviceContacts(numbers);
        }
    }
}
