/*
 * Shows the details of one billing claim, bound to BillingClaimDetailsViewModel, and lets the user
 * open the claim's medical report as a PDF. When the view is created it sets the MainActivity
 * title, hides the activity's appointment filter button, applies the Quicksand font to the labels
 * and wires the report button. The report click fetches the transcription file on a background
 * task. Back on the UI thread it shows a PdfFragment dialog or a centered toast. The shared
 * Common.IsPdfDocumentLoaded flag stops a second fetch while one is running or a report is shown;
 * it is cleared on failure and in OnDestroyView.
 */
namespace Dratador.Mobile.Droid.Views
{
    #region Using Directives

    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Support.V4.App;
    using Android.Views;
    using Android.Widget;
    using MvvmCross.Droid.Support.V4;
    using MvvmCross.Platforms.Android.Binding.BindingContext;
    using MvvmCross.Platforms.Android.Presenters.Attributes;
    using System;
    using System.Threading.Tasks;
    using Dratador.Mobile.Core;
    using Dratador.Mobile.Core.Model;
    using Dratador.Mobile.Core.Utility;
    using Dratador.Mobile.Core.ViewModels;
    using Dratador.Mobile.Droid.Activities;
    using Dratador.Mobile.Droid.Extensions;
    using Dratador.Mobile.Droid.Utility;
    using Orientation = Syncfusion.SfRadialMenu.Android.Orientation;

    #endregion

    /// <summary>
    /// MvvmCross presents this fragment in master_detail_content of the MainViewModel host and adds
    /// it to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.master_detail_content, true)]
    [Register("dratador.mobile.droid.views.BillingClaimDetailsFragment")]
    public class BillingClaimDetailsFragment : MvxFragment<BillingClaimDetailsViewModel>
    {
        public BillingClaimDetailsViewModel _billingClaimDetailViewModel;
        public bool IsLoadingPdf;

        #region Override Methods

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.billing_claim_details, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (this.Activity as MainActivity).SetCustomTitle("Claim Info");
            ((this.Activity as MainActivity).FindViewById<ImageButton>(Resource.Id.btnAppointmentFilter)).Visibility = ViewStates.Gone;

            Button btnAppointmentReport = view.FindViewById<Button>(Resource.Id.btnAppointmentReport);
            TextView txtCptCode = view.FindViewById<TextView>(Resource.Id.txtCptCode);
            TextView txtDosValue = view.FindViewById<TextView>(Resource.Id.txtDosValue);
            TextView txtProviderValue = view.FindViewById<TextView>(Resource.Id.txtProviderValue);
            TextView txtDxValue = view.FindViewById<TextView>(Resource.Id.txtDxValue);
            TextView txtModifiers = view.FindViewById<TextView>(Resource.Id.txtModifiers);
            TextView txtUnits = view.FindViewById<TextView>(Resource.Id.txtUnits);
            TextView txtDX = view.FindViewById<TextView>(Resource.Id.txtDX);
            TextView txtPOS = view.FindViewById<TextView>(Resource.Id.txtPOS);
            TextView txtPOSValue = view.FindViewById<TextView>(Resource.Id.txtPOSValue);

