/*
 * Groups document files under a category name. NumberOfFiles is a separate field and is not
 * computed from DocumentFiles.
 */
using System.Collections.Generic;
using Dratador.Mobile.Core.ViewModels;

namespace Dratador.Mobile.Core.Model
{
    public class ProviderPatientDocumentCategory : APIResponse
    {
        public ProviderPatientDocumentCategory()
        {
            DocumentFiles = new List<ProviderPatientDocument>();
        }
        public string DocumentCategory { get; set; }
        public int? NumberOfFiles { get; set; }
        public List<ProviderPatientDocument> DocumentFiles { get; set; }
    }
}
