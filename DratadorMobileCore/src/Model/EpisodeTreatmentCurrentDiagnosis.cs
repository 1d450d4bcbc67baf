/*
 * Describes one current diagnosis on an episode's treatment as plain settable properties. The
 * constructor is the only code, and it pre-creates the problem record, the body-part list and the
 * single body part so they can be filled without null checks.
 */
using System;
using System.Collections.Generic;
using Dratador.Mobile.Core.Model.Superbill;

namespace Dratador.Mobile.Core.Model
{
    public class EpisodeTreatmentCurrentDiagnosis
    {
        public EpisodeTreatmentCurrentDiagnosis()
        {
            ProblemMstr = new Superbill.ProblemMaster();
            ChiefComplaintBodyParts = new List<ChiefComplaintBodyPart>();
            ChiefComplaintBodyPart = new ChiefComplaintBodyPart();
        }
        public int? Id { get; set; } 
        public DateTime? DiagnosisDate { get; set; }
        public int isTreatmentSigned { get; set; }
        public ProblemMaster ProblemMstr { get; set; }
        public List<ChiefComplaintBodyPart> ChiefComplaintBodyParts { get; set; }
        public ChiefComplaintBodyPart ChiefComplaintBodyPart { get; set; }
        /// <summary>
        /// Unlike the body-part members above, the constructor leaves this one null.
        /// </summary>
        public ChiefComplaintBodyPartSide ChiefComplaintBodyPartSide { get; set; }
        public string ProviderName { get; set; }
        public int? StatusId { get; set; }
        public string StatusName { get; set; }
        public String Comments { get; set; }  

    }
}
