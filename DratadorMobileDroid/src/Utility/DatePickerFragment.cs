using System;
using Android.App;
using Android.OS;

namespace Dratador.Mobile.Droid.Utility
{
    /// <summary>
    /// A date picker dialog (framework fragments) that hands the chosen date to a callback.
    /// </summary>
    public class DatePickerFragment : DialogFragment
    {
        public static readonly string TAG = "X:" + typeof(DatePickerFragment).Name.ToUpper();

        Action<DateTime> _dateSelectedHandler = delegate { };

        public static DatePickerFragment NewInstance(Action<DateTime> onDateSelected)
        {
            return new DatePickerFragment { _dateSelectedHandler = onDateSelected };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var now = DateTime.Now;
            return new DatePickerDialog(Activity, (s, e) => _dateSelectedHandler(e.Date), now.Year, now.Month - 1, now.Day);
        }
    }
}
