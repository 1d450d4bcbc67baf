/*
 * Builds the screen for creating a chat group or adding members to one. It lists contacts grouped
 * under header rows, and the user ticks members; the chosen members are saved through the view
 * model. The view model's GroupedIMContacts are flattened into one list of headers and items,
 * which IMNewGroupCustomAdapter shows in the RecyclerView. Tapping an item toggles Selected on the
 * matching ViewModel.ChatUsers entry and keeps ViewModel.ChatGroupInfo.GroupMembers in step. It
 * then rebuilds a strip of removable member chips in Mainlinear_layout and a "N Selected" label.
 * The toolbar button saves through SaveChatGroupInfo once at least one chip exists and a group
 * name is given. OnViewCreated must run before OnResume, because the subscription callbacks use
 * the views it looks up.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Core.Model;
using Android.Graphics;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// The fragment is shown in the Resource.Id.fragment container of the MainViewModel host and
    /// added to the back stack. When it is popped, its own back stack entry is popped as well
    /// (inclusive).
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.fragment, true, popBackStackImmediateFlag: MvxPopBackStack.Inclusive)]
    [Android.Runtime.Register("dratador.mobile.droid.views.InstantMessageNewGroupFragment")]
    public class InstantMessageNewGroupFragment : MvxFragment<InstantMessageNewGroupViewModel>
    {
        public RecyclerView ChatMembersList;
        private RecyclerView.LayoutManager mLayoutManager;
        /// <summary>
        /// Subscription to GroupedIMContacts changes. While it is non-null, OnResume does not
        /// subscribe again. OnDestroyView disposes it and sets it back to null, so the next view
        /// subscribes afresh.
        /// </summary>
        private IDisposable _chatMembers;
        /// <summary>
        /// Subscription to IMContactSearchedList changes. It is disposed and recreated on every
        /// OnResume, so only one is live at a time.
        /// </summary>
        private IDisposable _instantMessageContactSearch;
        /// <summary>
        /// Holds one chip view per selected member. Its ChildCount is what the toolbar button
        /// checks before saving.
        /// </summary>
        public LinearLayout Mainlinear_layout;
        /// <summary>
        /// This button belongs to the activity's toolbar, not to this fragment's layout. That is
        /// why OnDestroyView hides it and removes this fragment's click handler.
        /// </summary>
        private Button Toolbar_Create_Button;
        private EditText IMNG_PatientNameSearch;
        private EditText IMNG_CreateGroupName;
        private Button IMNG_Cancel_Btn;
        /// <summary>
        /// Set when the view model arrives with an existing group name. It switches the success
        /// toast to the "participant added" wording.
        /// </summary>
        private bool IsGroupExsist = false;
        /// <summary>
        /// A new adapter is built and set on every rebind; no existing adapter is updated in place.
        /// </summary>
        public IMNewGroupCustomAdapter iMNewGroupCustomAdapter;
        public MainActivity _thisActivity;
        public List<Core.Model.ChatContact> ChatContacts;
        public TextView NewGroupSelectedMemberCount;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The layout is inflated through MvvmCross binding, so bindings declared in the layout
            // attach to ViewModel. The view is inflated without a parent container.
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.IM_FragmentNewGroupPatientList, null);
        }

        #region Create

        /// <summary>
        /// Looks up and wires the views once the layout is inflated. It also takes over the
        /// activity's toolbar button, renaming it "Create" and hooking up the save handler.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _thisActivity = this.Activity as MainActivity;
            Dratador.Mobile.Droid.Extensions.ActivityExtensions.SetCustomTitle(_thisActivity, "Create New Group");
            Mainlinear_layout = view.FindViewById<LinearLayout>(Resource.Id.Mainlinear_layout);
            ChatMembersList = View.FindViewById<RecyclerView>(Resource.Id.NewGroupPatientList);
            mLayoutManager = new LinearLayoutManager(Context);
            ChatMembersList.SetLayoutManager(mLayoutManager);
            Toolbar_Create_Button = _thisActivity.FindViewById<Button>(Resource.Id.Toolbar_Search_Button);
            Toolbar_Create_Button.Visibility = ViewStates.Visible;
            Toolbar_Create_Button.Text = "Create";
            Toolbar_Create_Button.SetAllCaps(false);
            // The handler is removed before it is added, so recreating the view never stacks a
            // second save handler on the shared toolbar button. Removing a handler that is not
            // attached does nothing.
            Toolbar_Create_Button.Click -= Toolbar_Create_Button_Click;
            Toolbar_Create_Button.Click += Toolbar_Create_Button_Click;
            IMNG_PatientNameSearch = view.FindViewById<EditText>(Resource.Id.patientNameSearch);
            IMNG_PatientNameSearch.FocusChange -= EditText_searchview_FocusChange;
            IMNG_PatientNameSearch.FocusChange += EditText_searchview_FocusChange;
            IMNG_PatientNameSearch.EditorAction -= EditText_searchview_EditorAction;
            IMNG_PatientNameSearch.EditorAction += EditText_searchview_EditorAction;
            IMNG_CreateGroupName = view.FindViewById<EditText>(Resource.Id.IM_CreateGroup_Name);
            // Focus starts on the group name field, not on the search box.
            IMNG_CreateGroupName.RequestFocus();
            Typeface font = Typeface.CreateFromAsset(this.Context.Assets, "Quicksand-Bold.ttf");
            IMNG_CreateGroupName.SetTypeface(font, TypefaceStyle.Normal);
            IMNG_Cancel_Btn = view.FindViewById<Button>(Resource.Id.CancelNGPL_Button);
            IMNG_Cancel_Btn.Click -= Cancel_btn_Click;
            IMNG_Cancel_Btn.Click += Cancel_btn_Click;
            NewGroupSelectedMemberCount = view.FindViewById<TextView>(Resource.Id.NewGroupSelectedMemberCount);
            // Hides the activity's epiosde_filter view while this screen is shown.
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
        }

        #endregion Create

        #region OnResume

        public override void OnResume()
        {
            base.OnResume();
            // Clears any search text left from a previous visit, on the UI thread.
            _thisActivity.RunOnUiThread(() =>
            {
                IMNG_PatientNameSearch.Text = string.Empty;
            });
            if (_chatMembers == null)
            {
                // The callback runs when the view model raises a change for GroupedIMContacts. It
                // rebinds the list, then locks the name field if a group name already exists.
                _chatMembers = ViewModel.WeakSubscribe(() => ViewModel.GroupedIMContacts,
               (sender, eventArgs) =>
               {
                   OrderedNewGroupContactList();
                   BindGroupListView();

                   // A non-empty ChatGroupName means an existing group is being edited. The name
                   // becomes read-only and later success messages say "Participant added".
                   if (ViewModel.ChatGroupName != null && ViewModel.ChatGroupName != "")
                   {
                       IMNG_CreateGroupName.Enabled = false; IsGroupExsist = true;
                   }
                   else
                       IMNG_CreateGroupName.Enabled = true;
               });
            }

            _instantMessageContactSearch?.Dispose();
            _instantMessageContactSearch = ViewModel.WeakSubscribe(() => ViewModel.IMContactSearchedList,
             (sender, eventArgs) =>
             {
                 // Search results rebind the list only when a searched list exists; a null list
                 // leaves the current adapter in place.
                 if (ViewModel.IMContactSearchedList != null)
                 {
                     BindGroupListView();
                 }
             });
        }

        #endregion OnResume


        /// <summary>
        /// Flattens the grouped contacts for the adapter. Each group adds a header entry that has
        /// only ItemcHeader and type set, followed by its contacts marked as Item. For example,
        /// group "A" with two contacts and group "B" with one gives five entries: header A, two
        /// items, header B, one item. The type is written onto the view model's own contact
        /// objects. A null or empty group collection gives an empty list. If an exception occurs,
        /// it is posted to the view model and whatever was built so far is returned.
        /// </summary>
        private List<ChatContact> OrderedNewGroupContactList()
        {
            List<ChatContact> NewContacts = new List<ChatContact>();
            try
            {
                if (ViewModel.GroupedIMContacts != null && ViewModel.GroupedIMContacts.Count > 0)
                {
                    foreach (Core.Model.GroupedIMContacts ChatContactHeader in ViewModel.GroupedIMContacts)
                    {
                        NewContacts.Add(new ChatContact { ItemcHeader = ChatContactHeader.HeaderName, type = NGContactChatItemType.Header });
                        foreach (ChatContact chatContactobj in ChatContactHeader.ContactsList)
                        {
                            chatContactobj.type = NGContactChatItemType.Item;
                            NewContacts.Add(chatContactobj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ViewModel.PostException(ex);
            }

            return NewContacts;
        }

        /// <summary>
        /// Only the Done, Search and Go keys publish the trimmed search text and mark the action
        /// handled. Any other action is left unhandled, but every action hides the keyboard.
        /// </summary>
        private void EditText_searchview_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;
            if (e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Search || e.ActionId == ImeAction.Go)
            {
                new PublishMessage().PublishIMContactSearch(IMNG_PatientNameSearch.Text.Trim());
                e.Handled = true;
            }

            HideSoftInputWindow(IMNG_PatientNameSearch);
        }

        /// <summary>
        /// Hides the keyboard whenever the search field loses focus.
        /// </summary>
        private void EditText_searchview_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
            {
                HideSoftInputWindow(sender);
            }
        }

        private void HideSoftInputWindow(object sender)
        {
            // A null sender casts to null and is skipped. A sender that is not an EditText makes
            // the cast throw.
            EditText searchEditText = (EditText)sender;
            if (searchEditText != null)
            {
                InputMethodManager inputManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(searchEditText.WindowToken, 0);
            }
        }

        /// <summary>
        /// Empties the search box and publishes the empty text, so the search is reset in the same
        /// way as a search for nothing.
        /// </summary>
        private void Cancel_btn_Click(object sender, EventArgs e)
        {
            IMNG_PatientNameSearch.Text = string.Empty;
            new PublishMessage().PublishIMContactSearch(IMNG_PatientNameSearch.Text.Trim());
            HideSoftInputWindow(IMNG_PatientNameSearch);
        }

        /// <summary>
        /// Rebuilds the list on the UI thread from current view model state. Non-empty
        /// ContactNameSearch shows IMContactSearchedList. Otherwise, if ChatUsers has entries, the
        /// flattened grouped list is shown. If neither holds, the previous adapter, possibly null,
        /// is set again.
        /// </summary>
        public void BindGroupListView()
        {
            _thisActivity.RunOnUiThread(() =>
            {
                ChatContacts = OrderedNewGroupContactList();
                if (ChatMembersList != null)
                {
                    // An existing group name is shown in the name field, and the toolbar button
                    // reads "Save" instead of "Create".
                    if (!string.IsNullOrEmpty(ViewModel.ChatGroupName))
                    {
                        IMNG_CreateGroupName.Text = ViewModel.ChatGroupName;
                        Toolbar_Create_Button.Text = "Save";
                    }
                    if (!string.IsNullOrEmpty(ViewModel.ContactNameSearch))
                    {
                        iMNewGroupCustomAdapter = new IMNewGroupCustomAdapter(_thisActivity, ViewModel, ViewModel.IMContactSearchedList, this);
                    }
                    else if (ViewModel.ChatUsers != null && ViewModel.ChatUsers.Count > 0)
                    {
                        iMNewGroupCustomAdapter = new IMNewGroupCustomAdapter(_thisActivity, ViewModel, ChatContacts, this);
                    }

                    if (ChatMembersList != null)
                        ChatMembersList.SetAdapter(iMNewGroupCustomAdapter);
                }
            });
        }

        public override void OnDestroyView()
        {
            // Tear-down of the view, in this order: drop both subscriptions, release the shared
            // toolbar button, publish an empty search so the search does not carry over, then
            // adjust the back stack.
            base.OnDestroyView();

            _chatMembers?.Dispose();
            // Cleared so that OnResume subscribes again when a new view is created.
            _chatMembers = null;
            _instantMessageContactSearch?.Dispose();
            Toolbar_Create_Button = _thisActivity.FindViewById<Button>(Resource.Id.Toolbar_Search_Button);
            Toolbar_Create_Button.Visibility = ViewStates.Gone;
            if (Toolbar_Create_Button != null)
            {
                Toolbar_Create_Button.Click -= Toolbar_Create_Button_Click;
            }
            // Publishes an empty search string.
            new PublishMessage().PublishIMContactSearch(string.Empty);
            // Runs only when the activity's InstantMessageNewGroupBackStackCount is positive. It
            // pops back to the entry whose id is that count minus 2; flag 0 keeps that entry
            // itself on the stack.
            if (_thisActivity.InstantMessageNewGroupBackStackCount > 0)
                FragmentManager.PopBackStack((_thisActivity.InstantMessageNewGroupBackStackCount - 2), 0);
        }

        /// <summary>
        /// Saving needs at least one chip in Mainlinear_layout and a name that is not blank after
        /// trimming; each failed check shows its own toast.
        /// </summary>
        private void Toolbar_Create_Button_Click(object sender, EventArgs e)
        {
            if (Mainlinear_layout.ChildCount == 0)
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    Toast.MakeText(_thisActivity, "Please add atleast one participant", ToastLength.Long).Show();
                });
                return;
            }

            if (!string.IsNullOrEmpty(IMNG_CreateGroupName.Text.Trim()))
            {
                // The save runs on a thread-pool task. Every toast is posted back to the UI thread
                // through RunOnUiThread.
                Task.Run(async () =>
                {
                    // The trimmed name is written to the view model before SaveChatGroupInfo,
                    // whose boolean result selects the success or failure toast.
                    ViewModel.ChatGroupName = IMNG_CreateGroupName.Text.Trim();
                    var result = await ViewModel.SaveChatGroupInfo();
                    if (result)
                    {
                        _thisActivity.RunOnUiThread(() =>
                        {
                            if (IsGroupExsist)
                                Toast.MakeText(_thisActivity, "Participant added successfully.", ToastLength.Long).Show();
                            else
                                Toast.MakeText(_thisActivity, "Group created successfully.", ToastLength.Long).Show();
                        });
                    }
                    else
                    {
                        _thisActivity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(_thisActivity, "Something went wrong, Please try again.", ToastLength.Long).Show();
                        });
                    }
                });
            }
            else
            {
                _thisActivity.RunOnUiThread(() =>
                {
                    Toast.MakeText(_thisActivity, "Please enter the group name", ToastLength.Long).Show();
                });
            }
        }

        /// <summary>
        /// Adapter with two view types: header rows showing a group name, and contact rows with a
        /// tick image. It reads and changes the selection state held by the view model and updates
        /// the owning fragment's member strip.
        /// </summary>
        public class IMNewGroupCustomAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
        {
            private readonly InstantMessageNewGroupViewModel _viewModel;
            private readonly LayoutInflater inflater;
            private Activities.MainActivity acontext;
            private List<ChatContact> _chatContactList;
            private InstantMessageNewGroupFragment _instantMessageNewGroupFragment;

            public IMNewGroupCustomAdapter(MainActivity context, InstantMessageNewGroupViewModel viewModel, List<ChatContact> ChatContactList, InstantMessageNewGroupFragment instantMessageNewGroupFragment)
            {
                inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                this._viewModel = viewModel;
                acontext = context;
                _chatContactList = ChatContactList;
                _instantMessageNewGroupFragment = instantMessageNewGroupFragment;
            }

            #region CustomAdapter

            /// <summary>
            /// One row per entry in the list passed to the constructor, headers included.
            /// </summary>
            public override int ItemCount => _chatContactList.Count;

            /// <summary>
            /// The item id is the position, so ids change whenever the list changes.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// The row type comes from whether ItemcHeader is non-empty, not from the entry's type
            /// field.
            /// </summary>
            public override int GetItemViewType(int position)
            {
                if (!string.IsNullOrEmpty(_chatContactList[position].ItemcHeader))
                    return NGContactChatItemType.Header;
                else
                    return NGContactChatItemType.Item;
            }

            /// <summary>
            /// Item rows and header rows use different layouts. Any other view type throws.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                if (viewType == NGContactChatItemType.Item)
                {
                    var Itemview = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.NewGroupPatientList_item, parent, false);
                    return new InstantMessageNGItemViewHolder(Itemview);
                }
                if (viewType == NGContactChatItemType.Header)
                {
                    var Itemview = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.NewGroupPatientList_item_header, parent, false);
                    return new InstantMessageNGHeaderItemViewHolder(Itemview);
                }
                throw new Exception();
            }

            public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
            {
                try
                {
                    // The holder's exact runtime type decides between header and contact binding.
                    if (holder.GetType() == typeof(InstantMessageNGHeaderItemViewHolder))
                    {
                        (holder as InstantMessageNGHeaderItemViewHolder).PatientListHeader.Text = _chatContactList[position].ItemcHeader;
                    }
                    else
                    {
                        InstantMessageNGItemViewHolder viewHolder = holder as InstantMessageNGItemViewHolder;
                        ChatContact chatContactobj = _chatContactList[position];

                        // The tick image is drawn as a background, with any image resource
                        // cleared, based on the contact's Selected flag.
                        if (chatContactobj.Selected)
                        {
                            acontext.RunOnUiThread(() =>
                            {
                                viewHolder.IMNG_CheckImageView.Invalidate();
                                viewHolder.IMNG_CheckImageView.SetImageResource(0);
                                viewHolder.IMNG_CheckImageView.SetBackgroundResource(Resource.Drawable.checked_blue_bg);
                            });
                        }
                        else
                        {
                            acontext.RunOnUiThread(() =>
                            {
                                viewHolder.IMNG_CheckImageView.Invalidate();
                                viewHolder.IMNG_CheckImageView.SetImageResource(0);
                                viewHolder.IMNG_CheckImageView.SetBackgroundResource(Resource.Drawable.un_check_home_blue);
                            });
                        }
                        Typeface font = Typeface.CreateFromAsset(acontext.Assets, "Quicksand-Medium.ttf");
                        viewHolder.ProviderName.SetTypeface(font, TypefaceStyle.Normal);
                        Typeface fontim = Typeface.CreateFromAsset(acontext.Assets, "Quicksand-Medium.ttf");
                        viewHolder.ProviderName.SetTypeface(fontim, TypefaceStyle.Normal);
                        viewHolder.ProviderName.Text = chatContactobj.DisplayName;
                        viewHolder.CircularTextView.Text = chatContactobj.NameInitials;
                        // Holders are reused for different positions. The handler stored in
                        // MemberClick is removed before a new one is attached that captures this
                        // position's contact, so a tap never toggles a contact bound earlier.
                        if (viewHolder.MemberClick != null)
                            viewHolder.MemberLayout.Click -= viewHolder.MemberClick;
                        viewHolder.MemberClick = (sender, eArgs) => IMGM_Checkbox_CheckedChange1(sender, eArgs, chatContactobj, viewHolder.IMNG_CheckImageView, acontext);
                        viewHolder.MemberLayout.Click += viewHolder.MemberClick;
                    }
                }
                catch (Exception e)
                {
                    _viewModel.PostException(e);
                }
            }

            #endregion CustomAdapter
            /// <summary>
            /// Toggles one contact. It finds the ChatUsers entry whose MemberId equals the
            /// contact's FriendId and flips its Selected flag and tick image. It then adds the
            /// contact to GroupMembers, or removes it, to match. After that, it rebuilds the chip
            /// strip from all selected ChatUsers and rebinds the list. If no ChatUsers entry
            /// matches, selection is unchanged, but the strip and list are still rebuilt.
            /// </summary>
            private void IMGM_Checkbox_CheckedChange1(object sender, EventArgs e, ChatContact chatContactobj, ImageView iMNG_CheckImageView, MainActivity acontext)
            {
                var ChatUser = _viewModel.ChatUsers.Where(c => c.MemberId.Equals(chatContactobj.FriendId)).FirstOrDefault();

                if (ChatUser != null)
                {
                    if (ChatUser.Selected)
                    {
                        ChatUser.Selected = false;
                        acontext.RunOnUiThread(() =>
                        {
                            iMNG_CheckImageView.Invalidate();
                            iMNG_CheckImageView.SetImageResource(0);
                            iMNG_CheckImageView.SetBackgroundResource(Resource.Drawable.un_check_home_blue);
                        });
                    }
                    else
                    {
                        ChatUser.Selected = true;
                        acontext.RunOnUiThread(() =>
                        {
                            iMNG_CheckImageView.Invalidate();
                            iMNG_CheckImageView.SetImageResource(0);
                            iMNG_CheckImageView.SetBackgroundResource(Resource.Drawable.checked_blue_bg);
                        });
                    }
                }

                // A member is added only when newly selected and not already in GroupMembers, so
                // repeated taps never create duplicates. GroupId comes from the contact, and
                // ModifiedBy from the signed-in UserAccount.MemberId converted to long.
                if (ChatUser != null && ChatUser.Selected && (_viewModel.ChatGroupInfo.GroupMembers.Where(c => c.MemberId.Equals(chatContactobj.FriendId)).Count() == 0))
                {
                    _viewModel.ChatGroupInfo.GroupMembers.Add(new ChatGroupMember { GroupId = chatContactobj.GroupId, MemberId = chatContactobj.FriendId, ModifiedBy = Convert.ToInt64(UserAccount.MemberId) });
                }
                else if (ChatUser != null && !ChatUser.Selected)
                {
                    var obj = _viewModel.ChatGroupInfo.GroupMembers.Where(c => c.MemberId.Equals(chatContactobj.FriendId)).FirstOrDefault();
                    if (obj != null)
                        _viewModel.ChatGroupInfo.GroupMembers.Remove(obj);
                }

                _instantMessageNewGroupFragment.Mainlinear_layout.Visibility = ViewStates.Visible;
                // The strip is cleared and refilled, so it always mirrors the current selection.
                // For example, three selected users give three chips and the label "3 Selected".
                _instantMessageNewGroupFragment.Mainlinear_layout.RemoveAllViewsInLayout();
                foreach (ChatContact chatlist in _viewModel.ChatUsers.Where(p => p.Selected.Equals(true)).ToList())
                {
                    // Each chip is inflated from IM_Group_Members_list_icon. Only its inner
                    // RelativeLayout is added to the strip, with a 4 px margin on the left and
                    // right.
                    View view = ((LayoutInflater)acontext.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.IM_Group_Members_list_icon, null, true);
                    RelativeLayout SublinearLayout = (RelativeLayout)view.FindViewById(Resource.Id.IM_Group_Members_list_view);

                    LinearLayout.LayoutParams paramsSub = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    paramsSub.SetMargins(4, 0, 4, 0);
                    SublinearLayout.LayoutParameters = paramsSub;

                    TextView memberNameTxt = (TextView)view.FindViewById(Resource.Id.IM_Group_Members_list_txt);
                    ImageView memberImage = (ImageView)view.FindViewById(Resource.Id.IM_Group_Members_memberImage);
                    memberNameTxt.Text = chatlist.DisplayName;

                    memberImage.Click -= (object btnsender, EventArgs EArgs) => CancelButton_Click(btnsender, EArgs, SublinearLayout, chatlist);
                    // Tapping the chip's image removes that member through CancelButton_Click,
                    // which receives this chip and contact.
                    memberImage.Click += (object btnsender, EventArgs EArgs) => CancelButton_Click(btnsender, EArgs, SublinearLayout, chatlist);
                   
                    if(_viewModel.ChatUsers.Where(c => c.Selected.Equals(true)).ToList().Count <= 0)
                    {
                        _instantMessageNewGroupFragment.Mainlinear_layout.RemoveAllViewsInLayout();
                        _instantMessageNewGroupFragment.NewGroupSelectedMemberCount.Visibility = ViewStates.Gone;
                        _instantMessageNewGroupFragment.Mainlinear_layout.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        _instantMessageNewGroupFragment.NewGroupSelectedMemberCount.Visibility = ViewStates.Visible;
                        _instantMessageNewGroupFragment.NewGroupSelectedMemberCount.Text = _viewModel.ChatUsers.Where(c=>c.Selected.Equals(true)).ToList().Count().ToString() + " Selected";
                    }

                    _instantMessageNewGroupFragment.Mainlinear_layout.AddView(SublinearLayout);
                }
                // With nothing selected after the rebuild, the count label and the strip are
                // hidden.
                if (_viewModel.ChatUsers.Where(c => c.Selected.Equals(true)).ToList().Count <= 0)
                {
                    _instantMessageNewGroupFragment.NewGroupSelectedMemberCount.Visibility = ViewStates.Gone;
                    _instantMessageNewGroupFragment.Mainlinear_layout.Visibility = ViewStates.Gone;
                }
                // Rebinding recreates the adapter, so every row's tick is redrawn from the new
                // state.
                _instantMessageNewGroupFragment.BindGroupListView();
            }

            /// <summary>
            /// Removes one member through its chip. It clears Selected on the ChatUsers entry with
            /// the same FriendId and removes that member from GroupMembers. It then hides the chip,
            /// updates or hides the count label, and resets the list adapter over the same contact
            /// list so the ticks redraw. A null chip layout does nothing.
            /// </summary>
            private void CancelButton_Click(object btnsender, EventArgs eArgs, RelativeLayout relativeLayout, ChatContact chatlist)
            {
                if (relativeLayout != null)
                {
                    var ChatList = _viewModel.ChatUsers.Where(s => s.FriendId.Equals(chatlist.FriendId)).FirstOrDefault();

                    if (ChatList != null)
                    {
                        ChatList.Selected = false;
                        // Other chips are only hidden and stay children of the strip. Emptying the
                        // strip when the last chip goes brings ChildCount to zero, so the toolbar
                        // button then asks for at least one participant.
                        if (_instantMessageNewGroupFragment.Mainlinear_layout.ChildCount == 1)
                            _instantMessageNewGroupFragment.Mainlinear_layout.RemoveAllViews();

                        var obj = _viewModel.ChatGroupInfo.GroupMembers.Where(c => c.MemberId.Equals(ChatList.FriendId)).FirstOrDefault();
                        if (obj != null)
                        {
                            _viewModel.ChatGroupInfo.GroupMembers.Remove(obj);

                        }
                    }
                    relativeLayout.Visibility = ViewStates.Gone;
                   
                    if (_viewModel.ChatUsers.Where(c => c.Selected.Equals(true)).ToList().Count <= 0)
                    {
                        _instantMessageNewGroupFragment.Mainlinear_layout.RemoveAllViewsInLayout();
                        _instantMessageNewGroupFragment.NewGroupSelectedMemberCount.Visibility = ViewStates.Gone;
                        _instantMessageNewGroupFragment.Mainlinear_layout.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        _instantMessageNewGroupFragment.NewGroupSelectedMemberCount.Visibility = ViewStates.Visible;
                        _instantMessageNewGroupFragment.NewGroupSelectedMemberCount.Text = _viewModel.ChatUsers.Where(c => c.Selected.Equals(true)).ToList().Count().ToString() + " Selected";
                    }

                    // A fresh adapter over the existing contact list redraws every tick without
                    // rebuilding the grouped list.
                    _instantMessageNewGroupFragment.iMNewGroupCustomAdapter = new IMNewGroupCustomAdapter(acontext, _viewModel, _chatContactList, _instantMessageNewGroupFragment);
                    if (_instantMessageNewGroupFragment.ChatMembersList != null)
                        _instantMessageNewGroupFragment.ChatMembersList.SetAdapter(_instantMessageNewGroupFragment.iMNewGroupCustomAdapter);
                }
            }
        }
    }
}
