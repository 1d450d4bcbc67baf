using System.Collections.Generic;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Dratador.Mobile.Core.Model;

namespace Dratador.Mobile.Droid.CustomControls
{
    /// <summary>
    /// Keeps the header of the topmost visible group drawn at the top of the list.
    /// </summary>
    public class HeaderItemDecoration : RecyclerView.ItemDecoration
    {
        readonly StickyListener _listener;

        public HeaderItemDecoration(StickyListener listener)
        {
            _listener = listener;
        }

        public List<ScheduleResponseWrapper> ScheduleList { get; set; }

        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDrawOver(c, parent, state);
            var topChild = parent.GetChildAt(0);
            if (topChild == null || ScheduleList == null || ScheduleList.Count == 0)
                return;
            var topPosition = parent.GetChildAdapterPosition(topChild);
            if (topPosition == RecyclerView.NoPosition)
                return;
            var headerPosition = _listener.GetHeaderPositionForItem(topPosition);
            var header = LayoutInflater.From(parent.Context).Inflate(_listener.GetHeaderLayout(headerPosition), parent, false);
            _listener.BindHeaderData(header, headerPosition);
            var widthSpec = View.MeasureSpec.MakeMeasureSpec(parent.Width, MeasureSpecMode.Exactly);
            var heightSpec = View.MeasureSpec.MakeMeasureSpec(parent.Height, MeasureSpecMode.Unspecified);
            header.Measure(widthSpec, heightSpec);
            header.Layout(0, 0, header.MeasuredWidth, header.MeasuredHeight);
            c.Save();
            c.Translate(0, 0);
            header.Draw(c);
            c.Restore();
        }
    }
}
