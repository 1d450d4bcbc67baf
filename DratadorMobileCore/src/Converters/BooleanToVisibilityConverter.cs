using System;
using MvvmCross.Converters;

namespace Dratador.Mobile.Core.Converters
{
    /// <summary>
    /// Boolean to visibility converter.
    /// </summary>
    public class BooleanToVisibilityConverter: MvxValueConverter<bool, string>
    {
        /// <summary>
        /// Convert the specified value, targetType, parameter and culture.
        /// </summary>
        /// <returns>The convert.</returns>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        protected override string Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns the strings "visible" and "invisible" rather than a platform enum, so the
            // bound view must map these names itself.
            if (!System.Convert.ToBoolean(value))
                return "invisible";
            else
                return "visible";
        }
    }
}
