/*
 * Section list response; the empty constructor leaves SuperBillSectionsList null until assigned.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    public class SuperBillSectionList : APIResponse
    {
        public SuperBillSectionList()
        {

        }
        public List<SuperBillSections> SuperBillSectionsList { get; set; }
    }
}
