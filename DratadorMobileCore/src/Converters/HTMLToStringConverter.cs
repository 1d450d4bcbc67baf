using MvvmCross.Converters;
using System.Globalization;
using System;
using System.Text.RegularExpressions;

namespace Dratador.Mobile.Core.Converters
{
    /// <summary>
    /// HTML to string converter.
    /// </summary>
    public class HTMLToStringConverter: MvxValueConverter<string, string>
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
            // The non-greedy match removes each tag separately. Entities such as &amp; are left as
            // they are, and '.' does not cross newlines, so tags that span lines stay.
            return Regex.Replace(value ?? string.Empty, @"<.*?>", string.Empty);
        }
    }
}
