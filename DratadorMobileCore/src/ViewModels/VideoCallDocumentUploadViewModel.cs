/*
 * Backs a screen for an appointment's video call that lists the patient documents already uploaded
 * and posts new ones. Prepare keeps the VideoChatViewModelParams and copies their AppointmentId.
 * When Constants.IsPatientLogin is false, Initialize loads the documents already uploaded for that
 * appointment and then starts loading the allowed image extensions. GetPatientUploadedDocumentFile
 * fetches one document by its physical file name. PostPatientDocuments sends a list of attachments
 * together with the session id, the current member as creator and the Descreption text. Except in
 * GetPatientUploadedDocumentFile, exceptions are passed to PostException rather than thrown.
 */
using System;
using System.Threading.Tasks;

using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.ViewModels
{
    public class VideoCallDocumentUploadViewModel : BaseViewModelT<VideoChatViewModelParams>, IVideoCallDocumentUploadViewModel
    {
        public readonly IDialogService _dialogService;
        public readonly IConnectionService _connectionService;
        private VideoChatViewModelParams _viewModelParams;

        protected readonly IVideoChatService _videoChatService;
        private IProviderPatientListService _providerPatientListService;
      
        private readonly IMasterDataService _masterDataService;
        

        #region Constructor

        public VideoCallDocumentUploadViewModel(IMvxMessenger messenger, IConnectionService connectionService, IDialogService dialogService,
             IVideoChatService videoChatService,
            IProviderPatientListService providerPatientListService,
            IMasterDataService masterDataService
            )
            : base(messenger)
        {
            _connectionService = connectionService;
            _dialogService = dialogService;

            _videoChatService = videoChatService;

           
            _providerPatientListService = providerPatientListService;
            _masterDataService = masterDataService;
        }

        #endregion

        #region Methods

        public override void Prepare(VideoChatViewModelParams parameter)
        {
            base.Prepare(parameter);
            _viewModelParams = parameter;
            AppointmentId = _viewModelParams.AppointmentId;
        }

        public async override Task Initialize()
        {
            await base.Initialize();

            // For a patient login neither load runs, so PatientUploadedDocuments and
            // ImageExtensions keep their current values, which are null on a new instance.
            if (!Constants.IsPatientLogin)
            {
                await GetPatientUploadedDocuments();
                // LoadImageExtensions is async void and is not awaited, so Initialize can finish
                // before ImageExtensions is set.
                LoadImageExtensions();
            }
          
        }

        private async Task GetPatientUploadedDocuments()
        {
            try
            {
                var response = await _videoChatService.GetPatientUploadedDocuments(AppointmentId);
                // PatientUploadedDocuments changes only on a 200 status. A null response, a
                // missing header or any other status leaves the previous value in place and shows
                // no alert.
                if (response != null && response.Header != null)
                {
                    if (response.Header.StatusCode.Equals(200))
                    {
                        PatientUploadedDocuments = response;
                    }

                }

            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        public async Task<EpisodeDocument> GetPatientUploadedDocumentFile(string physicalFileName)
        {
            // This method has no exception handling, so service errors reach the caller.
            return await _providerPatientListService.GetPatientDocumentFile(physicalFileName);

        }

        public async Task<bool> PostPatientDocuments(List<Attachment> uploadPhotosList)
        {
            try
            {
                var body = new PatientDocumentPostData();
                body.SessionId = _viewModelParams.SessionId;
                // A member id that Convert cannot turn into an Int64 throws. The catch then
                // returns false without showing the upload alert.
                body.CreatedBy = Convert.ToInt64(UserAccount.MemberId);
                body.AttachmentList = uploadPhotosList;
                body.Description = Descreption;
                var response = await _videoChatService.PostPatientDocuments(body);
                if (response != null && response.Header != null)
                {
                    if (response.Header.StatusCode.Equals(200))
                    {
                        return true;
                    }

                }
                // This line is reached for a null response, a missing header or any status other
                // than 200.
                await _dialogService.ShowAlertAsync("Files are not uploaded.", "Alert", "Ok");
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
            return false;
        }



        #endregion

        #region Properties

        private long? _appointmentId;

        private string _descreption;
        private PatientUploadDocuments _patientUploadedDocuments;

         
        public long? AppointmentId
        {
            get { return _appointmentId; }
            set { SetProperty(ref _appointmentId, value); }
        }

        public string Descreption
        {
            get { return _descreption; }
            set { SetProperty(ref _descreption, value); }
        }

        public PatientUploadDocuments PatientUploadedDocuments
        {
            get { return _patientUploadedDocuments; }
            set { SetProperty(ref _patientUploadedDocuments, value); }
        }

        private async void LoadImageExtensions()
        {
            // This fallback list, in upper case with a leading dot, is used when the service
            // returns null. If the service throws, ImageExtensions stays null instead.
            string[] ImageTypes = new string[] { ".JPEG", ".PNG", ".GIF", ".TIFF", ".PSD", ".EPS", ".AI", ".INDD", ".RAW", ".JPG" };
            try
            {
                // The list is fetched only while no list is set, so once a result is stored the
                // service is not called again for this instance.
                if (ImageExtensions == null)
                {
                    var result = await _masterDataService.GetImageExtensions();
                    if (result != null)
                    {
                        ImageExtensions = result;
                    }
                    else
                    {
                        ImageExtensions = ImageTypes;
                    }

                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

       
        private string[] _imageExtensions;
        public string[] ImageExtensions
        {
            get { return _imageExtensions; }
            set { SetProperty(ref _imageExtensions, value); }
        }

        #endregion
    }
}
