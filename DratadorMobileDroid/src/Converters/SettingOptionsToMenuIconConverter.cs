/*
 * Converts a SettingsMenuOption into a fixed integer for a bound view through MvvmCross, with one
 * literal per named option.
 */
using System;
using MvvmCross.Converters;
using Dratador.Mobile.Core.Utility;
using Constants = Dratador.Mobile.Core.Utility.Constants;

namespace Dratador.Mobile.Droid.Converters
{
    public class SettingOptionsToMenuIconConverter : MvxValueConverter<SettingsMenuOption, int>
    {
        protected override int Convert(SettingsMenuOption value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (value)
            {
                case SettingsMenuOption.General:
                    {
                        return 2130838045;
                    }
                case SettingsMenuOption.Reports:
                    {
                        return 2130838048;
                    }
                case SettingsMenuOption.Security:
                    {
                        return 2130838044;
                    }
                // Labs returns the same value as MenuOption.CodingReview and LabsReview in the
                // menu-option converter.
                case SettingsMenuOption.Labs:
                    {
                        return 2130837909;
                    }
                case SettingsMenuOption.Meetings:
                    {
    	            return 2130838043;
                    }
				// Unlisted options fall back to the General value, so the result cannot tell them
				// apart from General.
				default:
                    {
                        return 2130838045;
                    }
            }
        }
    }
}
