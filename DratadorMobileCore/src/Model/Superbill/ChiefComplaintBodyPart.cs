using System.Collections.Generic;

namespace Dratador.Mobile.Core.Model.Superbill
{
    /// <summary>
    /// ChiefComplaintBodyPart class contains the parameters of the SuperBill ChiefComplaint Body Part.
    /// </summary>
    public class ChiefComplaintBodyPart : APIResponse
    {
        /// <summary>
        /// Starts with an empty diagnosis code list and order number 1, so new rows need no null
        /// checks and carry a valid order.
        /// </summary>
        public ChiefComplaintBodyPart()
        {
            DiagnosisCodeList = new List<ProblemMaster>();
            SelectedOrderNo = 1;
        }

        /// <summary>
        /// Property that indicates whether the body part row is existing record or a new record.
        /// </summary>
        public bool IsNew { get; set; } = true;

        /// <summary>
        /// Property that holds ID of the specific BodyPart.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Property that holds the name of the Specific Body Part.
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Property that indicates whether the body part check box is selected or not.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Property that holds the diagnosis code.
        /// </summary>
        public string DiagnosisCodes { get; set; }

        /// <summary>
        /// Property that is used to set and get the Diagnosis test category id.
        /// </summary>
        public int DiagnosticTestCategoryId { get; set; }

        /// <summary>
        /// Property that holds the diagnostic test status.
        /// </summary>
        public int? DiagnosticTestStatusId { get; set; }

        /// <summary>
        /// Property that is used to set and get the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Property that holds the diagnosis codes list.
        /// </summary>
        public List<ProblemMaster> DiagnosisCodeList { get; set; }

        /// <summary>
        /// Property that holds the Chief Complaint Body partsides.
        /// </summary>
        public List<ChiefComplaintBodyPartSide> _chiefComplaintBodyPartSides;

        /// <summary>
        /// Property that holds the Chief Complaint Body partsides.
        /// </summary>
        public List<ChiefComplaintBodyPartSide> ChiefComplaintBodyPartSidesList
        {
            // Built on first read with the five fixed sides, all inactive; each body part gets its
            // own list, so marking a side on one row leaves the others alone.
            get
            {
                // A list set to null here is rebuilt with defaults on the next read, so a payload
                // without sides still yields all five.
                if (_chiefComplaintBodyPartSides == null)
                {
                    // These ids are the side ids other models carry, e.g. 2 is Right; renumbering
                    // breaks saved records.
                    _chiefComplaintBodyPartSides = new List<ChiefComplaintBodyPartSide>()
                    {
                        new ChiefComplaintBodyPartSide(){Id = 1, Name = "Left", IsActive = false},
                        new ChiefComplaintBodyPartSide(){Id = 2, Name = "Right", IsActive = false},
                        new ChiefComplaintBodyPartSide(){Id = 3, Name = "Both", IsActive = false},
                        new ChiefComplaintBodyPartSide(){Id = 4, Name = "NA", IsActive = false},
                        new ChiefComplaintBodyPartSide(){Id = 5, Name = "Bilateral", IsActive = false},
                    };
                }
                return _chiefComplaintBodyPartSides;
            }
            // A value set here takes the place of the defaults as it stands, whatever sides it
            // lists.
            set { _chiefComplaintBodyPartSides = value; }
        }

        /// <summary>
        /// Property that holds the selected OrderNo of the bodypart
        /// </summary>
        public int SelectedOrderNo { get; set; }

        /// <summary>
        /// Property that holds the boolean value whether the body part is checked or not.
        /// </summary>
        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// Chief complaint body parts class contains the parameters of the BodyPart section of the SuperBill.
    /// </summary>
    public class ChiefComplaintBodyPartList : APIResponse
    {
        /// <summary>
        /// Starts empty so a response without body parts still gives a list to walk.
        /// </summary>
        public ChiefComplaintBodyPartList()
        {
            ChiefComplaintBodyPartsList = new List<ChiefComplaintBodyPart>();
        }

        /// <summary>
        /// Property that holds the chief complaint body part list
        /// </summary>
        public List<ChiefComplaintBodyPart> ChiefComplaintBodyPartsList { get; set; }
    }
}
