/*
 * Virtual visit session ids and user strings, plus five flags for screen share and for audio and
 * video send and receive.
 */
using System;

namespace Dratador.Mobile.Core.Model.App
{
    public class VirtualVisitViewModelParams
    {
        public String SessionId { set; get; }
        public String AppId { set; get; }
        public String TokenId { set; get; }
        public String UserId { get; set; }
        public String UserName { get; set; }
        /// <summary>
        /// Each flag defaults to false until it is set.
        /// </summary>
        public bool IsEnableScreenShare { get; set; }
        public bool IsEnableAudioReceive { get; set; }
        public bool IsEnableAudioSend { get; set; }
        public bool IsEnableVideoReceive { get; set; }
        public bool IsEnableVideoSend { get; set; }
    }
}
