/*
 * Formats a date string for display: dates on today show only a time, other parsable dates show
 * year, month and day, and unparsable input gives an empty string.
 */
using System;
using Android.Icu.Util;

namespace Dratador.Mobile.Droid.Converters
{
    public static class CustomDateTimeConverter
    {
        public static string Converter(string value)
        {
            DateTime convertedDate;
            // A failed parse leaves MinValue, which the next check turns into an empty result.
            // Parsing uses the current culture.
            DateTime.TryParse(value, out convertedDate);
            if (!convertedDate.Equals(DateTime.MinValue))
            {
                if (convertedDate.Year.Equals(DateTime.Now.Year))
                {
                    // Within the current year only the day of the month is compared: day 3 against
                    // today's day 10 gives 3 < 10, so the full date is returned.
                    if (convertedDate.Day < DateTime.Now.Day)
                    {
                        return convertedDate.ToString("yyyy MMM dd");
                    }
                    else
                    {
                        if (convertedDate.Year.Equals(DateTime.Now.Year) && convertedDate.Month.Equals(DateTime.Now.Month) && convertedDate.Day.Equals(DateTime.Now.Day))
                        {
                            // Times in the midnight hour use 24-hour form, such as 00:15. Other
                            // hours use 12-hour form with the culture's AM/PM designator, such as
                            // 02:30 PM.
                            if (convertedDate.Hour == 0)
                            {
                                return convertedDate.ToString("HH:mm");
                            }
                            else {
                                return convertedDate.ToString("hh:mm tt");

                            }
                        }
                        else
                        {
                            return convertedDate.ToString("yyyy MMM dd");
                        }
                    }
                }
                else
                {
                    return convertedDate.ToString("yyyy MMM dd");
                }
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
