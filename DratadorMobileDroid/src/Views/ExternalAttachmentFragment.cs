using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Model.DB;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Utility;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Uploads an outside document (photos) for a patient, and lists the uploads with their files.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, addToBackStack: true)]
    [Register("dratador.mobile.droid.views.ExternalAttachmentFragment")]
    public class ExternalAttachmentFragment : MvxFragment<ExternalAttachmentViewModel>
    {
        const int CameraRequest = 0, GalleryRequest = 1;

        public Android.Net.Uri outputImgUri;
        public bool isCameraSelected;
        public Java.IO.File[] pictureSaveFolderPath;

        readonly List<Attachment> _photos = new List<Attachment>();
        readonly List<IDisposable> _subscriptions = new List<IDisposable>();
        MainActivity _thisActivity;
        RecyclerView _attachmentList;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.ExternalAttachmentView, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _thisActivity = Activity as MainActivity;
            _thisActivity.SetCustomTitle("External Attachment");
            pictureSaveFolderPath = _thisActivity.GetExternalCacheDirs();

            var firstName = view.FindViewById<EditText>(Resource.Id.ea_firstName);
            var lastName = view.FindViewById<EditText>(Resource.Id.ea_lastName);
            var description = view.FindViewById<EditText>(Resource.Id.externalattachment_description);
            firstName.TextChanged += (s, e) => ViewModel.FirstName = firstName.Text;
            lastName.TextChanged += (s, e) => ViewModel.LastName = lastName.Text;
            description.TextChanged += (s, e) => ViewModel.Description = description.Text;
            var dateOfBirth = view.FindViewById<TextView>(Resource.Id.ea_date_of_birth);
            dateOfBirth.Click += (s, e) => ExternalDictationFragment.DatePickerFragment.NewInstance(date =>
            {
                ViewModel.DOB = date.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                dateOfBirth.Text = ViewModel.DOB;
            }).Show(FragmentManager, ExternalDictationFragment.DatePickerFragment.TAG);

            BindSpinner(view, Resource.Id.ea_practicespinner, nameof(ExternalAttachmentViewModel.PracticeNames), () => ViewModel.PracticeNames, name => ViewModel.PracticeName = name);
            BindSpinner(view, Resource.Id.ea_locationspinner, nameof(ExternalAttachmentViewModel.LocationNames), () => ViewModel.LocationNames, name => ViewModel.LocationName = name);
            BindSpinner(view, Resource.Id.externalattachment_documenttypespinner, nameof(ExternalAttachmentViewModel.ExternalDocumentsTypeNames), () => ViewModel.ExternalDocumentsTypeNames, name => ViewModel.ExternalDocumentTypeName = name);

            view.FindViewById<View>(Resource.Id.ea_cameraclick).Click += (s, e) =>
                new ExternalAttachmentPhotoPickerDialogFragment(this).Show(FragmentManager, "photo_picker");
            view.FindViewById<View>(Resource.Id.external_attachment_upload_btn).Click += Upload_Click;

            _attachmentList = view.FindViewById<RecyclerView>(Resource.Id.external_attachment_list);
            _attachmentList.SetLayoutManager(new LinearLayoutManager(Activity));
            _subscriptions.Add(ViewModel.WeakSubscribe(() => ViewModel.ExternalAttachmentList, (s, e) => BindAttachmentList()));
        }

        public override async void OnResume()
        {
            base.OnResume();
            await ViewModel.GetExternalAttachmentList();
            BindAttachmentList();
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

        void BindAttachmentList()
        {
            var items = ViewModel.ExternalAttachmentList ?? new List<ExternalAttachmentDB>();
            _thisActivity?.RunOnUiThread(() => _attachmentList.SetAdapter(new ExternalAttachmentCustomAdapter(this, items)));
        }

        /// <summary>The photos go to the manual dictation folder (the upload reads them there), then to the view model.</summary>
        async void Upload_Click(object sender, EventArgs e)
        {
            var folder = FileAccessHelper.GetManualDictationFolderPath();
            foreach (var photo in _photos)
                File.WriteAllBytes(Path.Combine(folder, photo.Name), Convert.FromBase64String(photo.Content));
            if (await ViewModel.SaveExternalAttachmentFile(null, _photos.ToList()))
            {
                _photos.Clear();
                ViewModel.ClearFields();
                await ViewModel.GetExternalAttachmentList();
                BindAttachmentList();
            }
        }

        public Android.Net.Uri getImageFileUriByOsVersion(Java.IO.File file) => PickedPhotos.FileUri(Activity, file);

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode != (int)Result.Ok)
                return;
            foreach (var uri in PickedPhotos.Uris(requestCode == CameraRequest && isCameraSelected, outputImgUri, requestCode == GalleryRequest, data))
                _photos.Add(PickedPhotos.Read(Activity, uri, "ExternalAttachment_"));
        }

        /// <summary>
        /// One row per upload; its button opens the upload's files in the row's inner list
        /// (kept on the phone until sent, fetched from the server after).
        /// </summary>
        public class ExternalAttachmentCustomAdapter : RecyclerView.Adapter
        {
            readonly ExternalAttachmentFragment _fragment;
            readonly List<ExternalAttachmentDB> _items;

            /// <summary>The inner list last opened; its item adapters read the tapped position from it.</summary>
            public RecyclerView mRecyclerView;

            public ExternalAttachmentCustomAdapter(ExternalAttachmentFragment fragment, List<ExternalAttachmentDB> items)
            {
                _fragment = fragment;
                _items = items;
            }

            public override int ItemCount => _items.Count;

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_ExternalAttachmentList_View, parent, false);
                return new ItemViewHolder(view);
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var viewHolder = (ItemViewHolder)holder;
                var item = _items[position];
                viewHolder.FileName.Text = item.DisplayFileName ?? (item.PatientFirstName + " " + item.PatientLastName);
                viewHolder.Item = item;
                if (!viewHolder.HasClickHandler)
                {
                    viewHolder.ViewButton.Click += (s, e) => ShowFiles(viewHolder);
                    viewHolder.HasClickHandler = true;
                }
            }

            async void ShowFiles(ItemViewHolder viewHolder)
            {
                var viewModel = _fragment.ViewModel;
                var item = viewHolder.Item;
                mRecyclerView = viewHolder.Files;
                mRecyclerView.SetLayoutManager(new LinearLayoutManager(_fragment.Activity, LinearLayoutManager.Horizontal, false));
                if (item.UploadedToServer == true && item.ExternalAttachmentId != null)
                {
                    var attachment = await viewModel.GetExternalAttachmentParticularItem(item.ExternalAttachmentId.Value);
                    mRecyclerView.SetAdapter(new ExternalAttachmentPerticularItemAdapter(_fragment.Activity, viewModel, attachment?.Attachments ?? new List<Attachment>(), this));
                }
                else
                {
                    var names = (item.PhotoNameList ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    mRecyclerView.SetAdapter(new ExtAttachmentLocalSavedPerticularItemAdapter(_fragment.Activity, viewModel, names, this));
                }
            }

            class ItemViewHolder : RecyclerView.ViewHolder
            {
                public TextView FileName { get; }
                public View ViewButton { get; }
                public RecyclerView Files { get; }
                public ExternalAttachmentDB Item { get; set; }
                public bool HasClickHandler { get; set; }

                public ItemViewHolder(View itemView) : base(itemView)
                {
                    FileName = itemView.FindViewById<TextView>(Resource.Id.external_attachment_file_name);
                    ViewButton = itemView.FindViewById<View>(Resource.Id.external_attachment_view_btn);
                    Files = itemView.FindViewById<RecyclerView>(Resource.Id.external_AttachmentItem_list);
                }
            }
        }
    }
}
