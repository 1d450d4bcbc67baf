/*
 * Pairs an optional episode id with a name.
 */
namespace Dratador.Mobile.Core.Model
{
    public class Episode : APIResponse
    {
        public long? Id { get; set; }
        public string Name { get; set; }
    }
}
