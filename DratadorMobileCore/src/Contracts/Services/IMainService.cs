/*
 * Declares async app-wide calls: posting device and exception info, validating accounts, provider
 * summaries and counts, episodes, version checks and tab menu items. Two overloads post exception
 * info, one taking an ExceptionModel and one a raw Exception.
 */
using System;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Main service.
    /// </summary>
    public interface IMainService
    {
        Task<PostDeviceInfoResponse> PostDeviceInfo(DeviceInfo DeviceInfo);
        Task<APIResponse> PostExceptionInfo(ExceptionModel ExceptionInfo);
        Task<APIResponse> PostExceptionInfo(Exception ExceptionInfo);
        /// <summary>
        /// The appointment date is passed as a string, not a DateTime.
        /// </summary>
        Task<ProviderSummary> GetProviderSummary(long MemberId,string AppointmentDate);
        Task<DeviceInfo> ValidateAccount(DeviceInfo deviceInfo);
        Task<EpisodeList> GetEpisodes(int PatientId, long MemberId);
        Task<AppUpdate> GetAppVersionInfo(long VersionNumber, string PlatformTypeId);
        Task<TabMenuItemList> GetTabMenuItems(long MemberId);
        Task<APIResponse> PostTabMenuItems(PostMenuItem postMenuItem);
        Task<ProviderPatientAppointmentsCount> GetProviderPatientAppointmentCounts(long MemberId);
    }
}
