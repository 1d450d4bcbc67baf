/*
 * A plain data holder pairing a 64-bit identifier with a display name.
 */
using System;

namespace Dratador.Mobile.Droid.Views
{
    public class SpecialistReferralMember
    {
        public Int64 Id { get; set; }
        public String Name { get; set; }
    }
}
