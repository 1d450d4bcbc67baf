/*
 * City pair as int ids, a journey date and a departure time kept as text.
 */
using System;

namespace Dratador.Mobile.Core.Model.App
{
    public class SearchParameters
    {
        public int FromCityId { get; set; }
        public int ToCityId { get; set; }
        public DateTime JourneyDate { get; set; }
        public string DepartureTime { get; set; }
    }
}
