// Stand-in for StickyListHeaders (a list view with sticky section headers): compile shapes only, no behaviour.
using System;
using Android.Views;
using Android.Widget;

namespace StickyListHeaders
{
    public interface IStickyListHeadersAdapter : IListAdapter
    {
        View GetHeaderView(int position, View convertView, ViewGroup parent);
        long GetHeaderId(int position);
    }
    public class StickyListHeadersListView : FrameLayout
    {
        protected StickyListHeadersListView() { }
        public event EventHandler<AbsListView.ScrollStateChangedEventArgs> ScrollStateChanged;
        public IStickyListHeadersAdapter Adapter { get; set; }
        public int DividerHeight { get; set; }
        public int Count => 0;
        public int FirstVisiblePosition => 0;
        public int LastVisiblePosition => 0;
        public void SetSelection(int position) { }
    }
}
namespace StickyList.Headers { internal static class Placeholder { } }
