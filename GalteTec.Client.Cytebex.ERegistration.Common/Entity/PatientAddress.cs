/*
 * Holds one patient address with its type and country. It splits the postcode into the parts
 * before and after the first space and builds short and full display strings. All derived
 * properties compute on each read from current fields and store nothing, so they follow any later
 * change.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Serialization takes the fields behind the settable properties. The derived strings have no
    /// field and are rebuilt on read.
    /// </summary>
    [Serializable]
    public class PatientAddress : EntityBase
    {
        // Table fields
        public string PatientAddressId { get; set; }
        public string PatientId { get; set; }
        public string PatientAddressAutoNumber { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressTown { get; set; }
        public string AddressPostcode { get; set; }
        public string AddressPostcodeOuter
        {
            get
            {
                // Any non-empty postcode splits into at least one piece, so this returns the text
                // before the first space. For example, "X1 2YZ" gives "X1", and null or "" gives
                // "".
                if (!string.IsNullOrEmpty(AddressPostcode)
                    && AddressPostcode.Split(' ').Length > 0)
                {
                    return AddressPostcode.Split(' ')[0];
                }
                return "";
            }
        }
        public string AddressPostcodeInner
        {
            get
            {
                // Returns the second piece only. "X1 2YZ" gives "2YZ", "X1 2YZ 9" also gives
                // "2YZ", and a postcode without a space gives "".
                if (!string.IsNullOrEmpty(AddressPostcode)
                    && AddressPostcode.Split(' ').Length > 1)
                {
                    return AddressPostcode.Split(' ')[1];
                }
                else
                {
                    return "";
                }                
            }
        }
        public string AddressCountryId { get; set; }

        // Value fields
        public string AddressCountryDescription { get; set; }
        public string AddressCountryCrmReference { get; set; }

        public string AddressTypeId { get; set; }
        public string AddressTypeDescription { get; set; }
        public string AddressTypeShortcode { get; set; }

        /// <summary>
        /// Uses the type description, first address line and postcode only.
        /// </summary>
        public string ShortaddressWithType { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string>() { AddressTypeDescription, AddressLine1, AddressPostcode }, true); } }
        /// <summary>
        /// Ends with AddressCountryDescription, a value field, so the country appears only when
        /// that description has been set.
        /// </summary>
        public string FullAddress { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string>() { AddressLine1, AddressLine2, AddressLine3, AddressTown, AddressPostcode, AddressCountryDescription }, true); } }
        /// <summary>
        /// Held as a string, not a bool, so callers must compare text.
        /// </summary>
        public string IsMainAddress { get; set; }

        public PatientAddress()
        {

        }
    }
}
