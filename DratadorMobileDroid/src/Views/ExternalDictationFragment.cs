using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Manual dictation for a patient who is not on the schedule: the patient's details, a recording and photos, and the list of manual dictations.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, addToBackStack: true)]
    [Register("dratador.mobile.droid.views.ExternalDictationFragment")]
    public class ExternalDictationFragment : MvxFragment<ExternalDictationViewModel>
    {
        const int CameraRequest = 0, GalleryRequest = 1;

        public List<Attachment> EdPhotosList = new List<Attachment>();
        public Android.Net.Uri outputImgUri;
        public bool isCameraSelected;
        public Java.IO.File[] pictureSaveFolderPath;

        MainActivity _thisActivity;
        ListView _dictationList;
        TextView _dateOfBirth;
        readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.ExternalDictationView, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("Manual Dictation");
            pictureSaveFolderPath = _thisActivity.GetExternalCacheDirs();

            var firstName = view.FindViewById<EditText>(Resource.Id.ea_firstName);
            var lastName = view.FindViewById<EditText>(Resource.Id.ea_lastName);
            firstName.TextChanged += (s, e) => ViewModel.FirstName = firstName.Text;
            lastName.TextChanged += (s, e) => ViewModel.LastName = lastName.Text;
            _dateOfBirth = view.FindViewById<TextView>(Resource.Id.ea_date_of_birth);
            _dateOfBirth.Click += (s, e) => DatePickerFragment.NewInstance(date =>
            {
                ViewModel.DOB = date.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                _dateOfBirth.Text = ViewModel.DOB;
            }).Show(FragmentManager, DatePickerFragment.TAG);

            BindSpinner(view, Resource.Id.externaldictation_practicespinner, nameof(ExternalDictationViewModel.PracticeNames), () => ViewModel.PracticeNames, name => ViewModel.PracticeName = name);
            BindSpinner(view, Resource.Id.externaldictation_locationspinner, nameof(ExternalDictationViewModel.LocationNames), () => ViewModel.LocationNames, name => ViewModel.LocationName = name);
            BindSpinner(view, Resource.Id.externaldictation_apptypespinner, nameof(ExternalDictationViewModel.AppointmentTypeNames), () => ViewModel.AppointmentTypeNames, name => ViewModel.AppointmentTypeName = name);
            BindSpinner(view, Resource.Id.externaldictation_treatingproviders, nameof(ExternalDictationViewModel.TreatingProviderNames), () => ViewModel.TreatingProviderNames, name => ViewModel.TreatingProviderName = name);
            BindSpinner(view, Resource.Id.externaldictation_documenttypespinner, nameof(ExternalDictationViewModel.ExternalDocumentsTypeNames), () => ViewModel.ExternalDocumentsTypeNames, name => ViewModel.ExternalDocumentTypeName = name);

            view.FindViewById<View>(Resource.Id.ea_cameraclick).Click += (s, e) =>
                new ExternalDictationPhotoPickerDialogFragment(this).Show(FragmentManager, "photo_picker");
            view.FindViewById<View>(Resource.Id.externalbtnStartDictationRecording).Click += (s, e) =>
            {
                if (_thisActivity.CheckAudioPermissions())
                    new ExternalDictationDialogFragmentforRecording(this, ViewModel).Show(Activity.FragmentManager, "external_recorder");
            };

            _dictationList = view.FindViewById<ListView>(Resource.Id.external_dictation_list);
            _dictationList.ItemClick += (s, e) =>
                new ExternalDictationPhotoViewerDialogFragment(this, ViewModel, ViewModel.ExternalDictations[e.Position]).Show(FragmentManager, "photo_viewer");
            _subscriptions.Add(ViewModel.WeakSubscribe(() => ViewModel.ExternalDictations, (s, e) => BindDictationList()));
        }

        public override async void OnResume()
        {
            base.OnResume();
            await ViewModel.GetExternalDictations();
            BindDictationList();
        }

        public override void OnDestroyView()
        {
            _subscriptions.ForEach(subscription => subscription.Dispose());
            _subscriptions.Clear();
            base.OnDestroyView();
        }

        void BindSpinner(View view, int spinnerId, string propertyName, Func<List<string>> names, Action<string> select)
        {
            var spinner = view.FindViewById<Spinner>(spinnerId);
            void Fill() => _thisActivity.RunOnUiThread(() =>
                spinner.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, names() ?? new List<string>()));
            spinner.ItemSelected += (s, e) => select(names()?.ElementAtOrDefault(e.Position));
            Fill();
            _subscriptions.Add(ViewModel.WeakSubscribe((s, e) =>
            {
                if (e.PropertyName == propertyName)
                    Fill();
            }));
        }

        void BindDictationList()
        {
            var items = ViewModel.ExternalDictations?.Select(d => d.DisplayFileName ?? d.PhotoNameList ?? string.Empty).ToList() ?? new List<string>();
            _thisActivity?.RunOnUiThread(() => _dictationList.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleListItem1, items));
        }

        public Android.Net.Uri getImageFileUriByOsVersion(Java.IO.File file) => PickedPhotos.FileUri(Activity, file);

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode != (int)Result.Ok)
                return;
            foreach (var uri in PickedPhotos.Uris(requestCode == CameraRequest && isCameraSelected, outputImgUri, requestCode == GalleryRequest, data))
                EdPhotosList.Add(PickedPhotos.Read(Activity, uri, "ManualDictation_"));
        }

        /// <summary>Keeps the chosen photos in the manual dictation folder, where the upload reads them.</summary>
        public void SaveExtDictationPhotoList()
        {
            var folder = FileAccessHelper.GetManualDictationFolderPath();
            foreach (var photo in EdPhotosList.Where(p => !string.IsNullOrEmpty(p.Content)))
                File.WriteAllBytes(Path.Combine(folder, photo.Name), Convert.FromBase64String(photo.Content));
        }

        /// <summary>After a submit: the photos went with the dictation, so the form starts empty.</summary>
        public void SubmitPhotoWithDictationClearImages()
        {
            EdPhotosList.Clear();
            ViewModel.ClearFields();
            _thisActivity?.RunOnUiThread(() =>
            {
                if (_dateOfBirth != null)
                    _dateOfBirth.Text = string.Empty;
            });
        }

        /// <summary>
        /// A date picker dialog (support fragments) that hands the chosen date to a callback.
        /// </summary>
        public class DatePickerFragment : DialogFragment
        {
            public static readonly string TAG = "X:" + typeof(DatePickerFragment).Name.ToUpper();

            Action<DateTime> _dateSelectedHandler = delegate { };

            public static DatePickerFragment NewInstance(Action<DateTime> onDateSelected)
            {
                return new DatePickerFragment { _dateSelectedHandler = onDateSelected };
            }

            public override Dialog OnCreateDialog(Bundle savedInstanceState)
            {
                var now = DateTime.Now;
                return new DatePickerDialog(Activity, (s, e) => _dateSelectedHandler(e.Date), now.Year, now.Month - 1, now.Day);
            }
        }
    }
}
