/*
 * Upload flag where 0 is Pending, so a default value reads Pending.
 */
namespace Dratador.Mobile.Core.Utility.Enumeration
{
    public enum DictationUploadStatus
    {
        Pending = 0,
        Uploaded = 1
    }
}
