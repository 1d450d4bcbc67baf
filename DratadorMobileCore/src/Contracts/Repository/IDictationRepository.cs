/*
 * Declares async storage for DB-model Dictation records: save, update, delete and lookups, most of
 * them keyed by a nullable appointment id. Syncing returns the Model-namespace Dictation instead,
 * which is a different type from the stored rows.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model.DB;

namespace Dratador.Mobile.Core.Contracts.Repository
{
    /// <summary>
    /// Dictation repository.
    /// </summary>
    public interface IDictationRepository
    {
        Task<bool> SaveDictationAsync(Dictation dictation);
        Task<List<Dictation>> GetAllPedingDictationsAsync();
        Task<List<Dictation>> GetAppointmentDictationsAsync(int? AppointmentId = null);
        Task<bool> UpdateDictationAsync(Dictation dictation);
        /// <summary>
        /// All three arguments are optional, so a bare call passes false, null and false.
        /// </summary>
        Task<Dratador.Mobile.Core.Model.Dictation> SyncPendingDictationAsync(bool SyncAllFiles = false, int? AppointmentId = null, bool isFromSchedule = false);

        Task<Dictation> GetDictationAsync(int? AppointmentId, string fileName = null, string photoName = null);
        Task<bool> DeleteDictationAsync(Dictation dictation);
        Task<List<Dictation>> GetAppointmentDictationAsync(int? AppointmentId, string AttachmentName, string PhotoNameList);

    }
}
