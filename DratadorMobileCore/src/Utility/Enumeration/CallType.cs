using System;
namespace Dratador.Mobile.Core.Utility.Enumeration
{
    /// <summary>
    /// Call Type Enumeration
    /// </summary>
    public enum CallType
    {
        /// <summary>
        /// Values start at 1, so zero matches no call type.
        /// </summary>
        OutGoingCall = 1, //Outgoing Call
        InComingCall = 2, //Incoming Call
		MissedCall = 3 //Un Attended Call
    }
}
