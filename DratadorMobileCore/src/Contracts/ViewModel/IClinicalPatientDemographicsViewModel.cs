namespace Dratador.Mobile.Core.Contracts.ViewModel
{
    /// <summary>
    /// Contract of the ClinicalPatientDemographics view model, registered by App against the view model.
    /// </summary>
    public interface IClinicalPatientDemographicsViewModel
    {
    }
}
