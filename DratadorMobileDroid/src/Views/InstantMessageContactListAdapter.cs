/*
 * Declares the row-type constants and the two RecyclerView view holders for a list that mixes
 * header rows with item rows. Each holder looks up its child views once, in its constructor, so
 * the views can be filled again and again without more FindViewById calls. An item row exposes a
 * check image, a provider name, a circular text view, its member layout and a settable click
 * handler. A header row exposes a single text view.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Core;
using Android.App;
using Android.Widget;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Core.Model;
using Xamarin.Essentials;
using ListView = Android.Widget.ListView;
using Dratador.Mobile.Core.Services;
using Newtonsoft.Json;
using Refractored.Controls;
using Android.Graphics;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Core.Utility;

namespace Dratador.Mobile.Droid.Views
{
    /// <summary>
    /// Header (0) and Item (1) tell the two row kinds apart wherever a view-type number is needed.
    /// </summary>
    public class NGContactChatItemType
    {
        public static int Header = 0;
        public static int Item = 1;
    }

    internal class InstantMessageNGItemViewHolder : RecyclerView.ViewHolder
    {
        public ImageView IMNG_CheckImageView { get; private set; }
        public TextView ProviderName { get; private set; }
        public TextView CircularTextView { get; private set; }
        public RelativeLayout MemberLayout { get; private set; }
        /// <summary>
        /// Only stores a handler; nothing in this holder attaches it to a view, so whoever sets it
        /// must also wire and unwire it.
        /// </summary>
        public System.EventHandler MemberClick { get; set; }

        public InstantMessageNGItemViewHolder(View itemView) : base(itemView)
        {
            // Locate and cache view references:
            IMNG_CheckImageView = itemView.FindViewById<ImageView>(Resource.Id.IMNG_CheckImageView);
            // FindViewById returns null when the inflated layout has no view with that id, so each
            // property depends on the row layout that was passed in.
            ProviderName = itemView.FindViewById<TextView>(Resource.Id.IMNG_ProviderName);
            CircularTextView = itemView.FindViewById<TextView>(Resource.Id.CircularTextView);
            MemberLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.IMNG_memberLayout);
        }

    }

    internal class InstantMessageNGHeaderItemViewHolder : RecyclerView.ViewHolder
    {
        public TextView PatientListHeader { get; private set; }

        public InstantMessageNGHeaderItemViewHolder(View itemView) : base(itemView)
        {
            // Locate and cache view references:
            PatientListHeader = itemView.FindViewById<TextView>(Resource.Id.NG_PatientListHeader);

        }
    }
}
