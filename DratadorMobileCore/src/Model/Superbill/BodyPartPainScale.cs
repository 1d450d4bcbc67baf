using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// BodyPart Pain Scale class contains the parameters for the BodyPart Pain Scale
    /// </summary>
    public class BodyPartPainScale : APIResponse
    {
        /// <summary>
        /// Property that is used to set and get the Id of the particular BodyPart.
        /// </summary>
        public int? BodyPartId { get; set; }

        /// <summary>
        /// Property that is used to set and get the Id of the particular BodypartSide.
        /// </summary>
        public int? BodypartSideId { get; set; }

        /// <summary>
        /// Property that is used to set and get the Id of the particular Pain Level type.
        /// </summary>
        public int? PainTypeId { get; set; }

        /// <summary>
        /// Property that is used to set and get the Id of the particular Pain Level.
        /// </summary>
        public int? PainLevelId { get; set; }
    }

    /// <summary>
    /// Body Parts and Pain scales class contains the parameters of Body parts and Pain Scales Superbill Section.
    /// </summary>
    public class BodyPartPainScales : APIResponse
    {
        /// <summary>
        /// Property that holds the list of body part pain scales.
        /// </summary>
        public List<BodyPartPainScale> BodyPartPainScaleList { get; set; }
    }
}
