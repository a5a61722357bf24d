/*
 * Holds a hospital record, splits its postcode into the parts before and after the first space,
 * and builds comma- or newline-delimited address strings. Every derived property is computed on
 * read from the current field values and stores nothing, so it follows later changes.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class Hospital : EntityBase
    {
        //Table fields 
        public string HospitalAutoNumber { get; set; }
        public string CrmReference { get; set; }
        public string HospitalId { get; set; }
        public string HospitalName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressTown { get; set; }
        public string AddressPostcode { get; set; }
        public string AddressPostcodeOuter
        {
            get
            {
                // On a non-empty string, Split(' ') always yields at least one element, so this
                // branch runs for any non-empty postcode. For example, "X1 2YZ" gives "X1",
                // "X12YZ" with no space gives the whole string, and null or "" gives "".
                if (!string.IsNullOrEmpty(AddressPostcode)
                    && AddressPostcode.Split(' ').Length != 0)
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
                // Returns element 1 of the split. "X1 2YZ" gives "2YZ" and a postcode with no
                // space gives "". A double space, as in "X1  2YZ", gives "" because the empty
                // piece between the spaces becomes element 1.
                if (!string.IsNullOrEmpty(AddressPostcode)
                    && AddressPostcode.Split(' ').Length > 1)
                {
                    return AddressPostcode.Split(' ')[1];
                }
                return "";
            }
        }
        public string AddressCountryId { get; set; }
        public string TelephoneNumber { get; set; }
        public bool IsSystemRecord { get; set; }

        public string NameWithShortAddress { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string>() { HospitalName, AddressLine1, AddressTown, AddressPostcode }, true); } }
        public string Address { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string>() { AddressLine1, AddressLine2, AddressLine3, AddressTown, AddressPostcode }, true); } }
        public string AddressLineFormatted { get { return UtilityHelper.ConvertListToGenericDelimited(new List<string>() { AddressLine1, AddressLine2, AddressLine3, AddressTown, AddressPostcode }, "\n"); } }

        public Hospital()
        {
        }
    }
}
