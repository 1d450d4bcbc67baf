/*
 * Converts a ProfileMenuOption into a fixed integer for a bound view through MvvmCross. Each of
 * the six named options has its own distinct value.
 */
using System;
using MvvmCross.Converters;
using Dratador.Mobile.Core.Utility;
using Constants = Dratador.Mobile.Core.Utility.Constants;

namespace Dratador.Mobile.Droid.Converters
{
    public class ProfileOptionsToMenuIconConverter : MvxValueConverter<ProfileMenuOption, int>
    {
        /// <summary>
        /// The default case makes the switch exhaustive, so the method always returns and never
        /// throws.
        /// </summary>
        protected override int Convert(ProfileMenuOption value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (value)
            {
                case ProfileMenuOption.Availability:
                    {
                        return 2130837973;
                    }
                case ProfileMenuOption.Certification:
                    {
                        return 2130837969;
                    }
                case ProfileMenuOption.Preference:
                    {
                        return 2130837970;
                    }
                case ProfileMenuOption.Proficiency:
                    {
                        return 2130837971;
                    }
				case ProfileMenuOption.ProfileInfo:
					{
						return 2130837972;
					}
                case ProfileMenuOption.Payment:
                    {
                        return 2130837974;
                    }
                // Any other option value gets a value none of the named cases use, so unlisted
                // options stay distinguishable from all six.
                default:
                    {
                        return 2130837976;
                    }
            }
        }
    }
}
