/*
 * Offers a non-cancelable choice of surgery dictation type before recording starts. Flags on
 * DictationViewModel decide which choice buttons appear. Picking a type records it on
 * UserAccount.User and on the view model, starts the recorder in the bottom sheet passed to the
 * constructor, and closes the dialog. Cancel instead shows the host activity's radial menu again.
 */
using System;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Views.Dictations;

namespace Dratador.Mobile.Droid.Views
{
    public class SurgeryDictationDialogFragment : Android.Support.V4.App.DialogFragment
    {

        DictationFragment _dictationFragment;
        DictationViewModel _dictationViewModel;
        Button OPRdictationButton;
        Button NERVEBlockdictationButton;
        LinearLayout RadialMenuLayout;

        /// <summary>
        /// The bottom sheet that owns the recorder. Both choice buttons start recording through it.
        /// </summary>
        Dictations.AudioRecorderBottomSheetFragment _audioRecorderBottomSheetFragment;

        /// <summary>
        /// This constructor leaves every reference null, so OnCreateView closes the dialog straight
        /// away.
        /// </summary>
        public SurgeryDictationDialogFragment()
        {
        }

        public SurgeryDictationDialogFragment(DictationFragment dictationFragment, DictationViewModel dictationViewModel,Dictations.AudioRecorderBottomSheetFragment audioRecorderBottomSheetFragment)
        {
            this._dictationFragment = dictationFragment;
            this._dictationViewModel = dictationViewModel;
            this._audioRecorderBottomSheetFragment = audioRecorderBottomSheetFragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Only the view model and the bottom sheet are checked here; _dictationFragment is
            // not.
            if (_dictationViewModel == null || _audioRecorderBottomSheetFragment == null)
            {
                // Unlike Dismiss, DismissAllowingStateLoss does not throw if the host's state has
                // already been saved.
                DismissAllowingStateLoss();
                return null;
            }

            var view = inflater.Inflate(Resource.Layout.SurgeryDictationDialog, container, false);
            OPRdictationButton = view.FindViewById<Button>(Resource.Id.OPRDictationButton);
            OPRdictationButton.Click -= OPRdictationButton_Click;
            OPRdictationButton.Click += OPRdictationButton_Click;

            NERVEBlockdictationButton = view.FindViewById<Button>(Resource.Id.NERVEBlockDictationButton);
            NERVEBlockdictationButton.Click -= NERVEBlockdictationButton_Click;
            NERVEBlockdictationButton.Click += NERVEBlockdictationButton_Click;

            Button dictationCancelButton = view.FindViewById<Button>(Resource.Id.DictationCancelBtn);
            dictationCancelButton.Click -= DictationCancelBtn_Click;
            dictationCancelButton.Click += DictationCancelBtn_Click;

            // This code only ever sets Visible, so a button it does not choose keeps the
            // visibility the layout gives it. Example: isOperative false, isNerverBlock true and
            // the anesthetist flag false shows the OPR button from the inner else, and then the
            // nerve block button as well.
            if(_dictationViewModel.isOperative && _dictationViewModel.isNerverBlock)
            {
                OPRdictationButton.Visibility = ViewStates.Visible;
                NERVEBlockdictationButton.Visibility = ViewStates.Visible;
            }
            else
            {
                if (_dictationViewModel.isAnsthelogistforsurgery)
                {
                    NERVEBlockdictationButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    OPRdictationButton.Visibility = ViewStates.Visible;
                }

                if(_dictationViewModel.isNerverBlock)
                {
                    NERVEBlockdictationButton.Visibility = ViewStates.Visible;
                }
            }

            // Back presses and outside taps cannot close the dialog, so it closes only through its
            // buttons.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);

            // The as cast yields null when the host is not MainActivity, and this lookup then
            // throws a NullReferenceException.
            RadialMenuLayout = (Activity as MainActivity).FindViewById<LinearLayout>(Resource.Id.RadialMenuLinearLayout);

            return view;
        }

        private void DictationCancelBtn_Click(object sender, EventArgs e)
        {
            // The radial menu is made visible again before the dialog closes.
            RadialMenuLayout.Visibility = ViewStates.Visible;
            this.Dismiss();
        }

        private void OPRdictationButton_Click(object sender, EventArgs e)
        {
            // The user flag and the type id 1 are set before StartRecorder is called, so both are
            // in place when recording begins.
            UserAccount.User.IsSurgeonDictatedOPR = true;
            _dictationViewModel.DictationTypeId = 1;
            _audioRecorderBottomSheetFragment.StartRecorder();
            _audioRecorderBottomSheetFragment.EnableingRecorderViewsInAudioRecordBottomSheet();
            this.Dismiss();
        }

        private void NERVEBlockdictationButton_Click(object sender, EventArgs e)
        {
            // Mirrors the OPR handler but clears the user flag and uses type id 3.
            UserAccount.User.IsSurgeonDictatedOPR = false;
            _dictationViewModel.DictationTypeId = 3;
            _audioRecorderBottomSheetFragment.StartRecorder();
            _audioRecorderBottomSheetFragment.EnableingRecorderViewsInAudioRecordBottomSheet();
            this.Dismiss();
        }
    }
}
