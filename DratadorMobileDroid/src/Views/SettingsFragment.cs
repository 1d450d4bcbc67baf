/*
 * Shows the settings screen with a logout button. While it is shown, the activity's patient bottom
 * menu and radial menu are hidden, and OnDestroyView shows them again. The logout button only
 * calls the view model's LogoutMenuCliked. The teardown happens later, in OnPause: if the view
 * model's IsLogOutSelected is true, every back-stack entry is popped, the activity is finished and
 * the flag is reset.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Extensions;
using Android.Graphics;
using Android.Provider;
using Dratador.Mobile.Core.Model;
using Android.Media;
using Refractored.Controls;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Droid.Activities;
using Android.Support.V4.App;

namespace Dratador.Mobile.Droid.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, int.MinValue, int.MinValue, int.MinValue, int.MinValue, int.MinValue)]
	[Register("dratador.mobile.droid.views.SettingsFragment")]
	public class SettingsFragment : MvxFragment<SettingsViewModel>
	{
        /// <summary>
        /// Kept so OnDestroyView can restore the menus hidden in OnViewCreated.
        /// </summary>
        public MainActivity _thisActivity = null;
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			return this.BindingInflate(Resource.Layout.Fragment_Settings, null);
		}

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("Settings");
            _thisActivity = Activity as MainActivity;
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Gone;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Gone;

            var settingLogoutBtn = view.FindViewById<Button>(Resource.Id.settingLogoutBtn);
            settingLogoutBtn.Click -= SettingLogoutBtn_Click;
            settingLogoutBtn.Click += SettingLogoutBtn_Click;

            if (Constants.IsPatientLogin)
            {
                _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
            }
            
        }

        public override void OnPause()
        {
            base.OnPause();
            // Logout is acted on at pause time, so the teardown runs as this fragment leaves the
            // screen.
            if (ViewModel.IsLogOutSelected == true)
            {
                ClearingAllBackstackCounts();
            }
        }

        private void SettingLogoutBtn_Click(object sender, EventArgs e)
        {
            ViewModel.LogoutMenuCliked();
        }


        //Clear all views in backstack and close the activity
        private void ClearingAllBackstackCounts()
        {
            FragmentManager fm = Activity.SupportFragmentManager;

            int backStackCount = Activity.SupportFragmentManager.BackStackEntryCount;
            // The count is read once before the loop; each entry is popped inclusively by its id,
            // and the activity is finished afterwards.
            for (int i = 0; i < backStackCount; i++)
            {
                int backStackId = Activity.SupportFragmentManager.GetBackStackEntryAt(i).Id;
                fm.PopBackStack(backStackId, FragmentManager.PopBackStackInclusive);
            }
            Activity.Finish();
            // Reset so a later pause does not repeat the teardown.
            ViewModel.IsLogOutSelected = false;

        }

        public override void OnStop()
        {
            base.OnStop();
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Undoes the hiding done in OnViewCreated, so other screens get the menus back.
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Visible;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Visible;
        }


    }
}
