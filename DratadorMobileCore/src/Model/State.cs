namespace Dratador.Mobile.Core.Model
{
    /// <summary>
    /// A state a case type can be filed in.
    /// </summary>
    public class State
    {
        public int? Id { get; set; }
        public string Name { get; set; }
    }
}
