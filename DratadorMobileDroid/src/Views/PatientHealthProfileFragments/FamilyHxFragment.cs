/*
 * Inflates the bound FamilyHxFragment layout into the main activity's mainView region as an
 * MvvmCross fragment and, once the view exists, sets the activity's custom title to "My Health".
 * The view model given to the constructor is kept in a field, and binding comes from the
 * MvxFragment base through BindingInflate.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
namespace Dratador.Mobile.Droid.Views.PatientHealthProfileFragments
{
    [MvxFragmentPresentationAttribute(typeof(MainViewModel), Resource.Id.mainView, true)]
    [Register("dratador.mobile.droid.views.FamilyHxFragment")]
    public class FamilyHxFragment : MvxFragment
    {
        PatientHealthProfileViewModel _viewmodel;

        public FamilyHxFragment(PatientHealthProfileViewModel viewmodel)
        {
            _viewmodel = viewmodel;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // BindingInflate wires the layout's bindings to this fragment's binding context; with
            // a null root the view is returned unattached and the fragment manager adds it.
            return this.BindingInflate(Resource.Layout.FamilyHxFragment, null);
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("My Health");
        }
    }
}
