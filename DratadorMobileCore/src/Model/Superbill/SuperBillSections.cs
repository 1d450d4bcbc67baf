/*
 * One superbill section: an int id, a name and a nullable OrderNo.
 */
namespace Dratador.Mobile.Core.Model.Superbill
{
    public class SuperBillSections : APIResponse
    {
        public SuperBillSections()
        {

        }
        public int Id { get; set; }
        public string Name { get; set; }
        public int? OrderNo { get; set; }
    }
}
