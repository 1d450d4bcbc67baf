/*
 * List of State entries deriving from APIResponse. The list starts empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class States : APIResponse
    {
        public States()
        {
            StatesList = new List<State>();
        }
        public List<State> StatesList { get; set; }
    }
}
