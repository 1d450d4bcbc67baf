using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views.TeleMedicine
{
    /// <summary>
    /// A telehealth visit of the schedule: its summary lines (bound in the layout) and the start of the video call with the other party.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, addToBackStack: true)]
    [Register("dratador.mobile.droid.views.PatientVirtualVisitFragment")]
    public class PatientVirtualVisitFragment : MvxFragment<PatientVirtualVisitViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_patientvirtualvisit, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var thisActivity = Activity as MainActivity;
            thisActivity.SetCustomTitle("Virtual Visit");
            view.FindViewById<View>(Resource.Id.virtualvisit_video_chat).Click += (s, e) =>
            {
                if (thisActivity.CheckVideoCallPermissions())
                    Task.Run(async () => await ViewModel.NavigateToVideoChat());
            };
        }
    }
}
