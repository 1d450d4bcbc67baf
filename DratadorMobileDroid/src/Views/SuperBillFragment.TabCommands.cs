/*
 * Handles stepping between super bill sections in the fragment's view pager. Each step saves the
 * current section, stores the new index in selectedTab and then, on the UI thread, updates the
 * title and the pager. Moving forward into the ReComanded section also resets the treatment
 * summary toggle to selected codes, hides and clears its search, and rebinds the adapter. Entering
 * the XRayCode section clears any search text and rebinds all codes. Both handlers are async void,
 * so callers are not told when the save or the switch has finished.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Refractored.Controls;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.CustomControls;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Provider;
using Java.IO;
using Android.Media;
using MvvmCross;
using Java.Util;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Droid.Views
{
    public partial class SuperBillFragment : MvxFragment<SuperBillViewModel> 
    {
       
        private async void SuperBillPreviousTabTappedCommand(int nextTab)
        {
            // The save completes before selectedTab changes, so anything that reads selectedTab
            // during the save still sees the section being left.
            await this.SaveSuperBillSection(false);

            // The argument becomes the new index. It must be a valid index into
            // SuperBillSectionsList, or the title lookup below throws.
            selectedTab = nextTab;
            _thisActivity.RunOnUiThread(() =>
            {
                superBillTitle.Text = ViewModel.SuperBillSections.SuperBillSectionsList[selectedTab].Name;

                // Passing true makes the pager animate to the page rather than jump to it.
                viewPagerSuperBill.SetCurrentItem(selectedTab, true);

            });
        }

        private async void SuperBillNextTabTappedCommand(int previousTab)
        {
            await this.SaveSuperBillSection(false);
            selectedTab = previousTab;
            _thisActivity.RunOnUiThread(() =>
            {
                superBillTitle.Text = ViewModel.SuperBillSections.SuperBillSectionsList[selectedTab].Name;

                viewPagerSuperBill.SetCurrentItem(selectedTab, true);

                if (ViewModel.SuperBillSections.SuperBillSectionsList[selectedTab].Id == (int)SuperbillTabs.ReComanded)
                {
                    // Puts the treatment summary into selected-codes mode. The three toggle
                    // buttons below are restyled to match: the active one is white on blue and the
                    // other two are blue on white.
                    VisitTreatmentSummaryTab = (int)VisitTreatmenSummaryCPTCodes.SelectedCPTCodes;

                    TreatmentSummarySelectedCptCodes.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                    TreatmentSummarySelectedCptCodes.SetBackgroundColor(Android.Graphics.Color.ParseColor("#5C88D9"));

                    TreatmentSummaryPreviousCptCodes.SetTextColor(Android.Graphics.Color.ParseColor("#5C88D9"));
                    TreatmentSummaryPreviousCptCodes.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));

                    TreatmentSummaryAllCptCodes.SetTextColor(Android.Graphics.Color.ParseColor("#5C88D9"));
                    TreatmentSummaryAllCptCodes.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FFFFFF"));

                    TreatmentSummarySearchLayout.Visibility = ViewStates.Gone;

                    // The search box is cleared only when it holds text.
                    if(!string.IsNullOrEmpty(TreatmentSummarySearchText.Text))
                    {
                        TreatmentSummarySearchText.Text = string.Empty;
                    }

                    adapter.BindSelectedCPTCodes();

                }

                if (ViewModel.SuperBillSections.SuperBillSectionsList[selectedTab].Id == (int)SuperbillTabs.XRayCode)
                {
                    // All X-ray codes are rebound only when a search term was present. With an
                    // empty search box, the list is left as it is.
                    if (!string.IsNullOrEmpty(XRayCodesSearchText.Text))
                    {
                        XRayCodesSearchText.Text = string.Empty;

                        adapter.BindXRayAllCodes();
                    }
                }
            });
        }
    }
}
