/*
 * Shows a chat conversation as a scrolling list grouped under sticky date headers, with a text box
 * and send button below it. The view comes from the view model bound to this fragment. Views are
 * found in OnViewCreated and OnResume. OnResume subscribes to the view model's
 * GroupedChatMessages, so every change rebuilds the list through BindChatListView. Scrolling to
 * the top and stopping loads older history, and the list then keeps the previous top message in
 * place. The fragment also puts its title and buttons on the host activity's toolbar and hides its
 * menus, then puts them back in OnDestroyView. A messenger subscription shows or dismisses a
 * connectivity snackbar.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using StickyListHeaders;
using Dratador.Mobile.Core.Messages;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.ViewHolders;
using HeaderViewHolder = Dratador.Mobile.Droid.Views.InstantMessageFragment.HeaderViewHolder;
using Java.Lang;
using Android.Content;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.WeakSubscription;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// The fragment is hosted by the activity for MainViewModel, is placed into the
    /// menu_contentframe container, and the true argument adds each showing to the fragment back
    /// stack.
    /// </summary>
    [MvxFragmentPresentationAttribute(typeof(MainViewModel), Resource.Id.menu_contentframe, true)]
    public class InstantMessageFragment : MvxFragment<InstantMessageViewModel>

    {
        StickyListHeadersListView listView;
        CustomAdapter adapter;
        public TextView stickyHeader;
        /// <summary>
        /// Flattened chat rows built by BindChatListView: one placeholder entry carrying only a
        /// Header per group, followed by that group's messages, so index 0 is always a placeholder.
        /// </summary>
        private List<ChatMessage> list;
        /// <summary>
        /// Weak-subscription handles from OnResume; each is disposed before it is replaced and
        /// again in OnDestroyView, so a resumed fragment never reacts twice to one property change.
        /// </summary>
        IDisposable _instantmessagechanged;
        IDisposable _isValidateUserAccount;
        ImageButton video_chat_btn;
        EditText chatsendText;
        /// <summary>
        /// Set while an older-history load is running, so further idle-at-top scroll events don't
        /// start overlapping loads; the load's continuation clears it.
        /// </summary>
        bool isFetching;
        /// <summary>
        /// Marks that the next list rebuild comes from a history load, so BindChatListView restores
        /// the scroll position once and then clears the mark.
        /// </summary>
        bool isLazyload;
        int LastVisibleItem;
        /// <summary>
        /// List count taken just before a history load; after the rebuild, the new count minus this
        /// one gives the position of the old top row.
        /// </summary>
        int previousTotalCount;
        public IMViewHolder iMViewHolder;
        ImageButton BottomSheet;
        public TextView toolbarTitle;
        public TextView toolbar_circleTextView;
        public TextView toolbar_imonlineTitle;
        CoordinatorLayout coordinatorLayout;
        /// <summary>
        /// Messenger subscription token; kept in a field because MvvmCross messenger subscriptions
        /// are weak by default and end once the token is collected.
        /// </summary>
        MvxSubscriptionToken _internetConnectivityStatusChangedMessageToken;
        Snackbar snackbar;
        MainActivity _thisActivity;
        TextView userExsistsOrNotText;
        TextView sendMessageButton;
        private LinearLayout RadialMenuLayout;
        private RelativeLayout ToolbarInstantMessageHeaderLayout;
        /// <summary>
        /// Inflates the layout through MvvmCross binding, so bindings declared in the layout attach
        /// to this fragment's view model; a null root means the view isn't attached here.
        /// </summary>
        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.instantmessage, null);
        }

        /// <summary>
        /// Sets up the toolbar widgets, which belong to the host activity and not to this
        /// fragment's view, and hides the activity's bottom and radial menus. OnDestroyView undoes
        /// both.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The toolbar and menu setup below needs the host to be MainActivity.
            _thisActivity = this.Activity as MainActivity;
            video_chat_btn = _thisActivity.FindViewById<ImageButton>(Resource.Id.provider_videochat_ImageButton);
            video_chat_btn.Visibility = ViewStates.Gone;
            // Removing the handler before adding it keeps the activity's shared button at one
            // handler when this view is created again.
            video_chat_btn.Click -= Video_chat_btn_Click;
            video_chat_btn.Click += Video_chat_btn_Click;
            if (ViewModel.IsGroupChat)
            {
                video_chat_btn.Visibility = ViewStates.Gone;
            }
            ToolbarInstantMessageHeaderLayout = _thisActivity.FindViewById<RelativeLayout>(Resource.Id.menu_toolbar_instantmessage_id);
            ToolbarInstantMessageHeaderLayout.Visibility = ViewStates.Visible;
            toolbarTitle = _thisActivity.FindViewById<TextView>(Resource.Id.providerTitle_TxtView);
            toolbarTitle.Visibility = ViewStates.Visible;
            toolbarTitle.Click -= ToolbarTitle_Click;
            toolbarTitle.Click += ToolbarTitle_Click;
            toolbarTitle.SetSingleLine(true);
            toolbar_circleTextView = _thisActivity.FindViewById<TextView>(Resource.Id.toolbar_title_WithInitials);
            toolbar_circleTextView.Visibility = ViewStates.Gone;
            // The initials are filled in even though the view stays hidden here.
            toolbar_circleTextView.Text = ViewModel.NameInitials;
            toolbar_imonlineTitle = _thisActivity.FindViewById<TextView>(Resource.Id.providerTitleOnline_TxtView);
            chatsendText = view.FindViewById<EditText>(Resource.Id.chat_send_text);
            isLazyload = false;
            coordinatorLayout = view.FindViewById<CoordinatorLayout>(Resource.Id.root_coordinator_new);
            // Lets OnCreateOptionsMenu contribute this fragment's menu items to the activity's
            // options menu.
            HasOptionsMenu = true;
            RegisterPublishMessages();
            userExsistsOrNotText = view.FindViewById<TextView>(Resource.Id.UserExsitsOrNot);
            sendMessageButton = view.FindViewById<TextView>(Resource.Id.chatsendbtn);           
            _thisActivity.epiosde_filter.Visibility = ViewStates.Gone;
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Gone;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Gone;

        }
        /// <summary>
        /// Opens the group screen on a worker thread so the click handler returns at once.
        /// </summary>
        private void ToolbarTitle_Click(object sender, EventArgs e)
        {
            Task.Run(async () => await ViewModel.NavigateToInstantMessageGroup());
        }
        /// <summary>
        /// Removes any earlier subscription before making a new one, so a fragment whose view is
        /// created twice doesn't get two snackbars for one event.
        /// </summary>
        private void RegisterPublishMessages()
        {
            if (_internetConnectivityStatusChangedMessageToken != null)
            {
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<InternetConnectivityStateChangedMessage>(_internetConnectivityStatusChangedMessageToken);
            }

            _internetConnectivityStatusChangedMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<InternetConnectivityStateChangedMessage>(OnInternetConnectivityStateChangeMessage);
        }

        /// <summary>
        /// Ends the subscription when the view is torn down. The token field keeps its old value,
        /// and RegisterPublishMessages unsubscribes it again harmlessly before making a new one.
        /// </summary>
        private void DeRegisterPublishMessages()
        {
            if (_internetConnectivityStatusChangedMessageToken != null)
            {
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<InternetConnectivityStateChangedMessage>(_internetConnectivityStatusChangedMessageToken);
            }
        }
        /// <summary>
        /// On a disconnect, shows a long snackbar with a Retry action. Any other message dismisses
        /// the current snackbar, if there is one. Exceptions are passed to the view model and not
        /// rethrown.
        /// </summary>
        public void OnInternetConnectivityStateChangeMessage(InternetConnectivityStateChangedMessage message)
        {
            try
            {
                if (message?.IsConnected != null && !message.IsConnected)
                {
                    if (_thisActivity != null)
                    {
                        // Plain Subscribe delivers on the publisher's thread, so the snackbar is
                        // built and shown on the UI thread.
                        _thisActivity.RunOnUiThread(() =>
                        {
                            snackbar = Snackbar.Make(coordinatorLayout, "Internet Disconnected", Snackbar.LengthLong)
                                               .SetAction("Retry", (v) =>
                                               {
                                                   // Retry starts the view model's reconnect in the
                                                   // background and at once shows a "Connecting..."
                                                   // snackbar, without waiting for the result.
                                                   Task.Run(async () => await ViewModel.RetryNetConnectivity());
                                                       Snackbar.Make(coordinatorLayout, "Connecting...", Snackbar.LengthLong).Show();
                                               });
                            View view = snackbar.View;
                            TextView tv = view.FindViewById<TextView>(Resource.Id.snackbar_text);
                            snackbar.Show();
                        });

                    }
                }
                else
                {
                    if (snackbar != null)
                        snackbar.Dismiss();
                }
            }
            catch (System.Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Starts video chat only when the activity reports the needed permissions and no request
        /// is already running; setting the activity's flag first stops repeated taps from queuing
        /// several navigations.
        /// </summary>
        private void Video_chat_btn_Click(object sender, EventArgs e)
        {
            if (_thisActivity.CheckVideoPermissions() && !_thisActivity.isVideoCallRequest)
            {
                _thisActivity.isVideoCallRequest = true;
                Task.Run(async () => await ViewModel.NavigateToVideoChat());
            }



        }

        /// <summary>
        /// Starts settings navigation and hides the keyboard so it doesn't stay over the next
        /// screen.
        /// </summary>
        private void Toolbar_settings_filter_Click(object sender, EventArgs e)
        {
            Task.Run(async () => await ViewModel.NavigateToSettings());
            HideSoftInputWindow(chatsendText);
        }


        /// <summary>
        /// Setup runs on every resume, not just once, so each subscription and handler is removed
        /// before it is attached again.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            // The list and sticky header are looked up through the activity, which finds them
            // anywhere in its window, including inside this fragment's view.
            listView = _thisActivity.FindViewById<StickyListHeadersListView>(Resource.Id.list);
            listView.DividerHeight = 0;
            listView.Clickable = false;
            stickyHeader = _thisActivity.FindViewById<TextView>(Resource.Id.stickyheader);
            _instantmessagechanged?.Dispose();
            // Any change to GroupedChatMessages rebuilds the whole adapter; PrepareChat below runs
            // on a worker thread and is expected to fill that property.
            _instantmessagechanged = ViewModel.WeakSubscribe(() => ViewModel.GroupedChatMessages, (sender, eventArgs) => BindChatListView());
            Task.Run(() => ViewModel.PrepareChat());
            Constants.IMFriendId = 0;
            listView.ScrollStateChanged -= ListView_ScrollStateChanged;
            listView.ScrollStateChanged += ListView_ScrollStateChanged;
            _thisActivity.SetCustomTitle("");
            toolbarTitle.Text = ViewModel.ViewParameters.ChatUser.DisplayName;
            _isValidateUserAccount?.Dispose();
            // Enables or disables message entry each time the view model changes
            // IsValidateUserAccount.
            _isValidateUserAccount = ViewModel.WeakSubscribe(() => ViewModel.IsValidateUserAccount, (sender, eventArgs) => IsValidateUserAccount());

        }

        /// <summary>
        /// A true value shows the input box and send button and hides the notice text; false does
        /// the opposite. The property is read with .Value, so it must hold a value when the change
        /// fires.
        /// </summary>
        private void IsValidateUserAccount()
        {
            if (ViewModel.IsValidateUserAccount.Value)
            {
                userExsistsOrNotText.Visibility = ViewStates.Gone;
                chatsendText.Visibility = ViewStates.Visible;
                sendMessageButton.Visibility = ViewStates.Visible;
            }
            else
            {
                userExsistsOrNotText.Visibility = ViewStates.Visible;
                chatsendText.Visibility = ViewStates.Gone;
                sendMessageButton.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Loads older history only when the first row is visible, the list has stopped scrolling,
        /// and no load is running. The request is keyed by the ChatId of list[1], the first real
        /// message, because list[0] is a group placeholder.
        /// </summary>
        private void ListView_ScrollStateChanged(object sender, AbsListView.ScrollStateChangedEventArgs e)
        {
            if (((StickyListHeadersListView)sender).FirstVisiblePosition == 0 && !isFetching && e.ScrollState == ScrollState.Idle)
            {
                isFetching = true;
                previousTotalCount = listView.Count;
                // The continuation clears isFetching whether the load succeeds or fails, so a
                // failed load doesn't block later ones.
                Task.Run(async () => await ViewModel.LoadChatHistory(list[1].ChatId.ToString()).ContinueWith(c => isFetching = false));
                // Set after the load is started, so the rebuild it causes can restore the scroll
                // position; previousTotalCount was recorded above before the load began.
                isLazyload = true;
                LastVisibleItem = ((StickyListHeadersListView)sender).LastVisiblePosition;
            }
        }
        //method to hide keypad on button press
        private void HideSoftInputWindow(object sender)
        {
            // The cast throws if sender is not an EditText; the null check covers only a null
            // sender.
            EditText chat_sendddd = (EditText)sender;
            if (chat_sendddd != null)
            {
                InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(chat_sendddd.WindowToken, HideSoftInputFlags.None);
            }
        }

        /// <summary>
        /// Flattens the groups into list and replaces the adapter. The adapter drops the header
        /// placeholders again and draws headers from message dates instead. An empty or null group
        /// collection leaves the current list and adapter as they are.
        /// </summary>
        private void BindChatListView()
        {
            if (ViewModel.GroupedChatMessages != null && ViewModel.GroupedChatMessages.Count > 0)
            {
                list = new List<ChatMessage>();
                foreach (var groupChat in ViewModel.GroupedChatMessages)
                {
                    list.Add(new ChatMessage { Header = groupChat.HeaderName });
                    foreach (var chatmessage in groupChat.ChatMessages)
                    {
                        list.Add(chatmessage);
                    }
                }

                // A new adapter is built on every change instead of updating the old one, so the
                // list shows the new data from the top unless the lazy-load branch below moves it.
                adapter = new CustomAdapter(_thisActivity, (IMvxAndroidBindingContext)this.BindingContext, list, ViewModel);
                listView.Adapter = adapter;
                adapter.NotifyDataSetChanged();
                _thisActivity.RunOnUiThread(() =>
                {
                    if (isLazyload)
                    {
                        // Keeps the message that was on top before the load in view. Example: 20
                        // rows before, 50 after loading 30 older ones, so 50 - 20 = 30, the old
                        // top message's new position.
                        listView.SetSelection(adapter.Count - previousTotalCount);
                        isLazyload = false;
                        previousTotalCount = 0;
                    }
                });
                _thisActivity.SetCustomTitle("");
                toolbarTitle.Text = ViewModel.ViewParameters.ChatUser.DisplayName;

            }
        }

        /// <summary>
        /// Adapter for the sticky-header list. Its rows are only real messages; the library groups
        /// neighbouring rows whose GetHeaderId matches under one GetHeaderView header, so each
        /// calendar day gets one header.
        /// </summary>
        public class CustomAdapter : BaseAdapter, IStickyListHeadersAdapter
        {
            readonly LayoutInflater inflater;
            InstantMessageViewModel _viewModel;
            Context context;
            /// <summary>
            /// Counts only the messages kept by the constructor, without the placeholders.
            /// </summary>
            public override int Count { get { return list.Count; } }
            private List<ChatMessage> list = new List<ChatMessage>();
            string loggedinUserId;
            string headerText;
            /// <summary>
            /// Keeps only entries with an empty or null Header, which removes the placeholders
            /// BindChatListView inserted. The logged-in member id is read once here and used to
            /// pick the row style.
            /// </summary>
            public CustomAdapter(Context context, IMvxAndroidBindingContext bidningContext, List<ChatMessage> lstChat, InstantMessageViewModel viewmodel)
            {
                // The same system service as Context.LayoutInflaterService.
                inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
                foreach (var item in lstChat)
                {
                    if (string.IsNullOrEmpty(item.Header))
                    {
                        list.Add(item);
                    }
                }
                this.context = context;
                loggedinUserId = UserAccount.MemberId;
                _viewModel = viewmodel;
            }

            /// <summary>
            /// Uses the view-holder pattern. A new row inflates its layout, finds its views and
            /// applies fonts once, then stores the holder in Tag. A recycled row reuses the stored
            /// holder. Each branch below shows one bubble style and hides the other two, because a
            /// recycled row may still show another style.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                ChatMessage data = list[position];
                IMViewHolder holder;
                if (convertView == null)
                {
                    holder = new IMViewHolder();
                    convertView = inflater.Inflate(Resource.Layout.cell_messages, parent, false);
                    holder.MessageText = convertView.FindViewById<TextView>(Resource.Id.MsgTextView);
                    holder.DateText = convertView.FindViewById<TextView>(Resource.Id.DateTextView);
                    holder.TheirMessageText = convertView.FindViewById<TextView>(Resource.Id.TheirMsgTextView);
                    holder.TheirDateText = convertView.FindViewById<TextView>(Resource.Id.TheirDate_TextView);
                    holder.Mymessagelayout1 = convertView.FindViewById<RelativeLayout>(Resource.Id.my_layout);
                    holder.Theirmessagelayout2 = convertView.FindViewById<RelativeLayout>(Resource.Id.theirmessagelayout2);

                    holder.ProviderName = convertView.FindViewById<TextView>(Resource.Id.provider_name);
                    holder.GroupMessageText = convertView.FindViewById<TextView>(Resource.Id.provider_textview);
                    holder.GroupDateText = convertView.FindViewById<TextView>(Resource.Id.provider_datetext_view);
                    holder.GroupTheirLayout = convertView.FindViewById<RelativeLayout>(Resource.Id.grp_other_person_side_layout);

                    TextView textview1 = convertView.FindViewById<TextView>(Resource.Id.MsgTextView);
                    Typeface normalFont = Typeface.CreateFromAsset(context.Assets, "Quicksand-Medium.ttf");
                    textview1.SetTypeface(normalFont, TypefaceStyle.Normal);
                    TextView textview2 = convertView.FindViewById<TextView>(Resource.Id.DateTextView);
                    Typeface normalFont2 = Typeface.CreateFromAsset(context.Assets, "Quicksand-Medium.ttf");
                    textview2.SetTypeface(normalFont2, TypefaceStyle.Normal);
                    TextView textview3 = convertView.FindViewById<TextView>(Resource.Id.TheirMsgTextView);
                    Typeface normalFont3 = Typeface.CreateFromAsset(context.Assets, "Quicksand-Medium.ttf");
                    textview3.SetTypeface(normalFont3, TypefaceStyle.Normal);
                    TextView textview4 = convertView.FindViewById<TextView>(Resource.Id.TheirDate_TextView);
                    Typeface normalFont4 = Typeface.CreateFromAsset(context.Assets, "Quicksand-Medium.ttf");
                    textview4.SetTypeface(normalFont4, TypefaceStyle.Normal); 

                    TextView textview7 = convertView.FindViewById<TextView>(Resource.Id.provider_name);
                    Typeface boldFont4 = Typeface.CreateFromAsset(context.Assets, "Quicksand-Bold.ttf");
                    textview7.SetTypeface(boldFont4, TypefaceStyle.Normal);

                    TextView textview8 = convertView.FindViewById<TextView>(Resource.Id.provider_textview);
                    Typeface normalFont7 = Typeface.CreateFromAsset(context.Assets, "Quicksand-Medium.ttf");
                    textview8.SetTypeface(normalFont7, TypefaceStyle.Normal);
                    TextView textview9 = convertView.FindViewById<TextView>(Resource.Id.provider_datetext_view);
                    Typeface normalFont8 = Typeface.CreateFromAsset(context.Assets, "Quicksand-Medium.ttf");
                    textview9.SetTypeface(normalFont8, TypefaceStyle.Normal);

                    convertView.Tag = holder;
                }
                else
                {
                    holder = (IMViewHolder)convertView.Tag;
                 }

                if (list != null && list.Count > 0)
                {                   
                    data = list[position];
                    var value = data.GetType();
                    // Messages sent by the logged-in member use the own-message bubble; others use
                    // the group bubble with a sender name in group chats, or the other-person
                    // bubble in one-to-one chats.
                    if (data.FromId == loggedinUserId)
                    {
                        holder.MessageText.Visibility = ViewStates.Visible;
                        holder.DateText.Visibility = ViewStates.Visible;
                        holder.Mymessagelayout1.Visibility = ViewStates.Visible;
                        holder.MessageText.Text = data.Message;
                        // The hh:mm tt format gives 12-hour time with an AM/PM designator, for
                        // example 02:05 PM.
                        holder.DateText.Text = data.MessageDate.Value.ToString("hh:mm tt");
                        holder.TheirMessageText.Visibility = ViewStates.Gone;
                        holder.TheirDateText.Visibility = ViewStates.Gone;
                        holder.Theirmessagelayout2.Visibility = ViewStates.Gone;
                        holder.GroupMessageText.Visibility = ViewStates.Gone;
                        holder.GroupDateText.Visibility = ViewStates.Gone;
                        holder.GroupTheirLayout.Visibility = ViewStates.Gone;
                    }
                    else if (_viewModel.IsGroupChat)
                    {

                        holder.GroupMessageText.Visibility = ViewStates.Visible;
                        holder.GroupDateText.Visibility = ViewStates.Visible;
                        holder.GroupTheirLayout.Visibility = ViewStates.Visible;
                        holder.ProviderName.Text = data.Displayname;
                        holder.GroupMessageText.Text = data.Message;
                        holder.GroupDateText.Text = data.MessageDate.Value.ToString("hh:mm tt");
                        holder.MessageText.Visibility = ViewStates.Gone;
                        holder.DateText.Visibility = ViewStates.Gone;
                        holder.Mymessagelayout1.Visibility = ViewStates.Gone;
                        holder.TheirMessageText.Visibility = ViewStates.Gone;
                        holder.TheirDateText.Visibility = ViewStates.Gone;
                        holder.Theirmessagelayout2.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        holder.TheirMessageText.Visibility = ViewStates.Visible;
                        holder.TheirDateText.Visibility = ViewStates.Visible;
                        holder.Theirmessagelayout2.Visibility = ViewStates.Visible;
                        holder.TheirMessageText.Text = data.Message;
                        holder.TheirDateText.Text = data.MessageDate.Value.ToString("hh:mm tt");
                        holder.MessageText.Visibility = ViewStates.Gone;
                        holder.DateText.Visibility = ViewStates.Gone;
                        holder.Mymessagelayout1.Visibility = ViewStates.Gone;
                        holder.GroupMessageText.Visibility = ViewStates.Gone;
                        holder.GroupDateText.Visibility = ViewStates.Gone;
                        holder.GroupTheirLayout.Visibility = ViewStates.Gone;
                    }                   
                }
                return convertView;
            }

            /// <summary>
            /// Returns the position itself, not the message; code that needs the message must index
            /// into list.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Uses the ticks of the message's date at midnight, so every message from the same day
            /// gets the same id and therefore shares one sticky header. MessageDate must have a
            /// value.
            /// </summary>
            public long GetHeaderId(int position)
            {               
                return list[position].MessageDate.Value.Date.Ticks;
            }

            /// <summary>
            /// Reuses the header view through the holder in Tag and labels the day. Today and the
            /// day before read "Today" and "Yesterday", compared with the device clock. Older days
            /// use the current culture's short date pattern "d".
            /// </summary>
            public View GetHeaderView(int position, View convertView, ViewGroup parent)
            {
                HeaderViewHolder holder = null;

                if (convertView == null)
                {
                    holder = new HeaderViewHolder();
                    convertView = inflater.Inflate(Resource.Layout.header, parent, false);
                    holder.StickyHeaderHolder = convertView.FindViewById<TextView>(Resource.Id.stickyheader);
                    convertView.Tag = holder;
                }
                else
                {
                    holder = convertView.Tag as HeaderViewHolder;
                }

                string todayOryestrday = string.Empty;
                if (list[position].MessageDate.Value.Date.Equals(DateTime.Now.Date))
                    todayOryestrday = "Today";
                else if (list[position].MessageDate.Value.Date.Equals(DateTime.Now.AddDays(-1).Date))
                    todayOryestrday = "Yesterday";
                else todayOryestrday = list[position].MessageDate.Value.Date.ToString("d");


                headerText = todayOryestrday.ToString();

                holder.StickyHeaderHolder.Text = headerText;

                return convertView;
            }
        }
        /// <summary>
        /// Inherits Java.Lang.Object so an instance can be stored in View.Tag, which only holds
        /// Java objects.
        /// </summary>
        public class HeaderViewHolder : Java.Lang.Object
        {
            public TextView StickyHeaderHolder { get; set; }
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Undoes what OnViewCreated and OnResume set up on the shared activity. It disposes the
        /// property subscriptions and hides this fragment's toolbar parts. It removes click
        /// handlers, closes the keyboard and restores the bottom and radial menus. Without this,
        /// the next screen would inherit them.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _instantmessagechanged?.Dispose();
            _isValidateUserAccount?.Dispose();
            ToolbarInstantMessageHeaderLayout.Visibility = ViewStates.Gone;
            toolbarTitle.Visibility = ViewStates.Gone;
            if (video_chat_btn != null)
            {
                video_chat_btn.Click -= Video_chat_btn_Click;
                video_chat_btn.Visibility = ViewStates.Gone;
            }
           
            if (chatsendText != null)
            {
                InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(chatsendText.WindowToken, HideSoftInputFlags.None);
            }

            if (toolbar_circleTextView != null)
            {
                // Looks the toolbar view up again through the activity before hiding it; the null
                // check only confirms setup took place.
                toolbar_circleTextView = _thisActivity.FindViewById<TextView>(Resource.Id.toolbar_title_WithInitials);
                toolbar_circleTextView.Visibility = ViewStates.Gone;
            }
            if (toolbar_imonlineTitle != null)
            {
                toolbar_imonlineTitle = _thisActivity.FindViewById<TextView>(Resource.Id.providerTitleOnline_TxtView);
                toolbar_imonlineTitle.Visibility = ViewStates.Gone;
            }
            if (toolbarTitle != null)
            {
                toolbarTitle.Click -= ToolbarTitle_Click;
            }
            DeRegisterPublishMessages();
            (this.Activity as MainActivity).InstantMessageGroupBackStackCount = this.FragmentManager.BackStackEntryCount;
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Visible;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Visible;
        }
        /// <summary>
        /// Adds the communication menu when an account with a user name is logged in, or in group
        /// chat; otherwise the fragment adds no items.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            if (UserAccount.LoginAccount != null && !string.IsNullOrEmpty(UserAccount.UserName))
            {
                inflater.Inflate(Resource.Menu.communication_detail, menu);
                base.OnCreateOptionsMenu(menu, inflater);
            }
            else if (ViewModel.IsGroupChat)
            {
                inflater.Inflate(Resource.Menu.communication_detail, menu);
                base.OnCreateOptionsMenu(menu, inflater);
            }
        }
        /// <summary>
        /// The search item is consumed with no action. Settings starts navigation in the background
        /// and then falls through to the base handler. Other items go only to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_search_chat:
                    return true;

                case Resource.Id.menu_settings:
                    Task.Run(async () => await ViewModel.NavigateToSettings());
                    break;

            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
