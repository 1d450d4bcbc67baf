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
        /// Filename goes into the query string unescaped. A file name with '&amp;' or spaces must
        /// be encoded before this call.
        /// </summary>
        public async Task<MemberPhoto> GetProfileImage(long MemberId, string Filename)
        {
            string Url = string.Format("https://qaapi.patientportal.example/api/Account/DownloadMemberPhoto/?memberId={0}&profilePhoto={1}", MemberId, Filename);
            MemberPhoto memberModel = await _restService.GetData<MemberPhoto>(Url, false, false);
            return memberModel;
        }
    }
}
