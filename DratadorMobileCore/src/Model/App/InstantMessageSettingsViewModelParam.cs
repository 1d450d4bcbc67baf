/*
 * Wraps one IMSetting object in a single settable property.
 */
namespace Dratador.Mobile.Core.Model.App
{
    public class InstantMessageSettingsViewModelParam
    {
        public IMSetting Setting { get; set; }
    }
}
