using System;
using MvvmCross.Converters;
using System.Globalization;

namespace Dratador.Mobile.Core.Converters
{
    /// <summary>
    /// Date time to time converter.
    /// </summary>
    public class DateTimeToTimeConverter: MvxValueConverter<DateTime, string>
    {
        /// <summary>
        /// Convert the specified value, targetType, parameter and culture.
        /// </summary>
        /// <returns>The convert.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        protected override string Convert(DateTime value, Type targetType, object parameter, CultureInfo culture)
        {
            // "hh" is a 12-hour clock with the AM/PM marker, as the app shows times elsewhere, so
            // 01:00 and 13:00 show as "01:00 AM" and "01:00 PM".
            return value.ToString("hh:mm tt");
        }
    }
}
