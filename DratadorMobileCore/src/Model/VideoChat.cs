/*
 * Holds the string identifiers for a video chat: session, app, token, and the user's id and name.
 */
using System;

namespace Dratador.Mobile.Core.Model
{
    public class VideoChat
    {
        public String SessionId { get; set; }
        public String AppId { get; set; }
        public String TokenId { get; set; }
        public String UserId { get; set; }
        public String UserName { get; set; }
    }
}
