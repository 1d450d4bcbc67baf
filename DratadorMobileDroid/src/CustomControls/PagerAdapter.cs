using System.Collections.Generic;
using Android.Support.V4.App;
using Java.Lang;

namespace Dratador.Mobile.Droid.CustomControls
{
    /// <summary>
    /// A pager of fragments, each with its tab title.
    /// </summary>
    public class PagerAdapter : FragmentPagerAdapter
    {
        readonly List<Fragment> _fragments = new List<Fragment>();
        readonly List<string> _titles = new List<string>();

        public PagerAdapter(FragmentManager fm) : base(fm)
        {
        }

        public void addFragment(Fragment fragment, string title)
        {
            _fragments.Add(fragment);
            _titles.Add(title);
        }

        public override int Count => _fragments.Count;

        public override Fragment GetItem(int position) => _fragments[position];

        public override ICharSequence GetPageTitleFormatted(int position) => new String(_titles[position]);
    }
}
