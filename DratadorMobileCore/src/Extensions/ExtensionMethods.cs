using System;

namespace Dratador.Mobile.Core.Extensions
{
    /// <summary>
    /// Extension methods.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Coverts the user time.
        /// </summary>
        /// <returns>The time.</returns>
        /// <param name="dt">Datetime.</param>
        public static DateTime UtcToClientTime(this DateTime dt)
        {
            //first convert to UTC by getting the time difference for current date
            int offsetMinutes = Convert.ToInt32(DateTime.UtcNow.Subtract(DateTime.Now).TotalMinutes);
            // Offset is UtcNow minus Now, rounded to whole minutes. For a device at UTC+5:30 it is
            // -330, so 330 minutes are added to dt.
            dt = dt.AddMinutes(-1 * offsetMinutes);
            return dt;
        }

        /// <summary>
        /// Convert DateTime string to time.
        /// </summary>
        /// <returns>The time string.</returns>
        /// <param name="DateTimeString">Date time string.</param>
        public static string DateTimeStringToTime(this string DateTimeString)
        {
            // If parsing fails, dtApptDate stays at MinValue and the method returns an empty
            // string.
            DateTime dtApptDate = DateTime.MinValue;
            DateTime.TryParse(DateTimeString, out dtApptDate);
            if (!dtApptDate.Equals(DateTime.MinValue))
            {
                //if Monthly append 
                if (dtApptDate.Year.Equals(DateTime.Now.Year) && dtApptDate.Date != DateTime.Now.Date)
                {
                    // Any same-year date other than today shows as month and day, whatever the
                    // month.
                    return dtApptDate.ToString("MMM dd");
                }

                //if not still current year add year 
                if (!dtApptDate.Year.Equals(DateTime.Now.Year))
                {
                    // Dates from any other year always include the year.
                    return dtApptDate.ToString("yyyy MMM dd");
                }

                //if todays date return time string
                if (dtApptDate.Year.Equals(DateTime.Now.Year) && dtApptDate.Month.Equals(DateTime.Now.Month) && dtApptDate.Day.Equals(DateTime.Now.Day))
                {
                    // Times in the midnight hour use the 24-hour format, for example "00:15"; all
                    // other times use 12-hour with AM/PM.
                    if (dtApptDate.Hour == 0)
                    {
                        return dtApptDate.ToString("HH:mm");
                    }
                    return dtApptDate.ToString("hh:mm tt");
                }
                
                // Fallback; the branches above cover every parsed date.
                return dtApptDate.ToString("yyyy MMM dd");
            }
            return string.Empty;
        }
    }
}
