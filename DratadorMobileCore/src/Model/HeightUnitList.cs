/*
 * Extends APIResponse with a list of height units that the constructor creates empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class HeightUnitList : APIResponse
    {
        public HeightUnitList()
        {
            HeightUnits = new List<HeightUnit>();
        }
        public List<HeightUnit> HeightUnits { get; set; }
    }
}
