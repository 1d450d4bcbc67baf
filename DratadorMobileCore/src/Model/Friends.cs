/*
 * Extends APIResponse with a list of chat contacts that the constructor creates empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class Friends: APIResponse
    {
        public Friends()
        {
            FriendsList = new List<ChatContact>();
        }
        public List<ChatContact> FriendsList { get; set; }
    }  
}
