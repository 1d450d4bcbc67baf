/*
 * Hosts the assessments screen bound to AssesmentsViewModel, sets the MainActivity title and
 * routes bottom-navigation taps to view-model actions. The dictation item passes
 * MainActivity.ScheduleItem and does nothing while that item is null. The super-billing item
 * always calls SuperBillingClick.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Android.Support.Design.Widget;
using Dratador.Mobile.Droid.Extensions;
using Uri = Android.Net.Uri;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// MvvmCross presents this fragment in master_detail_content of the MainViewModel host and adds
    /// it to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.master_detail_content, true)]
    [Register("dratador.mobile.droid.views.AssesmentsFragment")]
    public class AssesmentsFragment : MvxFragment<AssesmentsViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_assesments, null);
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (this.Activity as MainActivity).SetCustomTitle("Assesments");
            var bottomNavigation = view.FindViewById<BottomNavigationView>(Resource.Id.bottom);
            // The handler is attached to the view created in this call. Item ids not listed fall
            // through the switch and do nothing.
            bottomNavigation.NavigationItemSelected += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.navigationOIGID:
                        if ((this.Activity as MainActivity).ScheduleItem != null)
                        {
                            ViewModel.DictationRecordClick((this.Activity as MainActivity).ScheduleItem);
                        }
                        break;
                    case Resource.Id.navigationSuperBillingID:
                        ViewModel.SuperBillingClick();
                        break;
                }
            };
        }
    }
}
