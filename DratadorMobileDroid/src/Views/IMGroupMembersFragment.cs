/*
 * Shows the members of an instant-message group and lets the user rename, delete or leave it; when
 * the signed-in user is a group admin, it also lets them add participants or remove non-admin
 * members. OnViewCreated finds the views, sets their fonts and wires the click handlers. OnResume
 * subscribes weakly to the view model's GroupMembers property. Each change rebuilds the nested
 * adapter and re-decides which admin-only controls are shown. View-model calls run on Task.Run,
 * and UI changes made from them are sent back through RunOnUiThread. OnDestroyView disposes the
 * subscription so the next OnResume creates a fresh one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Shown in the content_frame of the MainViewModel host activity and added to the back stack,
    /// which OnDestroy later trims by count.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("dratador.mobile.droid.views.IMGroupMembersFragment")]
    public class IMGroupMembersFragment : MvxFragment<IMGroupMembersViewModel>
    {
        public Android.Widget.Button _imaddparticipants;
        public CheckBox IMGM_Checkbox;

        public List<ChatContact> ChatList;
        public List<ChatContact> DeletedChatContactList;
        public TextView IMGroupDelete;
        public ListView IMGM_ListView;
        public TextView IMGroup_AddParticipant;
        public TextView ExitChatGroup;
        /// <summary>
        /// Weak subscription to GroupMembers changes; null means not subscribed, so OnResume
        /// subscribes at most once per view lifetime.
        /// </summary>
        private IDisposable _groupmembers;

        public IMGroupMembersCustomAdapter adapter;
        private Dialog IMGroupNameDialog;
        private EditText Edit_Group_name;
        private Button Edit_Group_name_Ok_Btn;
        private Button Edit_Group_name_Cancel_Btn;
        private EditText IMNG_CreateGroupName;
        View exit_chat_view;

        /// <summary>
        /// Host activity, cast once here and reused for the title, the filter visibility and the
        /// back-stack count read in OnDestroy.
        /// </summary>
        MainActivity _thisActivity;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // BindingInflate inflates the layout with MvvmCross bindings, so bindings declared in
            // it resolve against this fragment's ViewModel.
            return this.BindingInflate(Resource.Layout.fragment_im_groupmembers, null);
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The lines that follow dereference this cast directly, so the host must be a
            // MainActivity.
            _thisActivity = this.Activity as MainActivity;
            _thisActivity.SetCustomTitle("IM Group");

            //_imaddparticipants
            _imaddparticipants = view.FindViewById<Button>(Resource.Id.IMGM_AddGroupMembers);
            Typeface rubikmediumfont = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
            _imaddparticipants.SetTypeface(rubikmediumfont, TypefaceStyle.Normal);
            // Removing before adding leaves at most one subscription of this handler on the
            // button.
            _imaddparticipants.Click -= imGroupMemberCell_Click;
            _imaddparticipants.Click += imGroupMemberCell_Click;

            IMGM_ListView = view.FindViewById<ListView>(Resource.Id.IMGM_ListView);
            IMGroupDelete = view.FindViewById<TextView>(Resource.Id.IMGM_DeleteGroup);

            Typeface rubikmediumfont_IMGroupDelete = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
            IMGroupDelete.SetTypeface(rubikmediumfont_IMGroupDelete, TypefaceStyle.Normal);
            IMGroupDelete.Click -= IMGroupDelete_Click;
            IMGroupDelete.Click += IMGroupDelete_Click;

            IMNG_CreateGroupName = view.FindViewById<EditText>(Resource.Id.IMNG_CreateGroupName);

            Typeface rubikmediumfont_IMNG_CreateGroupName = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
            IMNG_CreateGroupName.SetTypeface(rubikmediumfont_IMNG_CreateGroupName, TypefaceStyle.Normal);
            IMNG_CreateGroupName.Click -= IMNG_CreateGroupName_Click;
            IMNG_CreateGroupName.Click += IMNG_CreateGroupName_Click;

            //Group name title
            TextView ExitChatGroup_title = view.FindViewById<TextView>(Resource.Id.CreatingGroupHeader);

            Typeface rubikmediumfont_title = Typeface.CreateFromAsset(Context.Assets, "Quicksand-Medium.ttf");
            ExitChatGroup_title.SetTypeface(rubikmediumfont_title, TypefaceStyle.Normal);

            ExitChatGroup = view.FindViewById<TextView>(Resource.Id.IMGM_ExitGroup);
            ExitChatGroup.Click -= ExitChatGroup_Click;
            ExitChatGroup.Click += ExitChatGroup_Click;

            //ExitView
            exit_chat_view = view.FindViewById<View>(Resource.Id.exit_chat_view);
            // The activity's filter view is hidden while this screen is shown.
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }
        void ExitChatGroup_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder alert_builder = new AlertDialog.Builder(this.Activity);
            AlertDialog alert = alert_builder.Create();
            alert.SetTitle("Info");
            alert.SetCancelable(false);
            alert.SetCanceledOnTouchOutside(false);
            // The prompt embeds the current group name, e.g. "Exit Family Group ? ".
            alert.SetMessage("Exit " + this.ViewModel.ChatGroupName + " Group ? ");
            alert.SetIcon(Resource.Drawable.Information_OutLine_Icon);
            alert.SetButton("Exit", (c, ev) =>
            {
                // The exit call runs on a background task and is not awaited, so the alert closes
                // at once and this handler shows no result.
                Task.Run(async () => { await ViewModel.ExitChatGroup(); });
                alert.Dismiss();
            });
            alert.SetButton2("CANCEL", (c, ev) =>
            {
                alert.Dismiss();

            });
            alert.Show();


        }



        void IMNG_CreateGroupName_Click(object sender, EventArgs e)
        {
            try
            {
                // A new dialog is built on each tap and replaces the field, so the OK and Cancel
                // handlers always act on the latest dialog.
                IMGroupNameDialog = new Dialog(this.Activity);
                IMGroupNameDialog.SetContentView(Resource.Layout.layout_create_new_group_edt_dialog);
                IMGroupNameDialog.SetCancelable(false);
                IMGroupNameDialog.SetCanceledOnTouchOutside(false);
                Edit_Group_name = IMGroupNameDialog.FindViewById<EditText>(Resource.Id.Edit_Group_name);
                Edit_Group_name_Ok_Btn = IMGroupNameDialog.FindViewById<Button>(Resource.Id.dialog_ok_button);
                Edit_Group_name_Cancel_Btn = IMGroupNameDialog.FindViewById<Button>(Resource.Id.dialog_cancel_button);

                //ChatGroupName
                Edit_Group_name.Text = this.ViewModel.ChatGroupName;
                // Places the cursor after the prefilled name, e.g. at index 6 for "Family".
                Edit_Group_name.SetSelection(Edit_Group_name.Text.Length);
                Edit_Group_name.SetCursorVisible(true);
                IMGroupNameDialog.Show();

                // These buttons belong to the freshly built dialog; remove-then-add still keeps
                // exactly one handler on each.
                Edit_Group_name_Ok_Btn.Click -= Edit_Group_name_Ok_Btn_Click;
                Edit_Group_name_Ok_Btn.Click += Edit_Group_name_Ok_Btn_Click;

                Edit_Group_name_Cancel_Btn.Click -= Edit_Group_name_Cancel_Btn_Click;
                Edit_Group_name_Cancel_Btn.Click += Edit_Group_name_Cancel_Btn_Click;

            }
            catch (Exception ex)
            {
                // If building or showing the dialog throws, the message goes to the console and no
                // dialog stays open for the user.
                Console.WriteLine(ex.Message);
            }
        }

        private void Edit_Group_name_Cancel_Btn_Click(object sender, EventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                IMGroupNameDialog.Dismiss();

            });
        }

        private void Edit_Group_name_Ok_Btn_Click(object sender, EventArgs e)
        {
            // Trimming before the check rejects whitespace-only input such as "   "; the dialog
            // stays open and a toast asks for a name.
            if (string.IsNullOrEmpty(Edit_Group_name.Text.Trim()))
            {
                Toast.MakeText(this.Activity, "Enter a group name..", ToastLength.Long).Show();
            }
            else
            {
                Task.Run(async () =>
                {
                    // The trimmed name is stored on ChatGroupInfo before the update;
                    // UpdateChatGroupInfo then reports success as a bool that picks the branch
                    // below.
                    ViewModel.ChatGroupInfo.GroupName = Edit_Group_name.Text.Trim();
                    if (await ViewModel.UpdateChatGroupInfo())
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            // On success, the header field shows the new name without waiting for
                            // a GroupMembers change notification.
                            IMNG_CreateGroupName.Text = Edit_Group_name.Text.Trim();

                        });
                    }
                    else
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(this.Activity, "Please try after some time", ToastLength.Long).Show();

                        });
                    }

                });
                // The dismissal is posted right after the task starts, so the dialog closes before
                // the update result is known.
                Activity.RunOnUiThread(() =>
                {
                    IMGroupNameDialog.Dismiss();

                });
            }
        }
        void IMGroupDelete_Click(object sender, EventArgs e)
        {
            AlertDialog.Builder alert_builder = new AlertDialog.Builder(this.Activity);
            AlertDialog alert = alert_builder.Create();
            alert.SetTitle("Info");
            alert.SetCancelable(false);
            alert.SetCanceledOnTouchOutside(false);
            alert.SetMessage("Do you want to delete the group..");
            alert.SetIcon(Resource.Drawable.Information_OutLine_Icon);
            alert.SetButton("OK", (c, ev) =>
            {
                Task.Run(async () =>
                {
                    // Navigation to the contact list starts only after DeleteGroup has completed.
                    await ViewModel.DeleteGroup();
                    await ViewModel.NavigateToIMContactViewModel();
                });
                alert.Dismiss();
            });
            alert.SetButton2("CANCEL", (c, ev) =>
            {
                alert.Dismiss();

            });
            alert.Show();
        }
        public override void OnResume()
        {
            base.OnResume();
            if (_groupmembers == null)
            {
                // alg runs whenever the view model raises a change for GroupMembers.
                _groupmembers = this.ViewModel.WeakSubscribe(() => this.ViewModel.GroupMembers, alg);
            }
            // Refreshed on every resume so the name and list match the view model after returning
            // from another screen.
            IMNG_CreateGroupName.Text = this.ViewModel.ChatGroupName;
            BindGroupMembersData();
        }

        public void BindGroupMembersData()
        {
            Activity.RunOnUiThread(() =>
            {
                // A new adapter is built on each call; it keeps the GroupMembers list reference
                // that the view model holds at this moment.
                adapter = new IMGroupMembersCustomAdapter(this.Context, ViewModel);
                if (IMGM_ListView != null)
                {
                    IMGM_ListView.Adapter = adapter;
                }
                // When GroupMembers is null, the admin-only controls keep the visibility they
                // already had.
                if (ViewModel.GroupMembers != null)
                {
                    // The user counts as admin only if a member has IsGroupAdmin equal to true and
                    // MemberId equal to the signed-in UserId; a null IsGroupAdmin compares unequal
                    // to true.
                    if (ViewModel.GroupMembers.Where(gc => gc.IsGroupAdmin.Equals(true) && gc.MemberId.Equals(UserAccount.User.UserId)).FirstOrDefault() != null)
                    {
                        IMGroupDelete.Visibility = ViewStates.Visible;
                        _imaddparticipants.Visibility = ViewStates.Visible;
                        exit_chat_view.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        IMGroupDelete.Visibility = ViewStates.Gone;
                        _imaddparticipants.Visibility = ViewStates.Gone;
                        exit_chat_view.Visibility = ViewStates.Gone;
                    }
                }
            });

        }
        private void imGroupMemberCell_Click(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                // Adding participants is done by navigating to the group-creation flow in the view
                // model.
                await ViewModel.NavigateToCreatingNewGroup();
            });
        }
        /// <summary>
        /// Property-change callback: it rebuilds the list and refreshes the group name shown in the
        /// header.
        /// </summary>
        private void alg(object sender, PropertyChangedEventArgs eventArgs)
        {
            BindGroupMembersData();
            IMNG_CreateGroupName.Text = this.ViewModel.ChatGroupName;
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // The subscription is disposed and cleared so the next OnResume subscribes again
            // against the new view.
            ExitChatGroup.Click -= ExitChatGroup_Click;
            _groupmembers?.Dispose();
            _groupmembers = null;
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            // If the count is 4, entries above the one with id 2 are popped; with flags 0 that
            // entry stays on top.
            if (_thisActivity.InstantMessageGroupBackStackCount > 1)
            {
                FragmentManager.PopBackStack(_thisActivity.InstantMessageGroupBackStackCount - 2, 0);
            }
        }
        /// <summary>
        /// Row adapter over the group member list, where each row shows the member's initials,
        /// name, an Admin tag and a delete icon.
        /// </summary>
        public class IMGroupMembersCustomAdapter : BaseAdapter
        {
            IMGroupMembersViewModel _viewModel;
            private readonly LayoutInflater inflater;
            Context acontext;
            TextView CircleTextViewInitials;
            TextView GroupMembersProviderName;
            TextView GroupAdminMember;
            ImageView IMGM_DeleteGroupMember;


            private List<ChatContact> groupchatcontactlist;


            public IMGroupMembersCustomAdapter(Context context, IMGroupMembersViewModel viewModel)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                _viewModel = viewModel;
                acontext = context;
                // A null member list becomes an empty list, so Count returns 0 and GetView is
                // never asked for rows.
                groupchatcontactlist = viewModel.GroupMembers == null ? new List<ChatContact>() : viewModel.GroupMembers;
            }

            public override int Count
            {
                get
                {
                    if (groupchatcontactlist != null)
                    {

                        return Convert.ToInt32(groupchatcontactlist.Count());
                    }
                    return 0;
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override int GetItemViewType(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ChatContact groupchatcontact = groupchatcontactlist[position];
                // A fresh cell is inflated on every call and convertView is ignored, so each row
                // gets new views and new click handlers.
                convertView = inflater.Inflate(Resource.Layout.fragment_im_groupmembers_listview_cell, null);



                CircleTextViewInitials = convertView.FindViewById<TextView>(Resource.Id.CircleTextViewInitials);
                Typeface rubikbold = Typeface.CreateFromAsset(acontext.Assets, "Quicksand-Bold.ttf");
                CircleTextViewInitials.SetTypeface(rubikbold, TypefaceStyle.Bold);


                GroupMembersProviderName = convertView.FindViewById<TextView>(Resource.Id.IMGM_MemberName);
                Typeface rubikmedium = Typeface.CreateFromAsset(acontext.Assets, "Quicksand-Medium.ttf");
                GroupMembersProviderName.SetTypeface(rubikmedium, TypefaceStyle.Normal);

                IMGM_DeleteGroupMember = convertView.FindViewById<ImageView>(Resource.Id.IMGM_DeleteGroupMember);

                GroupAdminMember = convertView.FindViewById<TextView>(Resource.Id.txt_GroupAdmin);
                Typeface rubikmedium1 = Typeface.CreateFromAsset(acontext.Assets, "Quicksand-Medium.ttf");
                GroupAdminMember.SetTypeface(rubikmedium1, TypefaceStyle.Normal);

                CircleTextViewInitials.Text = groupchatcontact.NameInitials;
                GroupMembersProviderName.Text = groupchatcontact.DisplayName;
                // Admin rows show the "Admin" tag. The delete icon starts hidden on every row, and
                // the check below may then reveal it.
                if (groupchatcontact.IsGroupAdmin != null && groupchatcontact.IsGroupAdmin.Value == true)
                {
                    GroupAdminMember.Visibility = ViewStates.Visible;
                    IMGM_DeleteGroupMember.Visibility = ViewStates.Gone;
                    GroupAdminMember.Text = "Admin";
                }
                else
                {
                    GroupAdminMember.Visibility = ViewStates.Gone;
                    GroupAdminMember.Text = "";
                    IMGM_DeleteGroupMember.Visibility = ViewStates.Gone;
                }

                // The delete icon becomes visible only on non-admin rows, and only when the
                // signed-in user is an admin in this list.
                if (groupchatcontactlist.Where(gc => gc.IsGroupAdmin.Equals(true) && gc.MemberId.Equals(UserAccount.User.UserId)).FirstOrDefault() != null)
                {
                    if (groupchatcontact.IsGroupAdmin != null && groupchatcontact.IsGroupAdmin.Value == true)
                    {
                        IMGM_DeleteGroupMember.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        IMGM_DeleteGroupMember.Visibility = ViewStates.Visible;
                    }
                }

                IMGM_DeleteGroupMember.Click -= (sender, eArgs) => IMGM_DeleteGroupMember_Click(sender, eArgs, groupchatcontact);
                // The lambda captures this row's contact, so a tap deletes the member shown on
                // this row.
                IMGM_DeleteGroupMember.Click += (sender, eArgs) => IMGM_DeleteGroupMember_Click(sender, eArgs, groupchatcontact);


                return convertView;
            }
            private void IMGM_DeleteGroupMember_Click(object sender, EventArgs eArgs, ChatContact groupchatcontact)
            {
                // The contact's FriendId is passed to DeleteGroupMember as the member id.
                long MemberId = groupchatcontact.FriendId;
                // The delete is requested only if a member with the same FriendId is still in the
                // view model's current list; otherwise the tap does nothing.
                if (_viewModel.GroupMembers.Where(s => s.FriendId.Equals(groupchatcontact.FriendId)).FirstOrDefault() != null)
                {
                    Task.Run(async () => { await _viewModel.DeleteGroupMember(MemberId); });
                }
            }

        }
    }
}
