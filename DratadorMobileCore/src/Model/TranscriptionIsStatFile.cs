/*
 * Sets the stat flag on one audio transcription record, with who changed it and a Header;
 * ModifiedDate is a long, not a DateTime.
 */
namespace Dratador.Mobile.Core.Model
{
    public class TranscriptionIsStatFile
    {

        public long? EpisodeAudioTrascriptionId { get; set; }
        public bool? IsStatFile { get; set; }
        public long? ModifiedBy { get; set; }
        public long? ModifiedDate { get; set; }
        public Header Header { get; set; }

    }
}
