/*
 * Holds one location's address, coordinates and distance as plain properties, with no logic.
 * Nullable numbers and the nullable Selected flag stay null until assigned.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class Location
    {

        /// <summary>
        /// Id, LocationId and PracticeLocationId are separate values, and nothing here derives one
        /// from another.
        /// </summary>
        public int? Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zipcode { get; set; }
        public int? PracticeLocationId { get; set; }
        public int? ProviderId { get; set; }
        public int? LocationId { get; set; }
        public string LocationName { get; set; }
        public Nullable<double> DistanceInMiles { get; set; }
        public float? Longitude { get; set; }
        public float? Lattitude { get; set; }
        public Nullable<bool> Selected { get; set; }
        public Header Header { get; set; }
    }
}
