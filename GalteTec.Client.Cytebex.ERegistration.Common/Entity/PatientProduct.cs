using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for PatientProduct.
    /// </summary>
    [Serializable]
    public class PatientProduct : EntityBase
    {
        /// <summary>
        /// Gets/sets the CrmReference value.
        /// </summary>
        public String CrmReference { get; set; }

        /// <summary>
        /// Gets/sets the RegimentProductId value.
        /// </summary>
        public String RegimentProductId { get; set; }

        /// <summary>
        /// Gets the PatientProductId value.
        /// </summary>
        public String PatientProductId { get; set; }

        /// <summary>
        /// Gets the PatientId value.
        /// </summary>
        public String PatientId { get; set; }

        /// <summary>
        /// Gets the PatientFirstName value.
        /// </summary>        
        public String PatientFirstName { get; set; }

        /// <summary>
        /// Gets the PatientLastName value.
        /// </summary>        
        public String PatientLastName { get; set; }

        /// <summary>
        /// Gets the PatientName value.
        /// </summary>        
        public String PatientName
        {
            get
            {
                // Joins the names with a single space. A null part becomes empty, so a missing
                // last name leaves a trailing space, and two nulls give " ".
                return this.PatientFirstName + ' ' + this.PatientLastName;
            }
        }
        /// <summary>
        /// Gets the ProductCrmReference value.
        /// </summary>
        public String ProductCrmReference { get; set; }

        /// <summary>
        /// Gets the ProductId value.
        /// </summary>
        public String ProductId { get; set; }

        /// <summary>
        /// Gets the ProductDescription value.
        /// </summary>
        public String ProductDescription { get; set; }

        /// <summary>
        /// Gets the ProductListNumber value.
        /// </summary>
        public String ProductListNumber { get; set; }

        /// <summary>
        /// Gets the ProductSupplierNumber value.
        /// </summary>
        public String ProductSupplierNumber { get; set; }
        /// <summary>
        /// Gets or sets the ProductIsCytebexProduct value.
        /// </summary>
        public Boolean ProductIsCytebexProduct { get; set; }
        /// <summary>
        /// Gets the PPFeedVolumePer24Hours for sip feeds value.
        /// </summary>
        public Int32? FeedVolumePer24Hours { get; set; }
        /// <summary>
        /// Gets the FeedCasesPerMonth for tube feeds value.
        /// </summary>
        public Int32? FeedCasesPerMonth { get; set; }
        /// <summary>
        /// Gets/sets the FeedVolumeInformation for feeds value.
        /// </summary>
        public String FeedVolumeInformation { get; set; }
        /// <summary>
        /// Gets the PlasticProductFrequencyTypeId for plastics value.
        /// </summary>
        public String PlasticProductFrequencyTypeId { get; set; }

        /// <summary>
        /// Gets the PlasticProductFrequencyTypeCrmReference value.
        /// </summary>
        public String PlasticProductFrequencyTypeCrmReference { get; set; }

        /// <summary>
        /// Gets the PlasticProductFrequencyTypeDescription value.
        /// </summary>
        public String PlasticProductFrequencyTypeDescription { get; set; }

        /// <summary>
        /// Gets the PlasticQuantity for plastics value.
        /// </summary>
        public Int32? PlasticQuantity { get; set; }         
        /// <summary>
        /// Gets the PumpSerialNumber for pump feeds value.
        /// </summary>
        public String PumpSerialNumber { get; set; }

        /// <summary>
        /// Gets the PumpIsDeliveryRequired for pump feeds value.
        /// </summary>
        public Boolean? PumpIsDeliveryRequired { get; set; }
        
        /// <summary>
        /// Gets the PumpDeliveryDate for pump feeds value.
        /// </summary>
        public DateTime? PumpDeliveryDate { get; set; }

        /// <summary>
        /// Empty string when no pump delivery date is set, unlike the "-" returned by the delivery
        /// date texts further down. The '/' in "dd/MM/yyyy" is the culture's date separator, so the
        /// output follows the current culture.
        /// </summary>
        public String PumpDeliveryDateText
        {
            get
            {
                if (this.PumpDeliveryDate == null)
                {
                    return "";
                }
                else
                {
                    return this.PumpDeliveryDate.Value.ToString("dd/MM/yyyy");
                }                
            }
        }

        public String PumpDelivery
        {
            get
            {
                // A null or false PumpIsDeliveryRequired both give "No". The delivery date is
                // shown only when delivery is required.
                if (this.PumpIsDeliveryRequired != null && this.PumpIsDeliveryRequired == true)
                {
                    // The format string carries a literal " - " before the date, giving "Yes -
                    // dd/MM/yyyy". With no date it is just "Yes".
                    return "Yes" + (this.PumpDeliveryDate != null ? this.PumpDeliveryDate.Value.ToString(" - dd/MM/yyyy") : "");
                }
                else
                {
                    return "No";
                }                
            }
        }
        

        /// <summary>
        /// Gets the ProductIsAwaitingRemoval value.
        /// </summary>
        public Boolean ProductIsAwaitingRemoval { get; set; }

        /// <summary>
        /// Gets the ProductCategoryId value.
        /// </summary>
        public String ProductCategoryId { get; set; }

        /// <summary>
        /// Gets the ProductCategoryCrmReference value.
        /// </summary>
        public String ProductCategoryCrmReference { get; set; }

        /// <summary>
        /// Gets the ProductCategoryDescription value.
        /// </summary>
        public String ProductCategoryDescription { get; set; }

        
        /// <summary>
        /// Gets the ProductSubCategoryId value.
        /// </summary>
        public String ProductSubCategoryId { get; set; }

        /// <summary>
        /// Gets the ProductSubCategoryCrmReference value.
        /// </summary>
        public String ProductSubCategoryCrmReference { get; set; }

        /// <summary>
        /// Gets the ProductSubCategoryDescription value.
        /// </summary>
        public String ProductSubCategoryDescription { get; set; }
        /// <summary>
        /// Gets the ProductTypeId value.
        /// </summary>
        public String ProductTypeId { get; set; }

        /// <summary>
        /// Gets/sets the ProductTypeCrmReference value.
        /// </summary>
        public String ProductTypeCrmReference { get; set; }

        /// <summary>
        /// Gets the PatientAddressId value.
        /// </summary>
        public String PatientAddressId { get; set; }

        /// <summary>
        /// Gets the PatientAddressTypeId value.
        /// </summary>
        public String PatientAddressTypeId { get; set; }

        /// <summary>
        /// Gets the PatientAddressTypeDescription value.
        /// </summary>
        public String PatientAddressTypeDescription { get; set; }

        /// <summary>
        /// Gets or sets the IsAwaitingAcceptance value.
        /// </summary>
        public Boolean IsAwaitingAcceptance { get; set; }
        
        /// <summary>
        /// Gets the product details that combine the product description with quantity, cases, volume, address and on hold details
        /// </summary>
        public String ProductDetails
        {
            get { 
                // Builds the description first, then the quantity, cases and volume segments in
                // that fixed order, then address and on hold. For example, "Feed X (Cases:4)
                // (Volume:1500) (Address:Home) (Product On Hold:False)". A null description adds
                // nothing.
                String productDetails="";
                productDetails = productDetails + this.ProductDescription;

                // Quantity, cases and volume are each skipped when null, zero or negative, so a
                // zero value never shows as "(Qty:0)".
                if (this.PlasticQuantity != null && this.PlasticQuantity > 0)
                {
                    productDetails = productDetails + " (Qty:" + this.PlasticQuantity.Value.ToString() +")";
                }

                if (this.FeedCasesPerMonth != null && this.FeedCasesPerMonth > 0)
                {
                    productDetails = productDetails + " (Cases:" + this.FeedCasesPerMonth.Value.ToString() +")";
                }

                if (this.FeedVolumePer24Hours != null && this.FeedVolumePer24Hours > 0)
                {
                    productDetails = productDetails + " (Volume:" + this.FeedVolumePer24Hours.Value.ToString() +")";
                }
                
                // Always appended, even when the address type description is null, which gives
                // "(Address:)".
                productDetails = productDetails + " (Address:" + this.PatientAddressTypeDescription  + ")";                
                // Boolean.ToString gives "True" or "False" here, not the "Yes"/"No" of
                // IsProductOnHoldAsString.
                productDetails = productDetails + " (Product On Hold:" + this.IsProductOnHold.ToString() + ")";

                return productDetails;
            }
        }

        /// <summary>
        /// Boolean value based on whether Product is On Hold or not
        /// </summary>
        public Boolean IsProductOnHold { get; set; }

        /// <summary>
        /// Gets/sets the PIPCode value.
        /// </summary>
        public String PIPCode { get; set; }

        /// <summary>
        /// Gets/sets the AdditionalPumpDeliveryReason value.
        /// </summary>
        public String AdditionalPumpDeliveryReason { get; set; }

        /// <summary>
        /// Gets/sets the OrderingMultiple value.
        /// </summary>
        public Int32? OrderingMultiple { get; set; }

        public Boolean IsHistoricalProduct { get; set; }

        /// <summary>
        /// Gets/sets the IsActiveProduct value.
        /// </summary>
        public Boolean IsActiveProduct { get; set; }

        /// <summary>
        /// Date the product was last delivered
        /// </summary>
        public DateTime? LastDeliveryDate { get; set; }

        /// <summary>
        /// Date the product is next estimated to be delivered
        /// </summary>
        public DateTime? NextEstimatedDeliveryDate { get; set; }

        /// <summary>
        /// Gets the Last Delivery Date in DD/MM/YYYY format as string
        /// </summary>
        public String LastDeliveryDateText
        {
            get
            {
                // Returns "-" rather than an empty string when no last delivery date is held, so
                // the display column is never blank.
                if(LastDeliveryDate == null)
                {
                    return "-";
                }
                else
                {
                    return this.LastDeliveryDate.Value.ToString("dd/MM/yyyy");
                }
            }
        }

        /// <summary>
        /// Gets the Next Delivery Date in DD/MM/YYYY format as string
        /// </summary>
        public String NextEstimatedDeliveryDateText
        {
            get
            {
                // Same "-" placeholder and culture-dependent date separator as
                // LastDeliveryDateText.
                if (NextEstimatedDeliveryDate == null)
                {
                    return "-";
                }
                else
                {
                    return this.NextEstimatedDeliveryDate.Value.ToString("dd/MM/yyyy");
                }
            }
        }

        /// <summary>
        /// Gets the PumpSerialNumberAsString for pump feeds value.
        /// checks if delivery required is true then returns Empty string as PumpSerialnumber wont have any value 
        /// checks if delivery required is false then returns the PumpSerialnumber value
        /// </summary>
        public String PumpSerialNumberAsString
        {
            // The result depends only on PumpIsDeliveryRequired. Null or true gives an empty
            // string, and false gives PumpSerialNumber, which may itself be null.
            get
            {
                String pumpSerialNumberAsString = String.Empty;

                // Null PumpIsDeliveryRequired is checked before reading Value, since Value on a
                // null Nullable throws InvalidOperationException.
                if (PumpIsDeliveryRequired != null)
                {
                    if (PumpIsDeliveryRequired.Value == true)
                    {
                        pumpSerialNumberAsString = String.Empty;
                    }
                }

                // This runs after the true branch, and the two branches are exclusive, so their
                // order does not change the result.
                if (PumpIsDeliveryRequired != null)
                {
                    if (PumpIsDeliveryRequired.Value == false)
                    {
                        pumpSerialNumberAsString = PumpSerialNumber;
                    }
                }

                return pumpSerialNumberAsString;
            }
        }
        public String IsPendingPumpUplift { get; set; } 

        ///<summary>
        ///Returns IsProductOnHoldasString as "Yes" or "No" when IsProductOnHold is true or false.
        /// </summary>
        public String IsProductOnHoldAsString
        {
            // Display form of IsProductOnHold: "Yes" when true, otherwise "No".
            get{
                   if (IsProductOnHold)
                       return "Yes";
                   else
                       return "No";
               }
        }

        public String LocationStatus { get; set; } 

        public String AwaitingCollection { get; set; }
    }
}
