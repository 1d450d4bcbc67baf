/*
 * Declares async calls that search a member's locations by text and post a
 * GeneralAppointmentRequest, getting that type back.
 */
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Invite service.
    /// </summary>
    public interface IInviteService
    {
        Task<Locations> GetMemberLocationsForRequestAppointment(long? MemberId, string SearchLocationString);
        Task<GeneralAppointmentRequest> PostInviteAppointmentRequest(GeneralAppointmentRequest InviteappointmentRequest);
    }
}
