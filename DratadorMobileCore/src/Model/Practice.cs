/*
 * Practices extends Header, so its status fields sit beside a list of practices, each holding an
 * optional id and a name.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class Practices : Header
    {
        public Practices()
        {
            PracticeList = new List<Practice>();
        }
        public List<Practice> PracticeList { get; set; }
    }

    public class Practice
    {
        public int? Id { get; set; }
        public string Name { get; set; }
    }
}
