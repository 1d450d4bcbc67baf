/*
 * Gives external attachments the same fetch, list, post, status and validate calls that dictations
 * have. Each call turns its arguments into a URL or a JSON body and awaits the injected
 * IRESTService. Several methods use MobileServices.DictationServices templates rather than
 * external ones, so editing those dictation templates changes this service's requests too. No
 * state is kept beyond the REST service.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;

using Newtonsoft.Json;
using System.Collections.Generic;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.DB;

namespace Dratador.Mobile.Core.Services.API
{
    public class ExternalAttachmentService : IExternalAttachmentService
    {
        protected readonly IRESTService _restService;
        public ExternalAttachmentService(IRESTService restService)
            : base()
        {
            _restService = restService;
        }

        public async Task<Model.Attachment> GetExternalAttachment(string FileName)
        {
            // Uses the dictation attachment template, so it sends the same request that
            // DictationService.GetDicatationAttachment sends for the same name. A null name
            // becomes an empty escaped segment.
            return await _restService.GetData<Model.Attachment>(string.Format(MobileServices.DictationServices.GetDictationAttachment, Uri.EscapeDataString(FileName ?? string.Empty)));
        }

        public async Task<List<ExternalAttachmentDB>> GetExternalAttachmentFiles(long MemberId, string PageIndex)
        {
            return await _restService.GetData<List<ExternalAttachmentDB>>(string.Format(MobileServices.ExternalAttachmentServices.GetExternalAttachmentFiles, MemberId, PageIndex));
        }
        public async Task<AttachmentList> GetExternalAttachmentPhotos(int ExternalAttachmentId)
        {
            // The external attachment id fills the slot that the dictation photo template uses for
            // a dictation id.
            return await _restService.GetData<AttachmentList>(string.Format(MobileServices.DictationServices.GetManualDictationPhotos, ExternalAttachmentId));
        }

        public async Task<ExternalAttachment> PostExternalAttachment(ExternalAttachment ExternalAttachmentRequest)
        {
            string requestString = JsonConvert.SerializeObject(ExternalAttachmentRequest);
            return await _restService.PostData<ExternalAttachment>(MobileServices.ExternalAttachmentServices.PostExternalAttachment, requestString);
        }

        public async Task<ExternalAttachment> UpdateDictationStatus(ExternalAttachment ExternalAttachmentRequest)
        {
            string requestString = JsonConvert.SerializeObject(ExternalAttachmentRequest);
            // Posts an ExternalAttachment body to the dictation status endpoint and reads the
            // reply as an ExternalAttachment.
            return await _restService.PostData<ExternalAttachment>(MobileServices.DictationServices.UpdateDictationStatus, requestString);
        }
        public async Task<ExternalAttachment> GetExternalAttachmentParticularItem(int? ExternalDocumentUploadId)
        {
            // A null id formats as empty text in the URL.
            return await _restService.GetData<ExternalAttachment>(string.Format(MobileServices.ExternalAttachmentServices.GetExternalAttachmentParticularItem, ExternalDocumentUploadId));
        }
        public async Task<Model.Attachment> GetExternalAttachmentDocument(string FileName)
        {
            return await _restService.GetData<Model.Attachment>(string.Format(MobileServices.ExternalAttachmentServices.GetExternalAttachmentDocument, Uri.EscapeDataString(FileName ?? string.Empty)));
        }

        public async Task<DictationFileNames> ValidateExternalAttachmentFileUploadToServer(List<string> FileNames)
        {
            string requestString = JsonConvert.SerializeObject(FileNames);
            // Uses the same endpoint and reply type as
            // DictationService.ValidateDictationFileUploadToServer, and the names go out as a JSON
            // array.
            return await _restService.PostData<DictationFileNames>(MobileServices.DictationServices.ValidateDictationFileUploadToServer, requestString);
        }
    }
}
