/*
 * Maps each MenuOption to a fixed integer literal through an MvvmCross value converter, so a view
 * bound to a menu option receives a number chosen by the option alone.
 */
using System;
using MvvmCross.Converters;
using Dratador.Mobile.Core.Utility;
using Constants = Dratador.Mobile.Core.Utility.Constants;

namespace Dratador.Mobile.Droid.Converters
{
    public class MenuOptionToIconAssetNameConverter : MvxValueConverter<MenuOption, int>
    {
        /// <summary>
        /// Never throws and never returns zero, because every path, default included, ends by
        /// returning a nonzero literal.
        /// </summary>
        protected override int Convert(MenuOption value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Many options share one value. AmbulatoryDashboard, AmbulatoryDashboardRCM, Caseload,
            // MyCaseload, SupervisorOptions, All_Patients, CodeLookup and the default all return
            // 2130837903, so the result cannot tell these options apart.
            switch (value)
            {
                case MenuOption.PatientChart:
                    {
                        return 2130837904;
                    }
                case MenuOption.EmergencyDashboard:
                    {
                        return 2130837911;
                    }
                case MenuOption.AmbulatoryDashboard:
                    {
                        return 2130837903;
                    }
				case MenuOption.AmbulatoryDashboardRCM:
					{
						return 2130837903;
                    }
				case MenuOption.DischargedDashboard:
                    {
                        return 2130837907;
                    }
                case MenuOption.MyTask:
                    {
                        return 2130837910;
                    }
                case MenuOption.Dictations:
                    {
                        return 2130837908;
                    }
                case MenuOption.Schedule:
                    {
                        return 2130837912;
                    }
                case MenuOption.Settings:
                    {
                        return 2130837905;
                    }
				case MenuOption.reporting:
					{
						return 2130837906;
					}
				case MenuOption.Caseload:
                    {
                        return 2130837903;
                    }
                case MenuOption.MyCaseload:
                    {
                        return 2130837903;
                    }
                case MenuOption.SupervisorOptions:
                    {
                        return 2130837903;
                    }
                case MenuOption.All_Patients:
                    {
                        return 2130837903;
                    }
				// CodingReview and LabsReview return the same value, so the result cannot tell
				// them apart. SettingsMenuOption.Labs in the settings converter returns it too.
				case MenuOption.CodingReview:
					{
						return 2130837909;
					}
				case MenuOption.LabsReview:
					{
						return 2130837909;
					}
				case MenuOption.CodeLookup:
                    {
                        return 2130837903;
                    }
				// Any other option value, including an undefined number cast to MenuOption, gets
				// the same value as AmbulatoryDashboard instead of failing.
				default:
                    {
                        return 2130837903;
                    }
            }
        }
    }
}
