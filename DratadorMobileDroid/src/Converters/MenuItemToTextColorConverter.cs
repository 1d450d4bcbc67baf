/*
 * Chooses a menu label's text color from a flag: true yields RGB 0, 215, 203 and false yields RGB
 * 84, 84, 96.
 */
namespace Dratador.Mobile.Droid.Converters
{
    using System;
    using Android.Graphics;
    using MvvmCross.Converters;

    public class MenuItemToTextColorConverter : MvxValueConverter<bool, Android.Graphics.Color>
    {
		protected override Color Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return value ? Color.Rgb(0, 215, 203) : Color.Rgb(84, 84, 96);
        }
    }
}
