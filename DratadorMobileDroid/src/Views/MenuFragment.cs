/*
 * Shows the signed-in user's name and profile picture in the navigation drawer menu, and closes
 * the drawer or ends the activity when the view model asks. OnViewCreated wires the picture button
 * and the host activity's drawer-opened event. OnStart and OnStop pair the view model's CloseMenu
 * subscription. OnResume loads the picture from a file cache and fetches it through the view model
 * when no file exists for the current photo name. View updates from events and background work are
 * posted with RunOnUiThread.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Refractored.Controls;
using System;
using System.IO;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel),
  Resource.Id.navigation_frame, false)]
    [Register("dratador.mobile.droid.views.MenuFragment")]
    public class MenuFragment : MvxFragment<MenuViewModel>
    {
        /// <summary>
        /// Photo name last bound, taken from the user's ProfilePhoto and used as the file name
        /// inside the profile picture folder.
        /// </summary>
        private string profilePicName = string.Empty;
        private CircleImageView PicSelectionBtn;
        private IDisposable _memberProfilePhoto;
        TextView username;
        public MenuFragment()
        { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // BindingInflate attaches the layout's bindings to MenuViewModel; the null root leaves
            // layout parameters to the fragment container.
            var view = this.BindingInflate(Resource.Layout.menu_fragment, null);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // View is the root returned by OnCreateView, so these lookups work only after
            // inflation. Removing the drawer handler before adding it keeps a single subscription
            // when the view is recreated.
            username = View.FindViewById<TextView>(Resource.Id.username);
            var userrole = View.FindViewById<TextView>(Resource.Id.user_role);
            PicSelectionBtn = View.FindViewById<CircleImageView>(Resource.Id.imageBtn);
            PicSelectionBtn.Click += PicSelectionBtn_Click;
            if (UserAccount.User != null)
            {
                username.Text = UserAccount.User.DisplayName;
            }
            ((MainActivity)Activity).OnMenuDrawerOpenedEvent -= OnDrawerOpenedKeyEvent;
            ((MainActivity)Activity).OnMenuDrawerOpenedEvent += OnDrawerOpenedKeyEvent;
        }

        /// <summary>
        /// With no signed-in user nothing changes. Otherwise the name is refreshed, and a user
        /// without a photo name gets the bitmap cleared so the placeholder background shows. A user
        /// with a photo keeps whatever BindUserProfilePhoto last set.
        /// </summary>
        private void OnDrawerOpenedKeyEvent(object sender, string e)
        {
            var user = UserAccount.User;
            if (user == null) return;
            Activity.RunOnUiThread(new Action(() =>
            {
                username.Text = user.DisplayName;
            }));
            if (string.IsNullOrEmpty(user.ProfilePhoto))
            {
                Activity.RunOnUiThread(new Action(() =>
                {
                    PicSelectionBtn.SetImageBitmap(null);
                    PicSelectionBtn.SetBackgroundResource(Resource.Drawable.user_placeholder);
                }));
            }
        }

        private void PicSelectionBtn_Click(object sender, EventArgs e)
        {
            // The view model call runs on a pool thread and is not awaited, so the drawer closes
            // at once.
            Task.Run(() =>
            {
                ViewModel.ProfileImagelClick();
            });
            ((MainActivity)Activity)._drawerLayout.CloseDrawers();
        }

        public override void OnStart()
        {
            base.OnStart();
            // Paired with the removal in OnStop, so close requests are handled only while the
            // fragment is started.
            ViewModel.CloseMenu += OnCloseMenu;
        }

        public override void OnStop()
        {
            base.OnStop();
            ViewModel.CloseMenu -= OnCloseMenu;
        }

        private void OnCloseMenu(object sender, EventArgs e)
        {
            // On logout, each back stack entry counted here is popped inclusively, the activity is
            // finished, and the flag is reset so a later close counts as a plain drawer close. The
            // drawer is closed in both cases.
            if (ViewModel.IsLogOutSelected)
            {
                var manager = Activity.SupportFragmentManager;
                var count = Activity.SupportFragmentManager.BackStackEntryCount;
                for (int i = 0; i < count; ++i)
                {
                    var id = Activity.SupportFragmentManager.GetBackStackEntryAt(i).Id;
                    manager.PopBackStack(id, Android.Support.V4.App.FragmentManager.PopBackStackInclusive);
                }
                Activity.Finish();
                ViewModel.IsLogOutSelected = false;
            }
            (Activity as MainActivity)?.CloseDrawerMenu();
        }

        public bool OnNavigationItemSelected(IMenuItem menuItem)
        {
            return true;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Runs on every resume, so a photo name changed while paused is picked up when the
            // menu returns.
            BindUserProfilePhoto();
        }

        public void BindUserProfilePhoto()
        {
            if (UserAccount.User != null &&
                !string.IsNullOrEmpty(UserAccount.User.ProfilePhoto))
            {
                profilePicName = UserAccount.User.ProfilePhoto;
                string filePath = System.IO.Path.Combine(FileAccessHelper.GetProfilePicFolderPath(), profilePicName);

                if (!System.IO.File.Exists(filePath))
                {
                    // The folder is emptied before downloading, so it holds at most the latest
                    // photo. The early return skips the local read below.
                    Task.Run(async () =>
                    {
                        var files = Directory.GetFiles(FileAccessHelper.GetProfilePicFolderPath(), "*");
                        if (files.Length > 0)
                        {
                            for (int i = 0; i < files.Length; i++)
                            {
                                File.Delete(files[i]);
                            }
                        }
                        await ViewModel.LoadMemberProfilePhoto();
                        if (ViewModel.ProfilePhotoContent != null)
                        {
                            // ProfilePhotoContent is base64 text; invalid text throws inside this
                            // task, so nothing is written or shown. The file is saved under the
                            // current name, so the next resume reads it locally.
                            byte[] imageBytes = Convert.FromBase64String(ViewModel.ProfilePhotoContent);
                            System.IO.File.WriteAllBytes(filePath, imageBytes);
                            Activity.RunOnUiThread(new Action(() =>
                            {
                                using (var bitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length))
                                {
                                    PicSelectionBtn.SetImageBitmap(bitmap);
                                }
                            }));
                        }
                    });
                    return;
                }
                using (var stream = new FileStream(filePath, FileMode.Open,
                    FileAccess.Read))
                {
                    using (var reader = new BinaryReader(stream))
                    {
                        // A zero-length file is treated as no photo and shows the placeholder.
                        if ((int)stream.Length > 0)
                        {
                            var bytes = reader.ReadBytes((int)stream.Length);
                            using (var decodedByte = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length))
                            {
                                Activity.RunOnUiThread(new Action(() =>
                                {
                                    PicSelectionBtn.SetImageBitmap(decodedByte);
                                }));
                            }
                        }
                        else
                        {
                            Activity.RunOnUiThread(new Action(() =>
                            {
                                PicSelectionBtn.SetImageBitmap(null);
                                PicSelectionBtn.SetBackgroundResource(Resource.Drawable.user_placeholder);
                            }));
                        }
                    }
                }
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _memberProfilePhoto?.Dispose();
            // Unhooks the handlers attached in OnViewCreated so the activity stops calling into a
            // destroyed view.
            PicSelectionBtn.Click -= PicSelectionBtn_Click;
            ((MainActivity)Activity).OnMenuDrawerOpenedEvent -= OnDrawerOpenedKeyEvent;
        }
    }
}
