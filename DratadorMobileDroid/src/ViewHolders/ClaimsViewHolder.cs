using Android.Widget;

namespace Dratador.Mobile.Droid.ViewHolders
{
    /// <summary>
    /// The views of one billing claim row.
    /// </summary>
    public class ClaimsViewHolder : Java.Lang.Object
    {
        public TextView ClaimsStatus { get; set; }
        public TextView ClaimsTime { get; set; }
        public TextView DisplayLine1 { get; set; }
        public TextView DisplayLine2 { get; set; }
        public TextView DisplayLine3 { get; set; }
        public TextView PatientClaimsStatus { get; set; }
        public RelativeLayout ItemsContainer { get; set; }
        public CheckBox ClaimSelector { get; set; }
    }
}
