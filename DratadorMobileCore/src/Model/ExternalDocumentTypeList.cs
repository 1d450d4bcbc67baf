/*
 * Wraps external document types in a list that the constructor creates empty, ready for adding.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class ExternalDocumentTypeList
    {
        public ExternalDocumentTypeList()
        {
            ExternalDocumentTypes = new List<ExternalDocumentType>();
        }
        public List<ExternalDocumentType> ExternalDocumentTypes { get; set; }
    }
}
