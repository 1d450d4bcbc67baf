/*
 * Response listing document categories, each holding its files. It derives from APIResponse and
 * starts the category list empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientDocumentList : APIResponse
    {
        public ProviderPatientDocumentList()
        {
            ProviderPatientDocumentCategories = new List<ProviderPatientDocumentCategory>();
        }
        public List<ProviderPatientDocumentCategory> ProviderPatientDocumentCategories { get; set; }
    }
}
