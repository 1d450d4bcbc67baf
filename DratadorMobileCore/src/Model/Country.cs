/*
 * Defines a country with id, name and code, and a list type whose constructor starts Countries
 * empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class Country
    {
        public int CountryId { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
    }

    public class CountryList
    {
        public CountryList()
        {
            this.Countries = new List<Country>();
        }
        public List<Country> Countries { get; set; }
    }
}
