using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views.Dictations
{
    /// <summary>
    /// An appointment's dictations: the counts of this visit's, all previous and my previous dictations, each opening its list.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, addToBackStack: true)]
    [Register("dratador.mobile.droid.views.dictations.DictationMenuViewFragment")]
    public class DictationMenuViewFragment : MvxFragment<DictationMenuViewModel>
    {
        MainActivity _thisActivity;
        TextView _dictationCount;
        Button _allPrevious, _myPrevious;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.DictationMenuFragmentView, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("Dictations");
            _dictationCount = view.FindViewById<TextView>(Resource.Id.dictation_count_text);
            _allPrevious = view.FindViewById<Button>(Resource.Id.all_previous_dictation_button);
            _myPrevious = view.FindViewById<Button>(Resource.Id.my_previous_dictations_button);
            _dictationCount.Click += (s, e) => ViewModel.NavigateToDictationListViewModel(true, false, false);
            _allPrevious.Click += (s, e) => ViewModel.NavigateToDictationListViewModel(false, true, false);
            _myPrevious.Click += (s, e) => ViewModel.NavigateToDictationListViewModel(false, false, true);
        }

        public override async void OnResume()
        {
            base.OnResume();
            await ViewModel.GetDictationsCount();
            BindDictationCount();
        }

        /// <summary>Shows the current counts (also called by the recorder after a dictation is saved).</summary>
        public void BindDictationCount()
        {
            _thisActivity?.RunOnUiThread(() =>
            {
                _dictationCount.Text = "Dictations (" + (ViewModel.AppointmentDicatationCount ?? 0) + ")";
                _allPrevious.Text = "All Previous (" + ViewModel.AllPreviousDicatationCount + ")";
                _myPrevious.Text = "My Previous (" + ViewModel.MyPreviousDicatationCount + ")";
            });
        }
    }
}
