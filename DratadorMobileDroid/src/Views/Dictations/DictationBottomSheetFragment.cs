/*
 * Shows the by-provider filter as a bottom sheet over the dictation list and connects the provider
 * list adapter to the list-view fragment. Each resume rebuilds the adapter from the view model's
 * ProviderNames, and the adapter writes selections into the list-view fragment, which this class
 * then reads. Show Result runs the view model's provider search on the selected names and rebinds
 * the list. Cancel clears every selection and rebinds the full list. Either path dismisses the
 * sheet and shows the list's provider filter label.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views.Dictations
{
    public class DictationBottomSheetFragment : BottomSheetDialogFragment
    {
        TextView providerCountLabel;
        TextView bottomViewCancel;
        ListView providerListView;
        public Button showResult;

        DictationBottomSheetAdapter dictationBottomSheetAdapter;

        public DictationListViewFragment dictationListViewFragment;
        MainActivity _thisActivity;
        DictationListViewModel _viewModel;

        /// <summary>
        /// The list-view fragment, activity and view model are kept for the sheet's lifetime; the
        /// adapter is given the same view model and list-view fragment, so both read one shared
        /// selection state.
        /// </summary>
        public DictationBottomSheetFragment(DictationListViewFragment dictationListViewFragment, MainActivity thisActivity, DictationListViewModel viewModel)
        {
            _thisActivity = thisActivity;
            this.dictationListViewFragment = dictationListViewFragment;
            _viewModel = viewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.DictationBottomsheet, container, false);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            this.Dialog.Window.SetBackgroundDrawableResource(Resource.Drawable.shape_rect_round_corner5_white);
            providerCountLabel = view.FindViewById<TextView>(Resource.Id.providerCountLabel);
            bottomViewCancel = view.FindViewById<TextView>(Resource.Id.bottomViewCancel);
            providerListView = view.FindViewById<ListView>(Resource.Id.providerListView);
            showResult = view.FindViewById<Button>(Resource.Id.showResult);

            var getProviderCount = _viewModel.ProviderNames.Count;
            // The label reads "1 Provider" for exactly one name and otherwise the number plus
            // "Providers", for example "0 Providers" or "4 Providers".
            providerCountLabel.Text = getProviderCount == 1 ? "1 Provider" : getProviderCount.ToString() + " Providers";

            // Removing before adding keeps a single subscription if the view is set up again,
            // since handlers added by method group compare equal.
            bottomViewCancel.Click -= BottomViewCancel_Click;
            bottomViewCancel.Click += BottomViewCancel_Click;

            showResult.Click -= ShowResult_Click; ;
            showResult.Click += ShowResult_Click;

            showResult.SetAllCaps(false);

            // Outside taps and Back do not close the sheet, so it is left only through Show Result
            // or Cancel, both of which update the filter state and dismiss.
            this.Dialog.SetCanceledOnTouchOutside(false);
            this.Dialog.SetCancelable(false);
        }

        #region Back To all previous dictation From Before Search 

        private void BindDictationListForAllPreviousDictation()
        {
            dictationListViewFragment.BindDictationAudioFileItems();
        }

        #endregion

        #region  Bind BottomSheet scenario 

        public override void OnResume()
        {
            base.OnResume();
            BindProviderList();
        }

        /// <summary>
        /// Rebuilt on every resume so that rows reflect the current IsSelected flags and counts.
        /// The button first shows the carried-over total, for example "Show  Result (5)", or "Show
        /// Result" when the total is zero.
        /// </summary>
        private void BindProviderList()
        {
            dictationListViewFragment._thisActivity.RunOnUiThread(() =>
            {
                if (dictationListViewFragment.DictationFileCounts != null && dictationListViewFragment.DictationFileCounts > 0)
                    showResult.Text = "Show  Result (" + dictationListViewFragment.DictationFileCounts.ToString() + ")";
                else
                    showResult.Text = "Show Result";
            });
            dictationBottomSheetAdapter = new DictationBottomSheetAdapter(this.Context, _viewModel.ProviderNames, _viewModel, this, dictationListViewFragment);
            providerListView.Adapter = dictationBottomSheetAdapter;
        }

        #endregion

        /// <summary>
        /// Lets the adapter rewrite the result button text after each toggle.
        /// </summary>
        public Button SelectedProviderCountText_Ref
        {
            get => showResult;
            set => showResult = value;
        }

        #region Bottom Sheet Show Result Click event

        private void ShowResult_Click(object sender, EventArgs e)
        {
            // Without at least one selected provider the search is not run, and a toast asks for a
            // selection.
            if (dictationListViewFragment.SelectedProviders != null && dictationListViewFragment.SelectedProviders.Count > 0)
            {
                Task.Run(async () =>
                {
                    // The flag is set to true here and reset to false on Cancel, marking whether
                    // the provider search is in effect.
                    Common.IsSearchedProperty = true;
                    // The search receives the list-view fragment's SelectedProviders as built by
                    // the adapter, and the list is rebound afterwards.
                    _viewModel.SearchProviderDications(dictationListViewFragment.SelectedProviders);
                    BindDictationListForAllPreviousDictation();
                    Dismiss();
                    ByDoctorFilterVisibility();
                });
            }
            else
            {
                Toast.MakeText(_thisActivity, "Please select atleast one provider to show the result", ToastLength.Short).Show();
            }
        }

        #endregion

        #region By Doctor Filter visibilty  

        private void ByDoctorFilterVisibility()
        {
            _thisActivity.RunOnUiThread(() =>
            {
                dictationListViewFragment.dictationListProviderFilterLabel.Visibility = ViewStates.Visible;
            });
        }

        #endregion

        #region Call Close Button in BottomSheet 

        private void BottomViewCancel_Click(object sender, EventArgs e)
        {
            // Resets all shared filter state (the search flag, the running count and the provider
            // list), so the next opening starts with a plain "Show Result" label.
            Common.IsSearchedProperty = false;
            dictationListViewFragment.DictationFileCounts = 0;
            dictationListViewFragment.SelectedProviders = null;

            // Only the dictations currently selected are collected, and each one is cleared.
            // Because the adapter sets IsSelected only on a provider's first dictation, every row
            // starts unchecked the next time the adapter is built.
            var list = _viewModel.DictationListToBind.Where(d => d.IsSelected.Equals(true)).ToList();
            foreach (var item in list)
            {
                if (item.IsSelected)
                {
                    item.IsSelected = false;
                }
            }
            BindDictationListForAllPreviousDictation();
            Dismiss();
            ByDoctorFilterVisibility();
        }

        #endregion

        /// <summary>
        /// The filter label is made visible again whenever the sheet's view is torn down, including
        /// after Dismiss from either button.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            ByDoctorFilterVisibility();
        }
    }
}
