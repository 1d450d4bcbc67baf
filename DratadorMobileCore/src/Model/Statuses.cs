/*
 * Named group of Status entries. The constructor starts the list empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class Statuses { 
    
        public List<Status> StatusesList { get; set; }
        public string Name { get; set; }

        public Statuses()
        {
            StatusesList = new List<Status>();
        }
    }
}
