/*
 * Holds one contact at a GP practice, with the practice's name and address carried on the same
 * object. Its name and address strings are computed on each read from the current fields and store
 * nothing.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    [Serializable]
    public class GPContact : EntityBase
    {
        //Table fields 
        public string GPId { get; set; }
        public string GPContactId { get; set; }
        public string CrmReference { get; set; }
        public string GPContactFirstName { get; set; }
        public string GPContactLastName { get; set; }
        /// <summary>
        /// Joins first and last name with one space. A null part counts as empty, so a missing last
        /// name leaves a trailing space, and both missing give a single space.
        /// </summary>
        public string GPContactName { get { return GPContactFirstName + " " + GPContactLastName; } }
        public string GPContactTelephoneNumber { get; set; }

        public string GPPractice { get; set; }
        public string GPAddressLine1 { get; set; }
        public string GPAddressLine2 { get; set; }
        public string GPAddressLine3 { get; set; }
        /// <summary>
        /// Unlike GP.GPAddress, this joins only the three address lines; town and postcode are not
        /// included.
        /// </summary>
        public string GPAddress { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string>() { GPAddressLine1, GPAddressLine2, GPAddressLine3 }, true); } }
        public string GPAddressTown { get; set; }
        public string GPAddressPostcode { get; set; }

        public GPContact()
        {

        }
    }
}
