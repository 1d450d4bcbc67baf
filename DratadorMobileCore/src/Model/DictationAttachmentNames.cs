/*
 * Carries attachment names as one string, not a list.
 */
namespace Dratador.Mobile.Core.Model
{
    public class DictationAttachmentNames : APIResponse
    {
        public string AttachmentNamesList { get; set; }

    }
}
