/*
 * Holds a product record and offers three lazily built strings for searching and display.
 * SearchText, ProductQuickDetails and ProductDescriptionLower each store their result in a private
 * field on first read and return that field afterwards. ProductDescription, ListNumber and
 * SupplierNumber should therefore be set before any of them is read. A cached value that is null
 * or empty is rebuilt on the next read.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class Product : EntityBase
    {
        /// <summary>
        /// Caches behind the three derived getters. An empty string counts as not yet built.
        /// </summary>
        private string searchText;
        private string productQuickDetails;
        private string productDescriptionLower;
        //Table fields 
        public string CrmReference { get; set; }
        public string ProductId { get; set; }
        public string ProductDescription { get; set; }
        public string SearchText
        {
            get
            {
                if (string.IsNullOrEmpty(searchText))
                {
                    // Passes description, list number and supplier number with a single-space
                    // delimiter to UtilityHelper, then lower-cases the result using the current
                    // culture.
                    searchText = UtilityHelper.ConvertListToGenericDelimited(new List<string>() { ProductDescription, ListNumber, SupplierNumber },
                        " ").ToLower();
                }
                return searchText;
            }
        }
        public string ProductQuickDetails
        {
            get
            {
                if (string.IsNullOrEmpty(productQuickDetails))
                {
                    // Uses the same three values as SearchText, but with " : " as the delimiter
                    // and the original casing kept.
                    productQuickDetails = UtilityHelper.ConvertListToGenericDelimited(new List<string>() { ProductDescription, ListNumber, SupplierNumber }, " : ");
                }
                return productQuickDetails;
            }
        }
        public string ProductDescriptionLower
        {
            get
            {
                if (string.IsNullOrEmpty(productDescriptionLower))
                {
                    // Lower-cases using the current culture; for example, "Pump Set" is cached as
                    // "pump set".
                    productDescriptionLower = ProductDescription.ToLower();
                }
                return productDescriptionLower;
            }
        }
        public bool IsCytebexProduct { get; set; }
        public string ListNumber { get; set; }
        public string SupplierNumber { get; set; }
        public int? CaseQuantity { get; set; }
        public decimal? SizeOfContainer { get; set; }
        public string ProductTypeId { get; set; }
        public string ProductTypeShortcode { get; set; }
        public string ProductCategoryId { get; set; }
        public string ProductCategoryDescription { get; set; }
        public string ProductSubCategoryId { get; set; }
        public string ProductSubCategoryDescription { get; set; }
        public bool IsAwaitingRemoval { get; set; }
        public int? OrderingMultiples { get; set; }
        public string Alternateproduct { get; set; }
        public string AlternateproductMessage { get; set; }
        public string EquivalentCytebexProductId { get; set; }

        public Product()
        {

        }
    }
}
