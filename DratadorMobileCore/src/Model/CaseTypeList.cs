/*
 * Holds CaseType items in a list the constructor initialises empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class CaseTypeList : APIResponse
    {
        public CaseTypeList()
        {
            this.CaseTypes = new List<CaseType>();
        }
        public List<CaseType> CaseTypes { get; set; }
    }
}
