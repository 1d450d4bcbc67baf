/*
 * Pairs an integer case type id with its name.
 */
namespace Dratador.Mobile.Core.Model
{
    public class CaseType : APIResponse
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
