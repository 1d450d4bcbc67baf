/*
 * Holds a single document type name string.
 */
namespace Dratador.Mobile.Core.Model
{
    public class DocumentType
    {
        public string Name { get; set; }
    }
}
