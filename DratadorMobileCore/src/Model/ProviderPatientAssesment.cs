/*
 * One assessment entry for a body part and side on an appointment date, with disability details,
 * progress, pain scale, codes and a display flag.
 */
using System;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientAssesment
    {
        public long EpsiodeTreatmentId { get; set; }
        public DateTime? AppointmentDate { get; set; }
        public int? BodyPartId { get; set; }
        public string BodyPart { get; set; }
        public int? BodyPartSideId { get; set; }
        public string BodyPartSide { get; set; }
        public string Disablity { get; set; }
        public int? DegreeOfDisability { get; set; }
        /// <summary>
        /// Progress and pain scale are strings, so no numeric range is enforced here.
        /// </summary>
        public string ProgressPercent { get; set; }
        public string PainScale { get; set; }
        /// <summary>
        /// CPT and diagnosis codes each come as a single string, not a list.
        /// </summary>
        public string CPTCodes { get; set; }
        public string DxCodes { get; set; }
        public bool IsDisplayed { get; set; }
    }
}
