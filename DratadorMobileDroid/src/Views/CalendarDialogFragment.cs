/*
 * Shows a dialog with a date-range calendar. On OK it publishes the earliest and latest picked
 * dates as the new schedule range, then tells the host MainActivity that a date filter was chosen.
 * The style is set on attach, the layout is inflated, and the picker and both button handlers are
 * wired once the view exists. Cancel only dismisses the dialog.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Square.TimesSquare;
using Dratador.Mobile.Core.Utility;
using Dratador.Mobile.Droid.Activities;
using Dratador.Mobile.Droid.Extensions;
using Dratador.Mobile.Droid.Views;

namespace Dratador.Mobile.Droid.Views
{
	class CalendarDialogFragment: Android.Support.V4.App.DialogFragment
    {
		
		CalendarPickerView calendarView;
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var v = inflater.Inflate(Resource.Layout.DialogFragMent_Calendar_Layout, container, false);
			return v;

		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			// Set here, before the dialog is built, so the custom style applies to it.
			SetStyle(StyleNormal, Resource.Style.CalendarDialogStyle);
		}
		
		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			
			calendarView = view.FindViewById<CalendarPickerView>(Resource.Id.calendar_view);

			DateTime selectedDate = DateTime.Now;
			// Range mode lets the user pick a span of days. Today is preselected, so SelectedDates
			// already holds one date if OK is pressed at once.
			calendarView.Init(System.DateTime.Now.AddYears(-5), System.DateTime.Now.AddYears(10))
					.InMode(CalendarPickerView.SelectionMode.Range)
					.WithSelectedDate(selectedDate);
			var calenderOKBtn = view.FindViewById<Button>(Resource.Id.chart_Ok);
			var calenderCancelBtn = view.FindViewById<Button>(Resource.Id.chart_cancel);
			// Removing before adding keeps each button at a single handler if this method runs
			// again on the same buttons.
			calenderOKBtn.Click -= CalenderOkBtn_Click;
			calenderOKBtn.Click += CalenderOkBtn_Click;
			calenderCancelBtn.Click -= CalenderCancelBtn_Click;
			calenderCancelBtn.Click += CalenderCancelBtn_Click;
			
		}

		void CalenderOkBtn_Click(object sender, EventArgs e)
		{
			
			PublishMessage publish = new PublishMessage();
			// Sorting both ways gives the two ends of the range: picking the 3rd through the 7th
			// publishes the 3rd as start and the 7th as end, and a single picked day becomes both.
			publish.PublishScheduleDateChangedMessage(calendarView.SelectedDates.OrderBy(o => o).First(), calendarView.SelectedDates.OrderByDescending(o => o).First());
			(Activity as MainActivity).DateFilterSelected();
		}

		void CalenderCancelBtn_Click(object sender, EventArgs e)
		{
			this.Dismiss();
		}
	}
}
