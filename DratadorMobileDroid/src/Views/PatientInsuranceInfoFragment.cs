/*
 * Shows the patient's insurance records as a list and opens the insurance detail screen when the
 * insurance card area is tapped. Like the demographics screen it borrows the activity's shared
 * header views, makes the toolbar 300 tall and hides the epiosde_filter button, restoring all of
 * them in OnDestroyView. OnResume replaces any earlier weak subscription to PatientInsuranceInfo
 * and builds a new list adapter whenever that property changes. The nested
 * InsuranceListCustomAdapter turns each PatientPayer into one row, writing "-NA-" for every
 * missing value.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Java.IO;
using Android.Net;
using System.Linq;
using Android.Content;
using Android.Provider;
using Android.Runtime;
using FFImageLoading;
using Android.Graphics;
using Dratador.Mobile.Droid.Extensions;
using Android.Support.V7.Widget;
using Dratador.Mobile.Droid.Activities;

namespace Dratador.Mobile.Droid.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.MainViewModelContent, addToBackStack: true, PopBackStack.Normal)]
    [Register("dratador.mobile.droid.views.PatientInsuranceInfoFragment")]
    public class PatientInsuranceInfoFragment : MvxFragment<PatientInsuranceInfoViewModel>
    {
        /// <summary>
        /// Weak subscription to PatientInsuranceInfo; OnResume disposes the previous one before
        /// creating the next, so only one callback is live at a time.
        /// </summary>
        IDisposable _InsuranceList;
        InsuranceListCustomAdapter InsuranceListAdapter;
        MainActivity _thisActivity;
        public ListView InsuranceList;
        TextView PreviousInsuranceList;
        public bool isCameraSelectedIsTrue;
        byte[] imageInBytes;
        public Java.IO.File[] pictureSaveFolderPath;
        public Android.Net.Uri outputImgUri = null;
        string filePath;
        RelativeLayout PatientInsuranceInfoLayout;
        TextView PatientInsuranceText;
        TextView PatientInsuranceHeader;
        AppCompatImageButton epiosde_filter;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.PatientInsurancefragment, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = (Activity as MainActivity);
            (base.Activity as MainActivity).SetCustomTitle("");
            // Fills pictureSaveFolderPath with the app's external cache directories from the
            // activity.
            pictureSaveFolderPath = _thisActivity.GetExternalCacheDirs();
            // The toolbar is enlarged to 300 pixels for the header and set back to 150 in
            // OnDestroyView; the params are reassigned so the change takes effect.
            var toolbarLayoutParams = (RelativeLayout.LayoutParams)_thisActivity.toolbar.LayoutParameters;
            toolbarLayoutParams.Height = 300;
            _thisActivity.toolbar.LayoutParameters = toolbarLayoutParams;
            // The demographics ids are used because both screens share the same header views in
            // the activity; only the header text differs.
            PatientInsuranceInfoLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.PatientDemographicsLayout);
            PatientInsuranceHeader = _thisActivity.FindViewById<TextView>(Resource.Id.PatientDemographicsHeader);
            PatientInsuranceText = _thisActivity.FindViewById<TextView>(Resource.Id.PatientDemographicsText);
            PatientInsuranceInfoLayout.Visibility = ViewStates.Visible;
            PatientInsuranceHeader.Visibility = ViewStates.Visible;
            PatientInsuranceText.Visibility = ViewStates.Visible;
            PatientInsuranceText.Text = "Insurance";
            View InsuranceBackView = view.FindViewById<RelativeLayout>(Resource.Id.InsuranceMiddleLayout);
            RelativeLayout InsuranceImgBackRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.InsuranceImgBackRelativeLayout);
            // Both the middle layout and the back-image layout open the detail screen through the
            // same handler.
            InsuranceBackView.Click -= (object objSender, EventArgs eArgs) => InsuranceImageBtnClick(objSender, eArgs);
            InsuranceBackView.Click += (object objSender, EventArgs eArgs) => InsuranceImageBtnClick(objSender, eArgs);

            InsuranceImgBackRelativeLayout.Click -= (object objSender, EventArgs eArgs) => InsuranceImageBtnClick(objSender, eArgs);
            InsuranceImgBackRelativeLayout.Click += (object objSender, EventArgs eArgs) => InsuranceImageBtnClick(objSender, eArgs);
            epiosde_filter = _thisActivity.FindViewById<AppCompatImageButton>(Resource.Id.epiosde_filter);
            epiosde_filter.Visibility = ViewStates.Gone;
        }
        void InsuranceImageBtnClick(object objSender, EventArgs eArgs)
        {
            // Navigation runs on a thread-pool task that is not awaited, so the click returns at
            // once.
            Task.Run(async () =>
            {
                await ViewModel.NavigateToPatientInsuranceDetailViewModel();
            });
        }

        public override void OnResume()
        {
            base.OnResume();
            // The list and its header text are looked up from the activity, not from this
            // fragment's view, each time the fragment resumes.
            InsuranceList = _thisActivity.FindViewById<ListView>(Resource.Id.PatientInsurnceList);
            PreviousInsuranceList = _thisActivity.FindViewById<TextView>(Resource.Id.PreviousInsuranceList);
            // Replacing rather than reusing the subscription leaves exactly one rebinding callback
            // after each resume.
            _InsuranceList?.Dispose();
            _InsuranceList = this.WeakSubscribe(this.ViewModel,
              () => this.ViewModel.PatientInsuranceInfo,
              (sender, eventArgs) =>
              {
                  BindInsuranceList();
              });
            // Bind now as well, since data loaded before subscribing raises no change.
            BindInsuranceList();
        }
        void BindInsuranceList()
        {
            // A non-empty list always gets a new adapter because the adapter captures the list
            // reference when built and would not see a replaced list; a null or empty list only
            // hides the previous-insurance header.
            if (ViewModel.PatientInsuranceInfo != null && ViewModel.PatientInsuranceInfo.Count > 0)
            {
                PreviousInsuranceList.Visibility = ViewStates.Visible;
                InsuranceListAdapter = new InsuranceListCustomAdapter(_thisActivity, (IMvxAndroidBindingContext)BindingContext, ViewModel);
                InsuranceList.Adapter = InsuranceListAdapter;
            }
            else
            {
                PreviousInsuranceList.Visibility = ViewStates.Gone;
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Undo the activity changes made in OnViewCreated and hide the list header that
            // BindInsuranceList may have shown.
            _InsuranceList?.Dispose();
            var toolbarLayoutParams = (RelativeLayout.LayoutParams)_thisActivity.toolbar.LayoutParameters;
            toolbarLayoutParams.Height = 150;
            _thisActivity.toolbar.LayoutParameters = toolbarLayoutParams;
            PatientInsuranceInfoLayout.Visibility = ViewStates.Gone;
            PatientInsuranceText.Visibility = ViewStates.Gone;
            PatientInsuranceHeader.Visibility = ViewStates.Gone;
            epiosde_filter.Visibility = ViewStates.Visible;
            PreviousInsuranceList.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Row adapter over the PatientPayer list taken from the view model when it is constructed.
        /// </summary>
        public class InsuranceListCustomAdapter : BaseAdapter
        {
            PatientInsuranceInfoViewModel _viewModel;
            readonly LayoutInflater inflater;
            Context acontext;
            List<PatientPayer> PatientInsuranceList;
            public InsuranceListCustomAdapter(Context context, IMvxAndroidBindingContext bindingContext, PatientInsuranceInfoViewModel ViewModel)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = ViewModel;
                acontext = context;
                PatientInsuranceList = ViewModel.PatientInsuranceInfo;
            }
            /// <summary>
            /// Zero when no list was captured, so the ListView shows no rows.
            /// </summary>
            public override int Count
            {
                get
                {
                    if (PatientInsuranceList != null)
                        return Convert.ToInt32(PatientInsuranceList.Count());
                    else
                        return 0;
                }
            }

            /// <summary>
            /// Row id and item are both the position itself.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }
            public override int GetItemViewType(int position)
            {
                return position;
            }
            /// <summary>
            /// Each call inflates a fresh row layout and fills it from the PatientPayer at that
            /// position; the passed convertView is not reused.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var HistoryInsuranceInfoItem = PatientInsuranceList[position];
                convertView = inflater.Inflate(Resource.Layout.PatientInsuranceItem, null);
                TextView InsurnaceCarrier_TxtView = convertView.FindViewById<TextView>(Resource.Id.InsurnaceCarrier_TxtView);
                TextView EffectiveFrom_TxtView = convertView.FindViewById<TextView>(Resource.Id.EffectiveFrom_TxtView);
                TextView ExpirationDate_TxtView = convertView.FindViewById<TextView>(Resource.Id.ExpirationDate_TxtView);
                TextView InsurnaceId_TxtView = convertView.FindViewById<TextView>(Resource.Id.InsurnaceId_TxtView);
                TextView GroupId_TxtView = convertView.FindViewById<TextView>(Resource.Id.GroupId_TxtView);

                // The carrier cell holds four lines: carrier name, payer address1, phone and fax,
                // each replaced by "-NA-" when empty; e.g. carrier "X" with no fax ends with a
                // last line of "-NA-".
                string InsurnaceCarrier = string.IsNullOrEmpty(HistoryInsuranceInfoItem.Carrier) ? "-NA-" : HistoryInsuranceInfoItem.Carrier;
                string InsurnaceCarrierAddress = string.IsNullOrEmpty(HistoryInsuranceInfoItem.payer.address1) ? "-NA-" : HistoryInsuranceInfoItem.payer.address1;
                string InsurnaceCarrierPhone = string.IsNullOrEmpty(HistoryInsuranceInfoItem.payer.phone) ? "-NA-" : HistoryInsuranceInfoItem.payer.phone;
                string InsurnaceCarrierFax = string.IsNullOrEmpty(HistoryInsuranceInfoItem.payer.Fax) ? "-NA-" : HistoryInsuranceInfoItem.payer.Fax;
                InsurnaceCarrier_TxtView.Text = InsurnaceCarrier + "\n" + InsurnaceCarrierAddress + "\n" + InsurnaceCarrierPhone + "\n" + InsurnaceCarrierFax;
                // Nullable dates are formatted month/day/year when present, otherwise shown as
                // "-NA-".
                if (HistoryInsuranceInfoItem.EffectiveFrom != null)
                {
                    EffectiveFrom_TxtView.Text = HistoryInsuranceInfoItem.EffectiveFrom?.ToString("MM/dd/yyyy");
                }
                else
                {
                    EffectiveFrom_TxtView.Text = "-NA-";
                }
                if (HistoryInsuranceInfoItem.ExpirationDate != null)
                {
                    ExpirationDate_TxtView.Text = HistoryInsuranceInfoItem.ExpirationDate?.ToString("MM/dd/yyyy");
                }
                else
                {
                    ExpirationDate_TxtView.Text = "-NA-";
                }
                // A missing insurance id or group id is shown as "-NA-".
                InsurnaceId_TxtView.Text = string.IsNullOrEmpty(HistoryInsuranceInfoItem.InsuranceId) ? "-NA-" : HistoryInsuranceInfoItem.InsuranceId;
                GroupId_TxtView.Text = string.IsNullOrEmpty(HistoryInsuranceInfoItem.GroupId) ? "-NA-" : HistoryInsuranceInfoItem.GroupId;
                return convertView;
            }
        }
    }
}
