/*
 * Pager adapter that serves a fixed list of fragments, with tab titles taken from a second list at
 * the same position.
 */
using System.Collections.Generic;
using AndroidX.Fragment.App;

namespace teltaRo.Android.Views.PatientRecords
{
    public class TabAdapter : FragmentPagerAdapter
    {
        private List<Fragment> _fragments;
        /// <summary>
        /// This list needs at least as many entries as _fragments. Count comes from _fragments, and
        /// a missing title index throws.
        /// </summary>
        private List<string> _titles;

        public TabAdapter(FragmentManager fm, List<Fragment> fragments, List<string> titles) : base(fm)
        {
            _fragments = fragments;
            _titles = titles;
        }

        public override int Count => _fragments.Count;

        public override Fragment GetItem(int position)
        {
            return _fragments[position];
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            // Wraps the title as a Java string for the tab.
            return new Java.Lang.String(_titles[position]);
        }
    }
}
