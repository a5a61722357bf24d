/*
 * Converts raw string values from CRM property data into nullable booleans and integers,
 * single-letter codes, or local record identifiers. The parsers fall back to a caller-supplied
 * default when the text is not understood. Most lookup methods trim and lowercase the input, then
 * find the first cached ListManager entry whose CrmReference equals it and return that entry's id.
 * GetHcpId asks UserDataProvider instead, and the SoldTo lookup also filters by trust. The class
 * holds no state of its own, and each string-returning method gives an empty string for missing or
 * unmatched input.
 */
using System;
using System.Linq;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;


namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CRM
{
    public static class CrmDataExchangeHelper
    {
        /// <summary>
        /// Accepts "1" or "true" as true and "0" or "false" as false, ignoring case and surrounding
        /// spaces; for example " TRUE " becomes "true" and returns true, while "yes" with a default
        /// of false returns false and with no default returns null.
        /// </summary>
        public static bool? GetBooleanValue(string propertyValue, bool? defaultValue)
        {
            // The guard keeps Trim from being called on null; a null or empty value then fails
            // every comparison and falls through to the default.
            if (!string.IsNullOrEmpty(propertyValue))
                propertyValue = propertyValue.Trim().ToLower();
            if (propertyValue == "1" || propertyValue == "true")
                return true;

            if (propertyValue == "0" || propertyValue == "false")
                return false;
            if (defaultValue.HasValue)
                return defaultValue.Value;

            return null;
        }

        /// <summary>
        /// Trims, then parses with int.TryParse; " 42 " gives 42, while "4.2", "abc" or a value
        /// beyond int range such as "99999999999" fail to parse and give the default, or null when
        /// there is none.
        /// </summary>
        public static int? GetIntegerValue(string propertyValue, int? defaultValue)
        {
            if (!string.IsNullOrEmpty(propertyValue))
                propertyValue = propertyValue.Trim();

            var val = 0;
            if (!string.IsNullOrEmpty(propertyValue) && int.TryParse(propertyValue, out val))
                return val;
            if (defaultValue.HasValue)
                return defaultValue.Value;

            return null;
        }

        /// <summary>
        /// Compares the raw value exactly with no trimming, so " 1" gives "". The consent list must
        /// contain entries with the PATIENT and CARER shortcodes, because FirstOrDefault's result
        /// is read directly.
        /// </summary>
        public static string GetFieldConsentObtainedId(string propertyValue)
        {
            if (propertyValue == "1")
                return ListManager.ConsentObtainedList.Values.Where(p => p.ConsentObtainedShortcode == "PATIENT").FirstOrDefault().ConsentObtainedId;
            if (propertyValue == "2")
                return ListManager.ConsentObtainedList.Values.Where(p => p.ConsentObtainedShortcode == "CARER").FirstOrDefault().ConsentObtainedId;
            return "";
        }

        /// <summary>
        /// Lowercases but does not trim, so "False" gives "A" and "TRUE" gives "P", while " true"
        /// or any other text gives "".
        /// </summary>
        public static string GetFieldAdultPaediatric(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.ToLower();
            if (propertyValue == "false")
                return "A";
            if (propertyValue == "true")
                return "P";
            return "";
        }

        /// <summary>
        /// Only the exact strings "1" and "2" map, to "M" and "F"; null, empty or any other value
        /// gives "".
        /// </summary>
        public static string GetFieldGender(string propertyValue)
        {
            if (propertyValue == "1")
                return "M";
            if (propertyValue == "2")
                return "F";
            return "";
        }

        /// <summary>
        /// Matching uses ordinal equality against the trimmed, lowercased input, so CrmReference
        /// values in the list must be stored in lowercase to ever match; " MR " is searched as
        /// "mr". The Count check makes sure FirstOrDefault returns an entry before its id is read.
        /// </summary>
        public static string GetFieldTitleId(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();
            if (ListManager.SalutationList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.SalutationList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().SalutationId;
            return "";
        }

        /// <summary>
        /// Same trim, lowercase and match steps as the salutation lookup, applied to the carer type
        /// list.
        /// </summary>
        public static string GetFieldCareRelationshipTypeId(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();
            if (ListManager.CarerTypeList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.CarerTypeList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().CarerTypeId;
            return "";
        }


        /// <summary>
        /// Unlike the other lookups, the value is neither trimmed nor lowercased, and missing input
        /// is replaced with reference "1" so that a lookup is still made; "" results only when no
        /// entry carries the reference.
        /// </summary>
        public static string GetFieldContactMethodId(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                propertyValue = "1";
            if (ListManager.ContactMethodList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.ContactMethodList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().ContactMethodId;
            return "";
        }

        /// <summary>
        /// Empty input returns "" before any list is searched; otherwise the lowercased, trimmed
        /// value must equal a language entry's CrmReference exactly.
        /// </summary>
        public static string GetFieldLanguageId(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();
            if (ListManager.LanguageList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.LanguageList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().LanguageId;
            return "";
        }

        public static string GetFieldAnaId(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();
            if (ListManager.ANAList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.ANAList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().ANAId;
            return "";
        }

        /// <summary>
        /// Dispensing options follow the same rule: a value with no matching CrmReference gives ""
        /// rather than null.
        /// </summary>
        public static string GetFieldDispensingOptionId(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();
            if (ListManager.DispensingOptionList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.DispensingOptionList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().DispensingOptionId;
            return "";
        }

        public static string GetFieldScheduleDeliveryOptionId(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();
            if (ListManager.DeliveryOptionList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.DeliveryOptionList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().DeliveryOptionId;
            return "";
        }

        public static string GetFieldPatientStatusId(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();
            if (ListManager.PatientStatusList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.PatientStatusList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().PatientStatusId;
            return "";
        }

        /// <summary>
        /// Product references are matched after trimming and lowercasing, so references differing
        /// only in case or outer spaces resolve to the same product.
        /// </summary>
        public static string GetFieldProductId(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();
            if (ListManager.ProductList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.ProductList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().ProductId;
            return "";
        }

        public static string GetFieldProductFrequencyTypeId(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();
            if (ListManager.ProductFrequencyTypeList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.ProductFrequencyTypeList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().ProductFrequencyTypeId;
            return "";
        }

        public static string GetFieldGPId(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();
            if (ListManager.GPList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.GPList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().GPId;
            return "";
        }

        /// <summary>
        /// The propertyName argument is not used. The lowercased value is passed to
        /// UserSearchUserId with an empty second argument, and a null result is turned into "".
        /// </summary>
        public static string GetHcpId(string propertyName, string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";

            propertyValue = propertyValue.Trim().ToLower();
            var user = UserDataProvider.UserSearchUserId(propertyValue, "");
            if (string.IsNullOrEmpty(user))
            {
                return "";
            }
            return user;
        }

        /// <summary>
        /// Country lookup uses the same pattern; when several entries share a reference, the first
        /// one in the list's value order wins.
        /// </summary>
        public static string GetFieldCountryId(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();
            if (ListManager.CountryList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.CountryList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().CountryId;
            return "";
        }

        /// <summary>
        /// The propertyName argument is not used; the trust is found by CrmReference alone.
        /// </summary>
        public static string GetFieldTrustId(string propertyName, string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();

            if (ListManager.TrustList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.TrustList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().TrustId;

            return "";
        }

        public static string GetFieldHospitalId(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();
            if (ListManager.HospitalList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.HospitalList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().HospitalId;
            return "";
        }

        /// <summary>
        /// The first pass matches both the lowercased reference and trustId; trustId is compared
        /// exactly as given, so it must be in the same form as the stored TrustId.
        /// </summary>
        public static string GetFieldSoldToId(string propertyValue, string trustId, bool isFeed)
        {
            if (string.IsNullOrEmpty(propertyValue))
                return "";
            propertyValue = propertyValue.Trim().ToLower();
            if (ListManager.SoldToList.Values.Where(p => p.CrmReference == propertyValue && p.TrustId == trustId).Count() > 0)
                return ListManager.SoldToList.Values.Where(p => p.CrmReference == propertyValue && p.TrustId == trustId).FirstOrDefault().SoldToId;

            //Can lookup a Default SoldToId if adding from the Cytebex Feed.
            if (isFeed && ListManager.CytebexFeedSoldToList.Values.Where(p => p.CrmReference == propertyValue).Count() > 0)
                return ListManager.CytebexFeedSoldToList.Values.Where(p => p.CrmReference == propertyValue).FirstOrDefault().SoldToId;

            // Reached when nothing matches the reference and trust together, and either isFeed is
            // false or the feed list has no entry for the reference either.
            return "";
        }
    }
}
