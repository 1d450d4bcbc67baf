/*
 * One treatment entry: group and surgery ids, comments, and body part and side ids, all optional.
 */
namespace Dratador.Mobile.Core.Model.Superbill
{
    public class Treatment : APIResponse
    {
        public int? GroupId { get; set; }
        public long? SurgeryId { get; set; }
        public string Comments { get; set; }
        public int? BodyPartId { get; set; }
        public int? BodypartSideId { get; set; }
    }
}
