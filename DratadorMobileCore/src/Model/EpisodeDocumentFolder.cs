/*
 * Pairs an optional folder id with a folder name.
 */
namespace Dratador.Mobile.Core.Model
{
    public class EpisodeDocumentFolder
    {
        public long? Id { get; set; }
        public string Name { get; set; }
    }
}
