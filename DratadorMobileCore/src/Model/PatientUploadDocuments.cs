/*
 * Wraps uploaded-document entries with a Header status block. The constructor starts the list
 * empty, so it is not null until reassigned.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class PatientUploadDocuments
    {
        public PatientUploadDocuments()
        {
            PatientUploadDocumentList = new List<PatientUploadDocument>();
        }
        public List<PatientUploadDocument> PatientUploadDocumentList { get; set; }

        public Header Header { get; set; }
    }
}
