/*
 * Pairs an id with a display name for one external document type.
 */
namespace Dratador.Mobile.Core.Model
{
    public class ExternalDocumentType
    {
        public int Id { get; set; }
        public string ExternalDocumentTypeName { get; set; }

    }
}
