using Android.Widget;

namespace Dratador.Mobile.Droid.ViewHolders
{
    /// <summary>
    /// The views of one chat message row: mine, theirs, or a group member's.
    /// </summary>
    public class IMViewHolder : Java.Lang.Object
    {
        public TextView MessageText { get; set; }
        public TextView DateText { get; set; }
        public TextView TheirMessageText { get; set; }
        public TextView TheirDateText { get; set; }
        public TextView ProviderName { get; set; }
        public TextView GroupMessageText { get; set; }
        public TextView GroupDateText { get; set; }
        public RelativeLayout Mymessagelayout1 { get; set; }
        public RelativeLayout Theirmessagelayout2 { get; set; }
        public RelativeLayout GroupTheirLayout { get; set; }
    }
}
