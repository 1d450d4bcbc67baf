/*
 * Identifies a chat group by its numeric id and its display name.
 */
namespace Dratador.Mobile.Core.Model.App
{
    public class IMGroupMembersViewModelParams
    {
        public int ChatGroupId { get; set; }
        public string ChatGroupName { get; set; }
    }
}
