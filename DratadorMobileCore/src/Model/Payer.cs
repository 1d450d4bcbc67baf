namespace Dratador.Mobile.Core.Model
{
    /// <summary>
    /// The insurance carrier of a patient payer; the lower-case names are the serialized field names.
    /// </summary>
    public class Payer
    {
        public string address1 { get; set; }
        public string phone { get; set; }
        public string Fax { get; set; }
    }
}
