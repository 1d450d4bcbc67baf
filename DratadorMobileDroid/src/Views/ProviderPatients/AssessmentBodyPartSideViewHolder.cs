/*
 * Holds references to the text and image views of one inflated assessment row, so a RecyclerView
 * adapter can fill them without repeated lookups. The constructor resolves each view once by
 * resource id from the row passed in, and the public getters then return those cached references.
 * Most properties come in pairs, one for a first column and one for a second, plus two arrow
 * icons.
 */
using Android.Support.V7.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Droid;
using Dratador.Mobile.Droid.Activities;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using Android.Graphics;
using System.Linq.Expressions;
using Dratador.Mobile.Core.ViewModels;
using Dratador.Mobile.Droid.Extensions;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Refractored.Controls;
using FFImageLoading.Extensions;
using Syncfusion.SfPdfViewer.Android;

namespace Dratador.Mobile.Droid.Views.ProviderPatients
{
    /// <summary>
    /// The base ViewHolder keeps convertView as ItemView; this subclass only adds typed shortcuts
    /// into it.
    /// </summary>
    internal class AssessmentBodyPartSideViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Each property is assigned once in the constructor and is read-only from outside, so a
        /// holder's references stay tied to the row it was built for while the RecyclerView
        /// recycles it.
        /// </summary>
        public TextView AssessmentFirstAppointmentDate { get; private set; }
        public TextView AssessmentSecondAppointmentDate { get; private set; }
        public TextView AssessmentFirstBodyPartSideName { get; private set; }
        public TextView AssessmentSecondBodyPartSideName { get; private set; }
        public TextView AssessmentFirstDisabilityText { get; private set; }
        public TextView AssessmentSecondDisabilityText { get; private set; }
        public TextView AssessmentFirstProgressText { get; private set; }
        public TextView AssessmentSecondProgressText { get; private set; }
        public TextView AssessmentFirstPainScaleText { get; private set; }
        public TextView AssessmentSecondPainScaleText { get; private set; }
        public TextView AssessmentFirstCPTcodeText { get; private set; }
        public TextView AssessmentSecondCPTcodeText { get; private set; }
        public TextView AssessmentFirstDXcodeText { get; private set; }
        public TextView AssessmentSecondDXcodeText { get; private set; }
        public TextView AssessmentFirstDisabilityPersentageText { get; private set; }
        public TextView AssessmentSecondDisabilityPersentageText { get; private set; }
        /// <summary>
        /// The two arrow icons are ImageViews, unlike every other property here, which is a
        /// TextView.
        /// </summary>
        public ImageView AssessmentArrowRightIcon { get; private set; }
        public ImageView AssessmentArrowLeftIcon { get; private set; }

        /// <summary>
        /// convertView must be inflated from a layout that holds these ids. FindViewById returns
        /// null for an id it cannot find, and that null is stored as is and only shows up when a
        /// caller uses the property.
        /// </summary>
        public AssessmentBodyPartSideViewHolder(View convertView)
            : base(convertView)
        {
            // Lookups are by id alone, so their order does not matter; each one searches
            // convertView and its descendants.
            AssessmentFirstAppointmentDate = convertView.FindViewById<TextView>(Resource.Id.AssessmentFirstAppointmentDateText);
            AssessmentSecondAppointmentDate = convertView.FindViewById<TextView>(Resource.Id.AssessmentSecondAppointmentDateText);
            AssessmentFirstBodyPartSideName = convertView.FindViewById<TextView>(Resource.Id.AssessmentFirstBodyPartSideNameText);
            AssessmentSecondBodyPartSideName = convertView.FindViewById<TextView>(Resource.Id.AssessmentSecondBodyPartSideNameText);
            AssessmentFirstDisabilityText = convertView.FindViewById<TextView>(Resource.Id.AssessmentFirstDisabilityText);
            AssessmentSecondDisabilityText = convertView.FindViewById<TextView>(Resource.Id.AssessmentSecondDisabilityText);
            AssessmentFirstDisabilityPersentageText = convertView.FindViewById<TextView>(Resource.Id.AssessmentFirstDisabilityPersentageText);
            AssessmentSecondDisabilityPersentageText = convertView.FindViewById<TextView>(Resource.Id.AssessmentSecondDisabilityPersentageText);
            AssessmentFirstPainScaleText = convertView.FindViewById<TextView>(Resource.Id.AssessmentFirstPainScaleText);
            AssessmentSecondPainScaleText = convertView.FindViewById<TextView>(Resource.Id.AssessmentSecondPainScaleText);
            AssessmentFirstCPTcodeText = convertView.FindViewById<TextView>(Resource.Id.AssessmentFirstCPTcodeText);
            AssessmentSecondCPTcodeText = convertView.FindViewById<TextView>(Resource.Id.AssessmentSecondCPTcodeText);
            AssessmentFirstDXcodeText = convertView.FindViewById<TextView>(Resource.Id.AssessmentFirstDXcodeText);
            AssessmentSecondDXcodeText = convertView.FindViewById<TextView>(Resource.Id.AssessmentSecondDXcodeText);
            AssessmentFirstProgressText = convertView.FindViewById<TextView>(Resource.Id.AssessmentFirstProgressText);
            AssessmentSecondProgressText = convertView.FindViewById<TextView>(Resource.Id.AssessmentSecondProgressText);
            AssessmentArrowRightIcon = convertView.FindViewById<ImageView>(Resource.Id.AssessmentArrowRightIcon);
            AssessmentArrowLeftIcon = convertView.FindViewById<ImageView>(Resource.Id.AssessmentArrowLeftIcon);
        }
    }
}
