// Stand-in for MvvmCross's Android presentation attributes (MvvmCross.Platforms.Android.Presenters.Attributes): compile shapes only, no behaviour.
using System;

namespace MvvmCross.Presenters.Attributes { internal static class Placeholder { } }

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    public enum MvxPopBackStack { None, Inclusive, Current, Custome, PopTopMost }

    public static class PopBackStack { public const int Normal = int.MinValue; }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxFragmentPresentationAttribute : Attribute
    {
        public MvxFragmentPresentationAttribute(Type activityHostViewModelType = null, int fragmentContentId = int.MinValue, bool addToBackStack = false,
            int enterAnimation = int.MinValue, int exitAnimation = int.MinValue, int popEnterAnimation = int.MinValue, int popExitAnimation = int.MinValue,
            int transitionStyle = int.MinValue, Type fragmentHostViewType = null, bool isCacheableFragment = false, string tag = null,
            string popBackStackImmediateName = "", MvxPopBackStack popBackStackImmediateFlag = MvxPopBackStack.None, MvxPopBackStack popBackstack = MvxPopBackStack.None)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
            PopBackStackImmediateFlag = popBackStackImmediateFlag;
            PopBackStack = popBackstack;
        }
        public Type ActivityHostViewModelType { get; set; }
        public int FragmentContentId { get; set; }
        public bool AddToBackStack { get; set; }
        public MvxPopBackStack PopBackStackImmediateFlag { get; set; }
        public MvxPopBackStack PopBackStack { get; set; }
    }
}
