/*
 * Holds a user's identity, credentials, session token, login PIN and roles, plus optional links to
 * a patient and an episode.
 */
using System;
using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model
{
    public class User : BaseModel
    {
        /// <summary>
        /// Backing field for IsSurgeonDictatedOPR; the property only reads and writes it, so it
        /// starts false like an auto-property.
        /// </summary>
        private bool _isSurgeonDictatedOPR;

        public int UserId { get; set; }
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string LoginPIN { get; set; }
        public List<MemberRole> Roles { get; set; }
        /// <summary>
        /// PatientId and EpisodeId are nullable, so null means the user carries no patient or
        /// episode.
        /// </summary>
        public long? PatientId { get; set; }
        public long? EpisodeId { get; set; }
        public string ProfilePhoto { get; set; }
        public DateTime? DOB { get; set; }
        public bool IsSurgeonDictatedOPR
        {
            get { return _isSurgeonDictatedOPR; }
            set { _isSurgeonDictatedOPR = value; }
        }

        public bool IsErxMember
        {
            get;
            set;
        }

    }
}
