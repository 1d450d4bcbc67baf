/*
 * Derives from Header rather than APIResponse and adds a location list that the constructor
 * creates empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class Locations : Header
    {
        public Locations()
        {
            LocationList = new List<Location>();
        }
        public List<Location> LocationList { get; set; }
    }
}
