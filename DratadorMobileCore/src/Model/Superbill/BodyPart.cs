namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// BodyPart class contains the parameters of the superbill body partial for both diagnosis and chiefcomplaint.
    /// </summary>
    public class BodyPart : APIResponse
    {
        /// <summary>
        /// Property that holds ID of the specific diagnosis BodyPart.
        /// </summary>
        public int? BodyPartId { get; set; }

        /// <summary>
        /// Property that holds ID of the specific diagnosis BodyPart side.
        /// </summary>
        public int? BodyPartSideId { get; set; }
        
        /// <summary>
        /// Property that holds the EpisodeDiagnosticTestTypeId
        /// </summary>
        public int? EpisodeDiagnosticTestTypeId { get; set; }

        /// <summary>
        /// Id of the diagnosis chosen for this body part; null when none is set.
        /// </summary>
        public int? DiagnosisId { get; set; }

        /// <summary>
        /// Property that holds the diagnosiscode.
        /// </summary>
        public string DiagnosisCode { get; set; }

        /// <summary>
        /// Property that holds diagnosiscode name.
        /// </summary>
        public string DiagnosisName { get; set; }

        /// <summary>
        /// Property that is used to setstatus whether a particluar parameter is active or inactive for a Body Part.
        /// 1. NULL => Not Applicable.
        /// 2. 0 => InActive.
        /// 3. 1 => Active.
        /// </summary>
        public int? StatusId { get; set; }

        /// <summary>
        /// Property to set comments
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// SNOMED code given with the diagnosis code for this body part.
        /// </summary>
        public string SnomedCode { get; set; }
    }
}
