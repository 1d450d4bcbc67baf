namespace Dratador.Mobile.Droid.Converters
{
    using System;
    using MvvmCross.Converters;

    public static class ToUSFormatCurrencyConverter
    {
        public static string ToUSFormat(this double amt)
        {
            return string.Format("$ {0:n}", Math.Round(amt, 2));
        }

    }
}