            // Every label gets the Quicksand-Medium asset, loaded again for each label.
            // txtCptCode, txtModifiers, txtPOS and txtUnits are bold and the other labels are
            // normal.
            Typeface tfCptCode = Typeface.CreateFromAsset(this.Context.Assets, "Quicksand-Medium.ttf");
            txtCptCode.SetTypeface(tfCptCode, TypefaceStyle.Bold);
            Typeface tfModifier = Typeface.CreateFromAsset(this.Context.Assets, "Quicksand-Medium.ttf");
            txtModifiers.SetTypeface(tfModifier, TypefaceStyle.Bold);
            Typeface tfPOS = Typeface.CreateFromAsset(this.Context.Assets, "Quicksand-Medium.ttf");
            txtPOS.SetTypeface(tfPOS, TypefaceStyle.Bold);
            Typeface tfUnits = Typeface.CreateFromAsset(this.Context.Assets, "Quicksand-Medium.ttf");
            txtUnits.SetTypeface(tfUnits, TypefaceStyle.Bold);
            Typeface tfConsultationDate = Typeface.CreateFromAsset(this.Context.Assets, "Quicksand-Medium.ttf");
            txtDosValue.SetTypeface(tfConsultationDate, TypefaceStyle.Normal);
            Typeface tfProvider = Typeface.CreateFromAsset(this.Context.Assets, "Quicksand-Medium.ttf");
            txtProviderValue.SetTypeface(tfProvider, TypefaceStyle.Normal);
            Typeface tfTreatmentPlan = Typeface.CreateFromAsset(this.Context.Assets, "Quicksand-Medium.ttf");
            txtDxValue.SetTypeface(tfTreatmentPlan, TypefaceStyle.Normal);
            Typeface tfAssessment = Typeface.CreateFromAsset(this.Context.Assets, "Quicksand-Medium.ttf");
            txtDX.SetTypeface(tfAssessment, TypefaceStyle.Normal);
            Typeface tfPOSValue = Typeface.CreateFromAsset(this.Context.Assets, "Quicksand-Medium.ttf");
            txtPOSValue.SetTypeface(tfPOSValue, TypefaceStyle.Normal);

            btnAppointmentReport.Click -= (objSender, eArgs) => MedicalReport__viewPdfClick(objSender, eArgs, ViewModel.Parameters.BillingClaim.AppointmentId.Value, Convert.ToInt32(ViewModel.Parameters.BillingClaim.DictationId), Convert.ToInt32(ViewModel.Parameters.BillingClaim.DictationTypeId));
            // The lambda reads ViewModel.Parameters.BillingClaim at each click, not when the
            // handler is wired. AppointmentId is nullable and its Value is read, so it must have a
            // value. DictationId and DictationTypeId go through Convert.ToInt32.
            btnAppointmentReport.Click += (objSender, eArgs) => MedicalReport__viewPdfClick(objSender, eArgs, ViewModel.Parameters.BillingClaim.AppointmentId.Value, Convert.ToInt32(ViewModel.Parameters.BillingClaim.DictationId), Convert.ToInt32(ViewModel.Parameters.BillingClaim.DictationTypeId));
        }

        #endregion

        #region Event Handlers
        void MedicalReport__viewPdfClick(object sender, EventArgs e, long? appointmentId, int transciptionId, int dictationTypeId)
        {
            // The flag is set before the task starts, so another tap during the fetch does
            // nothing.
            if (!Common.IsPdfDocumentLoaded)
            {
                Common.IsPdfDocumentLoaded = true;
                Task.Run(async () =>
                {
                    // The long id is cast to int, so it must fit in the int range.
                    TranscriptionFileInfo fileInfo = await ViewModel.GetTranscriptionFile((int)appointmentId, transciptionId, dictationTypeId);
                    this.Activity.RunOnUiThread(() =>
                    {

                        // A null result or empty Base64Content counts as no report.
                        if (fileInfo != null && !string.IsNullOrEmpty(fileInfo.Base64Content))
                        {
                            FragmentManager fragMent = this.Activity.SupportFragmentManager;
                            // The dialog receives the file name and the Base64 content. The flag
                            // stays set after it is shown, so later taps do nothing until it is
                            // cleared, which this fragment does only in OnDestroyView.
                            var pdfFragment = new PdfFragment(fileInfo.PhysicalFileName, fileInfo.Base64Content);

                            pdfFragment.Show(fragMent, "Pdf_tag");
                        }
                        else
                        {
                            Toast toast = Toast.MakeText(this.Activity, "Report Not Available", ToastLength.Short);
                            toast.SetGravity(GravityFlags.Center, 0, 0);
                            toast.Show();
                            // Clearing the flag on failure lets the user tap the button again.
                            Common.IsPdfDocumentLoaded = false;
                        }
                    });
                });
            }
        }
        #endregion

        #region [public method]

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Clearing the flag when the view is destroyed means a load still running or a shown
            // report no longer blocks the next screen that checks it.
            Common.IsPdfDocumentLoaded = false;
        }
        #endregion
    }
}
