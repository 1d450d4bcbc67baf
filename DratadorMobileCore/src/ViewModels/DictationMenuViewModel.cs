/*
 * Backs a dictation menu for one scheduled appointment. It shows three counts (this appointment's
 * dictations, all previous ones, and the current member's previous ones) and opens a dictation
 * list for whichever group is picked. Prepare stores the navigation parameters and seeds the
 * counts from them, and every loader and count method later reads the schedule from those stored
 * parameters, so Prepare has to run first. Each loader caches its list, refetches only when the
 * cache is empty or a reload is asked for, and then points DictationListToBind at the result.
 * Navigation hands all three cached lists to DictationListViewModel at once.
 */
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Repository;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Contracts.ViewModel;
using Dratador.Mobile.Core.Extensions;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.App;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Core.ViewModels
{
    public class DictationMenuViewModel : BaseViewModelT<DictationViewModelParams>, IDictationMenuViewModel
    {
        protected readonly IMvxNavigationService _mvxNavigationService;
        protected readonly IDictationService _dictationService;
        private readonly IDialogService _dialogService;
        public readonly IConnectionService _connectionService;
        private readonly IDictationRepository _dictationRepository;
        /// <summary>
        /// Set in Prepare and read afterwards for Schedule, ScheduleViewModel and
        /// DictationViewModel. If Prepare received null, it stays null and every loader fails when
        /// it dereferences Schedule.
        /// </summary>
        public Model.App.DictationViewModelParams _viewModelParams;
        private DictationViewModel _dictationViewModel;
        private DictationCountModel _dictationsCount;
        /// <summary>
        /// The list the view binds to. Each loader clears it to null before fetching and sets it
        /// again afterwards, so bound views briefly see no list while the load runs.
        /// </summary>
        private List<Model.DB.Dictation> _dictationListToBind;
        private bool? isEnableStatFile;
        /// <summary>
        /// Cache for the three groups. A null value means the group has not been loaded yet, and a
        /// loader treats null as the signal to fetch.
        /// </summary>
        private List<Model.DB.Dictation> _appointmentDictations;
        private List<Model.DB.Dictation> _previousAppointmentDictations;
        private List<Model.DB.Dictation> _mypreviousAppointmentDictations;
        /// <summary>
        /// Nullable so the view can tell "no count" apart from zero. The two previous-dictation
        /// counts are plain ints and start at 0.
        /// </summary>
        private int? _appointmentDicatationCount;
        private int _allpreviousDicatationCount;
        private int _mypreviousDicatationCount;
        private int? _unSynchedDictationCount;

        public DictationMenuViewModel(IMvxMessenger messenger, IDictationService dictationService, IConnectionService connectionService, IMvxNavigationService mvxNavigationService, IDialogService dialogService, IDictationRepository dictationRepository) : base(messenger)
        {
            _dictationService = dictationService;
            _connectionService = connectionService;
            _mvxNavigationService = mvxNavigationService;
            _dialogService = dialogService;
            _dictationRepository = dictationRepository;
        }
        /// <summary>
        /// Reads the counts out of the navigation parameters. A count only overwrites the current
        /// value when it is non-null and greater than zero. For example, a DictationsCount of 3
        /// plus 2 UnSynchedFiles gives AppointmentDicatationCount 5, while a DictationsCount of 0
        /// plus 2 files gives 2. Any exception is passed to PostException rather than thrown.
        /// </summary>
        public override void Prepare(DictationViewModelParams parameter)
        {
            base.Prepare(parameter);
            try
            {
                _viewModelParams = parameter;
                if (_viewModelParams != null)
                {
                    if (_viewModelParams.DictationCountModel != null && _viewModelParams.DictationCountModel.DictationCount != null)
                        if (_viewModelParams.DictationCountModel.DictationCount.DictationsCount != null && _viewModelParams.DictationCountModel.DictationCount.DictationsCount > 0)
                            AppointmentDicatationCount = _viewModelParams.DictationCountModel.DictationCount.DictationsCount;
                    if (_viewModelParams.DictationCountModel != null && _viewModelParams.DictationCountModel.DictationCount != null)
                        if (_viewModelParams.DictationCountModel.DictationCount.AllPreviousDictationCount != null && _viewModelParams.DictationCountModel.DictationCount.AllPreviousDictationCount > 0)
                            AllPreviousDicatationCount = _viewModelParams.DictationCountModel.DictationCount.AllPreviousDictationCount.Value;
                    if (_viewModelParams.DictationCountModel != null && _viewModelParams.DictationCountModel.DictationCount != null)
                        if (_viewModelParams.DictationCountModel.DictationCount.MyPreviousDictationCount != null && _viewModelParams.DictationCountModel.DictationCount.MyPreviousDictationCount > 0)
                            MyPreviousDicatationCount = _viewModelParams.DictationCountModel.DictationCount.MyPreviousDictationCount.Value;
                    // Unsynched files add to the appointment count, or supply the whole count when
                    // the server figure was missing or zero.
                    if (_viewModelParams.UnSynchedFiles != null && _viewModelParams.UnSynchedFiles.Count > 0)
                    {
                        if (AppointmentDicatationCount == null)
                            AppointmentDicatationCount = _viewModelParams.UnSynchedFiles.Count;
                        else
                            AppointmentDicatationCount = AppointmentDicatationCount + _viewModelParams.UnSynchedFiles.Count;
                    }
                    if (_viewModelParams.DictationViewModel != null)
                    {
                        DictationViewModel = _viewModelParams.DictationViewModel;
                    }
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }

        /// <summary>
        /// The flags are tested in order, and only the first true one is acted on: isDictation,
        /// then isAllPreviousDictation, then isMyPreviousDictation. If all three are false, nothing
        /// happens. The work runs on a background task that is not awaited, so this method returns
        /// before loading or navigation finishes, and any failure reaches PostException instead of
        /// the caller.
        /// </summary>
        public void NavigateToDictationListViewModel(bool isDictation, bool isAllPreviousDictation, bool isMyPreviousDictation)
        {
            if (isDictation)
            {
                Task.Run(async () =>
                {
                    try
                    {
                        await GetAppointmentDictations();
                        await NavigatetoDictatationList(isDictation, isAllPreviousDictation, isMyPreviousDictation);
                    }
                    catch (Exception ex)
                    {
                        PostException(ex);
                    }
                });
            }
            else if (isAllPreviousDictation)
            {
                Task.Run(async () =>
                {
                    try
                    {
                        await GetPreviousAppointmentDictations();
                        await NavigatetoDictatationList(isDictation, isAllPreviousDictation, isMyPreviousDictation);
                    }
                    catch (Exception ex)
                    {
                        PostException(ex);
                    }
                });
            }
            else if (isMyPreviousDictation)
            {
                Task.Run(async () =>
                {
                    try
                    {
                        await GetMyPreviousAppointmentDictations();
                        await NavigatetoDictatationList(isDictation, isAllPreviousDictation, isMyPreviousDictation);
                    }
                    catch (Exception ex)
                    {
                        PostException(ex);
                    }
                });
            }
        }
        /// <summary>
        /// Passes all three flags and all three cached lists, so lists for groups that were not
        /// just loaded go through as whatever the cache holds, null included. Schedule,
        /// ScheduleViewModel and DictationViewModel come from the parameters received in Prepare.
        /// </summary>
        private async Task NavigatetoDictatationList(bool isDictation, bool isAllPreviousDictation, bool isMyPreviousDictation)
        {
            await _mvxNavigationService.Navigate<DictationListViewModel, DictationViewModelParams>(new DictationViewModelParams { IsDictation = isDictation, IsAllPreviousDictation = isAllPreviousDictation, IsMyPreviousDictation = isMyPreviousDictation, AppointmentDictations = AppointmentDictations, PreviousAppointmentDictations = PreviousAppointmentDictations, MyPreviousAppointmentDictations = MyPreviousAppointmentDictations, Schedule = _viewModelParams.Schedule, ScheduleViewModel = _viewModelParams.ScheduleViewModel, DictationViewModel = _viewModelParams.DictationViewModel });
        }
        /// <summary>
        /// Merges dictations from the service with local recordings for the same appointment whose
        /// UploadedToServer is false. Because `|` is not short-circuiting, a null cache or
        /// ForceUpdate triggers a reload, and so does the global Constants.IsDictationListReload
        /// flag. This method never resets that flag, so while it stays true every call refetches.
        /// </summary>
        public async Task GetAppointmentDictations(bool ForceUpdate = false)
        {
            DictationListToBind = null;
            if (AppointmentDictations == null | ForceUpdate || Constants.IsDictationListReload)
            {
                List<Model.DB.Dictation> dictationFiles;
                // A user holding a role whose RoleId is 1 fetches with a null dictation id. Every
                // other user passes the schedule's DictationId as well as the appointment request
                // id.
                if (UserAccount.User.Roles.Where(s => s.RoleId.Equals(1)).Count() > 0)
                    dictationFiles = await _dictationService.GetDictaionAudioFiles(null, _viewModelParams.Schedule.EpisodeAppointmentRequestId);
                else
                    dictationFiles = await _dictationService.GetDictaionAudioFiles(_viewModelParams.Schedule.DictationId, _viewModelParams.Schedule.EpisodeAppointmentRequestId);

                // EpisodeAppointmentRequestId.Value throws InvalidOperationException when the id
                // is null. The callers in NavigateToDictationListViewModel catch it and send it to
                // PostException.
                var dicatations = (await _dictationRepository.GetAppointmentDictationsAsync(_viewModelParams.Schedule.EpisodeAppointmentRequestId.Value)).Where(f => f.UploadedToServer.Equals(false)).ToList();
                // A null result from the service becomes an empty list, so the local pending
                // recordings can still be appended to it.
                if (dictationFiles == null)
                    dictationFiles = new List<Model.DB.Dictation>();
                dictationFiles.AddRange(dicatations);
                // Converts every non-null CreatedDate, from both server and local entries, with
                // UtcToClientTime. A null date is left null. The conversion runs only when the
                // list is rebuilt, so a cached list is never converted twice.
                dictationFiles.ForEach(f => { f.CreatedDate = f.CreatedDate == null ? f.CreatedDate : f.CreatedDate.Value.UtcToClientTime(); });
                AppointmentDictations = dictationFiles;
            }
            DictationListToBind = AppointmentDictations;
        }
        /// <summary>
        /// Fetches all earlier dictations for the episode, leaving out the current appointment
        /// request. The cache is reused unless it is null or ForceUpdate is set; the global reload
        /// flag is not checked here. A null service result is stored as an empty list, so a later
        /// call will not fetch again.
        /// </summary>
        public async Task GetPreviousAppointmentDictations(bool ForceUpdate = false)
        {
            DictationListToBind = null;
            if (PreviousAppointmentDictations == null | ForceUpdate)
            {
                var patientPreviousDictationFiles = await _dictationService.GetPreviousDictaionAudioFiles(_viewModelParams.Schedule.EpisodeId.Value, _viewModelParams.Schedule.EpisodeAppointmentRequestId.Value);
                PreviousAppointmentDictations = patientPreviousDictationFiles;
                PreviousAppointmentDictations = PreviousAppointmentDictations == null ? new List<Model.DB.Dictation>() : PreviousAppointmentDictations;
            }
            DictationListToBind = PreviousAppointmentDictations;
        }
        /// <summary>
        /// Same pattern as GetPreviousAppointmentDictations, but the service call also receives
        /// UserAccount.MemberId converted to an int. It has its own separate cache and
        /// null-to-empty handling.
        /// </summary>
        public async Task GetMyPreviousAppointmentDictations(bool ForceUpdate = false)
        {
            DictationListToBind = null;
            if (MyPreviousAppointmentDictations == null | ForceUpdate)
            {
                var patientMyPreviousDictationFiles = await _dictationService.GetPreviousDictaionAudioFiles(_viewModelParams.Schedule.EpisodeId.Value, _viewModelParams.Schedule.EpisodeAppointmentRequestId.Value, Convert.ToInt32(UserAccount.MemberId));
                MyPreviousAppointmentDictations = patientMyPreviousDictationFiles;
                MyPreviousAppointmentDictations = MyPreviousAppointmentDictations == null ? new List<Model.DB.Dictation>() : MyPreviousAppointmentDictations;
            }
            DictationListToBind = MyPreviousAppointmentDictations;
        }

        /// <summary>
        /// Recomputes AppointmentDicatationCount from the service's count for the episode, the
        /// appointment request and the current member, plus local recordings not yet uploaded. Only
        /// the appointment count is updated here; the two previous-dictation counts keep the values
        /// set in Prepare. Errors, including a null EpisodeId or EpisodeAppointmentRequestId, go to
        /// PostException and leave the counts as far as they got.
        /// </summary>
        public async Task GetDictationsCount()
        {
            try
            {
                DictationsCount = await _dictationService.GetDictaionCount(_viewModelParams.Schedule.EpisodeId.Value, _viewModelParams.Schedule.EpisodeAppointmentRequestId.Value, Convert.ToInt32(UserAccount.MemberId));
                // Only a positive server count sets the appointment count. A zero or missing
                // count clears it.
                if (DictationsCount != null && DictationsCount.DictationCount != null && DictationsCount.DictationCount.DictationsCount != null && DictationsCount.DictationCount.DictationsCount > 0)
                {
                    AppointmentDicatationCount = DictationsCount.DictationCount.DictationsCount;
                }
                else
                {
                    AppointmentDicatationCount = null;
                }
                // Recordings stored on the device but not yet uploaded are counted on top of the
                // server figure. For example, a server count of 4 and 1 pending file gives 5.
                var dictationFilesNotUploaded = (await _dictationRepository.GetAppointmentDictationsAsync(_viewModelParams.Schedule.EpisodeAppointmentRequestId.Value)).Where(f => f.UploadedToServer.Equals(false)).ToList();
                if (dictationFilesNotUploaded != null && dictationFilesNotUploaded.Count > 0)
                {
                    if (AppointmentDicatationCount == null)
                        AppointmentDicatationCount = dictationFilesNotUploaded.Count;
                    else
                        AppointmentDicatationCount = AppointmentDicatationCount + dictationFilesNotUploaded.Count;
                }
            }
            catch (Exception ex)
            {
                PostException(ex);
            }
        }
        /// <summary>
        /// Keeps the whole count model from the last GetDictationsCount call, while
        /// AppointmentDicatationCount keeps only the derived figure.
        /// </summary>
        public DictationCountModel DictationsCount
        {
            get
            {
                return _dictationsCount;
            }
            set
            {
                SetProperty(ref _dictationsCount, value, nameof(DictationsCount));
            }
        }
        /// <summary>
        /// Besides its own change notification, every assignment also raises a change notification
        /// for IsEnableStatFile, so views bound to that flag re-read it whenever the bound list
        /// changes.
        /// </summary>
        public List<Model.DB.Dictation> DictationListToBind
        {
            get
            {
                return _dictationListToBind;
            }
            set
            {
                SetProperty(ref _dictationListToBind, value, nameof(DictationListToBind));
                RaisePropertyChanged(() => IsEnableStatFile);
            }
        }
        /// <summary>
        /// Changes only when a value is assigned. Setting DictationListToBind re-announces it but
        /// leaves its value as it was.
        /// </summary>
        public bool? IsEnableStatFile
        {
            get { return isEnableStatFile; }
            set
            {
                SetProperty(ref isEnableStatFile, value, nameof(IsEnableStatFile));
            }
        }
        public List<Model.DB.Dictation> AppointmentDictations
        {
            get
            {
                return _appointmentDictations;
            }
            set
            {
                SetProperty(ref _appointmentDictations, value, nameof(AppointmentDictations));
            }
        }
        public List<Model.DB.Dictation> PreviousAppointmentDictations
        {
            get
            {
                return _previousAppointmentDictations;
            }
            set
            {
                SetProperty(ref _previousAppointmentDictations, value, nameof(PreviousAppointmentDictations));
            }
        }
        public List<Model.DB.Dictation> MyPreviousAppointmentDictations
        {
            get
            {
                return _mypreviousAppointmentDictations;
            }
            set
            {
                SetProperty(ref _mypreviousAppointmentDictations, value, nameof(MyPreviousAppointmentDictations));
            }
        }
        /// <summary>
        /// Null when neither the server nor the local store has any appointment dictations. Prepare
        /// and GetDictationsCount both derive it by adding pending local files to a positive server
        /// count.
        /// </summary>
        public int? AppointmentDicatationCount
        {
            get
            {
                return _appointmentDicatationCount;
            }
            set
            {
                SetProperty(ref _appointmentDicatationCount, value, nameof(AppointmentDicatationCount));
            }
        }
        public int AllPreviousDicatationCount
        {
            get
            {
                return _allpreviousDicatationCount;
            }
            set
            {
                SetProperty(ref _allpreviousDicatationCount, value, nameof(AllPreviousDicatationCount));
            }
        }
        public int MyPreviousDicatationCount
        {
            get
            {
                return _mypreviousDicatationCount;
            }
            set
            {
                SetProperty(ref _mypreviousDicatationCount, value, nameof(MyPreviousDicatationCount));
            }
        }
        /// <summary>
        /// Notifies on change like the other counts, but no method shown assigns it, so it keeps
        /// whatever value outside callers give it.
        /// </summary>
        public int? UnSynchedDictationCount
        {
            get
            {
                return _unSynchedDictationCount;
            }
            set
            {
                SetProperty(ref _unSynchedDictationCount, value, nameof(UnSynchedDictationCount));
            }
        }
        /// <summary>
        /// Plain field-backed property with no SetProperty call, so assigning it raises no
        /// property-changed notification. Prepare fills it from the parameters only when they carry
        /// a non-null DictationViewModel.
        /// </summary>
        public DictationViewModel DictationViewModel
        {
            get { return _dictationViewModel; }
            set { _dictationViewModel = value; }
        }
    }
}
