/*
 * Pairs one patient product's eRegistration values with the matching CRM-prefixed values so the
 * two can be shown side by side: feed volume and cases, plastic quantity and frequency, on-hold
 * state and delivery address. Each numeric pair has an AsString property that turns the value into
 * display text, and each on-hold flag has one that an NA marker string can override. IsChanged is
 * a plain setter and is not worked out from the pairs here.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    [Serializable]
    public class PatientProductCompare : EntityBase
    {
        #region properties

        public string PatientId { get; set; }

        public string CrmReference { get; set; }

        public string RegimentProductId { get; set; }

        public string PatientProductId { get; set; }

        public string ProductCrmReference { get; set; }

        public string ProductId { get; set; }

        public string ProductDescription { get; set; }

        public string ProductListNumber { get; set; }

        public bool ProductIsCytebexProduct { get; set; }

        public int? FeedVolumePer24Hours { get; set; }

        public int? FeedCasesPerMonth { get; set; }

        public string FeedVolumeInformation { get; set; }

        public string PlasticProductFrequencyTypeId { get; set; }

        public string PlasticProductFrequencyTypeDescription { get; set; }

        public int? PlasticQuantity { get; set; }

        public bool ProductIsAwaitingRemoval { get; set; }

        public string ProductTypeId { get; set; }

        public string PatientAddressId { get; set; }

        public string PatientAddressTypeId { get; set; }

        public string PatientAddressTypeDescription { get; set; }

        public bool IsAwaitingAcceptance { get; set; }

        public bool IsProductOnHold { get; set; }

        public bool IsChanged { get; set; }

        public string CRMProductId { get; set; }

        public int? CRMFeedVolumePer24Hours { get; set; }

        public int? CRMFeedCasesPerMonth { get; set; }

        public string CRMFeedVolumeInformation { get; set; }

        public bool CRMIsProductOnHold { get; set; }

        public int? CRMPlasticQuantity { get; set; }

        public string CRMPatientAddressId { get; set; }

        public string CRMPatientAddressTypeId { get; set; }

        public string CRMPatientAddressTypeDescription { get; set; }

        public string CRMPlasticProductFrequencyTypeId { get; set; }

        public string CRMPlasticProductFrequencyTypeDescription { get; set; }

        /// <summary>
        /// Shared rule for the four feed AsString properties and the two plastic ones below: a
        /// value of 0 gives "NA", null gives an empty string because a Nullable without a value
        /// prints as empty, and any other number prints as is, e.g. 250 gives "250".
        /// </summary>
        public string CRMFeedVolumePer24HoursAsString
        {
            get
            {
                return CRMFeedVolumePer24Hours == 0 ? "NA" : CRMFeedVolumePer24Hours.ToString();
            }
        }

        public string CRMFeedCasesPerMonthAsString
        {
            get
            {
                return CRMFeedCasesPerMonth == 0 ? "NA" : CRMFeedCasesPerMonth.ToString();
            }
        }

        public string FeedVolumePer24HoursAsString
        {
            get
            {
                return FeedVolumePer24Hours == 0 ? "NA" : FeedVolumePer24Hours.ToString();
            }
        }

        public string FeedCasesPerMonthAsString
        {
            get
            {
                return FeedCasesPerMonth == 0 ? "NA" : FeedCasesPerMonth.ToString();
            }
        }

        /// <summary>
        /// CRMOnHoldNotAvailable takes precedence: only when it equals "NA" exactly is that text
        /// returned; any other content, including null, falls through to "Yes" or "No" from
        /// CRMIsProductOnHold.
        /// </summary>
        public string CRMIsProductOnHoldAsString
        {
            get
            {
                if (this.CRMOnHoldNotAvailable == "NA")
                {
                    return this.CRMOnHoldNotAvailable;
                }
                else
                {
                    return !this.CRMIsProductOnHold ? "No" : "Yes";
                }
            }
        }

        /// <summary>
        /// Same rule as the CRM version, driven by OnHoldNotAvailable and IsProductOnHold.
        /// </summary>
        public string IsProductOnHoldAsString
        {
            get
            {
                if (this.OnHoldNotAvailable == "NA")
                {
                    return this.OnHoldNotAvailable;
                }
                else
                {
                    return !this.IsProductOnHold ? "No" : "Yes";
                }
            }
        }

        /// <summary>
        /// Marker strings read by the two on-hold AsString properties; only the exact value "NA"
        /// changes their output.
        /// </summary>
        public string OnHoldNotAvailable { get; set; }

        public string CRMOnHoldNotAvailable { get; set; }

        /// <summary>
        /// Follows the same 0 to "NA" rule as the feed properties.
        /// </summary>
        public string CRMPlasticQuantityAsString
        {
            get
            {
                return CRMPlasticQuantity == 0 ? "NA" : CRMPlasticQuantity.ToString();
            }
        }

        public string PlasticQuantityAsString
        {
            get
            {
                return PlasticQuantity == 0 ? "NA" : PlasticQuantity.ToString();
            }
        }

        #endregion properties
    }
}
