/*
 * Shows a non-cancelable confirmation dialog over the super bill with submit,
 * submit-with-dictation and cancel choices. It needs the SuperBillFragment and view model from the
 * constructor; without them it dismisses itself while the view is being created. The dictation
 * choice is visible only when the view model reports IsDictated. Both submit paths start
 * SubmitSuperBill on a background task and close the dialog at once, without waiting for the
 * submission. Plain submit first clears IsDictated on the fragment's view model.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using static Android.Views.ViewGroup;
using System.Threading.Tasks;
using Android.Support.V4.App;
using Dratador.Mobile.Droid.Views.Dictations;
using Dratador.Mobile.Droid.Activities;

namespace Dratador.Mobile.Droid.Views
{
    public class SuperBillSubmitDialogFragment : Android.App.DialogFragment
    {
        TextView submit_btn;
        TextView submit_with_dictation_btn;
        TextView cancel_btn;

        SuperBillFragment _superBill;
        SuperBillViewModel _viewModel;

        bool IsDictated;


        /// <summary>
        /// With this constructor both references stay null, so OnCreateView dismisses the dialog
        /// and returns no view.
        /// </summary>
        public SuperBillSubmitDialogFragment()
        {
        }

        public SuperBillSubmitDialogFragment(SuperBillFragment superBill, SuperBillViewModel viewModel)
        {
            this._superBill = superBill;
            this._viewModel = viewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (_superBill == null || _viewModel == null)
            {
                Dismiss();
                return null;
            }

            var view = inflater.Inflate(Resource.Layout.SuperBillSubmitDialog, container, false);
            submit_btn = view.FindViewById<TextView>(Resource.Id.submit_button);
            submit_with_dictation_btn = view.FindViewById<TextView>(Resource.Id.submit_with_dictation_button);
            cancel_btn = view.FindViewById<TextView>(Resource.Id.cancel_button);

            // Removing the handler before adding it keeps exactly one subscription on this button.
            submit_btn.Click -= Submit_btn_Click;
            submit_btn.Click += Submit_btn_Click;

            submit_with_dictation_btn.Click -= Submit_with_dictation_btn_Click;
            submit_with_dictation_btn.Click += Submit_with_dictation_btn_Click;

            if(!_viewModel.IsDictated)
            {
                submit_with_dictation_btn.Visibility =  ViewStates.Gone;
            }
            else
            {
                submit_with_dictation_btn.Visibility = ViewStates.Visible;
            }

            
            cancel_btn.Click -= Cancel_btn_Click;
            cancel_btn.Click += Cancel_btn_Click;

            // Back presses and outside taps cannot close the dialog, so it closes only through one
            // of its buttons.
            Dialog.SetCanceledOnTouchOutside(false);
            Dialog.SetCancelable(false);
            return view;
        }

        private void Cancel_btn_Click(object sender, EventArgs e)
        {
            this.Dismiss();
        }

        private void Submit_btn_Click(object sender, EventArgs e)
        {
            // The task is discarded rather than awaited, so SubmitSuperBill starts on a
            // thread-pool thread and its outcome is not observed here.
            _ = Task.Run(async () => 
            {
                // The flag is read and cleared through _superBill.ViewModel, not the _viewModel
                // field.
                if (_superBill.ViewModel.IsDictated)
                {
                    _superBill.ViewModel.IsDictated = false;
                }
              
                await _superBill.SubmitSuperBill();
                
            });

            // This runs as soon as the task is scheduled, usually before the submission completes.
            this.Dismiss();
        }

        private void Submit_with_dictation_btn_Click(object sender, EventArgs e)
        {
            _ = Task.Run(async () =>
            {
                await _superBill.SubmitSuperBill();
            });

            this.Dismiss();
        }


    }
}
