using System.Threading.Tasks;
using Dratador.Mobile.Core.Contracts.Services;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Core.Services.API
{
    /// <summary>
    /// Supplies the menu's profile image.
    /// </summary>
    public class MenuService : IMenuService
    {
        protected readonly IRESTService _restService;
        public MenuService(IRESTService restService)
        {
            _restService = restService;
        }

        /// <summary>
        /// Filename is escaped before it goes into the query string, so a file name with '&amp;'
        /// or spaces stays whole.
        /// </summary>
        public async Task<MemberPhoto> GetProfileImage(long MemberId, string Filename)
        {
            string Url = string.Format("https://qaapi.patientportal.example/api/Account/DownloadMemberPhoto/?memberId={0}&profilePhoto={1}", MemberId, System.Uri.EscapeDataString(Filename ?? string.Empty));
            MemberPhoto memberModel = await _restService.GetData<MemberPhoto>(Url, false, false);
            return memberModel;
        }
    }
}
