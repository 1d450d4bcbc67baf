namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Chief complaint body part response, with the diagnostic header text shown above it.
    /// </summary>
    public class CheifComplaintsBodypartsResponse : APIResponse
    {

        /// <summary>
        /// Property to hold the DiagnosticHeader Text
        /// </summary>
        public string DiagnosticHeader  { get; set; }

        /// <summary>
        /// ChiefComplaintBodyPart class object.
        /// </summary>
        public ChiefComplaintBodyPart ChiefComplaintBodyPart { get; set; }

    }
}
