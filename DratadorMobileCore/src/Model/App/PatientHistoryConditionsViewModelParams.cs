/*
 * Carries a conditions string together with medical, surgery and allergy history objects; none is
 * initialised, so each starts null.
 */
using System;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.Model.App
{
    public class PatientHistoryConditionsViewModelParams
    {
        public String Conditions { get; set; }
        public PatientConditions patientMedicalHistory { get; set; }
        public PatientSurgery PatientSurgeryHistory { get; set; }
        public PatientAllergies PatientAllergieHistory { get; set; }
    }
}
