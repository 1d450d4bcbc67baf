namespace Dratador.Mobile.Core.Model
{
    /// <summary>
    /// The search for an existing patient when booking a quick appointment.
    /// </summary>
    public class PatientSearch
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DOB { get; set; }
        public string Sex { get; set; }
        public int Page { get; set; }
    }
}
