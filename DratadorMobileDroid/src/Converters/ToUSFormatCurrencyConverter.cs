/*
 * Extension that renders a double as a dollar amount with comma grouping and two decimals,
 * whatever the device culture. 1234.5 gives '$ 1,234.50'.
 */
namespace Dratador.Mobile.Droid.Converters
{
    using System;
    using System.Globalization;
    using MvvmCross.Converters;

    public static class ToUSFormatCurrencyConverter
    {
        public static string ToUSFormat(this double amt)
        {
            return string.Format(CultureInfo.InvariantCulture, "$ {0:n}", Math.Round(amt, 2));
        }

    }
}
