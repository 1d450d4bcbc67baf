/*
 * Describes one medication entry: optional id, name, RxNorm text, dose, optional start and end
 * dates, provider name and status text.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class EpisodeMedication
    {
        public int? Id { get; set; }
        public string MedicationName { get; set; }
        public string RxNorm { get; set; }
        public string Dose { get; set; }
        public DateTime? Startdate { get; set; }
        public DateTime? EndDate { get; set; }
        public string ProviderName { get; set; }
        public string MedicationStatus { get; set; }
    }
}
