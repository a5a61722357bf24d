/*
 * A sold-to organisation and its address, with four read-only getters. Each getter builds a fresh
 * list of selected fields and hands it to a list helper, so every read reflects the current
 * values.
 */
using System;
using System.Collections.Generic;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class SoldTo : EntityBase
    {
        public String SoldToId { get; set; }
        public String CrmReference { get; set; }
        public String Branch { get; set; }
        public String TrustId { get; set; }
        public String TrustName { get; set; }
        public String DepartmentName { get; set; }
        public String OrganisationName { get; set; }
        public String AddressLine1 { get; set; }
        public String AddressLine2 { get; set; }
        public String AddressLine3 { get; set; }
        public String AddressTown { get; set; }
        public String AddressPostcode { get; set; }
        public String FAO { get; set; }
        public String CytebexAccountNumber { get; set; }
        public bool IsCytebexFeedAddress { get; set; }
        public bool IsSystemRecord { get; set; }

        public String Address
        {
            // Address passes the five address members in order, from AddressLine1 to
            // AddressPostcode, with the same flag value true used by ShortAddress and
            // NameWithShortAddress.
            get { return new List<String> { AddressLine1, AddressLine2, AddressLine3, AddressTown, AddressPostcode }.ConvertListToCommaDelimited(true); }
        }

        public String ShortAddress
        {
            // ShortAddress uses the account number, Branch, OrganisationName and only
            // AddressLine1.
            get { return new List<String> { CytebexAccountNumber, Branch, OrganisationName, AddressLine1 }.ConvertListToCommaDelimited(true); }
        }

        public String AddressLineFormatted
        {
            // This is the only getter that calls ConvertListToGenericDelimited, with "\n" as the
            // separator, and the only one passing all seven name and address fields.
            get { return new List<String> { DepartmentName, OrganisationName, AddressLine1, AddressLine2, AddressLine3, AddressTown, AddressPostcode }.ConvertListToGenericDelimited("\n"); }
        }

        public String NameWithShortAddress
        {
            get { return new List<String> { DepartmentName, OrganisationName, AddressLine1, AddressTown, AddressPostcode }.ConvertListToCommaDelimited(true); }
        }
    }
}
