using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.Repositories
{
    /// <summary>
    /// Dictations kept on the device (recording in DictationAudioFilePath, photos in
    /// ExternalDictationImageFilePath) until they reach the server. A row without an appointment is a
    /// manual dictation; an appointment id of null selects those rows.
    /// </summary>
    public class DictationRepository : BaseRepository, IDictationRepository
    {
        IDictationService _dictationService;
        private static SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);

        public DictationRepository(IDictationService dictationService)
        {
            _dictationService = dictationService;
            repositoryConnection.CreateTableAsync<Dictation>().Wait();
        }

        public async Task<bool> SaveDictationAsync(Dictation dictation)
        {
            try
            {
                return dictation != null && await repositoryConnection.InsertAsync(dictation).ConfigureAwait(false) == 1;
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                PostException(ex);
                return false;
            }
        }

        public async Task<List<Dictation>> GetAllPedingDictationsAsync()
        {
            return await repositoryConnection.Table<Dictation>().Where(d => d.UploadedToServer == null || d.UploadedToServer == false).ToListAsync();
        }

        public async Task<List<Dictation>> GetAppointmentDictationsAsync(int? AppointmentId = null)
        {
            return await repositoryConnection.Table<Dictation>().Where(d => d.EpisodeAppointmentRequestId == AppointmentId).ToListAsync().ConfigureAwait(false);
        }

        public async Task<bool> UpdateDictationAsync(Dictation dictation)
        {
            try
            {
                return dictation != null && await repositoryConnection.UpdateAsync(dictation).ConfigureAwait(false) == 1;
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Posts each unsent row (all, or one appointment's) with its recording and photos: manual
        /// rows to PostExternalDictationData, the others to PostDictationData. A row without its own
        /// DictationId takes the one the server gave an earlier row of the same appointment. With
        /// SyncAllFiles, or from the schedule's "sync all", the server first names the recordings it
        /// lacks, and those rows are sent again.
        /// </summary>
        public async Task<Dratador.Mobile.Core.Model.Dictation> SyncPendingDictationAsync(bool SyncAllFiles = false, int? AppointmentId = null, bool isFromSchedule = false)
        {
            Dratador.Mobile.Core.Model.Dictation dictation = null;
            await semaphoreSlim.WaitAsync();
            try
            {
                if (!await Utilities.IsNetworkConnected())
                    return null;

                if (SyncAllFiles || isFromSchedule)
                {
                    var sent = await repositoryConnection.Table<Dictation>().Where(d => d.UploadedToServer == true && d.FileName != null).ToListAsync();
                    var missing = sent.Count == 0 ? null : (await _dictationService.ValidateDictationFileUploadToServer(sent.Select(d => d.FileName).ToList()))?.Filenames;
                    foreach (var row in sent.Where(d => missing != null && missing.Contains(d.FileName)))
                    {
                        row.UploadedToServer = false;
                        await repositoryConnection.UpdateAsync(row);
                    }
                }

                var synclist = await repositoryConnection.Table<Dictation>().Where(d => (AppointmentId == null || d.EpisodeAppointmentRequestId == AppointmentId) && (d.UploadedToServer == null || d.UploadedToServer == false)).ToListAsync();
                var appointmentDictationIds = new Dictionary<int, int?>();
                foreach (Dictation row in synclist)
                {
                    string audioPath = string.IsNullOrEmpty(row.FileName) ? null : Path.Combine(Constants.DictationAudioFilePath, row.FileName);
                    var photos = string.IsNullOrEmpty(row.PhotoNameList) ? new List<Dratador.Mobile.Core.Model.Attachment>() : row.PhotoNameList.Split(',')
                        .Select(name => Path.Combine(Constants.ExternalDictationImageFilePath, name))
                        .Where(File.Exists)
                        .Select(path => new Dratador.Mobile.Core.Model.Attachment { Name = Path.GetFileName(path), Content = Convert.ToBase64String(File.ReadAllBytes(path)), AttachmentType = "image/jpeg" }).ToList();
                    string audio = audioPath != null && File.Exists(audioPath) ? Convert.ToBase64String(File.ReadAllBytes(audioPath)) : null;
                    if (audio == null && photos.Count == 0)
                        continue;

                    int? knownId = null;
                    if (row.DictationId == null && row.EpisodeAppointmentRequestId != null)
                        appointmentDictationIds.TryGetValue(row.EpisodeAppointmentRequestId.Value, out knownId);
                    var request = new Dratador.Mobile.Core.Model.Dictation
                    {
                        DictationId = row.DictationId ?? knownId,
                        EpisodeId = row.EpisodeId,
                        EpisodeAppointmentRequestId = row.EpisodeAppointmentRequestId,
                        StatusId = row.StatusId,
                        AttachmentName = row.FileName,
                        AttachmentContent = audio,
                        AttachmentType = row.AttachmentType,
                        MemberId = row.MemberId,
                        memberPhotos = photos,
                        DictationTypeId = row.DictationTypeId,
                        PatientFirstName = row.PatientFirstName,
                        PatientLastName = row.PatientLastName,
                        PatientDOB = row.PatientDOB,
                        DOS = row.DOS,
                        PracticeId = row.PracticeId,
                        LocationId = row.LocationId,
                        AppointmentTypeId = row.AppointmentTypeId,
                        CPTCodeIds = row.CPTCodeIds,
                        ExternalDocumentTypeId = row.ExternalDocumentTypeId,
                        ProviderId = row.ProviderId,
                        IsEmergencyAddOn = row.IsEmergencyAddOn,
                        Description = row.Description
                    };

                    var answer = row.EpisodeAppointmentRequestId == null
                        ? await _dictationService.PostExternalDictation(request)
                        : await _dictationService.PostDictation(request);
                    dictation = answer ?? dictation;
                    if (answer?.Header != null && answer.Header.StatusCode.Equals(200))
                    {
                        row.UploadedToServer = true;
                        row.DictationId = answer.DictationId ?? request.DictationId;
                        if (row.EpisodeAppointmentRequestId != null)
                            appointmentDictationIds[row.EpisodeAppointmentRequestId.Value] = row.DictationId;
                        await repositoryConnection.UpdateAsync(row).ConfigureAwait(false);
                    }
                }
            }
            catch (Exception exception)
            {
                PostException(exception);
            }
            finally
            {
                semaphoreSlim.Release();
            }
            return dictation;
        }

        public async Task<Dictation> GetDictationAsync(int? AppointmentId, string fileName = null, string photoName = null)
        {
            try
            {
                var rows = repositoryConnection.Table<Dictation>().Where(d => d.EpisodeAppointmentRequestId == AppointmentId);
                rows = !string.IsNullOrEmpty(fileName)
                    ? rows.Where(d => d.FileName == fileName || d.PhysicalFileName == fileName)
                    : rows.Where(d => d.PhotoNameList == photoName);
                return await rows.FirstOrDefaultAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return null;
            }
        }

        public async Task<bool> DeleteDictationAsync(Dictation dictation)
        {
            try
            {
                return dictation != null && await repositoryConnection.DeleteAsync(dictation).ConfigureAwait(false) == 1;
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The appointment's rows; a given attachment name (file name or path) or photo list narrows them.
        /// </summary>
        public async Task<List<Dictation>> GetAppointmentDictationAsync(int? AppointmentId, string AttachmentName, string PhotoNameList)
        {
            var rows = await GetAppointmentDictationsAsync(AppointmentId);
            return rows.Where(d => (string.IsNullOrEmpty(AttachmentName) || d.FileName == AttachmentName || d.AttachmentName == AttachmentName)
                                && (string.IsNullOrEmpty(PhotoNameList) || d.PhotoNameList == PhotoNameList)).ToList();
        }
    }
}
