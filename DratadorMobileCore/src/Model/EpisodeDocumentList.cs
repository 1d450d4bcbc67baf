/*
 * Holds EpisodeDocument items in a list started empty by the constructor, with a Header left null.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class EpisodeDocumentList
    {
        public EpisodeDocumentList()
        {
            this.EpisodeDocuments = new List<EpisodeDocument>();
        }
        public List<EpisodeDocument> EpisodeDocuments { get; set; }
        public Header Header { get; set; }
    }
}
