/*
 * Describes one speciality; SpecialistReferral creates an empty one by default and Specialities
 * lists them.
 */
namespace Dratador.Mobile.Core.Model.Superbill
{
    public class Speciality : APIResponse
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public string Description { get; set; }
        public bool Selected { get; set; }
    }
}
