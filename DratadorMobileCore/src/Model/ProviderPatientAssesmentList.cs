/*
 * One page of assessments with its PagerInfo, deriving from APIResponse. The list starts empty,
 * but PagingInfo starts null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientAssesmentList : APIResponse
    {
        public ProviderPatientAssesmentList()
        {
            ProviderPatientAssesments = new List<ProviderPatientAssesment>();
        }
        public PagerInfo PagingInfo { get; set; }
        public List<ProviderPatientAssesment> ProviderPatientAssesments { get; set; }
    }
}
