/*
 * Caches lookup data shared across the app in static properties: locations, providers, appointment
 * types and IM settings, plus two built-in status lists for dictation and billing claims. The
 * status lists are created lazily on first read and can be replaced through their setters.
 * Assigning null makes the next read rebuild the built-in defaults. ClearDataStore resets only
 * locations, providers and appointment types, leaving the status lists and IMSettings as they are.
 */
using AppointmentType = Dratador.Mobile.Core.Model.AppointmentType;
using System;
using System.Collections.Generic;
using Dratador.Mobile.Core.Model;
using Dratador.Mobile.Core.Utility.Enumeration;

namespace Dratador.Mobile.Core.Utility
{
    public static class DataStore
    {
        public static Locations Locations { get; set; }
        /// <summary>
        /// These backing fields stay null until the matching property is first read or set.
        /// </summary>
        private static List<Status> _dictationStatus;
        private static List<Status> _billingClaimStatus;

        public static List<Status> DictationStatus
        {
            get
            {
                // The default list is built only when the field is null, so a list assigned
                // through the setter is returned as is and never merged with these defaults.
                if (_dictationStatus == null)
                {
                    // Entries keep the order written here, not Id order: Id 8 ("Pending Approval")
                    // comes before Id 7. Code that lists statuses shows them in this order, and a
                    // position in the list does not map to an Id.
                    _dictationStatus = new List<Status>()
                {
                    new Status()
                    {
                        Id = 1,
                        Name = "Not Applicable"
                    },
                    new Status()
                    {
                        Id = 2,
                        Name = "Pending"
                    },
                    new Status()
                    {
                        Id = 3,
                        Name = "In Progress"
                    },
                    new Status()
                    {
                        Id = 4,
                        Name = "Dictation Completed"
                    },
                    new Status()
                    {
                        Id = 5,
                        Name = "Externally Dictated"
                    },
                         new Status()
                    {
                        Id = 6,
                        Name = "Waiting for Report"
                    },
                         new Status()
                    {
                        Id = 8,
                        Name = "Pending Approval"
                    },
                             new Status()
                    {
                        Id = 7,
                        Name = "Report Available"
                    }
                };
                }
                // Returns the shared instance, so a caller that adds or removes items changes the
                // list for every other reader.
                return _dictationStatus;
            }
            set
            {
                // Null is accepted here, and the next get then rebuilds the defaults.
                _dictationStatus = value;
            }
        }

        /// <summary>
        /// Null until assigned, and set back to null by ClearDataStore.
        /// </summary>
        public static List<Provider> Providers { get; set; }

        public static List<AppointmentType> AppointmentTypes { get; set; }

        public static List<Status> BillingClaimStatus
        {
            get
            {
                if (_billingClaimStatus == null)
                {
                    // Ids are sparse and not ascending in list order (147 precedes 141), so the
                    // Id, not the index, identifies a claim status.
                    _billingClaimStatus = new List<Status>()
                {
                    new Status()
                    {
                        Id = 2,
                        Name = "Pending"
                    },
                    new Status()
                    {
                        Id = 17,
                        Name = "InProgress"
                    },
                    new Status()
                    {
                        Id = 31,
                        Name = "Denied"
                    },
                    new Status()
                    {
                        Id = 86,
                        Name = "Waiting for Report"
                    },
                    new Status()
                    {
                        Id = 122,
                        Name = "Waiting for Provider Approval"
                    },
                             new Status()
                    {
                        Id = 124,
                        Name = "Provider Rejected"
                    },
                    new Status()
                    {
                        Id = 133,
                        Name = "Waiting for QA"
                    },
                    new Status()
                    {
                        Id = 134,
                        Name = "QA InProgress"
                    },
                    new Status()
                    {
                        Id = 135,
                        Name = "QA Rejected"
                    },
                    new Status()
                    {
                        Id = 136,
                        Name = "Waiting for Supervisor Review"
                    },
                    new Status()
                    {
                        Id = 137,
                        Name = "Review InProgress"
                    },
                    new Status()
                    {
                        Id = 138,
                        Name = "Supervisor Rejected"
                    },
                    new Status()
                    {
                        Id = 140,
                        Name = "Billed"
                    },
                    new Status()
                    {
                        Id = 147,
                        Name = "ReBilled"
                    },
                    new Status()
                    {
                        Id = 141,
                        Name = "Paid"
                    },
                    new Status()
                    {
                        Id = 142,
                        Name = "Partially Paid"
                    },
                              new Status()
                    {
                        Id = 198,
                        Name = "Discharged and Not Billable"
                    },
                    new Status()
                    {
                        Id = 199,
                        Name = "Void and Not Billable"
                    }
                };
                }
                // Shared instance, so changes made by one caller are visible to every reader.
                return _billingClaimStatus;
            }
            set
            {
                _billingClaimStatus = value;
            }

        }

        /// <summary>
        /// Not touched by ClearDataStore, so its value survives a clear.
        /// </summary>
        public static IMSettings IMSettings { get; set; }

        /// <summary>
        /// Nulls only these three collections, so code that reads them afterwards must handle null
        /// until they are assigned again.
        /// </summary>
        public static void ClearDataStore()
        {
            Locations = null;
            Providers = null;
            AppointmentTypes = null;
        }
    }
}
