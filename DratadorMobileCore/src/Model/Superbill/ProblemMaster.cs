namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Problem Existing Master class contains the parameters of the Existing Problem Master.
    /// </summary>
    public class ProblemMaster : APIResponse
    {
        /// <summary>
        /// Property that holds the existing problem master details Id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Property that holds the existing problem master details name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Property that holds the status whether the existing problem master details is IsActive or not.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Property that holds the ICD10 number for the existing problem master details.
        /// </summary>
        public string ICD10 { get; set; }

        /// <summary>
        /// Property that holds the description for the problem.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Property that holds the body part id of the particular ICD10.
        /// </summary>
        public int BodyPartId { get; set; }

        /// <summary>
        /// Property that holds the Snomed codes for the problem.
        /// </summary>
        public string SnomedCode { get; set; }
    }
}
