using System;
using MvvmCross.Converters;
using System.Globalization;

namespace Dratador.Mobile.Core.Converters
{
    /// <summary>
    /// Datetime to day time string converter.
    /// </summary>
    public class DatetimeToDayTimeStringConverter: MvxValueConverter<DateTime?, string>

    {
        /// <summary>
        /// Convert the specified value, targetType, parameter and culture.
        /// </summary>
        /// <returns>The convert.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        protected override string Convert(DateTime? value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or MinValue gives an empty string.
            if(value.HasValue && !value.Equals(DateTime.MinValue))
            {
                //if Monthly append 
                if (value.Value.Year.Equals(DateTime.Now.Year) && value.Value.Day < DateTime.Now.Day)
                {
                    // Only same-year dates whose day of month is lower than today's reach this
                    // branch, in any month.
                    return value.Value.ToString("MMM dd");
                }

                //if not still current year add year 
                if (!value.Value.Year.Equals(DateTime.Now.Year))
                {
                    return value.Value.ToString("yyyy MMM dd");
                }

                //if todays date return time string
                if (value.Value.Year.Equals(DateTime.Now.Year) && value.Value.Month.Equals(DateTime.Now.Month) && value.Value.Day.Equals(DateTime.Now.Day))
                {
                    // Today's date shows a 12-hour time with AM/PM.
                    return value.Value.ToString("hh:mm tt");
                }

                // Reached for same-year dates that are not today and whose day of month is not
                // lower than today's.
                return value.Value.ToString("yyyy MMM dd");
            }
            return string.Empty;
        }
    }
}
