using System;
using MvvmCross.Converters;
using System.Globalization;

namespace Dratador.Mobile.Core.Converters
{
    /// <summary>
    /// String non empty check to bool converter.
    /// </summary>
    public class StringNonEmptyCheckToBoolConverter : MvxValueConverter<string, bool>
    {
        /// <summary>
        /// Convert the specified value, targetType, parameter and culture.
        /// </summary>
        /// <returns>The convert.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and "" give false; whitespace-only text gives true.
            if (!string.IsNullOrEmpty(value))
                return true;
            else
                return false;
        }
    }
}
