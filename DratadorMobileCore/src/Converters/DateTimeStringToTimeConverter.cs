using System;
using MvvmCross.Converters;

using System.Globalization;

namespace Dratador.Mobile.Core.Converters
{
    /// <summary>
    /// Date time string to time converter.
    /// </summary>
    public class DateTimeStringToTimeConverter : MvxValueConverter<string, string>
    {
        /// <summary>
        /// Convert the specified value, targetType, parameter and culture.
        /// </summary>
        /// <returns>The convert.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)  
        {  
            DateTime dt = DateTime.MinValue;
            DateTime.TryParse(value, out dt);
            // Null, unparseable input or MinValue gives an empty string.
            if (!dt.Equals(DateTime.MinValue))
            {
                //if Monthly append 
                if (dt.Year.Equals(DateTime.Now.Year) && dt.Date != DateTime.Now.Date)
                {
                    // Any same-year date other than today takes this
                    // branch, even in another month.
                    return dt.ToString("MMM dd");
                }
            
                //if not still current year add year 
                if(!dt.Year.Equals(DateTime.Now.Year))
                {
                    return dt.ToString("yyyy MMM dd");
                }

                //if todays date return time string
                if(dt.Year.Equals(DateTime.Now.Year) && dt.Month.Equals(DateTime.Now.Month) && dt.Day.Equals(DateTime.Now.Day))
                {
                    // Reached only when the date is today, and shows a 12-hour time with AM/PM.
                    return dt.ToString("hh:mm tt");
                }
                // Fallback; the branches above cover every parsed date.
                return dt.ToString("yyyy MMM dd");
            }  
            return string.Empty;
        }  
    } 
}
