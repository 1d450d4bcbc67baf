using System;
using Android.App;
using Android.OS;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Dratador.Mobile.Droid.Utility
{
    /// <summary>
    /// A date picker dialog that hands the chosen date to a callback; past dates can be barred.
    /// </summary>
    public class CustomDatePicker : DialogFragment
    {
        public static readonly string TAG = "X:" + typeof(CustomDatePicker).Name.ToUpper();

        Action<DateTime> _dateSelectedHandler = delegate { };

        public bool IsPreviousDateEnable { get; set; } = true;

        public static CustomDatePicker NewInstance(Action<DateTime> onDateSelected)
        {
            return new CustomDatePicker { _dateSelectedHandler = onDateSelected };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var now = DateTime.Now;
            var dialog = new DatePickerDialog(Activity, (s, e) => _dateSelectedHandler(e.Date), now.Year, now.Month - 1, now.Day);
            if (!IsPreviousDateEnable)
                dialog.DatePicker.MinDate = (long)(now.Date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            return dialog;
        }
    }
}
