/*
 * Body parts for assessments, each holding its sides, plus a list response deriving from
 * APIResponse. Both constructors start their lists empty, so a part with no sides has an empty
 * BodyPartSides rather than null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientAssesmentBodyPartList : APIResponse
    {
        public ProviderPatientAssesmentBodyPartList()
        {
            providerPatientAssesmentBodyParts = new List<ProviderPatientAssesmentBodyParts>();

        }
        public List<ProviderPatientAssesmentBodyParts> providerPatientAssesmentBodyParts { get; set; }
    }
    public class ProviderPatientAssesmentBodyParts
    {
        public ProviderPatientAssesmentBodyParts()
        {
            BodyPartSides = new List<ProviderPatientAssesmentBodyPartSides>();
        }
        /// <summary>
        /// The side entries also carry BodyPartId and BodyPartName, so a side can be read without
        /// its parent.
        /// </summary>
        public int? BodyPartId { get; set; }
        public string BodyPartName { get; set; }
        public List<ProviderPatientAssesmentBodyPartSides> BodyPartSides { get; set; }
    }
}
