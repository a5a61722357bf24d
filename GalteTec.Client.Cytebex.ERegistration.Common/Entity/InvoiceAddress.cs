/*
 * Holds an invoice address linked to a trust, with department, organisation, FAO and Cytebex
 * account details, and builds four display strings from it. Each display property assembles a
 * fresh list from the current field values on every read and passes it to UtilityHelper, so
 * nothing is cached.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Invoice address for a trust; IsCytebexFeedAddress and IsSystemRecord are separate flags.
    /// </summary>
    public class InvoiceAddress : EntityBase
    {
        //Table fields 
        public string InvoiceAddressId { get; set; }
        public string CrmReference { get; set; }
        public string Branch { get; set; }

        public string TrustId { get; set; }
        public string TrustName { get; set; }

        public string DepartmentName { get; set; }
        public string OrganisationName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressTown { get; set; }
        public string AddressPostcode { get; set; }
        public string FAO { get; set; }
        public string CytebexAccountNumber { get; set; }
        public bool IsCytebexFeedAddress { get; set; }
        public bool IsSystemRecord { get; set; }

        public string Address { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string>() { AddressLine1, AddressLine2, AddressLine3, AddressTown, AddressPostcode }, true); } }
        /// <summary>
        /// Leads with the account number and branch and keeps only the first address line.
        /// </summary>
        public string ShortAddress { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string>() { CytebexAccountNumber, Branch, OrganisationName, AddressLine1 }, true); } }
        /// <summary>
        /// Newline-delimited, starting with department and organisation before the five address
        /// fields.
        /// </summary>
        public string AddressLineFormatted { get { return UtilityHelper.ConvertListToGenericDelimited(new List<string>() { DepartmentName, OrganisationName, AddressLine1, AddressLine2, AddressLine3, AddressTown, AddressPostcode }, "\n"); } }
        public string NameWithShortAddress { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string>() { DepartmentName, OrganisationName, AddressLine1, AddressTown, AddressPostcode }, true); } }



        public InvoiceAddress()
        {
        }
    }
}
