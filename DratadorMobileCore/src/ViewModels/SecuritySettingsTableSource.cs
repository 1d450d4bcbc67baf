/*
 * Empty class with only a parameterless constructor and no members.
 */
namespace Dratador.Mobile.Core.ViewModels
{
    public class SecuritySettingsTableSource
    {
        public SecuritySettingsTableSource()
        {
        }
    }
}
