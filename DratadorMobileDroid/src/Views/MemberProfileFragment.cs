/*
 * Shows and edits the signed-in member's profile: name, date of birth, email, phone, gender and a
 * circular profile photo. When the view is created, views are looked up and click handlers are
 * hooked. OnResume fills the fields from the view model's MemberProfileInfo and loads the photo
 * from the local profile-picture folder, and it re-fills them whenever that property changes. The
 * Save handler validates the fields, copies them back into MemberProfileInfo and submits them in a
 * background task. A picked or captured photo comes back through OnActivityResult, which replaces
 * every file in the profile folder with one JPEG and uploads it as base64; RemoveProfileImage
 * undoes that.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Globalization;
using System.IO;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content;

using Refractored.Controls;

using MvvmCross.WeakSubscription;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;

using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Droid.Services;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Utility;
using Dratador.Mobile.Droid.Extensions;
using GenderTypes = Dratador.Mobile.Core.Utility.Enumeration.GenderTypes;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Hosts the fragment inside MainViewModel's activity, in the main_content container, and adds
    /// it to the back stack so Back returns to the previous screen.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.main_content, true)]

    public class MemberProfileFragment : MvxFragment<MemberProfileViewModel>
    {
        /// <summary>
        /// Public so code outside this fragment can reach the photo view; OnActivityResult reads
        /// its current Bitmap back when saving the photo.
        /// </summary>
        public CircleImageView circularprofilepic;

        private EditText userDateOfBirthText;
        private EditText userFirstName;
        private EditText userLastName;
        private EditText useremailText;
        private EditText userPhonenumber;

        /// <summary>
        /// Lives in the activity's layout rather than this fragment's view, so OnDestroyView hides
        /// it and unhooks it when the fragment leaves.
        /// </summary>
        private Button memberProfileSaveBtn;
        private MainActivity _thisActivity;
        private TextView RemoveAccount;

        private ImageView userGenderMaleBtn;
        private ImageView userGenderFeMaleBtn;
        private ImageView userGenderOtherBtn;

        private TextView userGenderMaleText;
        private TextView userGenderFeMaleText;
        private TextView userGenderOtherText;

        /// <summary>
        /// Target Uri for a camera capture; OnActivityResult opens it through the ContentResolver
        /// when isCameraSelectedIsTrue is set.
        /// </summary>
        public Android.Net.Uri outputImgUri;
        /// <summary>
        /// Filled in OnViewCreated with the app's external cache directories.
        /// </summary>
        public Java.IO.File[] pictureSaveFolderPath;
        /// <summary>
        /// Weak subscription token for MemberProfileInfo changes; null means no subscription is
        /// active, which OnResume checks so it subscribes only once per view.
        /// </summary>
        private IDisposable _memberProfileInfo;

        /// <summary>
        /// File name of the current photo, also stored in UserAccount.User.ProfilePhoto, so the
        /// same name locates the file in the profile-picture folder.
        /// </summary>
        private string profilePicName = string.Empty;
        private string nameId = string.Empty;
        /// <summary>
        /// Raw bytes of a gallery-picked image, decoded into the photo view in OnActivityResult.
        /// </summary>
        private byte[] imageInBytes;
        /// <summary>
        /// Chooses how OnActivityResult reads the picked image: true reads outputImgUri, false
        /// reads the result Intent's data Uri.
        /// </summary>
        public bool isCameraSelectedIsTrue;

        private Button UpdatePasswordBtn;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // BindingInflate inflates the layout through MvvmCross so bindings declared in the
            // layout attach to this fragment's ViewModel.
            return this.BindingInflate(Resource.Layout.MemberProfileView, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            (Activity as MainActivity).SetCustomTitle("Profile");
            // Cached because dialogs, toasts and RunOnUiThread calls later in this class go
            // through this reference.
            _thisActivity = Activity as MainActivity;

            pictureSaveFolderPath = Activity.GetExternalCacheDirs();          

            circularprofilepic = View.FindViewById<CircleImageView>(Resource.Id.circularProfilePic);
            circularprofilepic.Elevation = 20;
            // Each handler is removed before it is added so running this method again for the same
            // view does not attach it twice and fire it twice per tap.
            circularprofilepic.Click -= Circularprofilepic_Click;
            circularprofilepic.Click += Circularprofilepic_Click;

            userFirstName = view.FindViewById<EditText>(Resource.Id.UserFirstName);
            // Puts the cursor at the end of any existing text.
            userFirstName.SetSelection(userFirstName.Text.Length);
            userLastName = view.FindViewById<EditText>(Resource.Id.UserLastName);
            userLastName.SetSelection(userLastName.Text.Length);
            userDateOfBirthText = view.FindViewById<EditText>(Resource.Id.UserDateOfBirth);
            useremailText = view.FindViewById<EditText>(Resource.Id.Useremail);
            userPhonenumber = view.FindViewById<EditText>(Resource.Id.UserMobileNumber);


            userGenderMaleBtn = view.FindViewById<ImageView>(Resource.Id.UserMaleBtn);
            userGenderFeMaleBtn = view.FindViewById<ImageView>(Resource.Id.UserFemaleBtn);
            userGenderOtherBtn = view.FindViewById<ImageView>(Resource.Id.UserOtherBtn);

            userGenderMaleText = view.FindViewById<TextView>(Resource.Id.UserMaleText);
            userGenderFeMaleText = view.FindViewById<TextView>(Resource.Id.UserFemaleText);
            userGenderOtherText = view.FindViewById<TextView>(Resource.Id.UserOtherText);

            // The icon and its text label share one handler, so tapping either selects the same
            // gender.
            userGenderMaleBtn.Click -= UserGenderMaleBtn_Click;
            userGenderMaleBtn.Click += UserGenderMaleBtn_Click;
            userGenderMaleText.Click -= UserGenderMaleBtn_Click;
            userGenderMaleText.Click += UserGenderMaleBtn_Click;

            userGenderFeMaleBtn.Click -= UserGenderFeMaleBtn_Click;
            userGenderFeMaleBtn.Click += UserGenderFeMaleBtn_Click;
            userGenderFeMaleText.Click -= UserGenderFeMaleBtn_Click;
            userGenderFeMaleText.Click += UserGenderFeMaleBtn_Click;

            userGenderOtherBtn.Click -= UserGenderOtherBtn_Click;
            userGenderOtherBtn.Click += UserGenderOtherBtn_Click;
            userGenderOtherText.Click -= UserGenderOtherBtn_Click;
            userGenderOtherText.Click += UserGenderOtherBtn_Click;

            userDateOfBirthText.Click -= DateOfBirthText_Click;
            userDateOfBirthText.Click += DateOfBirthText_Click;

            memberProfileSaveBtn = _thisActivity.FindViewById<Button>(Resource.Id.MemberProfileSaveBtn);
            memberProfileSaveBtn.Click -= MemberProfileSaveBtn_Click;
            memberProfileSaveBtn.Click += MemberProfileSaveBtn_Click;

            RemoveAccount = view.FindViewById<TextView>(Resource.Id.RemoveAccount);

            // The password button is looked up, shown and hooked only when the user has a role
            // whose RoleId equals 5; otherwise UpdatePasswordBtn stays null and the button keeps
            // its layout visibility.
            if (UserAccount.User.Roles.Where(s => s.RoleId.Equals(5)).Count() > 0)
            {
                UpdatePasswordBtn = view.FindViewById<Button>(Resource.Id.UpdatePasswordBtn);
                UpdatePasswordBtn.Visibility = ViewStates.Visible;
                UpdatePasswordBtn.Click -= UpdatePasswordBtn_Click;
                UpdatePasswordBtn.Click += UpdatePasswordBtn_Click;
            }
        }

        /// <summary>
        /// Asks for confirmation in a dialog that cannot be dismissed by Back or an outside tap. On
        /// OK, RemoveUserAccount runs on a background task and the activity finishes only if it
        /// returns true; the dialog is dismissed at once without waiting for that result.
        /// </summary>
        void RemoveAccount_Click(object sender, EventArgs e)
        {
            Android.App.AlertDialog.Builder Builder = new Android.App.AlertDialog.Builder(_thisActivity);
            Android.App.AlertDialog alert = Builder.Create();
            alert.SetTitle("Info");
            alert.SetCancelable(false);
            alert.SetCanceledOnTouchOutside(false);
            alert.SetMessage("Are you sure you want to Remove Account Permanently");
            alert.SetIcon(Resource.Mipmap.icon);
            alert.SetButton("OK", (c, ev) =>
            {
                Task.Run(async () =>
                {
                    if (await ViewModel.RemoveUserAccount())
                    {
                        Activity.Finish();
                    }
                });
                alert.Dismiss();
            });
            alert.SetButton2("CANCEL", (c, ev) =>
            {
                alert.Dismiss();
            });
            alert.Show();
        }

        /// <summary>
        /// Runs each time the fragment becomes visible. The subscription is made only while
        /// _memberProfileInfo is null, and OnDestroyView resets it to null, so a recreated view
        /// subscribes again. Any exception from binding or loading the photo goes to
        /// ViewModel.PostException instead of stopping the fragment.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            try
            {
                if (_memberProfileInfo == null)
                {
                    _memberProfileInfo = ViewModel
                                         .WeakSubscribe(() => ViewModel.MemberProfileInfo, (sender, eventArgs) =>
                                         {
                                             BindUserInformation();
                                         });
                }
                // Called directly as well as from the subscription, because data already loaded
                // before subscribing would raise no change event.
                BindUserInformation();
                GetProfilePic();
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Bind User Information
        /// </summary>
        private void BindUserInformation()
        {
            // An empty FirstName is taken to mean the profile is not loaded yet, so nothing is
            // bound and the Save button keeps its current visibility.
            if (!string.IsNullOrEmpty(ViewModel.MemberProfileInfo.FirstName))
            {
                userFirstName.Text = ViewModel.MemberProfileInfo.FirstName;
                userFirstName.SetSelection(userFirstName.Text.Length);

                userLastName.Text = ViewModel.MemberProfileInfo.LastName;
                userLastName.SetSelection(userLastName.Text.Length);
                // Formats as day/month/year in the invariant culture, for example 5 March 1990
                // becomes "05/03/1990", which the Save handler can parse back with the same exact
                // format.
                userDateOfBirthText.Text = ViewModel.MemberProfileInfo.DOB?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                useremailText.Text = ViewModel.MemberProfileInfo.Email;
                userPhonenumber.Text = ViewModel.MemberProfileInfo.AppPhoneNo;

                // The Remove Account link is shown and hooked only when UserAccount.UserName is
                // empty; otherwise it is removed from the layout.
                if (string.IsNullOrEmpty(UserAccount.UserName))
                {
                    RemoveAccount.Visibility = ViewStates.Visible;
                    RemoveAccount.Click -= RemoveAccount_Click;
                    RemoveAccount.Click += RemoveAccount_Click;
                }
                else
                {
                    RemoveAccount.Visibility = ViewStates.Gone;
                }

                memberProfileSaveBtn.Visibility = ViewStates.Visible;
                // Gender is stored as the enum's numeric value in string form ("d" format), so the
                // comparison is between strings. Only the matching icon is set to its selected
                // image and its label bolded; a value matching none of the three changes no icon.
                if (GenderTypes.MALE.ToString("d") == ViewModel.MemberProfileInfo.Gender)
                {
                    userGenderMaleBtn.SetImageResource(Resource.Mipmap.add_male_icon);
                    userGenderMaleText.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                }
                else if (GenderTypes.FEMALE.ToString("d") == ViewModel.MemberProfileInfo.Gender)
                {
                    userGenderFeMaleBtn.SetImageResource(Resource.Mipmap.add_female_icon);
                    userGenderFeMaleText.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                }
                else if (GenderTypes.OTHER.ToString("d") == ViewModel.MemberProfileInfo.Gender)
                {
                    userGenderOtherBtn.SetImageResource(Resource.Mipmap.add_other_icon);
                    userGenderOtherText.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                }
            }
        }

        /// <summary>
        /// Get Member Profile Pic
        /// </summary>
        public void GetProfilePic()
        {
            // Nothing changes when the user has no stored photo name or the file does not exist in
            // the profile-picture folder.
            if (UserAccount.User != null && !string.IsNullOrEmpty(UserAccount.User.ProfilePhoto))
            {
                profilePicName = UserAccount.User.ProfilePhoto;
                string profileFolderPath = Path.Combine(FileAccessHelper.GetProfilePicFolderPath(), profilePicName);

                if (File.Exists(profileFolderPath))
                {
                    using (var source = new FileStream(profileFolderPath, FileMode.Open, FileAccess.Read))
                    {
                        // Read the file contents
                        using (var reader = new BinaryReader(source))
                        {
                            // The file is read in one ReadBytes call sized to its length; an empty
                            // file shows the placeholder instead of being decoded.
                            if ((int)source.Length > 0)
                            {
                                var fileContent = reader.ReadBytes((int)source.Length);
                                using (Bitmap decodedByte = BitmapFactory.DecodeByteArray(fileContent, 0, fileContent.Length))
                                {
                                    // The image view is updated on the UI thread because this
                                    // method may be called from code not on that thread.
                                    _thisActivity.RunOnUiThread(() =>
                                    {
                                        circularprofilepic.SetImageBitmap(decodedByte);
                                    });
                                }
                            }
                            else
                            {
                                _thisActivity.RunOnUiThread(() =>
                                {
                                    circularprofilepic.SetImageBitmap(null);
                                    circularprofilepic.SetBackgroundResource(Resource.Drawable.profile_place_holder);
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Button Events
        /// </summary>
        private void UserGenderMaleBtn_Click(object sender, EventArgs e)
        {
            userGenderMaleBtn.SetImageResource(Resource.Mipmap.add_male_icon);
            userGenderFeMaleBtn.SetImageResource(Resource.Mipmap.add_female_icon_none);
            userGenderOtherBtn.SetImageResource(Resource.Mipmap.add_other_icon_none);

            userGenderMaleText.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
            userGenderFeMaleText.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
            userGenderOtherText.SetTypeface(Typeface.Default, TypefaceStyle.Normal);

            ViewModel.MemberProfileInfo.Gender = GenderTypes.MALE.ToString("d");
        }

        private void UserGenderFeMaleBtn_Click(object sender, EventArgs e)
        {
            userGenderMaleBtn.SetImageResource(Resource.Mipmap.add_male_icon_none);
            userGenderFeMaleBtn.SetImageResource(Resource.Mipmap.add_female_icon);
            userGenderOtherBtn.SetImageResource(Resource.Mipmap.add_other_icon_none);

            userGenderMaleText.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
            userGenderFeMaleText.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
            userGenderOtherText.SetTypeface(Typeface.Default, TypefaceStyle.Normal);

            ViewModel.MemberProfileInfo.Gender = GenderTypes.FEMALE.ToString("d");
        }

        private void UserGenderOtherBtn_Click(object sender, EventArgs e)
        {
            userGenderMaleBtn.SetImageResource(Resource.Mipmap.add_male_icon_none);
            userGenderFeMaleBtn.SetImageResource(Resource.Mipmap.add_female_icon_none);
            userGenderOtherBtn.SetImageResource(Resource.Mipmap.add_other_icon);

            userGenderMaleText.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
            userGenderFeMaleText.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
            userGenderOtherText.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

            ViewModel.MemberProfileInfo.Gender = GenderTypes.OTHER.ToString("d");
        }


        /// <summary>
        /// Work is started on a background task so the submit call does not block the UI thread.
        /// Errors inside the task are caught there and posted, because an exception on that task
        /// would not reach the outer catch.
        /// </summary>
        private void MemberProfileSaveBtn_Click(object sender, EventArgs e)
        {
            try
            {

                _thisActivity.RunOnUiThread(() =>
                {
                    Task.Run(async () =>
                    {
                        try
                        {
                        // Validation runs first; if a field is empty a toast is shown and nothing
                        // is copied or submitted.
                        if (validateUserDeatils())
                        {
                            var fistName = userFirstName.Text;
                            ViewModel.MemberProfileInfo.FirstName = fistName;

                            var lastName = userLastName.Text;
                            ViewModel.MemberProfileInfo.LastName = lastName;
                            // DisplayName is built last name first, for example LastName "Diaz"
                            // and FirstName "Ana" give "Diaz Ana".
                            UserAccount.User.DisplayName = ViewModel.MemberProfileInfo.LastName + " " + ViewModel.MemberProfileInfo.FirstName;

                            if (!string.IsNullOrEmpty(userDateOfBirthText.Text))
                            {
                                DateTime parsedDOB;
                                // Text bound from the profile, such as "05/03/1990", matches the
                                // exact format. Text from the date picker is a long date string,
                                // which fails the exact parse and is parsed by Convert.ToDateTime
                                // using the current culture.
                                DateTime? memberDOB = DateTime.TryParseExact(userDateOfBirthText.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDOB)
                                    ? parsedDOB
                                    : Convert.ToDateTime(userDateOfBirthText.Text);
                                ViewModel.MemberProfileInfo.DOB = memberDOB;
                            }
                            // Runs only after all fields above are copied, so the submission
                            // carries the edited values.
                            await ViewModel.SubmitUserDetailsAsync();
                        }
                        }
                        catch (Exception ex)
                        {
                            ViewModel.PostException(ex);
                        }
                    });
                });

            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }

        }
        /// <summary>
        /// Checks first name, last name and date of birth in that order and stops at the first
        /// empty one, so at most one toast appears per tap; the toast is posted to the UI thread
        /// because this runs on a background task.
        /// </summary>
        bool validateUserDeatils()
        {
            if (string.IsNullOrEmpty(userFirstName.Text))
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    Toast.MakeText(Activity, "Enter Fisrt Name", ToastLength.Long).Show();
                });
                return false;
            }
            else if (string.IsNullOrEmpty(userLastName.Text))
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    Toast.MakeText(Activity, "Enter Last Name", ToastLength.Long).Show();
                });
                return false;
            }
            else if (string.IsNullOrEmpty(userDateOfBirthText.Text))
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    Toast.MakeText(Activity, "Enter Date of Birth", ToastLength.Long).Show();
                });
                return false;
            }
            return true;
        }


        /// <summary>
        /// The photo dialog opens only when CheckVideoPermissions returns true. The dialog gets
        /// this fragment so it can reach its public members.
        /// </summary>
        private void Circularprofilepic_Click(object sender, EventArgs e)
        {
            if (_thisActivity.CheckVideoPermissions())
            {
                Android.Support.V4.App.FragmentManager fm = FragmentManager;
                var profilePic = new MemberProfilePicDialogFragment(this);
                profilePic.Show(fm, "submit_tag");
            }
        }

        /// <summary>
        /// Uris for files are created differently by API level, and the result can be null.
        /// </summary>
        public Android.Net.Uri getImageFileUriByOsVersion(Java.IO.File file)
        {
            // Convert a file path to an URI depending on android OS version
            Android.Net.Uri fileUri = null;

            // From API 24 a content Uri from the FileProvider registered under Common.BundleId is
            // used; if that lookup throws, the error is posted and null is returned.
            if ((int)Build.VERSION.SdkInt >= 24)
            {
                try
                {
                    fileUri = Android.Support.V4.Content.FileProvider.GetUriForFile(
                        Activity.ApplicationContext, Common.BundleId, file);
                }
                catch (System.Exception ex)
                {
                    ViewModel.PostException(ex);
                }
            }
            else
            {
                fileUri = Android.Net.Uri.FromFile(file);
            }
            return fileUri;
        }

        /// <summary>
        /// Handles the result of picking or capturing a photo; any result other than Ok is ignored.
        /// On Ok the image is shown, every file in the profile-picture folder is deleted, the shown
        /// bitmap is saved as one new JPEG, and the same bytes are uploaded. Exceptions raised
        /// inside the UI-thread callback are caught inside that callback's thread call, not by this
        /// try.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // make the resolver for the activity 
            Android.Content.ContentResolver resolver = Activity.ContentResolver;
            try
            {
                if (resultCode == (int)Result.Ok)
                {
                    _thisActivity.RunOnUiThread(() =>
                    {
                        if (isCameraSelectedIsTrue)
                        {
                            using (Stream imageStream = resolver.OpenInputStream(outputImgUri))
                            using (Bitmap bitmap = BitmapFactory.DecodeStream(imageStream))
                            {
                                circularprofilepic.SetImageBitmap(bitmap);
                            }
                        }
                        else
                        {
                            // For a gallery pick the content Uri is turned into a file path first,
                            // because ImageToBinary reads from a path.
                            var uri = data.Data;
                            string imgFilePath = GetRealPathFromURI(uri);
                            imageInBytes = ImageHelper.ImageToBinary(imgFilePath);

                            using (Bitmap bitmap = BitmapFactory.DecodeByteArray(imageInBytes, 0, imageInBytes.Length))
                            {
                                circularprofilepic.SetImageBitmap(bitmap);
                            }
                        }

                        // Clearing the folder leaves only the photo about to be written, so older
                        // photos with other generated names do not pile up.
                        string[] fileArray = Directory.GetFiles(FileAccessHelper.GetProfilePicFolderPath(), "*");

                        if (fileArray.Length > 0)
                        {
                            for (int i = 0; i < fileArray.Length; i++)
                            {
                                File.Delete(fileArray[i]);
                            }
                        }



                        // The bitmap is read back from the view so both the camera and gallery
                        // paths save the same way.
                        Bitmap img = ((BitmapDrawable)circularprofilepic.Drawable).Bitmap;

                        if (img != null)
                        {
                            MemoryStream stream = new MemoryStream();
                            // Recompressed as JPEG at quality 60; these bytes are both written to
                            // disk and sent base64 encoded.
                            img.Compress(Bitmap.CompressFormat.Jpeg, 60, stream);
                            var fileData = stream.ToArray();
                            string fileBase64 = Convert.ToBase64String(fileData);
                            // The last hyphen group of a new GUID gives a 12-hex-character suffix,
                            // so the name looks like "Ana-3f2a9c1b7d4e" for first name "Ana".
                            nameId = Guid.NewGuid().ToString().Split('-')[4];
                            profilePicName = ViewModel.MemberProfileInfo.FirstName + "-" + nameId;

                            // Storing the name on the user lets GetProfilePic and
                            // RemoveProfileImage find this file later.
                            UserAccount.User.ProfilePhoto = profilePicName;

                            string memberProfilePicFolderPath = Path.Combine(FileAccessHelper.GetProfilePicFolderPath(), profilePicName);

                            if (File.Exists(memberProfilePicFolderPath))
                            {
                                File.Delete(memberProfilePicFolderPath);
                            }
                            File.WriteAllBytes(memberProfilePicFolderPath, fileData);

                            // Upload runs on a background task and is not awaited, so the local
                            // file is already in place whether or not the upload finishes.
                            Task.Run(async () =>
                            {
                              await ViewModel.SubmitUserProfilePhoto(fileBase64, profilePicName);
                            });

                        }
                        else
                        {
                            _thisActivity.RunOnUiThread(() =>
                            {
                                circularprofilepic.SetImageBitmap(null);
                                circularprofilepic.SetBackgroundResource(Resource.Drawable.profile_place_holder);
                            });
                        }
                    });
                }
            }
            catch (System.Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Opens a date picker; the chosen date is written as a long date string, and the keyboard
        /// is hidden so it does not cover the picker.
        /// </summary>
        private void DateOfBirthText_Click(object sender, EventArgs e)
        {
            ExternalDictationFragment.DatePickerFragment.NewInstance(
           delegate (DateTime time)
           {
               userDateOfBirthText.Text = time.ToLongDateString();
           }).Show(FragmentManager, ExternalDictationFragment.DatePickerFragment.TAG);
            HideSoftInputWindow(userDateOfBirthText);
        }

        /// <summary>
        /// Takes the field as object and casts it to EditText; the keyboard is hidden using that
        /// field's window token.
        /// </summary>
        public void HideSoftInputWindow(Object sender)
        {
            EditText edTx = (EditText)sender;
            if (edTx != null)
            {
                InputMethodManager inputManager = (InputMethodManager)(Activity as MainActivity).GetSystemService(Context.InputMethodService);

                inputManager.HideSoftInputFromWindow(edTx.WindowToken, HideSoftInputFlags.None);
            }
        }

        /// <summary>
        /// The subscription is disposed and set to null so the next OnResume subscribes afresh. The
        /// Save button belongs to the activity, so it is unhooked and hidden here to keep it from
        /// acting for this fragment after it leaves.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _memberProfileInfo?.Dispose();
            _memberProfileInfo = null;
            circularprofilepic.Click -= Circularprofilepic_Click;

            if (memberProfileSaveBtn != null)
            {
                memberProfileSaveBtn.Click -= MemberProfileSaveBtn_Click;
                memberProfileSaveBtn.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Asks for confirmation, then on OK removes the photo on the server in a background task.
        /// Only when the server call returns true is the local file named by ProfilePhoto deleted,
        /// the stored name cleared and the placeholder shown on the UI thread.
        /// </summary>
        public void RemoveProfileImage()
        {
            Android.App.AlertDialog.Builder Builder = new Android.App.AlertDialog.Builder(_thisActivity);
            Android.App.AlertDialog alert = Builder.Create();
            alert.SetMessage("Remove profile photo?");
            alert.SetButton("OK", (c, ev) =>
            {
                Task.Run(async () =>
                {
                    bool removeProfileImage = await ViewModel.RemoveUserProfilePhoto();

                    if (removeProfileImage)
                    {
                        string fileName = UserAccount.User.ProfilePhoto.Trim();
                        string memberProfilePicFolderPath = Path.Combine(FileAccessHelper.GetProfilePicFolderPath(), fileName);

                        if (File.Exists(memberProfilePicFolderPath))
                        {
                            File.Delete(memberProfilePicFolderPath);
                        }
                        UserAccount.User.ProfilePhoto = string.Empty;
                        _thisActivity.RunOnUiThread(() =>
                        {
                            circularprofilepic.SetImageBitmap(null);
                            circularprofilepic.SetBackgroundResource(Resource.Drawable.profile_place_holder);
                        });
                    }
                });
                alert.Dismiss();
            });
            alert.SetButton2("CANCEL", (c, ev) =>
            {
                alert.Dismiss();
            });
            alert.Show();
        }

        /// <summary>
        /// Turns a picked-content Uri into a file system path, or null when none can be found.
        /// Document Uris from API 19 are split by provider; other content Uris are queried
        /// directly, and file Uris give their path.
        /// </summary>
        private string GetRealPathFromURI(Android.Net.Uri uri)
        {
            if ((int)Build.VERSION.SdkInt >= 19 && Android.Provider.DocumentsContract.IsDocumentUri(_thisActivity, uri))
            {
                if (isExternalStorageDocument(uri))
                {
                    string docId = Android.Provider.DocumentsContract.GetDocumentId(uri);
                    // External-storage document ids have the form "volume:relative/path"; only the
                    // "primary" volume is resolved, for example "primary:Pictures/a.jpg" becomes
                    // the external storage directory plus "/Pictures/a.jpg". Other volumes fall
                    // through to return null.
                    string[] split = docId.Split(':');
                    string type = split[0];

                    if ("primary".Equals(type, StringComparison.OrdinalIgnoreCase))
                    {
                        return Android.OS.Environment.ExternalStorageDirectory + "/" + split[1];
                    }
                }
                else if (isDownloadsDocument(uri))
                {
                    string id = Android.Provider.DocumentsContract.GetDocumentId(uri);
                    // A "raw:" id already holds a path, so the four-character prefix is dropped.
                    if (id.StartsWith("raw:", StringComparison.Ordinal))
                    {
                        return id.Substring(4);
                    }
                    long numericId;
                    // A non-numeric id cannot be appended to the public downloads Uri, so the
                    // original Uri is queried instead.
                    if (!long.TryParse(id, out numericId))
                    {
                        return getDataColumn(_thisActivity, uri, null, null);
                    }
                    Android.Net.Uri contentUri = ContentUris.WithAppendedId(Android.Net.Uri.Parse("content://downloads/public_downloads"), numericId);

                    return getDataColumn(_thisActivity, contentUri, null, null);
                }
                else if (isMediaDocument(uri))
                {
                    String docId = Android.Provider.DocumentsContract.GetDocumentId(uri);
                    // Media document ids have the form "type:id", for example "image:42", which
                    // queries the images table with _id = "42".
                    string[] split = docId.Split(':');
                    string type = split[0];

                    Android.Net.Uri contentUri = null;
                    if ("image".Equals(type))
                    {
                        contentUri = Android.Provider.MediaStore.Images.Media.ExternalContentUri;
                    }
                    else if ("video".Equals(type))
                    {
                        contentUri = Android.Provider.MediaStore.Video.Media.ExternalContentUri;
                    }
                    else if ("audio".Equals(type))
                    {
                        contentUri = Android.Provider.MediaStore.Audio.Media.ExternalContentUri;
                    }


                    const string selection = "_id=?";
                    string[] selectionArgs = new string[] {
                            split[1]
                    };

                    return getDataColumn(_thisActivity, contentUri, selection, selectionArgs);
                }
            }
            else if ("content".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {
                // Return the remote address
                if (isGooglePhotosUri(uri))
                {
                    // For the photos authority the last path segment is returned in place of a
                    // queried path.
                    return uri.LastPathSegment;
                }

                return getDataColumn(_thisActivity, uri, null, null);
            }
            else if ("file".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {
                return uri.Path;
            }

            return null;
        }

        /// <summary>
        /// Queries only the "_data" column and returns its value from the first row, or null when
        /// the cursor is null or empty. The finally block closes the cursor on every path,
        /// including when GetColumnIndexOrThrow throws.
        /// </summary>
        public static String getDataColumn(Context context, Android.Net.Uri uri, String selection, String[] selectionArgs)
        {

            Android.Database.ICursor cursor = null;
            string colum = "_data";
            var projection = new string[] {
                colum
            };

            try
            {
                cursor = context.ContentResolver.Query(uri, projection, selection, selectionArgs, null);

                if (cursor != null && cursor.MoveToFirst())
                {
                    int column_index = cursor.GetColumnIndexOrThrow(colum);
                    return cursor.GetString(column_index);
                }
            }
            finally
            {
                if (cursor != null)
                    cursor.Close();
            }
            return null;
        }

        /**
         * @param uri The Uri to check.
         * @return Whether the Uri authority is ExternalStorageProvider.
         */
        public static bool isExternalStorageDocument(Android.Net.Uri uri)
        {
            return "com.android.externalstorage.documents".Equals(uri.Authority);
        }

        /**
         * @param uri The Uri to check.
         * @return Whether the Uri authority is DownloadsProvider.
         */
        public static bool isDownloadsDocument(Android.Net.Uri uri)
        {
            return "com.android.providers.downloads.documents".Equals(uri.Authority);
        }

        /**
         * @param uri The Uri to check.
         * @return Whether the Uri authority is MediaProvider.
         */
        public static bool isMediaDocument(Android.Net.Uri uri)
        {
            return "com.android.providers.media.documents".Equals(uri.Authority);
        }

        /**
         * @param uri The Uri to check.
         * @return Whether the Uri authority is Google Photos.
         */
        public static bool isGooglePhotosUri(Android.Net.Uri uri)
        {
            return "com.google.android.apps.photos.content".Equals(uri.Authority);
        }

        /// <summary>
        /// Navigation is started on a background task and not awaited, so the click returns at
        /// once.
        /// </summary>
        void UpdatePasswordBtn_Click(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                await ViewModel.NavigateToUpdatePasswordViewModel();
            });
        }
    }
}
