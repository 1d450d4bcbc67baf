/*
 * Stores instant message timing settings for a member, either alone or in a list wrapped by the
 * second class. That wrapper's constructor creates the list empty.
 */
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class IMSetting : APIResponse
    {
        public long Memberid { get; set; }
        public long? ChatMemberid { get; set; }
        public int? ValidMinutes { get; set; }
        public int? Duration { get; set; }
        public string DurationType { get; set; }
        public bool ApplyToAllChatContacts { get; set; }
        /// <summary>
        /// These are sender-side counterparts of the three values above, kept as separate nullable
        /// fields.
        /// </summary>
        public int? ValidMinutesSender { get; set; }
        public int? DurationSender { get; set; }
        public string DurationTypeSender { get; set; }
    }

    public class IMSettings : APIResponse
    {
        public IMSettings()
        {
            Settings = new List<IMSetting>();
        }
        public List<IMSetting> Settings { get; set; }
    }
}
