/*
 * ItemTouchHelper callback for the schedule list that turns a left swipe into a call to the
 * adapter's MoreOptionsMethod instead of removing the row. While the row is pulled left, it slides
 * at a quarter of the finger distance and a bitmap is drawn near its right edge. The IswipeLeft
 * flag, set in OnSwiped and cleared in ConvertToAbsoluteDirection, lets one left swipe act once.
 * Drag reordering is off, rows of view type 0 cannot be swiped, and errors go to the schedule
 * fragment's view model.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Util;
using Android.Views;
using Android.Widget;
using Square.TimesSquare;

namespace Dratador.Mobile.Droid.CustomControls
{
    using MvvmCross.Platforms.Android.Binding.Views;
    using Dratador.Mobile.Core.Model;
    using Dratador.Mobile.Droid.Views;
    using Color = Android.Graphics.Color;
    using V7RecyclerView = Android.Support.V7.Widget.RecyclerView;
    public class SwipeToDeleteCallback : ItemTouchHelper.SimpleCallback
    {
        View v;
        private List<ScheduleResponseWrapper> schedulelist;
        private Context context;
        private ScheduleFragment.ScheduleRecyclerAdapter mdapter;
        /// <summary>
        /// Set after a left swipe is handled. While it is set, further left swipes are ignored, and
        /// the next ConvertToAbsoluteDirection call returns 0 and clears it.
        /// </summary>
        bool IswipeLeft;
        private Paint mClearPaint;
        private ColorDrawable mBackground;
        private int backgroundColor;
        private Drawable deleteDrawable;
        private int intrinsicWidth;
        private int intrinsicHeight;
        private readonly ScheduleFragment _scheduleFragment;

        /// <summary>
        /// Sets only the context: the adapter, fragment and paint stay null, so the drawing and
        /// swipe methods need the longer constructor.
        /// </summary>
        public SwipeToDeleteCallback(int dragDirs, int swipeDirs, Context context) : base(dragDirs, swipeDirs)
        {
            this.context = context;
        }
        public SwipeToDeleteCallback(int dragDirs, int swipeDirs, Context context, ScheduleFragment.ScheduleRecyclerAdapter mRecyclerView, List<ScheduleResponseWrapper> schedule, ScheduleFragment scheduleFragment) : this(dragDirs, swipeDirs,context)
        {
            this.context = context;
            mdapter = mRecyclerView;
            ScheduleList = schedule;
            _scheduleFragment = scheduleFragment;
            mBackground = new ColorDrawable();
            backgroundColor = Color.ParseColor("#b80f0a");
            mClearPaint = new Paint();
            mClearPaint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.Lighten));
            // Loads the drawable and records its intrinsic width and height. OnChildDraw
            // separately decodes the same resource id as a bitmap on each call.
            deleteDrawable = ContextCompat.GetDrawable(this.context, 2130837969);
            
            intrinsicWidth = deleteDrawable.IntrinsicWidth;
            intrinsicHeight = deleteDrawable.IntrinsicHeight;
        }
        public override int GetMovementFlags(V7RecyclerView recyclerView, V7RecyclerView.ViewHolder viewHolder)
        {
            return base.GetMovementFlags(recyclerView, viewHolder);
        }

        public override void OnChildDraw(Canvas c, V7RecyclerView recyclerView, V7RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            try
            {
                View itemView = viewHolder.ItemView;
                // At rest, with no offset and no touch, the area at the right edge is painted with
                // mClearPaint and the base draws the row at its real position.
                if (dX == 0 && !isCurrentlyActive)
                {
                    clearCanvas(c, itemView.Right + dX, itemView.Top, itemView.Right, itemView.Bottom);
                    base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
                    return;
                }
                // One third of the row height sizes and places the bitmap. A 90 px row gives 30,
                // so the bitmap fills a 30 x 30 square that ends 30 px from the right edge and is
                // centred vertically.
                float dY1 = (itemView.Bottom - itemView.Top) / 3f;
                if (dX < 0)
                {
                    // A new gray paint with Lighten transfer mode is built on each left-offset
                    // frame and replaces mClearPaint, so the rest-state painting then uses it too.
                    mClearPaint = new Paint();
                    mClearPaint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.Lighten));
                    mClearPaint.Color = Color.Gray;
                    Resources res = context.Resources;
                    Bitmap deleteBitmap = BitmapFactory.DecodeResource(res, 2130837969);
                    RectF destRect = new RectF(itemView.Right - (2 * dY1), itemView.Top + dY1, itemView.Right - dY1, itemView.Bottom - dY1);
                    c.DrawBitmap(deleteBitmap,null,destRect,mClearPaint);
                }
                // The base draws the row at a quarter of the horizontal offset: a finger 200 px to
                // the left moves the row 50 px.
                base.OnChildDraw(c, recyclerView, viewHolder, dX / 4, dY, actionState, isCurrentlyActive);

            }
            catch (Exception e)
            {
                this._scheduleFragment.ViewModel.PostException(e);
            }
        }
        /// <summary>
        /// Converts dp using the horizontal DPI over the default density of 160: 10 dp at 320 dpi
        /// gives 20 px.
        /// </summary>
        private int convertDpToPx(int dp)
        {
            var displayMetrics = Android.App.Application.Context.Resources.DisplayMetrics;
            return (int)Math.Round(dp * (displayMetrics.Xdpi / (int)DisplayMetricsDensity.Default));
        }
        public override bool OnMove(V7RecyclerView recyclerView, V7RecyclerView.ViewHolder viewHolder, V7RecyclerView.ViewHolder target)
        {
            // Returning false means drags never reorder rows.
            return false;
        }
        public override void OnChildDrawOver(Canvas c, V7RecyclerView recyclerView, V7RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            base.OnChildDrawOver(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
        }
        private void clearCanvas(Canvas c, float v, float top, float right, float bottom)
        {
            try
            {
                c.DrawRect(v, top, right, bottom, mClearPaint);
            }
            catch (Exception e)
            {
                this._scheduleFragment.ViewModel.PostException(e);
            }
        }

        public override void OnSwiped(V7RecyclerView.ViewHolder viewHolder, int direction)
        {
            try
            {
                // Acts only on a left swipe while the flag is clear. It passes the row position
                // and this callback to the adapter, sets the flag, then notifies the adapter so
                // the row is rebound and redrawn.
                if (direction == ItemTouchHelper.Left && !IswipeLeft)
                {
                    mdapter.MoreOptionsMethod(viewHolder.AdapterPosition,this);
                    IswipeLeft = true;
                    mdapter.NotifyItemChanged(viewHolder.AdapterPosition);
                    mdapter.NotifyDataSetChanged();
                }
            }
            catch (Exception ex)
            {
                this._scheduleFragment.ViewModel.PostException(ex);
            }
        }
        public override int ConvertToAbsoluteDirection(int flags, int layoutDirection)
        {
            try
            {
                // Returns 0 once after a handled left swipe, so that call gives ItemTouchHelper no
                // direction. Later calls use the base conversion.
                if (IswipeLeft)
                {
                    IswipeLeft = false;
                    return 0;
                }
            }catch(Exception ex)
            {
                this._scheduleFragment.ViewModel.PostException(ex);
            }
            return base.ConvertToAbsoluteDirection(flags, layoutDirection);
        }

        public override void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            try
            {
                // Resets the row view through the default UI helper instead of calling the base
                // method.
                ItemTouchHelper.Callback.DefaultUIUtil.ClearView(viewHolder.ItemView);
            }
            catch (Exception ex)
            {
                this._scheduleFragment.ViewModel.PostException(ex);
            }
        }
        public override int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Rows of view type 0 get no swipe directions. Other rows use the swipe directions
            // passed to the constructor.
            if (viewHolder.ItemViewType == 0)
            {
                return 0;
            }
            return base.GetSwipeDirs(recyclerView, viewHolder);
        }
        public List<ScheduleResponseWrapper> ScheduleList { get => schedulelist;set => schedulelist = value; }

        public override float GetSwipeThreshold(V7RecyclerView.ViewHolder viewHolder)
        {
            // The finger offset must reach 70% of the row width. Because the row is drawn at a
            // quarter of that offset, it looks moved only about 17.5% at that point.
            return 0.7f;
        }
    }
}
