/*
 * Pairs a member id with a list of contact strings.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class ContactList : APIResponse
    {
        public long memberId { get; set; }
        public List<string> contacts { get; set; }
    }
}
