/*
 * Declares one async call that fetches a member's profile image by member id and file name.
 */
using System.Threading.Tasks;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Contracts.Services
{
    /// <summary>
    /// Menu service.
    /// </summary>
    public interface IMenuService
    {
        Task<MemberPhoto> GetProfileImage(long MemberId, string Filename);
    }
}
