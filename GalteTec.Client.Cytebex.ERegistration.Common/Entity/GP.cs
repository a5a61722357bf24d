/*
 * Holds a GP practice record and builds display strings from its address fields. Each of the three
 * read-only properties builds a new list from the current field values on every read and hands it
 * to UtilityHelper. Because they keep no state, they follow later changes to the fields. GPAddress
 * and GPDetails use the comma-delimited helper with its flag set to true. GPAddressLineFormatted
 * uses the generic helper with a newline delimiter.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Serialization covers the backing fields of the settable properties. The computed strings
    /// have no field and are rebuilt on read after deserializing.
    /// </summary>
    [Serializable]
    public class GP : EntityBase
    {
        //Table fields 
        public string GPId { get; set; }
        public string CrmReference { get; set; }
        public string GPPractice { get; set; }
        public string GPAddressLine1 { get; set; }
        public string GPAddressLine2 { get; set; }
        public string GPAddressLine3 { get; set; }
        public string GPAddressTown { get; set; }
        public string GPAddressPostcode { get; set; }
        public string GPTelephoneNumber { get; set; }
        public string GPEmailAddress { get; set; }
        public string GPAddress { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string>() { GPAddressLine1, GPAddressLine2, GPAddressLine3, GPAddressTown, GPAddressPostcode }, true); } }
        public string GPAddressLineFormatted { get { return UtilityHelper.ConvertListToGenericDelimited(new List<string>() { GPAddressLine1, GPAddressLine2, GPAddressLine3, GPAddressTown, GPAddressPostcode }, "\n"); } }
        public string GPDetails { get { return UtilityHelper.ConvertListToCommaDelimited(new List<string>() { GPPractice, GPAddressLine1, GPAddressTown, GPAddressPostcode }, true); } }



        public GP()
        {

        }
    }
}
