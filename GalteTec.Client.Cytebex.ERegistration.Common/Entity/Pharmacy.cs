using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Serializable so a pharmacy can be held in session or a cache that serialises objects.
    /// </summary>
    [Serializable]
    public class Pharmacy : EntityBase
    {
        #region properties

        /// <summary>
        /// Gets or sets the Pharmacy id.
        /// </summary>
        /// <value>The Pharmacy id.</value>
        public string PharmacyId { get; set; }

        /// <summary>
        /// Gets or sets the crm reference.
        /// </summary>
        /// <value>The crm reference.</value>
        public string CrmReference { get; set; }

        /// <summary>
        /// Gets or sets the Pharmacy practice.
        /// </summary>
        /// <value>The Pharmacypractice.</value>
        public string PharmacyPractice { get; set; }

        /// <summary>
        /// Gets or sets the Pharmacy address line1.
        /// </summary>
        /// <value>The Pharmacy address line1.</value>
        public string PharmacyAddressLine1 { get; set; }

        /// <summary>
        /// Gets or sets the Pharmacy address line2.
        /// </summary>
        /// <value>The Pharmacy address line2.</value>
        public string PharmacyAddressLine2 { get; set; }

        /// <summary>
        /// Gets or sets the Pharmacy address line3.
        /// </summary>
        /// <value>The Pharmacy address line3.</value>
        public string PharmacyAddressLine3 { get; set; }

        /// <summary>
        /// Gets or sets the Pharmacy address town.
        /// </summary>
        /// <value>The Pharmacy address town.</value>
        public string PharmacyAddressTown { get; set; }

        /// <summary>
        /// Gets or sets the Pharmacy address postcode.
        /// </summary>
        /// <value>The Pharmacy address postcode.</value>
        public string PharmacyAddressPostcode { get; set; }

        /// <summary>
        /// Gets or sets the Pharmacy telephone number.
        /// </summary>
        /// <value>The Pharmacy telephone number.</value>
        public string PharmacyTelephoneNumber { get; set; }

        #endregion properties
        #region References

        /// <summary>
        /// Joins the address parts in order, line 1 to postcode, through UtilityHelper. How empty
        /// parts are treated depends on the flag passed to that helper.
        /// </summary>
        public string PharmacyAddress
        {
            get
            {
                return UtilityHelper.ConvertListToCommaDelimited(new List<string> 
                                                            { 
                                                                  PharmacyAddressLine1
                                                                , PharmacyAddressLine2
                                                                , PharmacyAddressLine3
                                                                , PharmacyAddressTown
                                                                , PharmacyAddressPostcode
                                                            }, true);
            }
        }

        /// <summary>
        /// The same five parts, separated by newlines for multi-line display such as labels or
        /// PDFs.
        /// </summary>
        public string PharmacyAddressLineFormatted 
        { 
            get 
            {
                return UtilityHelper.ConvertListToGenericDelimited(new List<string> 
                                                            { 
                                                                  PharmacyAddressLine1
                                                                , PharmacyAddressLine2
                                                                , PharmacyAddressLine3
                                                                , PharmacyAddressTown
                                                                , PharmacyAddressPostcode
                                                            }, "\n");
            }
         }

        /// <summary>
        /// A short summary using the practice name, first address line, town and postcode only.
        /// Lines 2 and 3 are left out.
        /// </summary>
        public string PharmacyDetails
        {
            get
            {
                return UtilityHelper.ConvertListToCommaDelimited(new List<string> 
                                                            { 
                                                                  PharmacyPractice
                                                                , PharmacyAddressLine1
                                                                , PharmacyAddressTown
                                                                , PharmacyAddressPostcode
                                                            }, true);
            }
        }

        #endregion
    }
}
