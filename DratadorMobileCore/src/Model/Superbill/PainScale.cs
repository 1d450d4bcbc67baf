namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// Pain Scale class contains the parameters of the Pain Scale item.
    /// </summary>
    public class PainScale
    {
        /// <summary>
        /// Property that holds pain scale level.
        /// </summary>
        public ChiefComplaintBodyPartPainLevels ChiefComplaintBodyPartPainLevel { get; set; }

        /// <summary>
        /// Property that holds pain scale type.
        /// </summary>
        public ChiefComplaintBodyPartPain ChiefComplaintBodyPartPain { get; set; }
    }
}
