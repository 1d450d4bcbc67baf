using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using DB = Dratador.Mobile.Core.Model.DB;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// External attachment service.
    /// </summary>
    public interface IExternalAttachmentService
    {
        /// <summary>
        /// Posts the external attachment.
        /// </summary>
        /// <returns>The external attachment.</returns>
        /// <param name="ExternalAttachmentRequest">External attachment request.</param>
        Task<ExternalAttachment> PostExternalAttachment(ExternalAttachment ExternalAttachmentRequest);

        /// <summary>
        /// Updates the dictation status.
        /// </summary>
        /// <returns>The dictation status.</returns>
        /// <param name="ExternalAttachmentRequest">External attachment request.</param>
        Task<ExternalAttachment> UpdateDictationStatus(ExternalAttachment ExternalAttachmentRequest);

        /// <summary>
        /// Gets the external attachment photos.
        /// </summary>
        /// <returns>The external attachment photos.</returns>
        /// <param name="ExternalAttachmentId">External attachment identifier.</param>
        Task<AttachmentList> GetExternalAttachmentPhotos(int ExternalAttachmentId);
        /// <summary>
        /// Fetches one attachment file by its file name.
        /// </summary>
        Task<Attachment> GetExternalAttachment(string FileName);

        /// <summary>
        /// Gets the external attachment files.
        /// </summary>
        /// <returns>The external attachment files.</returns>
        /// <param name="MemberId">Member identifier.</param>
        /// <param name="PageIndex">Page index.</param>
        Task<System.Collections.Generic.List<DB.ExternalAttachmentDB>> GetExternalAttachmentFiles(long MemberId, string PageIndex);
        /// <summary>
        /// The id is nullable, so callers can pass a missing id.
        /// </summary>
        Task<ExternalAttachment> GetExternalAttachmentParticularItem(int? ExternalDocumentUploadId);
        /// <summary>
        /// A separate call from GetExternalAttachment that also takes a file name; the two are not
        /// interchangeable here.
        /// </summary>
        Task<Attachment> GetExternalAttachmentDocument(string FileName);

        /// <summary>
        /// Validates the external attachment file upload to server.
        /// </summary>
        /// <returns>The external attachment file upload to server.</returns>
        /// <param name="FileNames">File names.</param>
        Task<DictationFileNames> ValidateExternalAttachmentFileUploadToServer(System.Collections.Generic.List<string> FileNames);
    }
}
