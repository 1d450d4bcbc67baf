/*
 * One uploaded patient document: file name, provider, description, and optional appointment and
 * creation dates.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class PatientUploadDocument
    {
        public string ProviderName { get; set; }
        public string FileName { get; set; }
        public DateTime? AppointmentDate { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string Description { get; set; }
    }
}
