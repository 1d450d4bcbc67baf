/*
 * Shows a case's insurance entries in a RecyclerView with one row type, reading the list straight
 * from the case details view model at construction. Each row shows the claim number, carrier and
 * plan, with "N/A" for a missing value; binding errors go to the view model's PostException.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Android.OS;
using Dratador.Mobile.Droid.Activities;
using System.Collections.Generic;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    public class PatientInsuarnceListCustomAdapter : RecyclerView.Adapter
    {
        MainActivity _mainActivity;
        ProviderPatientCaseDetailsViewModel _providerPatientCaseDetailsViewModel;
        ProviderPatientCaseDetailsFragment _providerPatientCaseDetailsFragment;
        /// <summary>
        /// Keeps the list reference taken from the view model in the constructor. If the view model
        /// later assigns a new list, this adapter still shows the old one.
        /// </summary>
        List<ProviderPatientInsurance> PatientInsuranceList;

        public PatientInsuarnceListCustomAdapter(MainActivity mainActivity, ProviderPatientCaseDetailsFragment providerPatientCaseDetailsFragment)
        {
            _mainActivity = mainActivity;
            _providerPatientCaseDetailsFragment = providerPatientCaseDetailsFragment;
            _providerPatientCaseDetailsViewModel = providerPatientCaseDetailsFragment.ViewModel;

            PatientInsuranceList = providerPatientCaseDetailsFragment.ViewModel.PatientInsuranceList;
        }

        public override int ItemCount { get { return PatientInsuranceList.Count; } }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new PatientInsuarnceListViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.patient_case_detail_insurance_item, parent, false));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // Each field falls back to "N/A" when it is null or empty; a value of only spaces
                // is shown as it is.
                PatientInsuarnceListViewHolder typeOneHolder = holder as PatientInsuarnceListViewHolder;
                (holder as PatientInsuarnceListViewHolder).ClaimNumberText.Text = string.IsNullOrEmpty(PatientInsuranceList[position].ClaimNo) ? "N/A" : PatientInsuranceList[position].ClaimNo;
                typeOneHolder.InsuarnceCarrierHeaderText.Text = string.IsNullOrEmpty(PatientInsuranceList[position].Carrier) ? "N/A" : PatientInsuranceList[position].Carrier;
                typeOneHolder.InsurancePlanText.Text = string.IsNullOrEmpty(PatientInsuranceList[position].Plan) ? "N/A" : PatientInsuranceList[position].Plan;
            }
            catch (Exception ex)
            {
                // Catching here keeps a failing entry from throwing out of the RecyclerView's
                // binding pass.
                _providerPatientCaseDetailsViewModel.PostException(ex);
            }
        }
    }
}
