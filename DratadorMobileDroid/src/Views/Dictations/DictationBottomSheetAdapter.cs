/*
 * Fills the provider list of the dictation filter bottom sheet with one checkbox row per provider
 * name. Each row is labelled with how many dictations in the view model's bound list belong to
 * that provider. Checking or unchecking a row writes the selection back in three places: the
 * IsSelected flag of that provider's first dictation, the list-view fragment's SelectedProviders
 * list, and its running DictationFileCounts total. After each change the sheet's result button
 * text is rebuilt from that total, so the adapter and the two fragments passed in share this
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.Dictations
{
    public class DictationBottomSheetAdapter : BaseAdapter
    {
        private readonly LayoutInflater inflater;
        Context context;
        /// <summary>
        /// Provider names shown as rows; a row's position is its index into this list, and a null
        /// list gives zero rows.
        /// </summary>
        List<string> _providerNames;
        DictationListViewModel _viewModel;
        DictationBottomSheetFragment _dictationBottomSheetFragment;
        /// <summary>
        /// Holds the selection state (SelectedProviders, DictationFileCounts,
        /// PreviousProviderSelectedItem) that this adapter updates and the bottom sheet reads.
        /// </summary>
        DictationListViewFragment _dictationListViewFragment;
        int counts;

        public DictationBottomSheetAdapter(Context context, List<string> providerNames, DictationListViewModel viewModel, DictationBottomSheetFragment dictationBottomSheetFragment, DictationListViewFragment dictationListViewFragment)
        {
            this.context = context;
            _providerNames = providerNames;
            _viewModel = viewModel;
            _dictationBottomSheetFragment = dictationBottomSheetFragment;
            _dictationListViewFragment = dictationListViewFragment;
            this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        #region Bottom DropDown List count items

        public override int Count => _providerNames != null ? _providerNames.Count : 0;

        #endregion

        #region  Select the item position and bound the dropdown list

        /// <summary>
        /// Items are identified only by their row index; GetItem returns the boxed position rather
        /// than the provider name.
        /// </summary>
        public override long GetItemId(int position) => position;

        public override Java.Lang.Object GetItem(int position) => position;

        public override int GetItemViewType(int position) => position;

        #endregion

        #region POPUP Dictation ID and file Path and select the CheckBox item Names

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A fresh row is inflated on every call and convertView is ignored, so each row gets
            // its own checkbox with no handlers left over from an earlier binding.
            convertView = inflater.Inflate(Resource.Layout.DictationBottomsheetListItem, null);
            var providerNames = _providerNames[position].ToString();
            // Counts dictations whose AppointmentProvider equals this row's name; for example,
            // three dictations for "A" give the label "A (3)". The count is captured here and
            // reused by the handler, so later changes to the list do not change what a toggle adds
            // or subtracts.
            var DicationCount = _viewModel.DictationListToBind.Where(b => b.AppointmentProvider.Equals(providerNames)).Count();

            var dictationSearchProviderName = convertView.FindViewById<CheckBox>(Resource.Id.dictationSearchProviderName);
            dictationSearchProviderName.Text = _providerNames[position] + " " + "(" + DicationCount.ToString() + ")";

            // Selection for a provider is stored only on its first matching dictation, so that one
            // entry decides whether the row starts checked.
            var data = _viewModel.DictationListToBind.Where(b => b.AppointmentProvider.Equals(_providerNames[position])).FirstOrDefault();

            // Checked is restored before the handler is attached below, so restoring a row does
            // not fire the handler and add its count a second time.
            if (data != null && data.IsSelected == true)
            {
                dictationSearchProviderName.Checked = data.IsSelected;
            }

            dictationSearchProviderName.CheckedChange -= (checksender, evg) => { DictationSearchProviderName_CheckedChange(checksender, evg, dictationSearchProviderName.Text, DicationCount, _providerNames[position], _viewModel.DictationListToBind); };
            // The lambda captures the row's position, its count and the view model's list, so the
            // handler knows which provider this row stands for.
            dictationSearchProviderName.CheckedChange += (checksender, evg) => { DictationSearchProviderName_CheckedChange(checksender, evg, dictationSearchProviderName.Text, DicationCount, _providerNames[position], _viewModel.DictationListToBind); };


            return convertView;
        }

        #endregion

        #region Bottom Sheet DropDown List Check Change Event

        /// <summary>
        /// Toggles one provider in the list-view fragment's filter state. Checking adds the
        /// provider once to SelectedProviders, creating the list if it is null, and adds its
        /// dictation count. Unchecking removes it and subtracts the count: checking "A" (3) then
        /// "B" (2) gives 5, and unchecking "A" leaves 2. Nothing happens if no dictation has that
        /// provider.
        /// </summary>
        private void DictationSearchProviderName_CheckedChange(object checksender, CompoundButton.CheckedChangeEventArgs evg, string text, int DicationCount, string providerName, List<Dictation> dictationListToBind)
        {

            var dictationlist = dictationListToBind.Where(d => d.AppointmentProvider.Equals(providerName)).FirstOrDefault();

            if (dictationlist != null)
            {
                if (evg.IsChecked)
                {
                    _dictationListViewFragment._thisActivity.RunOnUiThread(() =>
                       {
                           dictationlist.IsSelected = evg.IsChecked;
                           _dictationListViewFragment.PreviousProviderSelectedItem = providerName;
                           _dictationListViewFragment.DictationFileCounts = _dictationListViewFragment.DictationFileCounts + DicationCount;
                           if (_dictationListViewFragment.SelectedProviders == null)
                           {
                               _dictationListViewFragment.SelectedProviders = new List<string>();
                               _dictationListViewFragment.SelectedProviders.Add(providerName);
                           }
                           else
                           {
                               if (_dictationListViewFragment.SelectedProviders.Contains(providerName) == false)
                                   _dictationListViewFragment.SelectedProviders.Add(providerName);
                           }
                       });
                }
                else
                {
                    _dictationListViewFragment._thisActivity.RunOnUiThread(() =>
                    {
                        dictationlist.IsSelected = evg.IsChecked;
                        // Unchecking any row clears PreviousProviderSelectedItem, even if other
                        // providers stay checked.
                        _dictationListViewFragment.PreviousProviderSelectedItem = null;
                        _dictationListViewFragment.DictationFileCounts = _dictationListViewFragment.DictationFileCounts - DicationCount;
                        if (_dictationListViewFragment.SelectedProviders != null)
                        {
                            _dictationListViewFragment.SelectedProviders.Remove(providerName);
                        }
                    });
                }

                // CheckedChange is raised on the UI thread, where RunOnUiThread runs its action at
                // once, so the total read here already includes this toggle.
                if (_dictationListViewFragment.DictationFileCounts > 0)
                {
                    _dictationListViewFragment._thisActivity.RunOnUiThread(() =>
                    {
                        // A positive total with no selected providers still shows the plain label.
                        if (_dictationListViewFragment.SelectedProviders != null && _dictationListViewFragment.SelectedProviders.Count > 0)
                            _dictationBottomSheetFragment.SelectedProviderCountText_Ref.Text = "Show  Result (" + _dictationListViewFragment.DictationFileCounts.ToString() + ")";
                        else
                            _dictationBottomSheetFragment.SelectedProviderCountText_Ref.Text = "Show Result";
                    });
                }
                else
                {
                    _dictationListViewFragment._thisActivity.RunOnUiThread(() =>
                    {
                        _dictationBottomSheetFragment.SelectedProviderCountText_Ref.Text = "Show Result";
                    });
                }
            }
        }

        #endregion
    }
}
