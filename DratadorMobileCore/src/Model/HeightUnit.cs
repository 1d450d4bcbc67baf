/*
 * Pairs an id with a name for one height unit.
 */
namespace Dratador.Mobile.Core.Model
{
    public class HeightUnit
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
