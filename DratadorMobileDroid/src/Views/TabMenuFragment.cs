/*
 * Presents a full-screen dialog in which the user drags menu entries into order; the first four
 * entries become the bottom tab menu. The entries live in TabMenuViewModel.TabMenuList, and the
 * adapter shares that list by reference, so drags rearrange the view model's list directly. When
 * TabMenuList changes, a blank header row is inserted at index 4 to separate the four chosen
 * entries from the rest, and a new drag-enabled adapter is bound. Saving removes that header,
 * marks and numbers the first four entries, and posts them. On success it shows the activity's
 * bottom tab menu and closes.
 */
using System;
using Android.Support.V7.Widget;
using Android.OS;
using MvvmCross;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.CustomControls;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Services;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;
using Android.Widget;
using Java.Util;
using Android.Net.Http;
using System.Linq;
using System.Collections.Generic;
using Android.Media;
using Newtonsoft.Json;
using Java.Lang;
using System.Threading.Tasks;

namespace Dratador.Mobile.Droid.Views
{
    public class TabMenuFragment : MvxDialogFragment<TabMenuViewModel>, IOnStartDragListener
    {
        RecyclerView mRecyclerView;
        RecyclerView.LayoutManager mLayoutManager;
        /// <summary>
        /// Replaced by a new instance each time BindMenuListAdapter runs.
        /// </summary>
        public MenuListAdapter mAdapter;
        /// <summary>
        /// The handle to the TabMenuList change subscription. It is disposed before each
        /// resubscription in OnResume and again in OnDestroyView.
        /// </summary>
        IDisposable _TabMenuChanged;
        public MainActivity _thisActivity;
        /// <summary>
        /// Attached in BindMenuListAdapter. OnStartDrag uses it, so a drag can begin only after the
        /// adapter has been bound.
        /// </summary>
        Android.Support.V7.Widget.Helper.ItemTouchHelper	 _mItemTouchHelper;

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.TabMenuSettingsFragment, null); 
        }
        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            // SetStyle must run before the dialog is created. OnAttach comes earlier in the
            // lifecycle, so the AppTheme style takes effect.
            this.SetStyle(StyleNormal, Resource.Style.AppTheme);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            (Activity as MainActivity).SetCustomTitle("Settings");
            // Cached so the adapter and the background save can reach the activity's
            // RunOnUiThread.
            _thisActivity = (Activity as MainActivity);

            mRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.listview);

            mLayoutManager = new LinearLayoutManager(view.Context);

            mRecyclerView.SetLayoutManager(mLayoutManager);

            var menuConfigurationSaveBtn = view.FindViewById<Button>(Resource.Id.menuConfigurationSaveBtn);
            // Removing the handler before adding it keeps exactly one subscription per button.
            menuConfigurationSaveBtn.Click -= MenuConfigurationSaveBtn_Click;
            menuConfigurationSaveBtn.Click += MenuConfigurationSaveBtn_Click;

            var menuConfigurationCancelBtn = view.FindViewById<Button>(Resource.Id.menuConfigurationCancelBtn);
            menuConfigurationCancelBtn.Click -= MenuConfigurationCancelBtn_Click;
            menuConfigurationCancelBtn.Click += MenuConfigurationCancelBtn_Click;

        }

       

        public override void OnResume()
        {
            base.OnResume();

            // The previous subscription is disposed first so that each resume leaves exactly one
            // active. The null check covers the first resume.
            _TabMenuChanged?.Dispose();
            // The list is shown only after TabMenuList raises a change. Each change inserts a
            // fresh header row and rebuilds the adapter and the touch helper.
            _TabMenuChanged = this.ViewModel.WeakSubscribe(() => this.ViewModel.TabMenuList, (sender, eventArgs) =>
            {
                AddingHeaderItem();
                BindMenuListAdapter();
            });

        }

        public void BindMenuListAdapter()
        {
            // The adapter reads TabMenuList at construction and keeps that list reference.
            mAdapter = new MenuListAdapter(this.ViewModel, this, this);

            mRecyclerView.SetAdapter(mAdapter);
            // Nested scrolling is turned off so the RecyclerView does not take part in a parent's
            // nested scroll.
            Android.Support.V4.View.ViewCompat.SetNestedScrollingEnabled(mRecyclerView, false);


            // The callback wraps the adapter, so touch gestures reach OnItemMove and
            // OnItemDismiss.
            Android.Support.V7.Widget.Helper.ItemTouchHelper.Callback callback = new SimpleItemTouchHelperCallback(mAdapter);
            _mItemTouchHelper = new Android.Support.V7.Widget.Helper.ItemTouchHelper(callback);
            _mItemTouchHelper.AttachToRecyclerView(mRecyclerView);
        }



        /// <summary>
        /// Inserts a blank entry at index 4 that marks where the four chosen entries end. Insert
        /// throws ArgumentOutOfRangeException when the list has fewer than four items.
        /// </summary>
        void AddingHeaderItem()
        {
            TabMenuItem tabMenuItem = new TabMenuItem();
            tabMenuItem.Id = null;
            // Convert.ToBoolean(null) returns false, so the header starts unselected.
            tabMenuItem.IsSelected = Convert.ToBoolean(null);
            tabMenuItem.MenuName = string.Empty;
            tabMenuItem.SelectedOrderNo = null;

            if(this.ViewModel.TabMenuList != null)
            {
                this.ViewModel.TabMenuList.Insert(4, tabMenuItem);
            }
        }



        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Hides the activity's bottom and radial menus when the dialog's view goes away.
            _thisActivity.PatientBottomMenuLayout.Visibility = ViewStates.Gone;
            _thisActivity.RadialMenuLinearLayout.Visibility = ViewStates.Gone;

            _TabMenuChanged.Dispose();
        }


        /// <summary>
        /// Example: the list [A, B, C, D, blank, E] loses the blank, then A to D get IsSelected
        /// true and SelectedOrderNo 1 to 4, and E is left unselected with no order number. With
        /// fewer than four entries, the count check fails and a toast is shown instead. The try
        /// covers only the synchronous part; an exception thrown inside the Task.Run body does not
        /// reach PostException.
        /// </summary>
        private  void MenuConfigurationSaveBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ViewModel.TabMenuList != null && this.ViewModel.TabMenuList.Count > 0)
                {
                    // The header is removed only when position 4 still holds an entry with an
                    // empty name.
                    if (this.ViewModel.TabMenuList.Count > 4 && string.IsNullOrEmpty(this.ViewModel.TabMenuList[4].MenuName))
                    {
                        this.ViewModel.TabMenuList.RemoveAt(4);
                    }

                    // Every entry is reset first, so entries that have dropped below the top four
                    // lose their old selection and order number.
                    foreach (var s in this.ViewModel.TabMenuList)
                    {
                        s.IsSelected = false;
                        s.SelectedOrderNo = null;
                    }
                    foreach (var s in this.ViewModel.TabMenuList.Take(4))
                    {
                        s.IsSelected = true;
                    }
                    var tabMenuItems = this.ViewModel.TabMenuList.Where(s => s.IsSelected == true).ToList();


                    int i = 1;
                    foreach (var s in tabMenuItems)
                    {
                        s.SelectedOrderNo = i;
                        i++;
                    }

                    if (tabMenuItems != null && tabMenuItems.Count == 4)
                    {
                        // The post runs on a thread pool thread. UI work after it is sent back
                        // with RunOnUiThread. When the response is false, nothing happens and the
                        // dialog stays open.
                        _ = Task.Run(async () =>
                        {
                            var response = await this.ViewModel.PostTabMenuItems(tabMenuItems);

                            if (response)
                            {
                                _thisActivity.RunOnUiThread(() =>
                                {
                                    _thisActivity.ShowBottomTabMenu();
                                    this.Dismiss();
                                });
                            }
                        });
                    }
                    else
                    {
                        _thisActivity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(_thisActivity, "Plese select four items.", ToastLength.Short).Show();
                        });
                    }
                }
            }
            catch (System.Exception ex)
            {
                ViewModel.PostException(ex);
            }
        }
        private void MenuConfigurationCancelBtn_Click(object sender, EventArgs e)
        {
            this.Dismiss();
        }

        /// <summary>
        /// Called by the adapter when a row is tapped. It hands the row to the touch helper to
        /// start a drag.
        /// </summary>
        public void OnStartDrag(RecyclerView.ViewHolder viewHolder)
        {
            _mItemTouchHelper.StartDrag(viewHolder);
        }
    }


    /// <summary>
    /// Binds TabMenuList rows and applies drag moves and swipe removals straight to that list.
    /// </summary>
    public class MenuListAdapter : RecyclerView.Adapter, ITemTouchHelperAdapter
    {
        TabMenuFragment _tabMenuFragment;
        List<TabMenuItem> tabMenuItems;
        TabMenuViewModel _tabMenuViewModel;
        private readonly Dratador.Mobile.Droid.CustomControls.IOnStartDragListener _mDragStartListener;

        public MenuListAdapter(TabMenuViewModel tabMenuViewModel, IOnStartDragListener onStartDragListener,TabMenuFragment tabMenuFragment)
        {
            this._tabMenuViewModel = tabMenuViewModel;
            this._tabMenuFragment = tabMenuFragment;
            // Shares the view model's list rather than copying it, so moves and removals here
            // change TabMenuList itself.
            tabMenuItems = _tabMenuViewModel.TabMenuList;
            _mDragStartListener = onStartDragListener;
        }

       
     
        public override int ItemCount => tabMenuItems.Count;

        /// <summary>
        /// The view type depends only on position. Whatever entry sits at index 4 gets the
        /// empty-row layout, and every other position gets the normal row.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (position == 4)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == 0)
            {
                // Both view types use MenuItemViewHolder and differ only in the layout they
                // inflate.
                return new MenuItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TabMenuSettingsEmptyItem, parent, false));
            }
            else if (viewType == 1)
            {
                return new MenuItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TabMenuSettingRow, parent, false));
            }
            else
            {
                // Only types 0 and 1 are produced by GetItemViewType, so this branch is reached
                // only for another type.
                throw new System.Exception();
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // OnBindViewHolder already runs on the UI thread, and RunOnUiThread then runs the
                // action immediately. So the catch below also covers the binding code.
                _tabMenuFragment._thisActivity.RunOnUiThread(() =>
                {
                    var itemholder = holder as MenuItemViewHolder;
                    // Rows with an empty name, such as the header, get no text and no click
                    // handler.
                    if (!string.IsNullOrEmpty(tabMenuItems[position].MenuName))
                    {
                        itemholder.MenuName.Text = tabMenuItems[position].MenuName.Replace("_", " ");
                        var _reOrderViewHolder = itemholder;
                        // Holders are recycled, so the handler from an earlier bind is removed
                        // first. Without this, one tap would start several drags.
                        if (itemholder.ClickHandler != null)
                        {
                            itemholder.MenuRelativeLayout.Click -= itemholder.ClickHandler;
                        }
                        itemholder.ClickHandler = (object sender, EventArgs e) => MenuRelativeLayout_Click(sender, e, _reOrderViewHolder);
                        itemholder.MenuRelativeLayout.Click += itemholder.ClickHandler;
                    }

                });
               
            }
            catch (System.Exception ex)
            {
                _tabMenuViewModel.PostException(ex);
            }
        }

        /// <summary>
        /// Starts a drag through the fragment. The lambda subscribed as an EventHandler discards
        /// the bool result.
        /// </summary>
        bool MenuRelativeLayout_Click(object sender, EventArgs e, MenuItemViewHolder _reOrderViewHolder)
        {
            _mDragStartListener.OnStartDrag(_reOrderViewHolder);
            return true;
        }


        /// <summary>
        /// Swaps the two entries rather than removing and reinserting one. For the adjacent steps
        /// of a drag this equals a move: moving from 2 to 3 turns [A, B, C, D] into [A, B, D, C].
        /// Every row is then rebound.
        /// </summary>
        public bool OnItemMove(int fromPosition, int toPosition)
        {
            var prevItem = tabMenuItems[fromPosition];
            tabMenuItems[fromPosition] = tabMenuItems[toPosition];
            tabMenuItems[toPosition] = prevItem;
            NotifyItemMoved(fromPosition, toPosition);
            _tabMenuViewModel.TabMenuList = tabMenuItems;
            NotifyItemRangeChanged(0, _tabMenuViewModel.TabMenuList.Count);
            return true;
        }

        /// <summary>
        /// Removes the entry at this position from the shared list, so it also leaves TabMenuList.
        /// </summary>
        public void OnItemDismiss(int position)
        {
            var item = tabMenuItems[position];
            tabMenuItems.Remove(item);
            NotifyItemRemoved(position);
        }

        class MenuItemViewHolder : RecyclerView.ViewHolder
        {
            public TextView MenuName { get; private set; }
            public TextView MenuItemSelectedCountText { get; set; }
            public RelativeLayout MenuRelativeLayout { get; set; }
            /// <summary>
            /// Stores the bound click handler so that a later bind of this holder can unsubscribe
            /// it.
            /// </summary>
            public EventHandler ClickHandler { get; set; }

            public MenuItemViewHolder(View itemView) : base(itemView)
            {
                this.MenuName = itemView.FindViewById<TextView>(Resource.Id.MenuName);
                this.MenuItemSelectedCountText = itemView.FindViewById<TextView>(Resource.Id.MenuItemSelectedCountText);
                this.MenuRelativeLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.MenuRelativeLayout);
            }



        }
    }
}
