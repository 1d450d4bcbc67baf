/*
 * Handles device registration and account validation, error reporting, provider summaries,
 * episodes, app version checks and tab menu items. Each method either formats ids into a
 * MobileServices.MainServices template or serializes a model to JSON, then awaits the injected
 * IRESTService. Errors can be reported either as a ready ExceptionModel or as a raw Exception that
 * is first turned into one.
 */
using System;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Services.API
{
    public class MainService : IMainService
    {
        protected readonly IRESTService _restService;
        public MainService(IRESTService restService)
            : base()
        {
            _restService = restService;
        }

        public async Task<PostDeviceInfoResponse> PostDeviceInfo(DeviceInfo DeviceInfo)
        {
            string requestString = JsonConvert.SerializeObject(DeviceInfo);
            // ignoreSettingToken is set to true here and in ValidateAccount, the two posts that
            // carry a DeviceInfo.
            return await _restService.PostData<PostDeviceInfoResponse>(MobileServices.MainServices.PostDeviceInfo, requestString, ignoreSettingToken: true);

        }

        public async Task<APIResponse> PostExceptionInfo(ExceptionModel ExceptionInfo)
        {
            string requestString = JsonConvert.SerializeObject(ExceptionInfo);
            // This third argument of true is the same one that the Exception overload and
            // PostTabMenuItems pass.
            return await _restService.PostData<APIResponse>(MobileServices.MainServices.PostExceptionInfo, requestString, true);

        }

        /// <summary>
        /// ExceptionInfo must not be null, because GetType and Message are read from it without a
        /// guard. Only one level of inner exception is captured.
        /// </summary>
        public async Task<APIResponse> PostExceptionInfo(Exception ExceptionInfo)
        {
            // Host is fixed to Ios and Level to Error. Without an inner exception the separator
            // text is still appended, so a message Timeout becomes "Timeout -- Inner exception --
            // ". An exception that was never thrown has a null StackTrace, which concatenates as
            // empty.
            string requestString = JsonConvert.SerializeObject(
                new ExceptionModel()
                {
                    ErrorType = ExceptionInfo.GetType().ToString(),
                    Host = "Ios",
                    Level = "Error",
                    Message = ExceptionInfo.Message + " -- Inner exception -- " + (ExceptionInfo.InnerException != null ? ExceptionInfo.InnerException.Message : string.Empty),
                    Source = ExceptionInfo.Source,
                    StackTrace = ExceptionInfo.StackTrace + " -- Inner exception stacktrace -- " + (ExceptionInfo.InnerException != null ? ExceptionInfo.InnerException.StackTrace : string.Empty),
                    TimeStamp = DateTime.UtcNow
                });
            return await _restService.PostData<APIResponse>(MobileServices.MainServices.PostExceptionInfo, requestString, true);

        }

        public async Task<ProviderSummary> GetProviderSummary(long MemberId, string AppointmentDate)
        {
            // AppointmentDate goes into the URL as given and unescaped, so the caller decides its
            // text format.
            return await _restService.GetData<ProviderSummary>(string.Format(MobileServices.MainServices.GetProviderSummary, MemberId, AppointmentDate));

        }

        public async Task<DeviceInfo> ValidateAccount(DeviceInfo deviceInfo)
        {
            string requestString = JsonConvert.SerializeObject(deviceInfo);
            return await _restService.PostData<DeviceInfo>(MobileServices.MainServices.ValidateUserAccount, requestString, ignoreSettingToken: true);

        }


        public async Task<EpisodeList> GetEpisodes(int PatientId, long MemberId)
        {
            // Unlike the other reads here, this one passes false and true as extra arguments to
            // GetData.
            return await _restService.GetData<EpisodeList>(string.Format(MobileServices.MainServices.GetEpisodeDetails, PatientId, MemberId), false, true);
        }

        public async Task<AppUpdate> GetAppVersionInfo(long AppVersion, string PlatformTypeId)
        {
            // AppVersion is a number and PlatformTypeId is a string. Both are formatted in without
            // escaping.
            return await _restService.GetData<AppUpdate>(string.Format(MobileServices.MainServices.GetAppVersionUpdate, AppVersion, PlatformTypeId));
        }

        public async Task<TabMenuItemList> GetTabMenuItems(long MemberId)
        {
            return await _restService.GetData<TabMenuItemList>(string.Format(MobileServices.MainServices.GetTabMenuItems, MemberId));
        }

        public async Task<APIResponse> PostTabMenuItems(PostMenuItem postMenuItem)
        {
            string requestString = JsonConvert.SerializeObject(postMenuItem);
            return await _restService.PostData<APIResponse>(MobileServices.MainServices.PostTabMenuItems, requestString, true);

        }

        public async Task<ProviderPatientAppointmentsCount> GetProviderPatientAppointmentCounts(long MemberId)
        {
            return await _restService.GetData<ProviderPatientAppointmentsCount>(string.Format(MobileServices.MainServices.GetProviderPatientAppointmentCounts, MemberId));
        }

    }
}
