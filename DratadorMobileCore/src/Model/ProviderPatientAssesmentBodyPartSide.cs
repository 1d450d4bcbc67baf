/*
 * Body-part sides that hold their own assessment list and paging state, plus a list wrapper
 * deriving from APIResponse. Each side starts on page 1, with nothing loaded and an empty
 * assessment list. The page number and the flags are set outside this class as pages arrive.
 */
using System.Collections.Generic;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientAssesmentBodyPartSideList : APIResponse
    {
        public ProviderPatientAssesmentBodyPartSideList()
        {
            providerPatientAssesmentBodyPartSides = new List<ProviderPatientAssesmentBodyPartSides>();
        }
        public List<ProviderPatientAssesmentBodyPartSides> providerPatientAssesmentBodyPartSides { get; set; }
    }

    public class ProviderPatientAssesmentBodyPartSides
    {
        public ProviderPatientAssesmentBodyPartSides()
        {
            // Pages count from 1, not 0.
            PageNumber = 1;
            // Loading state is kept per side, so each side pages on its own.
            IsDataLoadedFromAPI = false;
            Assessments = new List<ProviderPatientAssesment>();
        }
        public int? BodyPartId { get; set; }
        public string BodyPartName { get; set; }
        public int? BodyParSideId { get; set; }
        public string BodyPartSideName { get; set; }
        public int PageNumber { get; set; }
        public bool IsDataLoadedFromAPI { get; set; }
        /// <summary>
        /// IsEndOfData and EnableNext start false and are not changed in this class.
        /// </summary>
        public bool IsEndOfData { get; set; }
        public bool EnableNext { get; set; }
        public List<ProviderPatientAssesment> Assessments { get; set; }
    }
}
