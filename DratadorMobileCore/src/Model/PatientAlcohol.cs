/*
 * Extends APIResponse with an optional id and a description.
 */
namespace Dratador.Mobile.Core.Model
{
    public class PatientAlcohol : APIResponse
    {
        public int? Id { get; set; }
        public string Description { get; set; }
    }
}
