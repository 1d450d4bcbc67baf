using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Specialist list class implements the Response model.
    /// This holds the list of Specialities.
    /// </summary>
    public class Specialities : APIResponse
    {
        /// <summary>
        /// Starts empty so a missing list reads as no specialities.
        /// </summary>
        public Specialities()
        {
            SpecialityList = new List<Speciality>();
        }

        /// <summary>
        /// Property that holds the Specialists list.
        /// </summary>
        public List<Speciality> SpecialityList { get; set; }
    }
}
