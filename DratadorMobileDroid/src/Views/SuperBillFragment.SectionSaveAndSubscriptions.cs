/*
 * Saves the super bill section on the current tab and keeps the fragment's pager and lists in step
 * with the view model. SubscribeViewModelPropertyEvents registers weak property-change handlers on
 * the view model. Each handler is stored in a field that is filled only while it is null, so
 * repeated calls add no duplicates. The SuperBillSections handler builds the pager adapter that
 * the other handlers and SaveSuperBillSection call into, and several handlers guard against that
 * adapter still being null. SaveSuperBillSection finds the tab's section by comparing its name
 * with SuperBillingSectionList names, then hands the save to the adapter with the save-all flag
 * set on it.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Text;
using Android.Views;
using Android.Widget;
using MvvmCross;
using MvvmCross.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using MvvmCross.WeakSubscription;
using Refractored.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.Superbill;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views
{
    public partial class SuperBillFragment : MvxFragment<SuperBillViewModel>
    {
        /// <summary>
        /// A section is saved only when its OrderNo equals selectedTab, and its name is normalised
        /// before the comparison. For example, "Treatment Plan" becomes "TreatmentPlan" and matches
        /// that enum name. When SaveAllSection is false, the first save ends the loop. When it is
        /// true, the loop goes on through the remaining sections, but it still saves only those
        /// whose OrderNo equals selectedTab.
        /// </summary>
        public async Task SaveSuperBillSection(Boolean SaveAllSection = false)
        {
            adapter.isSaveAll = SaveAllSection;
            foreach (SuperBillSections section in ViewModel.SuperBillSections.SuperBillSectionsList)
            {
                // OrderNo values come from updateSuperBillSectionOrderNo, which numbers sections
                // from 0. This lets them be compared directly with the tab index.
                if (selectedTab == section.OrderNo)
                {
                    if (section.Name.Replace(" ", "") == SuperBillingSectionList.Diagnosis.ToString())
                    {
                        await adapter.SaveDiagnosis();
                        if (!SaveAllSection)
                            break;
                    }

                    if (section.Name.Replace(" ", "") == SuperBillingSectionList.TreatmentPlan.ToString())
                    {
                        await adapter.SaveTreatmentPlan();
                        if (!SaveAllSection)
                            break;
                    }

                    if (section.Name.Replace(" ", "") == SuperBillingSectionList.Diagnostictest.ToString())
                    {
                        await adapter.saveDiagnosisTest();
                        if (!SaveAllSection)
                            break;
                    }

                    if (section.Name.Replace(" ", "") == SuperBillingSectionList.WorkStatus.ToString())
                    {
                        await adapter.SaveWorkStatus();
                        if (!SaveAllSection)
                            break;
                    }

                    if (section.Name.Replace(" ", "") == SuperBillingSectionList.VisitActivity.ToString())
                    {
                        await adapter.SaveVisitActivityTreatmentSummary();
                        if (!SaveAllSection)
                            break;
                    }

                    // XRay strips hyphens rather than spaces, so a name like "X-Ray" matches.
                    // Notes below is compared unchanged.
                    if (section.Name.Replace("-", "") == SuperBillingSectionList.XRay.ToString())
                    {
                        await adapter.SaveXray();
                        if (!SaveAllSection)
                            break;
                    }

                    if (section.Name == SuperBillingSectionList.Notes.ToString())
                    {
                        await adapter.SaveNotes();
                        if (!SaveAllSection)
                            break;
                    }

                    if (section.Name.Replace(" ", "") == SuperBillingSectionList.ExistingDiagnosisAndProgress.ToString())
                    {
                        await adapter.SaveExistingDiagnosisAndProgress();
                        if (!SaveAllSection)
                            break;
                    }

                }
            }
            // This runs after the awaited save completes, which returns the adapter to
            // single-section mode for later saves.
            adapter.isSaveAll = false;
        }


        /// <summary>
        /// Sets each OrderNo to the item's position in the list, starting at 0. For example, the
        /// list [Notes, Diagnosis, XRay] gets 0, 1, 2. SaveSuperBillSection and
        /// SubscribeSuperbillSection both rely on these numbers. An empty list changes nothing.
        /// </summary>
        public void updateSuperBillSectionOrderNo(List<SuperBillSections> superBillingSectionList)
        {
            int _count = 0;
            foreach (SuperBillSections item in superBillingSectionList)
            {
                item.OrderNo = _count;
                _count++;
            }
        }

        /// <summary>
        /// WeakSubscribe returns a subscription token, and in MvvmCross the weak subscription stays
        /// active only while that token is referenced. Storing each token in a field keeps it
        /// alive, and the null checks stop a second call from registering the same handler twice.
        /// </summary>
        public void SubscribeViewModelPropertyEvents()
        {
            // This subscription is the one that creates the adapter, which the other handlers
            // depend on.
            if (_superbillingsection == null)
            {
                SubscribeSuperbillSection();
            }
            if (_PagerAdapter == null)
            {
                _PagerAdapter = ViewModel.WeakSubscribe(() => ViewModel.PatientDemographics, (sender, eventArgs) =>
                {
                    adapter?.BindDemographic();
                });
            }

            if (_diagnosisSection == null)
            {
                _diagnosisSection = ViewModel.WeakSubscribe(() => ViewModel.ChiefComplaintBodyParts, (sender, eventArgs) =>
                {
                    adapter.BindDiagnosisListView();
                });
            }

            if (_specialistMemberList == null)
            {
                _specialistMemberList = ViewModel.WeakSubscribe(() => ViewModel.SpecialistMemberList, (sender, eventArgs) =>
                {
                    adapter.treatmentPlanDialogFragment.LoadDataToListView();
                });
            }

            if(_grouptreatmentSurgeries == null)
            {
                // Both the selected and the updated grouped surgery lists rebind the same CPT code
                // view, so a change to either one refreshes it.
                _grouptreatmentSurgeries = ViewModel.WeakSubscribe(() => ViewModel.SelectedGroupedSurgeryLists, (sender, eventArgs) =>
                {
                    adapter?.BindSelectedCPTCodes();
                });
            }
            if (_groupSurgeryUpdatedLists == null)
            {
                _groupSurgeryUpdatedLists = ViewModel.WeakSubscribe(() => ViewModel.GroupedSurgeryUpdatedLists, (sender, eventArgs) =>
                {
                    adapter?.BindSelectedCPTCodes();
                });
            }

            if (_xraySurgeries == null)
            {
                // A change to XRaySurgeries rebinds the X-ray list on the adapter, if the adapter
                // exists.
                _xraySurgeries = ViewModel.WeakSubscribe(() => ViewModel.XRaySurgeries, (sender, eventArgs) =>
                {
                    adapter?.BindXRayListView();
                });
            }

              

            if (_workStatus == null)
            {
                // A change to the work state reloads both the work status and the notes pages.
                _workStatus = ViewModel.WeakSubscribe(() => ViewModel.SupBillWorkState, (sender, eventArgs) =>
                {
                      adapter.LoadExistigWorkStatus();
                      adapter.LoadExistingNotes();
                  
                });
            }

            if (_recommendedTreatmentPlan == null)
            {
                // Rebinds the recommended treatment plan whenever the planned appointments change.
                _recommendedTreatmentPlan = ViewModel.WeakSubscribe(() => ViewModel.SuperBillPlannedAppointments, (sender, eventArgs) =>
                {
                    adapter.BindExistingRecommendedTreatmentPlan();

                });
            }

            if (_problems == null)
            {
                _problems = ViewModel.WeakSubscribe(() => ViewModel.Problems, (sender, eventArgs) =>
                {
                    // Refreshes the diagnosis dialog's list only once the adapter has been
                    // created.
                    if (adapter != null)
                        diagnosisDialogFragment.LoadDataToDDListView();
                });
            }
            if (_diagnostictest == null)
            {
                _diagnostictest = ViewModel.WeakSubscribe(() => ViewModel.GroupedChiefComplaintBodyParts, (sender, eventArgs) =>
                {
                    adapter?.BindDiagnosisTestView();
                });
            }

            if (_existingDiagnosisCode == null)
            {
                _existingDiagnosisCode = ViewModel.WeakSubscribe(() => ViewModel.ExistingSuperBillDiagnosisCode, (sender, eventArgs) =>
                {
                    adapter?.BindExistingDiagnosisCodeView();
                });
            }

            if (_existingDiagnosisCodeProgressList == null)
            {
                // The original and the updated existing-diagnosis-and-progress lists both rebind
                // the same view.
                _existingDiagnosisCodeProgressList = ViewModel.WeakSubscribe(() => ViewModel.SupBIllExistingDiagnosisAndProgress, (sender, eventArgs) =>
                {
                    adapter?.BindExistingDiagnosisAndProgressView();
                });
            }
            if (_existingDiagnosisCodeProgressUpdatedList == null)
            {
                _existingDiagnosisCodeProgressUpdatedList = ViewModel.WeakSubscribe(() => ViewModel.SupBIllUpdatedExistingDiagnosisAndProgress, (sender, eventArgs) =>
                {
                    adapter?.BindExistingDiagnosisAndProgressView();
                });
            }
               
        }

   

        /// <summary>
        /// Runs every time SuperBillSections changes. Each run rebuilds the pager, its tabs and the
        /// title from the new section list.
        /// </summary>
        private void SubscribeSuperbillSection()
        {
            _superbillingsection = ViewModel.WeakSubscribe(() => ViewModel.SuperBillSections, (sender, eventArgs) =>
            {
                viewPagerSuperBill = _thisActivity.FindViewById<ViewPager>(Resource.Id.viewPagerSuperBill);
                // A new SamplePagerAdapter replaces the previous one, so the pages are built from
                // the current sections. It is given this fragment so it can call back into it.
                adapter = new SamplePagerAdapter(_thisActivity, this);
                viewPagerSuperBill.Adapter = adapter;
                // Tabs are linked to the pager again after its adapter is replaced.
                tabLayout.SetupWithViewPager(viewPagerSuperBill);
                // Removing the handler before adding it keeps exactly one PageSelected handler
                // attached, even though this code runs on every change.
                viewPagerSuperBill.PageSelected -= ViewPagerSuperBill_PageSelected;
                viewPagerSuperBill.PageSelected += ViewPagerSuperBill_PageSelected;
                // Sorting by OrderNo makes list index match tab order. A null list stays null.
                ViewModel.SuperBillSections.SuperBillSectionsList = ViewModel.SuperBillSections.SuperBillSectionsList?.OrderBy(section => section.OrderNo).ToList(); ;
                // The section count is used as the upper page bound, or 0 when there is no list.
                viewPagerPositionMax = ViewModel.SuperBillSections.SuperBillSectionsList?.Count ?? 0;

                if(ViewModel.SuperBillSections.SuperBillSectionsList != null && ViewModel.SuperBillSections.SuperBillSectionsList.Count >0)
                {
                    // The title shows the first section in the sorted order, which is the one with
                    // the lowest OrderNo.
                    superBillTitle.Text = ViewModel.SuperBillSections.SuperBillSectionsList[0].Name;
                }
            });
        } 
    }
}
