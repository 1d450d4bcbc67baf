using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// SuperBill Diagnosis And Progress ListView Model class implements the Response class.
    /// This holds the list of Superbill SuperBill Diagnosis And Progress for the auto save.
    /// </summary>
    public class SuperBillDiagnosisAndProgressListViewModel : APIResponse
    {
        /// <summary>
        /// Property that holds the superbill details id.
        /// </summary>
        public long? SupBillDetailsId { get; set; }

        /// <summary>
        /// Property that holds the created by member id. 
        /// </summary>
        public long? CreatedBy { get; set; }

        /// <summary>
        /// Property that holds the body part sides with their pain types.
        /// </summary>
        public List<SupBIllExistingDiagnosisAndProgress> BodyPartPainType { get; set; }

        /// <summary>
        /// Property that holds the pain levels of the body parts.
        /// </summary>
        public List<SupBIllExistingDiagnosisAndProgress> BodyPartPainScale { get; set; }

        /// <summary>
        /// Property that holds the SupBillBodyPartSideXML.
        /// </summary>
        public string SupBillBodyPartSideXML { get; set; }

        /// <summary>
        /// Property that holds the SupBillPainScaleXML.
        /// </summary>
        public string SupBillPainScaleXML { get; set; }

        /// <summary>
        /// Property that holds the List of body part CPT.
        /// </summary>
        public List<SupBIllExistingDiagnosisAndProgress> BodyPartCPT { get; set; }


        /// <summary>
        /// All three lists start empty so the auto-save can fill each part on its own.
        /// </summary>
        public SuperBillDiagnosisAndProgressListViewModel()
        {
            // Body part sides with their pain types.
            BodyPartPainType  = new List<SupBIllExistingDiagnosisAndProgress>();
            // Pain levels for the body parts.
            BodyPartPainScale = new List<SupBIllExistingDiagnosisAndProgress>();
            // CPT entries for the body parts.
            BodyPartCPT = new List<SupBIllExistingDiagnosisAndProgress>();
        }
    }
}
