/*
 * Holds ProviderPatientDocumentCategory items in a list initialised empty, with a Header left null
 * until assigned.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class DocumentCategoryList
    {
        public DocumentCategoryList()
        {
            this.CategoryList = new List<ProviderPatientDocumentCategory>();
        }
        public List<ProviderPatientDocumentCategory> CategoryList { get; set; }
        public Header header { get; set; }
    }
}
