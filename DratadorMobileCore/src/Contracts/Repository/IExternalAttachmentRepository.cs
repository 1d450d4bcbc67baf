/*
 * Declares async storage for ExternalAttachmentDB records: save, update, list, lookup by id or by
 * appointment and attachment names, and listing unsynced records. Its sync call returns the
 * Model-namespace ExternalAttachment rather than the stored type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.DB;

namespace Dratador.Mobile.Core.Contracts.Repository
{
    /// <summary>
    /// External attachment repository.
    /// </summary>
    public interface IExternalAttachmentRepository
    {
        Task<bool> SaveExternalAttachmentAsync(ExternalAttachmentDB ExternalAttachment);
        Task<List<ExternalAttachmentDB>> GetAllExternalAttachmentAsync();
        Task<bool> UpdateExternalAttachmentAsync(ExternalAttachmentDB ExternalAttachment);
        /// <summary>
        /// Takes the same three keys as the list lookup below, but returns a single record.
        /// </summary>
        Task<ExternalAttachmentDB> GetExternalAttachmentAsync(int? AppointmentId, string AttachmentName, string PhotoNameList);
        Task<List<ExternalAttachmentDB>> GetAppointmentExternalAttachmentAsync(int? AppointmentId, string AttachmentName, string PhotoNameList);
        Task<Dratador.Mobile.Core.Model.ExternalAttachment> SyncPendingExternalAttachmentAsync(bool SyncAllFiles = false, int? AppointmentId = null);
        Task<ExternalAttachmentDB> GetExternalAttachmentByIdAsync(int Id);
        Task<List<ExternalAttachmentDB>> GetUnSynchedExternalAttachmentsAsync();
    }
}
