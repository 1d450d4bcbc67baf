using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Degree of Disability class contains the parameters of the Episode Treatment degree of disability.
    /// </summary>
    public class DegreeOfDisability : APIResponse
    {
        /// <summary>
        /// Property that holds ID of the specific degree percentage details.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Property that holds the degree of disability percentage.
        /// </summary>
        public int DegreePercentage { get; set; }
    }

    /// <summary>
    /// Degree of Disability list class implements the Response model.
    /// This holds the list of Superbill Episode Treatment Degree of Disability available.
    /// </summary>
    public class DegreeOfDisabilityList : APIResponse
    {
        /// <summary>
        /// Property that holds the degree of disability list.
        /// </summary>
        public List<DegreeOfDisability> DegreeOfDisabilities { get; set; }
    }
}
