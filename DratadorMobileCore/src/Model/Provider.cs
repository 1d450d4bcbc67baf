namespace Dratador.Mobile.Core.Model
{
    /// <summary>
    /// A provider as the filter and appointment lists show it.
    /// </summary>
    public class Provider
    {
        public long? MemberId { get; set; }
        public string Displayname { get; set; }
    }
}
