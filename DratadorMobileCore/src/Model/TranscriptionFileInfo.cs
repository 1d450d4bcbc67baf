/*
 * Describes a transcription file: its name, physical file name and Base64 content.
 */
namespace Dratador.Mobile.Core.Model
{
    public class TranscriptionFileInfo
    {
        public string FileName { get; set; }
        public string PhysicalFileName { get; set; }
        public string Base64Content { get; set; }
    }
}
