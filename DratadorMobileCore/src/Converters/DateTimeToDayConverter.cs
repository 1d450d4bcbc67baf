using System;
using MvvmCross.Converters;
using System.Globalization;

namespace Dratador.Mobile.Core.Converters
{
    /// <summary>
    /// Date time to day converter.
    /// </summary>
    public class DateTimeToDayConverter: MvxValueConverter<DateTime, string>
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
            // Uses the current culture's month abbreviations, because no format provider is
            // passed.
            return value.ToString("MMM dd, yyyy");
        }
    }
}
