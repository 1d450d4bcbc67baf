/*
 * A view model that supplies dictation lists for one appointment, filters them by provider, and
 * saves new dictations both to a local repository and to a dictation service. Prepare chooses the
 * list to bind from the navigation parameters. SaveDictation writes a pending local row and posts
 * the dictation. On an HTTP 200 reply it marks the row uploaded and updates the status shown for
 * the appointment, then syncs pending rows and reloads the list through GetAppointmentDictations.
 * Most methods read or change _viewModelParams and its Schedule, so Prepare must run before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Dratador.Mobile.Core.Contracts;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Extensions;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Services;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.Utility.Enumeration;
using DBDictation = Dratador.Mobile.Core.Model.DB.Dictation;

namespace Dratador.Mobile.Core.ViewModels
{
    public class DictationListViewModel : BaseViewModelT<DictationViewModelParams>, IDictationListViewModel
    {
        #region Declaration

        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IDictationService _dictationService;
        private readonly IDialogService _dialogService;
        public readonly IConnectionService _connectionService;
        private readonly IDictationRepository _dictationRepository;
        public DictationViewModelParams _viewModelParams;
        protected readonly IScheduleService _scheduleService;
        /// <summary>
        /// Status texts written into Schedule.DisplayLine4 by UpdateDictationStatusName.
        /// </summary>
        const string _dictationStatusInProgress = "In Progress";
        const string _dictationStatusCompleted = "Dictation Completed";

        List<DBDictation> _dictationListToBind;
        /// <summary>
        /// Result of SearchProviderDications; it is kept apart from DictationListToBind, so
        /// filtering never changes the full list.
        /// </summary>
        List<DBDictation> _providerFilterDictationList;
        /// <summary>
        /// Built only by Prepare for the all-previous-dictations case, and holds each provider name
        /// once.
        /// </summary>
        List<string> _providerNames;

        /// <summary>
        /// Stays null until a successful upload in SaveDictation sets it to true; nothing here sets
        /// it back.
        /// </summary>
        bool? isEnableStatFile = null;

        /// <summary>
        /// Null until the first SaveDictation derives it from the schedule; later saves on this
        /// instance reuse the stored value.
        /// </summary>
        int? _dictationTypeId = null;

        DictationViewModel _dictationViewModel;
        #endregion

        #region PropertyBindings

        public List<DBDictation> DictationListToBind
        {
            get => _dictationListToBind;
            set
            {
                SetProperty(ref _dictationListToBind, value);
            }
        }

        public List<DBDictation> ProviderFilterDictationList
        {
            get => _providerFilterDictationList;
            set
            {
                SetProperty(ref _providerFilterDictationList, value);
            }
        }

        public List<string> ProviderNames
        {
            get => _providerNames;
            set
            {
                SetProperty(ref _providerNames, value);
            }
        }

        public bool? IsEnableStatFile
        {
            get => isEnableStatFile;
            set
            {
                SetProperty(ref isEnableStatFile, value);
            }
        }

        public int? DictationTypeId
        {
            get => _dictationTypeId;
            set
            {
                SetProperty(ref _dictationTypeId, value);
            }
        }

        /// <summary>
        /// Unlike the other properties, this one raises no change notification.
        /// </summary>
        public DictationViewModel DictationViewModel
        {
            get
            {
                return _dictationViewModel;
            }

            set
            {
                _dictationViewModel = value;
            }
        }
        #endregion
        #region Constructor

        public DictationListViewModel(IMvxMessenger messenger,
                                            IDictationService dictationService,
                                            IConnectionService connectionService,
                                            IMvxNavigationService mvxNavigationService,
                                            IDialogService dialogService,
                                            IDictationRepository dictationRepository,
                                            IScheduleService scheduleService) : base(messenger)
        {
            _dictationService = dictationService;
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _dictationRepository = dictationRepository;
            _scheduleService = scheduleService;
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// Only one list is bound, and the flags are checked in this order: IsDictation,
        /// IsAllPreviousDictation, then IsMyPreviousDictation. If none is set, DictationListToBind
        /// keeps its current value. Exceptions are posted, not rethrown.
        /// </summary>
        public override void Prepare(DictationViewModelParams parameter)
        {
            base.Prepare(parameter);
            try
            {
                _viewModelParams = parameter;
                if (_viewModelParams.IsDictation)
                {
                    DictationListToBind = _viewModelParams.AppointmentDictations;
                }
                else if (_viewModelParams.IsAllPreviousDictation)
                {
                    DictationListToBind = _viewModelParams.PreviousAppointmentDictations;
                    // Example: providers ["A", "B", "A"] become ["A", "B"] after the Distinct on
                    // the next line.
                    ProviderNames = _viewModelParams.PreviousAppointmentDictations.Select(s => s.AppointmentProvider).ToList();
                    ProviderNames = ProviderNames.Distinct().ToList();
                }
                else if (_viewModelParams.IsMyPreviousDictation)
                {
                    DictationListToBind = _viewModelParams.MyPreviousAppointmentDictations;
                }
                if (_viewModelParams.DictationViewModel != null)
                {
                    DictationViewModel = _viewModelParams.DictationViewModel;
                }
            }
            catch (Exception exception)
            {
                PostException(exception);
            }
        }
        #endregion

        #region Public  Methods

        public async Task<TranscriptionFileInfo> GetTranscriptionFile(int AppointmentId, int TranscriptionId, int DictationTypeId)
        {
            return await _scheduleService.GetTranscriptionFile(AppointmentId, TranscriptionId, DictationTypeId);
        }

        public async Task<string> GetDictationAudioFile(string fileName)
        {
            return await _dictationService.GetDictationAudioFile(fileName);
        }

        /// <summary>
        /// Keeps the rows of DictationListToBind whose AppointmentProvider is in providernames, in
        /// their original order. An empty name list gives an empty result. DictationListToBind must
        /// be set before this is called.
        /// </summary>
        public void SearchProviderDications(List<string> providernames)
        {
            var FilteredList = DictationListToBind.Where(q => providernames.Contains(q.AppointmentProvider));
            ProviderFilterDictationList = FilteredList.ToList();
        }


        /// <summary>
        /// Returns the service response, or null when the service returned null or any step threw.
        /// The local row is written before the post, so the recording is kept even if the upload
        /// fails.
        /// </summary>
        public async Task<Model.Dictation> SaveDictation(string FileBase64String, int? DictationStatusId, string PhysicalFilePath, string FileName, List<Attachment> dictationPicList)
        {
            try
            {
                var fileName = FileName;
                // Derived only once. Trace: AppointmentTypeId 7 with SurgeryAssociatedRoles 56
                // gives 3; type 7 with another role or no role gives 1; any other appointment type
                // gives 2.
                if (DictationTypeId == null)
                {
                    if (_viewModelParams.Schedule.AppointmentTypeId == 7)
                    {
                        if (_viewModelParams.Schedule.SurgeryAssociatedRoles.HasValue)
                        {
                            if (_viewModelParams.Schedule.SurgeryAssociatedRoles == 56)
                                DictationTypeId = 3;
                            else
                                DictationTypeId = 1;
                        }
                        else
                            DictationTypeId = 1;
                    }
                    else DictationTypeId = 2;
                }
                // Starts false, so the first local write records the dictation as pending upload.
                var uploadStatus = false;
                // Schedule.EpisodeId must have a value. PhotoNameList joins the attachment names
                // with commas, e.g. "a.jpg,b.jpg". That same string is the lookup key for
                // photo-only dictations in SaveUpdateDictationToLocal.
                DBDictation dictationFile = new DBDictation()
                {
                    EpisodeId = _viewModelParams.Schedule.EpisodeId.Value,
                    StatusId = DictationStatusId,
                    PhysicalFileName = PhysicalFilePath,
                    AttachmentName = PhysicalFilePath,
                    FileName = fileName,
                    DisplayFileName = fileName,
                    EpisodeAppointmentRequestId = _viewModelParams.Schedule.EpisodeAppointmentRequestId,
                    AttachmentType = "application/pdf",
                    MemberId = Convert.ToInt64(UserAccount.MemberId),
                    CreatedDate = DateTime.UtcNow,
                    UploadedToServer = uploadStatus,
                    PhotoNameList = string.Join(",", dictationPicList.Select(s => s.Name)),
                    DictationTypeId = DictationTypeId
                };
                // First write: with no matching row, this inserts dictationFile as not uploaded.
                await SaveUpdateDictationToLocal(PhysicalFilePath, dictationPicList, fileName, uploadStatus, dictationFile);

                // The server payload carries the base64 content and the schedule's current
                // DictationId, which a previous successful save may have set.
                Model.Dictation dictation = new Model.Dictation()
                {
                    EpisodeId = _viewModelParams.Schedule.EpisodeId.Value,
                    StatusId = DictationStatusId,
                    AttachmentContent = FileBase64String,
                    AttachmentName = fileName,
                    DictationId = _viewModelParams.Schedule.DictationId,
                    EpisodeAppointmentRequestId = _viewModelParams.Schedule.EpisodeAppointmentRequestId,
                    AttachmentType = "application/pdf",
                    MemberId = Convert.ToInt64(UserAccount.MemberId),
                    memberPhotos = dictationPicList,
                    DictationTypeId = DictationTypeId
                };

                Model.Dictation dictationResponse = await _dictationService.PostDictation(dictation);
                if (dictationResponse != null)
                {
                    // Only status code 200 counts as uploaded. Any other reply leaves the local
                    // row pending and the displayed status unchanged.
                    if (dictationResponse.Header.StatusCode.Equals(200))
                    {
                        uploadStatus = true;
                        // Must come before UpdateDictationStatusName, which copies
                        // Schedule.DictationId into the matching schedule list item. Later saves
                        // also send this id.
                        _viewModelParams.Schedule.DictationId = dictationResponse.DictationId;
                        UpdateDictationStatusName(DictationStatusId);
                        dictationFile.DictationId = dictationResponse?.DictationId;
                        dictationFile.UploadedToServer = uploadStatus;
                        IsEnableStatFile = true;
                        _viewModelParams.Schedule.IsEnableStatFile = true;
                        // Second write for the same file: the lookup now finds the row saved
                        // above, so its UploadedToServer flag and the server DictationId are
                        // updated.
                        await SaveUpdateDictationToLocal(PhysicalFilePath, dictationPicList, fileName, uploadStatus, dictationFile);
                    }
                }
                // Runs whether or not the post succeeded, so rows still pending for this
                // appointment request get another sync attempt. The forced reload then rebuilds
                // the bound list from the service and the local repository.
                await _dictationRepository.SyncPendingDictationAsync(false, _viewModelParams.Schedule.EpisodeAppointmentRequestId);
                await GetAppointmentDictations(true);
                return dictationResponse;
            }
            catch (Exception exception)
            {
                // Errors are posted and not rethrown; the caller sees a null result.
                PostException(exception);
            }
            return null;
        }

        /// <summary>
        /// Finds an existing local row by file name when there is an audio path, or by the
        /// comma-joined photo names for a photo-only dictation. With no match it inserts
        /// dictationFile; with a match it updates the upload flag and any known DictationId.
        /// </summary>
        private async Task SaveUpdateDictationToLocal(string PhysicalFilePath, List<Attachment> dictationPicList, string fileName, bool isUploaded, DBDictation dictationFile)
        {
            DBDictation dictationLocal = null;
            // Lookup is by file name when there is an audio path, otherwise by the comma-joined
            // photo names. In that case dictationPicList must not be null.
            if(!string.IsNullOrEmpty(PhysicalFilePath)) dictationLocal = await _dictationRepository.GetDictationAsync(_viewModelParams.Schedule.EpisodeAppointmentRequestId, fileName);
            else dictationLocal= await _dictationRepository.GetDictationAsync(_viewModelParams.Schedule.EpisodeAppointmentRequestId, null, string.Join(",", dictationPicList.Select(s => s.Name)));
            if (dictationLocal == null)
            {
                await _dictationRepository.SaveDictationAsync(dictationFile);
            }
            else
            {
                dictationLocal.UploadedToServer = isUploaded;
                // A DictationId already stored on the local row is kept when dictationFile has
                // none.
                dictationLocal.DictationId = dictationFile.DictationId ?? dictationLocal.DictationId;
                await _dictationRepository.UpdateDictationAsync(dictationLocal);
            }
        }

        public async Task DeleteDictationLocally(DBDictation DictationInfo)
        {
            await _dictationRepository.DeleteDictationAsync(DictationInfo);
        }

        /// <summary>
        /// Runs on the main thread because it changes schedule data the views are bound to. A null
        /// DictationStatusId changes nothing. Errors inside the action are posted there, and the
        /// outer catch covers the dispatch itself.
        /// </summary>
        public void UpdateDictationStatusName(int? DictationStatusId)
        {
            try
            {
                InvokeOnMainThread(() =>
                {
                    try
                    {
                    if (DictationStatusId.HasValue)
                    {
                        // DisplayLine4 is updated as follows: appointment type 7 with role 56
                        // always; type 7 with another role or no role only when the user has
                        // IsSurgeonDictatedOPR; any other type always. SaveAndContinue maps to "In
                        // Progress", Completed to "Dictation Completed", and any other status
                        // keeps the current text.
                        if (_viewModelParams.Schedule.AppointmentTypeId == 7)
                        {
                            if (_viewModelParams.Schedule.SurgeryAssociatedRoles.HasValue)
                            {
                                if (_viewModelParams.Schedule.SurgeryAssociatedRoles.Equals(56))
                                    _viewModelParams.Schedule.DisplayLine4 = (DictationStatusId == Convert.ToInt32(DictationRecordStatus.SaveAndContinue)) ? _dictationStatusInProgress : ((DictationStatusId == Convert.ToInt32(DictationRecordStatus.Completed)) ? _dictationStatusCompleted : _viewModelParams.Schedule.DisplayLine4);
                                else if (UserAccount.User.IsSurgeonDictatedOPR)
                                    _viewModelParams.Schedule.DisplayLine4 = (DictationStatusId == Convert.ToInt32(DictationRecordStatus.SaveAndContinue)) ? _dictationStatusInProgress : ((DictationStatusId == Convert.ToInt32(DictationRecordStatus.Completed)) ? _dictationStatusCompleted : _viewModelParams.Schedule.DisplayLine4);
                            }
                            else if (UserAccount.User.IsSurgeonDictatedOPR)
                                _viewModelParams.Schedule.DisplayLine4 = (DictationStatusId == Convert.ToInt32(DictationRecordStatus.SaveAndContinue)) ? _dictationStatusInProgress : ((DictationStatusId == Convert.ToInt32(DictationRecordStatus.Completed)) ? _dictationStatusCompleted : _viewModelParams.Schedule.DisplayLine4);
                        }
                        else _viewModelParams.Schedule.DisplayLine4 = (DictationStatusId == Convert.ToInt32(DictationRecordStatus.SaveAndContinue)) ? _dictationStatusInProgress : ((DictationStatusId == Convert.ToInt32(DictationRecordStatus.Completed)) ? _dictationStatusCompleted : _viewModelParams.Schedule.DisplayLine4);
                        // The matching row in the schedule list is updated as well, so the list
                        // shows the new status without being reloaded. If the appointment is not
                        // in the list, or there is no schedule screen (opened from the assessments
                        // screen), only the schedule held here changes.
                        var scheduleItem = _viewModelParams.ScheduleViewModel?.Schedules.Where(s => s.Item.EpisodeAppointmentRequestId.Equals(_viewModelParams.Schedule.EpisodeAppointmentRequestId)).Select(s => s).FirstOrDefault();
                        // Copies the id, the status id and the displayed text into the list item,
                        // so the list shows the new status without a reload.
                        if (scheduleItem != null)
                        {
                            scheduleItem.Item.DictationId = _viewModelParams.Schedule.DictationId;
                            scheduleItem.Item.DictationStatusId = DictationStatusId;
                            scheduleItem.Item.DictationStatus = _viewModelParams.Schedule.DisplayLine4;
                        }
                    }
                    }
                    catch (Exception exception)
                    {
                        PostException(exception);
                    }
                }, true);
            }
            catch (Exception exc)
            {
                PostException(exc);
            }
        }
        /// <summary>
        /// Rebuilds the cached list when there is none, when forced, or when the global
        /// Constants.IsDictationListReload flag is set. Otherwise it rebinds the cached list.
        /// </summary>
        public async Task GetAppointmentDictations(bool ForceUpdate = false)
        {
            // Clearing first means the final assignment always raises a change, even when it sets
            // the same list instance again. SetProperty only notifies when the value differs.
            DictationListToBind = null;
            if (_viewModelParams.AppointmentDictations == null | ForceUpdate || Constants.IsDictationListReload)
            {
                List<DBDictation> dictationFiles;
                // A user with any role whose RoleId is 1 fetches by appointment request alone.
                // Other users also pass the schedule's DictationId.
                if (UserAccount.User.Roles.Where(s => s.RoleId.Equals(1)).Count() > 0)
                    dictationFiles = await _dictationService.GetDictaionAudioFiles(null, _viewModelParams.Schedule.EpisodeAppointmentRequestId);
                else
                    dictationFiles = await _dictationService.GetDictaionAudioFiles(_viewModelParams.Schedule.DictationId, _viewModelParams.Schedule.EpisodeAppointmentRequestId);

                // Only local rows not yet uploaded are appended, so pending recordings show next
                // to the service results. Schedule.EpisodeAppointmentRequestId must have a value
                // here.
                var localFiles = (await _dictationRepository.GetAppointmentDictationsAsync(_viewModelParams.Schedule.EpisodeAppointmentRequestId.Value))
                                            .Where(f => f.UploadedToServer.Equals(false)).ToList();
                // A null service result is treated as an empty list, so local pending rows still
                // appear.
                if (dictationFiles == null)
                    dictationFiles = new List<DBDictation>();

                dictationFiles.AddRange(localFiles);
                // Dates are converted in place from UTC to client time, and null dates stay null.
                // Local rows were saved with DateTime.UtcNow, so they take the same conversion as
                // service rows.
                dictationFiles.ForEach(f =>
                {
                    f.CreatedDate = (!f.CreatedDate.HasValue) ? f.CreatedDate : f.CreatedDate.Value.UtcToClientTime();
                });
                // Cached on the parameters, so later calls without a force or the global flag
                // reuse this list.
                _viewModelParams.AppointmentDictations = dictationFiles;
            }
            DictationListToBind = _viewModelParams.AppointmentDictations;
        }
        #endregion
    }
}
