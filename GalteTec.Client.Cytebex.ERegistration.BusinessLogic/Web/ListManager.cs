/*
 * Keeps process-wide copies of lookup data from LookupDataProvider, LookupManagement and
 * WebManagement in static fields, so repeated reads are served from memory. Most properties load
 * their backing field on the first read that finds it null and then return that same instance;
 * Refresh methods build a new collection and replace the field, and RefreshAll reloads a large
 * subset in one pass. Some refreshes attach the results of further queries to the loaded objects,
 * such as trusts, letters, message boards and user guides. The remaining members filter the cached
 * lists in memory, compute a feed case count, and email error notices to cached contacts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web {
    /// <summary>
    /// This class holds all static properties.<br />
    /// This reduces the number of requests to the database by holding a local reference and loading it only when required.<br />
    /// This also loads most of the frequently used data on application first start.
    /// </summary>
    public static class ListManager {
        /// <summary>
        /// Cached product type ids for the FEED, PLASTIC, ANCILLARY and PUMP shortcodes, filled on
        /// first read by the properties below. A null or empty value means not yet resolved. No
        /// method in this class clears them, so RefreshAll or a product type reload leaves the
        /// previously resolved ids in place.
        /// </summary>
        private static string productTypeIdFeed;
        private static string productTypeIdPlastic;
        private static string productTypeIdAncillary;
        private static string productTypeIdPump;

        /// <summary>
        /// Runs once, before the first use of any ListManager member, and only loads the system
        /// configuration; every other list loads lazily or through RefreshAll. The catch hands the
        /// failure to ExceptionHandler and continues, because an exception escaping a static
        /// constructor would make every later access to the class throw
        /// TypeInitializationException.
        /// </summary>
        static ListManager() {
            try {
                RefreshSystemConfiguration();
            } catch (Exception ex) {
                ExceptionHandler.ProcessException(ex);
            }
        }


        public static string ProductTypeIdFeed {
            get {
                if (String.IsNullOrEmpty(productTypeIdFeed)) {
                    // ProductTypeEnum.FEED.ToString() yields the enum member name, which is
                    // compared with each type's shortcode; the first match in dictionary
                    // enumeration order wins. If no type matches, FirstOrDefault returns null and
                    // reading ProductTypeId throws NullReferenceException. Reading ProductTypeList
                    // here also loads that list on first use.
                    productTypeIdFeed = ProductTypeList.Values.Where(p => p.ProductTypeShortcode == ProductTypeEnum.FEED.ToString()).FirstOrDefault().ProductTypeId;
                }
                return productTypeIdFeed;
            }
        }
        public static string ProductTypeIdPlastic {
            get {
                if (String.IsNullOrEmpty(productTypeIdPlastic)) {
                    // Same resolution as ProductTypeIdFeed, keyed on the PLASTIC shortcode. A
                    // matched type whose id is empty is looked up again on every read, because the
                    // emptiness check cannot tell it apart from an unresolved value.
                    productTypeIdPlastic = ProductTypeList.Values.Where(p => p.ProductTypeShortcode == ProductTypeEnum.PLASTIC.ToString()).FirstOrDefault().ProductTypeId;
                }
                return productTypeIdPlastic;
            }
        }
        public static string ProductTypeIdAncillary {
            get {
                if (String.IsNullOrEmpty(productTypeIdAncillary)) {
                    // Resolved once from the ANCILLARY shortcode. As with the other three ids, a
                    // missing shortcode makes this getter throw NullReferenceException instead of
                    // returning null.
                    productTypeIdAncillary = ProductTypeList.Values.Where(p => p.ProductTypeShortcode == ProductTypeEnum.ANCILLARY.ToString()).FirstOrDefault().ProductTypeId;
                }
                return productTypeIdAncillary;
            }
        }
        public static string ProductTypeIdPump {
            get {
                if (String.IsNullOrEmpty(productTypeIdPump)) {
                    // Resolved from the PUMP shortcode and kept in productTypeIdPump after the
                    // first successful read, for the life of the process.
                    productTypeIdPump = ProductTypeList.Values.Where(p => p.ProductTypeShortcode == ProductTypeEnum.PUMP.ToString()).FirstOrDefault().ProductTypeId;
                }
                return productTypeIdPump;
            }
        }

        /// <summary>
        /// Returns how many cases of the product cover thirty days at the given daily volume. It
        /// returns 0 when the id is not in ProductList or when vol24hours is zero or negative. The
        /// daily volume is first rounded up to a whole number of containers, then multiplied by 30
        /// and divided by the container size, then divided by the case quantity and rounded up. A
        /// CaseQuantity of zero makes the division below throw DivideByZeroException, and so does a
        /// SizeOfContainer of zero.
        /// </summary>
        public static int GetFeedCase(string productId, int vol24hours) {
            int feedCase = 0;
            if (ProductList.ContainsKey(productId) && vol24hours > 0) {
                Product product = ProductList[productId];
                decimal containerSize = (decimal)product.SizeOfContainer;
                decimal casePack = (decimal)product.CaseQuantity;
                // The int is converted to decimal so that all later arithmetic is exact decimal
                // arithmetic, with no integer truncation.
                decimal vol24Hours = Convert.ToDecimal(vol24hours.ToString());
                decimal daystoOrder = Math.Abs(containerSize % vol24Hours);
                // When the daily volume is not a whole number of containers, it is rounded up to
                // one. Below one container it becomes exactly one container; otherwise the
                // remainder is topped up to the next multiple. Example: with container 500 and
                // volume 1200, the remainder is 200, so the volume becomes 1200 + (500 - 200) =
                // 1500, three containers. A volume of 300 becomes 500.
                if (vol24Hours % containerSize != 0) {
                    if (vol24Hours < containerSize) {
                        daystoOrder = containerSize % vol24Hours;
                        vol24Hours = containerSize;
                    } else {
                        daystoOrder = vol24Hours % containerSize;
                        vol24Hours = vol24Hours + (containerSize - daystoOrder);
                    }

                }

                decimal daysConsumption = vol24Hours / containerSize;
                // Containers needed for 30 days at the rounded daily volume. With a volume of 1500
                // and a container of 500, this is 1500 * 30 / 500 = 90. Because of the rounding
                // above, this is always a whole number.
                daysConsumption = (vol24Hours * 30) / containerSize;
                // Cases needed: with a case quantity of 12, this is 90 / 12 = 7.5.
                decimal plasticsInCase = daysConsumption / casePack;
                // A fractional case count is raised to the next whole number. Adding .5 pushes any
                // fraction past the halfway point, so Math.Round lands on the next integer: 7.5
                // becomes Math.Round(8.0) = 8, and 7.1 becomes Math.Round(7.6) = 8. Exact counts
                // such as 96 / 12 = 8 skip this step.
                if ((Math.Floor(plasticsInCase) < daysConsumption / casePack)) {
                    plasticsInCase = Math.Round(plasticsInCase + decimal.Parse(".5"));
                }
                // The whole-number decimal is converted to int through its string form, using the
                // current culture's formatting and parsing.
                feedCase = int.Parse(plasticsInCase.ToString());
            }
            return feedCase;
        }

        /// <summary>
        /// Refreshes all the lists. To be used when application pool needs restart for code changes by developer.
        /// </summary>
        public static void RefreshAll() {
            // Reloads the configuration and most lists eagerly, in this order. The first exception
            // that reaches the catch is logged and rethrown, so lists reloaded before it hold new
            // data and later ones keep their old values. RefreshInvoiceAddressList,
            // RefreshSoldToList, RefreshTrustsList and RefreshNotificationContactsList catch and
            // log their own errors, so their failures do not stop the sequence. PharmacyList,
            // MessageBoardList, ProductAllList, PatientTypeList, the system API call lists, the
            // WebManagement-backed lists and the DataTable lists are not touched here.
            try {
                RefreshSystemConfiguration();
                RefreshContractList();
                RefreshHospitalList();
                RefreshGPList();
                RefreshGPContactList();
                // NotifyAdmin has no recipients until this step, or a direct call to the same
                // method, has run, because the static constructor does not load them.
                RefreshNotificationContactsList();
                // Replaces gpTrustList with the same GPTrustSearch result that the GPTrustList
                // getter loads on first read.
                RefreshGPTrustList();
                activeStatusList = LookupDataProvider.ActiveStatusSearch();
                // These direct loads are superseded later in this method. RefreshAddressTypesList
                // reloads addressTypeList through LookupManagement. RefreshLettersList reloads
                // letterList with active letters and their trust ids, and RefreshLetterTagsList
                // reloads letterTagList. Callers see those later values.
                addressTypeList = LookupDataProvider.AddressTypeSearch(true);
                // Unlike the ANAList getter, which sets IsActive = true, this passes a default
                // ANASearch.
                anaList = LookupDataProvider.ANASearch(new ANASearch());
                carerTypeList = LookupDataProvider.CarerTypeSearch();
                consentObtainedList = LookupDataProvider.ConsentObtainedSearch();
                contactMethodList = LookupDataProvider.ContactMethodSearch();
                countryList = LookupDataProvider.CountrySearch();
                deliveryOptionList = LookupDataProvider.DeliveryOptionSearch();
                deliveryOptionAllList = LookupDataProvider.DeliveryOptionAllSearch();
                // dispensingOptionList, jobTitleList and languageList are loaded here from
                // LookupDataProvider. Their own refresh methods, RefreshDispensingOptionsList,
                // RefreshJobTitlesList and RefreshLanguagesList, use LookupManagement instead.
                dispensingOptionList = LookupDataProvider.DispensingOptionSearch(true);
                // This is loaded before RefreshTrustsList further down. That method reads
                // FavouriteTypeList to find the UNAVAILABLE and FAVOURITE type ids, so the trust
                // reload uses these fresh favourite types.
                favouriteTypeList = LookupDataProvider.FavouriteTypeSearch();
                fileFormatList = LookupDataProvider.FileFormatSearch();
                jobTitleList = LookupDataProvider.JobTitleSearch(true);
                languageList = LookupDataProvider.LanguageSearch(true);
                letterList = LookupDataProvider.LetterSearch(new LetterSearch());
                letterTagList = LookupDataProvider.LetterTagSearch();
                patientStatusList = LookupDataProvider.PatientStatusSearch();
                patientSubmissionStatusList = LookupDataProvider.PatientSubmissionStatusSearch();
                userSubmissionStatusList = LookupDataProvider.UserSubmissionStatusSearch();
                productCategoryList = LookupDataProvider.ProductCategorySearch();
                productFrequencyTypeList = LookupDataProvider.ProductFrequencyTypeSearch();
                // Like the ProductList getter and RefreshProductList, this loads active products
                // only.
                productList = LookupDataProvider.ProductSearch(new ProductSearch() { IsActive = true });
                productSubCategoryList = LookupDataProvider.ProductSubCategorySearch();
                // Replacing productTypeList does not clear the cached ProductTypeId fields, which
                // keep the ids resolved from the earlier list.
                productTypeList = LookupDataProvider.ProductTypeSearch();
                roleList = LookupDataProvider.RoleSearch();
                salutationList = LookupDataProvider.SalutationSearch();
                userSecurityQuestionList = LookupDataProvider.UserSecurityQuestionSearch();
                feedingMethodList = LookupDataProvider.FeedingMethodSearch();
                deliveryCourierList = LookupDataProvider.DeliveryCourierSearch();
                emailValidationRegExList = LookupDataProvider.EmailAddressValidationRegExSearch();
                patientDataComparisonConfigList = LookupDataProvider.PatientDataComparisonConfigSearch();
                patientWelPackPreferenceList = LookupDataProvider.PatientWelPackPreferenceSearch();
                // These two calls replace both invoice address dictionaries and both sold-to
                // dictionaries.
                RefreshInvoiceAddressList();
                RefreshSoldToList();
                RefreshAddressTypesList();
                RefreshLettersList();
                RefreshLetterTagsList();
                RefreshNurseFormTypesList();
                RefreshNurseManagersList();
                // Runs after the invoice address, sold-to and favourite type reloads. It does not
                // read the invoice address or sold-to lists; it rebuilds each trust's invoice
                // addresses and sold-to entries from separate queries of its own.
                RefreshTrustsList();
                RefreshUserGuidesList();
                RefreshUserGuidesFolderList();
                RefreshSystemQuickTipsList();

            } catch (Exception ex) {
                ExceptionHandler.ProcessException(ex);
                // throw; rethrows the original exception with its stack trace after logging, so
                // callers learn that the reload did not finish.
                throw;
            }
        }
        /// <summary>
        /// Gets the system configuration values.
        /// </summary>
        public static void RefreshSystemConfiguration() {
            // Stores the result in ConfigurationHelper rather than in a field of this class. Both
            // the static constructor and RefreshAll go through this method.
            ConfigurationHelper.CurrentSystemConfiguration = LookupDataProvider.SystemConfigurationGet();
        }

        private static Dictionary<string, string> systemApiCallEntityTypeIdList;
        /// <summary>
        /// Maps each SystemApiCallEntityTypeShortcode to its SystemApiCallEntityTypeId, built once
        /// from SystemApiCallEntityTypeList, which is loaded if needed. Duplicate shortcodes do not
        /// throw, because the indexer assignment keeps the last one enumerated. The map is built in
        /// a local and assigned only when complete. Nothing in this class resets it, so it does not
        /// follow later changes to the source list.
        /// </summary>
        public static Dictionary<string, string> SystemApiCallEntityTypeIdList {
            get {
                if (systemApiCallEntityTypeIdList == null) {
                    Dictionary<string, string> entityTypeIdTempList = new Dictionary<string, string>();
                    foreach (SystemApiCallEntityType systemApiCallEntityType in SystemApiCallEntityTypeList.Values) {
                        entityTypeIdTempList[systemApiCallEntityType.SystemApiCallEntityTypeShortcode] = systemApiCallEntityType.SystemApiCallEntityTypeId;
                    }
                    systemApiCallEntityTypeIdList = entityTypeIdTempList;
                }
                return systemApiCallEntityTypeIdList;
            }
        }

        private static Dictionary<string, string> systemApiCallTypeIdList;
        /// <summary>
        /// Same shortcode-to-id construction as SystemApiCallEntityTypeIdList, over
        /// SystemApiCallTypeList. If two call types share one shortcode, only the id of the later
        /// one stays in this map.
        /// </summary>
        public static Dictionary<string, string> SystemApiCallTypeIdList {
            get {
                if (systemApiCallTypeIdList == null) {
                    Dictionary<string, string> callTypeIdTempList = new Dictionary<string, string>();
                    foreach (SystemApiCallType systemApiCallType in SystemApiCallTypeList.Values) {
                        callTypeIdTempList[systemApiCallType.SystemApiCallTypeShortcode] = systemApiCallType.SystemApiCallTypeId;
                    }
                    systemApiCallTypeIdList = callTypeIdTempList;
                }
                return systemApiCallTypeIdList;
            }
        }

        private static Dictionary<string, Contract> contractList;
        /// <summary>
        /// Lazy-load pattern used by most properties below. The first read that finds the field
        /// null loads it, later reads return the same dictionary instance, and a Refresh method
        /// replaces the instance. Callers therefore hold the shared cached dictionary itself, and
        /// any change one caller makes to it is seen by every other caller. If the load returns
        /// null, the next read tries again.
        /// </summary>
        public static Dictionary<string, Contract> ContractList {
            get {
                if (contractList == null) {
                    RefreshContractList();
                }
                return ListManager.contractList;
            }
        }

        /// <summary>
        /// Reloads Contracts list from the database.
        /// </summary>
        public static void RefreshContractList() {
            // Assigns the provider's dictionary directly, so readers see the new list only once
            // the search has completed.
            contractList = LookupDataProvider.ContractSearch();
        }

        private static Dictionary<string, SystemApiCallEntityType> systemApiCallEntityTypeList;
        public static Dictionary<string, SystemApiCallEntityType> SystemApiCallEntityTypeList {
            get {
                if (systemApiCallEntityTypeList == null) {
                    // Loaded on first read only. No method in this class reloads this list,
                    // SystemApiCallTypeList or SystemNotificationTypeList.
                    systemApiCallEntityTypeList = LookupDataProvider.SystemApiCallEntityTypeSearch();
                }
                return ListManager.systemApiCallEntityTypeList;
            }
        }

        private static Dictionary<string, SystemApiCallType> systemApiCallTypeList;
        public static Dictionary<string, SystemApiCallType> SystemApiCallTypeList {
            get {
                if (systemApiCallTypeList == null) {
                    systemApiCallTypeList = LookupDataProvider.SystemApiCallTypeSearch();
                }
                return ListManager.systemApiCallTypeList;
            }
        }

        private static Dictionary<string, SystemNotificationType> systemNotificationTypeList;
        public static Dictionary<string, SystemNotificationType> SystemNotificationTypeList {
            get {
                if (systemNotificationTypeList == null) {
                    systemNotificationTypeList = LookupDataProvider.SystemNotificationTypeSearch();
                }
                return ListManager.systemNotificationTypeList;
            }
        }

        private static Dictionary<string, GP> gpList;
        /// <summary>
        /// Backs SearchGPs, which filters this cached dictionary in memory instead of querying
        /// again. RefreshAll reloads it through RefreshGPList.
        /// </summary>
        public static Dictionary<string, GP> GPList {
            get {
                if (gpList == null) {
                    RefreshGPList();
                }
                return ListManager.gpList;
            }
        }

        /// <summary>
        /// Reloads GPs list from the database.
        /// </summary>
        public static void RefreshGPList() {
            gpList = LookupDataProvider.GPSearch(new GPSearch());
        }
		
		/// <summary>
		/// Writes the gpTrustList field declared further down, next to the GPTrustList getter that
		/// loads it lazily from the same search.
		/// </summary>
		public static void RefreshGPTrustList() {
            gpTrustList = LookupDataProvider.GPTrustSearch();
        }

        private static Dictionary<string, Pharmacy> pharmacyList;
        /// <summary>
        /// Backs SearchPharmacys. RefreshAll does not reload it, so after first use it changes only
        /// through RefreshPharmacyList.
        /// </summary>
        public static Dictionary<string, Pharmacy> PharmacyList {
            get {
                if (pharmacyList == null) {
                    RefreshPharmacyList();
                }
                return ListManager.pharmacyList;
            }
        }

        /// <summary>
        /// Reloads Pharmacys list from the database.
        /// </summary>
        public static void RefreshPharmacyList() {
            pharmacyList = LookupDataProvider.PharmacySearch(new PharmacySearch());
        }

        private static Dictionary<string, GPContact> gpContactList;
        public static Dictionary<string, GPContact> GPContactList {
            get {
                if (gpContactList == null) {
                    RefreshGPContactList();
                }
                return ListManager.gpContactList;
            }
        }

        /// <summary>
        /// Reloads GP Contacts list from the database.
        /// </summary>
        public static void RefreshGPContactList() {
            // GP contacts are loaded with a GPSearch instance. SearchGPContacts later filters this
            // dictionary in memory.
            gpContactList = LookupDataProvider.GPContactSearch(new GPSearch());
        }

        private static Dictionary<string, NurseManager> nurseManagerList;
        public static Dictionary<string, NurseManager> NurseManagerList {
            get {
                if (nurseManagerList == null) {
                    RefreshNurseManagersList();
                }
                return ListManager.nurseManagerList;
            }
        }

        /// <summary>
        /// Refreshes the nurse managers list.
        /// </summary>
        public static void RefreshNurseManagersList() {
            // Load all the nurse managers data that is active
            nurseManagerList = LookupDataProvider.NurseManagerSearch(new NurseManagerSearch() { IsActive = true });
        }


        private static Dictionary<string, MessageBoard> messageBoardList;
        /// <summary>
        /// Loaded only on first read or by RefreshMessageBoardsList; RefreshAll leaves it alone.
        /// </summary>
        public static Dictionary<string, MessageBoard> MessageBoardList {
            get {
                if (messageBoardList == null) {
                    RefreshMessageBoardsList();
                }
                return ListManager.messageBoardList;
            }
        }

        /// <summary>
        /// Reloads Message Boards list from the database.
        /// </summary>
        public static void RefreshMessageBoardsList() {
            // Builds the boards in a local dictionary and fills each board's TrustIds before
            // publishing it at the end. Readers therefore keep the previous list, with complete
            // trust ids, during the reload. One trust query runs per board.
            Dictionary<string, MessageBoard> messageBoardTempList = LookupDataProvider.MessageBoardSearch();
            foreach (MessageBoard messageBoard in messageBoardTempList.Values) {
                try {
                    // Reads the TrustId column of the first table returned for this board and
                    // contract. A failure for one board is logged and skipped, and the other
                    // boards are still processed. The failed board stays in the list with any
                    // trust ids added before the error.
                    DataSet trustFavourite = LookupDataProvider.MessageBoardTrustSearch(messageBoard.MessageBoardId, messageBoard.ContractId, true);
                    foreach (DataRow trustId in trustFavourite.Tables[0].Rows) {
                        messageBoard.TrustIds.Add(trustId["TrustId"].ToString());
                    }
                } catch (Exception ex) {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            // Published only after every board has been processed. If MessageBoardSearch itself
            // throws, the exception propagates and the old list stays.
            messageBoardList = messageBoardTempList;
        }
		
		/// <summary>
		/// If RefreshTrustsList fails, it logs the error and leaves this field as it was. On first
		/// use the getter can therefore return null, and each later read retries the whole reload.
		/// </summary>
		private static Dictionary<string, Trust> trustList;
        /// <summary>
        /// Gets the trusts list.
        /// </summary>
        public static Dictionary<string, Trust> TrustList {
            get {
                if (trustList == null) {
                    RefreshTrustsList();
                }
                return ListManager.trustList;
            }
        }

        private static Dictionary<string, AddressType> addressTypeList;
        /// <summary>
        /// Loaded through RefreshAddressTypesList, which is
        /// LookupManagement.AddressTypeSearch(true), the same source RefreshAll ends with.
        /// </summary>
        public static Dictionary<string, AddressType> AddressTypeList {
            get {
                if (addressTypeList == null) {
                    RefreshAddressTypesList();
                }
                return ListManager.addressTypeList;
            }
        }

        private static Dictionary<string, MaintainTask> maintTaskList;
        /// <summary>
        /// This list and the next four (out of office, holiday, SMS and HCP) come from
        /// WebManagement. Each loads only on first read or through its own Refresh method; none is
        /// part of RefreshAll.
        /// </summary>
        public static Dictionary<string, MaintainTask> MaintTaskList {
            get {
                if (maintTaskList == null) {
                    RefreshMaintTaskList();
                }
                return ListManager.maintTaskList;
            }
        }
        private static Dictionary<string, OutofOfficeData> outofOfficeList;
        public static Dictionary<string, OutofOfficeData> OutofOfficeList {
            get {
                if (outofOfficeList == null) {
                    RefreshOutofOfficeList();
                }
                return ListManager.outofOfficeList;
            }
        }
        private static Dictionary<string, HolidayData> holidayList;
        public static Dictionary<string, HolidayData> HolidayList {
            get {
                if (holidayList == null) {
                    RefreshHolidayList();
                }
                return ListManager.holidayList;
            }
        }
        private static Dictionary<string, SMSDet> smsList;
        public static Dictionary<string, SMSDet> SMSList {
            get {
                if (smsList == null) {
                    RefreshSMSList();
                }
                return ListManager.smsList;
            }
        }
        private static Dictionary<string, HCPData> hcpDataList;
        public static Dictionary<string, HCPData> HCPDataList {
            get {
                if (hcpDataList == null) {
                    RefreshHCPDataList();
                }
                return ListManager.hcpDataList;
            }
        }
        private static Dictionary<string, ActiveStatus> activeStatusList;
        /// <summary>
        /// Reloaded by RefreshAll; otherwise loaded once, on first read.
        /// </summary>
        public static Dictionary<string, ActiveStatus> ActiveStatusList {
            get {
                if (activeStatusList == null) {
                    activeStatusList = LookupDataProvider.ActiveStatusSearch();
                }
                return ListManager.activeStatusList;
            }
        }

        private static Dictionary<string, CarerType> carerTypeList;
        public static Dictionary<string, CarerType> CarerTypeList {
            get {
                if (carerTypeList == null) {
                    carerTypeList = LookupDataProvider.CarerTypeSearch();
                }
                return ListManager.carerTypeList;
            }
        }
		
		 private static Dictionary<string, GPTrust> gpTrustList;
        /// <summary>
        /// Loaded lazily here or replaced by RefreshGPTrustList, which RefreshAll calls. Both use
        /// GPTrustSearch with no arguments.
        /// </summary>
        public static Dictionary<string, GPTrust> GPTrustList {
            get {
                if (gpTrustList == null) {
                    gpTrustList = LookupDataProvider.GPTrustSearch();
                }
                return ListManager.gpTrustList;
            }
        }


        private static Dictionary<string, ConsentObtained> consentObtainedList;
        public static Dictionary<string, ConsentObtained> ConsentObtainedList {
            get {
                if (consentObtainedList == null) {
                    consentObtainedList = LookupDataProvider.ConsentObtainedSearch();
                }
                return ListManager.consentObtainedList;
            }
        }

        private static Dictionary<string, ContactMethod> contactMethodList;
        public static Dictionary<string, ContactMethod> ContactMethodList {
            get {
                if (contactMethodList == null) {
                    contactMethodList = LookupDataProvider.ContactMethodSearch();
                }
                return ListManager.contactMethodList;
            }
        }

        private static Dictionary<string, PatientWelPackPreference> patientWelPackPreferenceList;
        public static Dictionary<string, PatientWelPackPreference> PatientWelPackPreferenceList {
            get {
                if (patientWelPackPreferenceList == null) {
                    patientWelPackPreferenceList = LookupDataProvider.PatientWelPackPreferenceSearch();
                }
                return ListManager.patientWelPackPreferenceList;
            }
        }

        private static Dictionary<string, Country> countryList;
        public static Dictionary<string, Country> CountryList {
            get {
                if (countryList == null) {
                    countryList = LookupDataProvider.CountrySearch();
                }
                return ListManager.countryList;
            }
        }

        private static Dictionary<string, FileFormat> fileFormatList;
        public static Dictionary<string, FileFormat> FileFormatList {
            get {
                if (fileFormatList == null) {
                    fileFormatList = LookupDataProvider.FileFormatSearch();
                }
                return ListManager.fileFormatList;
            }
        }

        private static Dictionary<string, DeliveryOption> deliveryOptionList;
        /// <summary>
        /// DeliveryOptionList and DeliveryOptionAllList come from two different searches and are
        /// cached separately. RefreshDeliveryOptionList and RefreshAll reload them together.
        /// </summary>
        public static Dictionary<string, DeliveryOption> DeliveryOptionList {
            get {
                if (deliveryOptionList == null) {
                    deliveryOptionList = LookupDataProvider.DeliveryOptionSearch();
                }
                return ListManager.deliveryOptionList;
            }
        }

        private static Dictionary<string, DeliveryOption> deliveryOptionAllList;
        public static Dictionary<string, DeliveryOption> DeliveryOptionAllList {
            get {
                if (deliveryOptionAllList == null) {
                    deliveryOptionAllList = LookupDataProvider.DeliveryOptionAllSearch();
                }
                return ListManager.deliveryOptionAllList;
            }
        }

        private static Dictionary<string, NurseFormPriorityType> nurseFormPriorityTypeList;
        /// <summary>
        /// NurseFormPriorityTypeList and PatientTypeList load only on first read; no method in this
        /// class reloads them.
        /// </summary>
        public static Dictionary<string, NurseFormPriorityType> NurseFormPriorityTypeList {
            get {
                if (nurseFormPriorityTypeList == null) {
                    nurseFormPriorityTypeList = LookupDataProvider.NurseFormPriorityTypeSearch();
                }
                return ListManager.nurseFormPriorityTypeList;
            }
        }

        private static Dictionary<string, PatientType> patientTypeList;
        public static Dictionary<string, PatientType> PatientTypeList {
            get {
                if (patientTypeList == null) {
                    patientTypeList = LookupDataProvider.PatientTypeSearch();
                }
                return ListManager.patientTypeList;
            }
        }
        private static Dictionary<string, Hospital> hospitalList;
        /// <summary>
        /// Reloaded by RefreshAll through RefreshHospitalList. SearchHospitals filters it in
        /// memory.
        /// </summary>
        public static Dictionary<string, Hospital> HospitalList {
            get {
                if (hospitalList == null) {
                    RefreshHospitalList();
                }
                return hospitalList;
            }
        }
        /// <summary>
        /// Refreshes the Hospitals list.
        /// </summary>
        public static void RefreshHospitalList() {
            hospitalList = LookupDataProvider.HospitalSearch(new HospitalSearch());
        }

        private static Dictionary<string, DispensingOption> dispensingOptionList;
        public static Dictionary<string, DispensingOption> DispensingOptionList {
            get {
                if (dispensingOptionList == null) {
                    dispensingOptionList = LookupDataProvider.DispensingOptionSearch(true);
                }
                return ListManager.dispensingOptionList;
            }
        }

        private static Dictionary<string, FavouriteType> favouriteTypeList;
        public static Dictionary<string, FavouriteType> FavouriteTypeList {
            get {
                if (favouriteTypeList == null) {
                    favouriteTypeList = LookupDataProvider.FavouriteTypeSearch();
                }
                return ListManager.favouriteTypeList;
            }
        }

        private static Dictionary<string, TrustAccessType> trustAccessTypeList;
        /// <summary>
        /// Like the priority types and patient types, this list and PaediatricAdultAccessTypeList
        /// are loaded once and never reloaded by this class.
        /// </summary>
        public static Dictionary<string, TrustAccessType> TrustAccessTypeList {
            get {
                if (trustAccessTypeList == null) {
                    trustAccessTypeList = LookupDataProvider.TrustAccessTypeSearch();
                }
                return ListManager.trustAccessTypeList;
            }
        }

        private static Dictionary<string, PaediatricAdultAccessType> paediatricAdultAccessTypeList;
        public static Dictionary<string, PaediatricAdultAccessType> PaediatricAdultAccessTypeList {
            get {
                if (paediatricAdultAccessTypeList == null) {
                    paediatricAdultAccessTypeList = LookupDataProvider.PaediatricAdultAccessTypeSearch();
                }
                return ListManager.paediatricAdultAccessTypeList;
            }
        }

        private static Dictionary<string, ANA> anaList;
        /// <summary>
        /// This getter loads only active ANAs. RefreshAll assigns anaList from a default ANASearch,
        /// so after RefreshAll the field holds that search's result instead.
        /// </summary>
        public static Dictionary<string, ANA> ANAList {
            get {
                if (anaList == null) {
                    anaList = LookupDataProvider.ANASearch(new ANASearch() { IsActive = true });
                }
                return ListManager.anaList;
            }
        }

        private static Dictionary<string, InvoiceAddress> invoiceAddressList;
        /// <summary>
        /// InvoiceAddressList and CytebexFeedInvoiceAddressList share one refresh, so a null in
        /// either field reloads both. The refresh logs errors instead of throwing, so on a failed
        /// first load these getters return null.
        /// </summary>
        public static Dictionary<string, InvoiceAddress> InvoiceAddressList {
            get {
                if (invoiceAddressList == null) {
                    RefreshInvoiceAddressList();
                }
                return ListManager.invoiceAddressList;
            }
        }
        private static Dictionary<string, InvoiceAddress> cytebexFeedInvoiceAddressList;
        public static Dictionary<string, InvoiceAddress> CytebexFeedInvoiceAddressList {
            get {
                if (cytebexFeedInvoiceAddressList == null) {
                    RefreshInvoiceAddressList();
                }
                return ListManager.cytebexFeedInvoiceAddressList;
            }
        }

        /// <summary>
        /// Loads the full list and then the IsCytebexFeedAddress subset in a second, separate
        /// query. Each field is replaced as its query returns. If the second query throws, the
        /// first list is already new while the feed list keeps its previous value, and the
        /// exception is logged, not rethrown.
        /// </summary>
        public static void RefreshInvoiceAddressList() {
            try {
                invoiceAddressList = LookupDataProvider.InvoiceAddressSearch(new InvoiceAddressSearch());

                cytebexFeedInvoiceAddressList = LookupDataProvider.InvoiceAddressSearch(new InvoiceAddressSearch() {
                    IsCytebexFeedAddress = true
                });
            } catch (Exception ex) {
                ExceptionHandler.ProcessException(ex);
            }
        }

        private static Dictionary<string, SoldTo> soldToList;
        /// <summary>
        /// Like the invoice address pair, SoldToList and CytebexFeedSoldToList reload together, and
        /// either one can be null after a failed first load.
        /// </summary>
        public static Dictionary<string, SoldTo> SoldToList {
            get {
                if (soldToList == null) {
                    RefreshSoldToList();
                }
                return ListManager.soldToList;
            }
        }
        private static Dictionary<string, SoldTo> cytebexFeedSoldToList;
        public static Dictionary<string, SoldTo> CytebexFeedSoldToList {
            get {
                if (cytebexFeedSoldToList == null) {
                    RefreshSoldToList();
                }
                return ListManager.cytebexFeedSoldToList;
            }
        }

        /// <summary>
        /// Same two-step reload as RefreshInvoiceAddressList, for sold-to entries: first the
        /// unfiltered list, then the IsCytebexFeedAddress subset. Any failure is logged and
        /// swallowed.
        /// </summary>
        public static void RefreshSoldToList() {
            try {
                soldToList = LookupDataProvider.SoldToSearch(new SoldToSearch());

                cytebexFeedSoldToList = LookupDataProvider.SoldToSearch(new SoldToSearch() {
                    IsCytebexFeedAddress = true
                });
            } catch (Exception ex) {
                ExceptionHandler.ProcessException(ex);
            }
        }

        private static Dictionary<string, NurseFormType> nurseFormTypeList;
        /// <summary>
        /// This getter loads from LookupDataProvider, but RefreshNurseFormTypesList and RefreshAll
        /// replace the field with LookupManagement.NurseFormTypeSearch(true).
        /// </summary>
        public static Dictionary<string, NurseFormType> NurseFormTypeList {
            get {
                if (nurseFormTypeList == null) {
                    nurseFormTypeList = LookupDataProvider.NurseFormTypeSearch(true);
                }
                return ListManager.nurseFormTypeList;
            }
        }

        private static Dictionary<string, UserGuide> userGuideList;
        /// <summary>
        /// RefreshUserGuidesList attaches role ids and role shortcodes to each guide before this
        /// dictionary is published.
        /// </summary>
        public static Dictionary<string, UserGuide> UserGuideList {
            get {
                if (userGuideList == null) {
                    RefreshUserGuidesList();
                }
                return ListManager.userGuideList;
            }
        }

        private static Dictionary<string, UserGuideFolder> userGuideFolderList;
        public static Dictionary<string, UserGuideFolder> UserGuideFolderList {
            get {
                if (userGuideFolderList == null) {
                    RefreshUserGuidesFolderList();
                }
                return ListManager.userGuideFolderList;
            }
        }

        private static Dictionary<string, JobTitle> jobTitleList;
        /// <summary>
        /// Lazy loads go through RefreshJobTitlesList, which uses LookupManagement.
        /// </summary>
        public static Dictionary<string, JobTitle> JobTitleList {
            get {
                if (jobTitleList == null) {
                    RefreshJobTitlesList();
                }
                return ListManager.jobTitleList;
            }
        }

        private static Dictionary<string, Language> languageList;
        public static Dictionary<string, Language> LanguageList {
            get {
                if (languageList == null) {
                    RefreshLanguagesList();
                }
                return ListManager.languageList;
            }
        }

        private static Dictionary<string, Letter> letterList;
        /// <summary>
        /// Holds active letters whose TrustIds have been filled by RefreshLettersList.
        /// </summary>
        public static Dictionary<string, Letter> LetterList {
            get {
                if (letterList == null) {
                    RefreshLettersList();
                }
                return ListManager.letterList;
            }
        }

        private static Dictionary<string, LetterTag> letterTagList;
        public static Dictionary<string, LetterTag> LetterTagList {
            get {
                if (letterTagList == null) {
                    letterTagList = LookupDataProvider.LetterTagSearch();
                }
                return ListManager.letterTagList;
            }
        }

        private static Dictionary<string, SystemQuickTip> systemQuickTips;
        public static Dictionary<string, SystemQuickTip> SystemQuickTips {
            get {
                if (systemQuickTips == null) {
                    RefreshSystemQuickTipsList();
                }
                return ListManager.systemQuickTips;
            }
        }

        private static Dictionary<string, PatientStatus> patientStatusList;
        public static Dictionary<string, PatientStatus> PatientStatusList {
            get {
                if (patientStatusList == null) {
                    patientStatusList = LookupDataProvider.PatientStatusSearch();
                }
                return ListManager.patientStatusList;
            }
        }

        private static Dictionary<string, FeedingMethod> feedingMethodList;
        public static Dictionary<string, FeedingMethod> FeedingMethodList {
            get {
                if (feedingMethodList == null) {
                    feedingMethodList = LookupDataProvider.FeedingMethodSearch();
                }
                return ListManager.feedingMethodList;
            }
        }

        private static Dictionary<string, PatientDataComparisonConfig> patientDataComparisonConfigList;
        public static Dictionary<string, PatientDataComparisonConfig> PatientDataComparisonConfigList {
            get {
                if (patientDataComparisonConfigList == null) {
                    patientDataComparisonConfigList = LookupDataProvider.PatientDataComparisonConfigSearch();
                }
                return ListManager.patientDataComparisonConfigList;
            }
        }

        private static Dictionary<string, DeliveryCourier> deliveryCourierList;
        public static Dictionary<string, DeliveryCourier> DeliveryCourierList {
            get {
                if (deliveryCourierList == null) {
                    deliveryCourierList = LookupDataProvider.DeliveryCourierSearch();
                }
                return ListManager.deliveryCourierList;
            }
        }

        private static Dictionary<string, EmailValidationRegEx> emailValidationRegExList;
        public static Dictionary<string, EmailValidationRegEx> EmailValidationRegExList {
            get {
                if (emailValidationRegExList == null) {
                    emailValidationRegExList = LookupDataProvider.EmailAddressValidationRegExSearch();
                }
                return ListManager.emailValidationRegExList;
            }
        }

        private static Dictionary<string, MigrationTaskStatus> migrationTaskStatusList;
        /// <summary>
        /// MigrationTaskStatusList and PatientUpliftPumpStatusList load once, on first read;
        /// RefreshAll does not include them.
        /// </summary>
        public static Dictionary<string, MigrationTaskStatus> MigrationTaskStatusList {
            get {
                if (migrationTaskStatusList == null) {
                    migrationTaskStatusList = LookupDataProvider.MigrationTaskStatusSearch();
                }
                return ListManager.migrationTaskStatusList;
            }
        }

        private static Dictionary<string, PatientSubmissionStatus> patientSubmissionStatusList;
        public static Dictionary<string, PatientSubmissionStatus> PatientSubmissionStatusList {
            get {
                if (patientSubmissionStatusList == null) {
                    patientSubmissionStatusList = LookupDataProvider.PatientSubmissionStatusSearch();
                }
                return ListManager.patientSubmissionStatusList;
            }
        }

        private static Dictionary<string, PatientUpliftPumpStatus> patientUpliftPumpStatusList;
        public static Dictionary<string, PatientUpliftPumpStatus> PatientUpliftPumpStatusList {
            get {
                if (patientUpliftPumpStatusList == null) {
                    patientUpliftPumpStatusList = LookupDataProvider.PatientUpliftPumpStatusSearch();
                }
                return ListManager.patientUpliftPumpStatusList;
            }
        }

        private static Dictionary<string, UserSubmissionStatus> userSubmissionStatusList;
        public static Dictionary<string, UserSubmissionStatus> UserSubmissionStatusList {
            get {
                if (userSubmissionStatusList == null) {
                    userSubmissionStatusList = LookupDataProvider.UserSubmissionStatusSearch();
                }
                return ListManager.userSubmissionStatusList;
            }
        }

        private static Dictionary<string, Product> productList;
        /// <summary>
        /// GetFeedCase looks products up here, so for an id this search did not return it reports a
        /// feed case of 0.
        /// </summary>
        public static Dictionary<string, Product> ProductList {
            get {
                if (productList == null) {
                    productList = LookupDataProvider.ProductSearch(new ProductSearch() { IsActive = true });
                }
                return ListManager.productList;
            }
        }
        private static Dictionary<string, Product> productAllList;
        /// <summary>
        /// Cached separately from ProductList through ProductAllSearch, with IsActive also set to
        /// true. Neither RefreshProductList nor RefreshAll reloads it.
        /// </summary>
        public static Dictionary<string, Product> ProductAllList {
            get {
                if (productAllList == null) {
                    productAllList = LookupDataProvider.ProductAllSearch(new ProductSearch() { IsActive = true });
                }
                return ListManager.productAllList;
            }
        }
        /// <summary>
        /// Reloads Product list from the database.
        /// </summary>
        public static void RefreshProductList() {
            // A failed load is logged and swallowed, leaving the previous productList in place.
            // Neither productAllList nor the cached ProductTypeId values are touched.
            try {
                productList = LookupDataProvider.ProductSearch(new ProductSearch() { IsActive = true });
            } catch (Exception ex) {
                ExceptionHandler.ProcessException(ex);
            }
        }

        private static Dictionary<string, ProductType> productTypeList;
        /// <summary>
        /// Source for the four ProductTypeId properties at the top of the class.
        /// </summary>
        public static Dictionary<string, ProductType> ProductTypeList {
            get {
                if (productTypeList == null) {
                    productTypeList = LookupDataProvider.ProductTypeSearch();
                }
                return ListManager.productTypeList;
            }
        }

        private static Dictionary<string, ProductCategory> productCategoryList;
        public static Dictionary<string, ProductCategory> ProductCategoryList {
            get {
                if (productCategoryList == null) {
                    productCategoryList = LookupDataProvider.ProductCategorySearch();
                }
                return ListManager.productCategoryList;
            }
        }

        private static Dictionary<string, ProductFrequencyType> productFrequencyTypeList;
        public static Dictionary<string, ProductFrequencyType> ProductFrequencyTypeList {
            get {
                if (productFrequencyTypeList == null) {
                    productFrequencyTypeList = LookupDataProvider.ProductFrequencyTypeSearch();
                }
                return ListManager.productFrequencyTypeList;
            }
        }

        private static Dictionary<string, ProductSubCategory> productSubCategoryList;
        public static Dictionary<string, ProductSubCategory> ProductSubCategoryList {
            get {
                if (productSubCategoryList == null) {
                    productSubCategoryList = LookupDataProvider.ProductSubCategorySearch();
                }
                return ListManager.productSubCategoryList;
            }
        }

        private static Dictionary<string, RoleData> roleList;
        public static Dictionary<string, RoleData> RoleList {
            get {
                if (roleList == null) {
                    roleList = LookupDataProvider.RoleSearch();
                }
                return ListManager.roleList;
            }
        }

        private static Dictionary<string, Salutation> salutationList;
        public static Dictionary<string, Salutation> SalutationList {
            get {
                if (salutationList == null) {
                    salutationList = LookupDataProvider.SalutationSearch();
                }
                return ListManager.salutationList;
            }
        }

        private static Dictionary<string, UserSecurityQuestion> userSecurityQuestionList;
        public static Dictionary<string, UserSecurityQuestion> UserSecurityQuestionList {
            get {
                if (userSecurityQuestionList == null) {
                    userSecurityQuestionList = LookupDataProvider.UserSecurityQuestionSearch();
                }
                return ListManager.userSecurityQuestionList;
            }
        }

        /// <summary>
        /// Refreshes the trusts list.
        /// </summary>
        public static void RefreshTrustsList() {
            // Builds the trust list in a local variable that hides the field, and publishes it at
            // the end. It loads active, set-up trusts, then attaches unavailable products,
            // favourite products, invoice addresses and sold-to entries, with one query per
            // category. It also runs one ANA query per trust. Any exception is logged and
            // swallowed, leaving the previous field value, which is null before the first success.
            try {
                Dictionary<string, Trust> trustList = new Dictionary<string, Trust>();
                // Only trusts with both IsActive and IsSetup set are kept. Rows in the later
                // queries whose TrustId is not among them are ignored.
                trustList = LookupDataProvider.TrustSearch(new TrustSearch() { IsActive = true, IsSetup = true });
                TrustFavouriteProductSearch trustFavouriteProductSearch = new TrustFavouriteProductSearch();
                // Finds the id of the favourite type whose shortcode is UNAVAILABLE. If none
                // exists, FirstOrDefault returns a default KeyValuePair whose Value is null.
                // Reading FavouriteTypeId then throws NullReferenceException, which abandons the
                // whole reload and lands in the catch below.
                trustFavouriteProductSearch.FavouriteTypeId = FavouriteTypeList.Where(p => p.Value.FavouriteTypeShortcode == "UNAVAILABLE").FirstOrDefault().Value.FavouriteTypeId;
                trustFavouriteProductSearch.IsIncluded = true;
                List<TrustFavouriteProduct> trustFavouriteProducts = LookupDataProvider.TrustFavouriteProductSearch(trustFavouriteProductSearch);
                foreach (TrustFavouriteProduct trustFavouriteProduct in trustFavouriteProducts) {
                    if (trustList.ContainsKey(trustFavouriteProduct.TrustId)) {
                        // Products of the UNAVAILABLE type are recorded in that trust's
                        // ProductExcludedIds.
                        trustList[trustFavouriteProduct.TrustId].ProductExcludedIds.Add(trustFavouriteProduct.ProductId);
                    }
                }
                // The same search object is reused with only FavouriteTypeId changed, so
                // IsIncluded is still true for the FAVOURITE query.
                trustFavouriteProductSearch.FavouriteTypeId = FavouriteTypeList.Where(p => p.Value.FavouriteTypeShortcode == "FAVOURITE").FirstOrDefault().Value.FavouriteTypeId;
                foreach (TrustFavouriteProduct trustFavouriteProduct in LookupDataProvider.TrustFavouriteProductSearch(trustFavouriteProductSearch)) {
                    if (trustList.ContainsKey(trustFavouriteProduct.TrustId)) {
                        trustList[trustFavouriteProduct.TrustId].ProductFavouriteIds.Add(trustFavouriteProduct.ProductId);
                    }
                }

                // Only active invoice addresses tied to a trust are attached, keyed by
                // InvoiceAddressId. A repeated id overwrites the earlier entry instead of
                // throwing.
                InvoiceAddressSearch invoiceAddressSearch = new InvoiceAddressSearch();
                invoiceAddressSearch.IsActive = true;
                invoiceAddressSearch.IsAssociatedWithTrust = true;
                Dictionary<string, InvoiceAddress> invoiceAddresses = LookupDataProvider.InvoiceAddressSearch(invoiceAddressSearch);
                foreach (InvoiceAddress invoiceAddress in invoiceAddresses.Values) {
                    if (trustList.ContainsKey(invoiceAddress.TrustId)) {
                        trustList[invoiceAddress.TrustId].InvoiceAddresses[invoiceAddress.InvoiceAddressId] = invoiceAddress;
                    }
                }

                // Sold-to entries follow the same rule as invoice addresses: active, tied to a
                // trust, and stored by SoldToId in that trust's SoldTos.
                SoldToSearch soldToSearch = new SoldToSearch();
                soldToSearch.IsActive = true;
                soldToSearch.IsAssociatedWithTrust = true;
                Dictionary<string, SoldTo> soldTos = LookupDataProvider.SoldToSearch(soldToSearch);
                foreach (SoldTo soldTo in soldTos.Values) {
                    if (trustList.ContainsKey(soldTo.TrustId)) {
                        trustList[soldTo.TrustId].SoldTos[soldTo.SoldToId] = soldTo;
                    }
                }

                // Assigning ANAs changes the Trust object, not the dictionary's keys or entries,
                // so enumerating Values while doing it does not invalidate the enumerator. The
                // lookup by TrustId relies on the dictionary being keyed by TrustId, as the
                // earlier ContainsKey checks also do.
                foreach (Trust trust in trustList.Values) {
                    trustList[trust.TrustId].ANAs = LookupDataProvider.TrustANASearch(trust.TrustId, true);
                }

                // The ListManager prefix is needed because the local trustList hides the field.
                // Because this assignment comes last, readers never see a partly enriched list.
                ListManager.trustList = trustList;
            } catch (Exception ex) {
                ExceptionHandler.ProcessException(ex);
            }
        }

        /// <summary>
        /// Refreshes the nurse form types list.
        /// </summary>
        public static void RefreshNurseFormTypesList() {
            nurseFormTypeList = LookupManagement.NurseFormTypeSearch(true);
        }

        /// <summary>
        /// Refreshes the address types list.
        /// </summary>
        public static void RefreshAddressTypesList() {
            addressTypeList = LookupManagement.AddressTypeSearch(true);
        }

        /// <summary>
        /// Refreshes the MaintTask list.
        /// </summary>
        public static void RefreshMaintTaskList() {
            // The five WebManagement-backed refresh methods here only replace their field and add
            // no error handling. Exceptions therefore reach the caller, which is usually the
            // matching lazy getter.
            maintTaskList = WebManagement.GetActivityTasks();
        }
        /// <summary>
        /// Refreshes the out of office list.
        /// </summary>
        public static void RefreshOutofOfficeList() {
            outofOfficeList = WebManagement.GetOutofOfficeDetails();
        }
        /// <summary>
        /// Refreshes the holiday list.
        /// </summary>
        public static void RefreshHolidayList() {
            holidayList = WebManagement.GetHolidayDetails();
        }
        /// <summary>
        /// Refreshes the SMS List list.
        /// </summary>
        public static void RefreshSMSList() {
            smsList = WebManagement.GetSMSData();
        }
        /// <summary>
        /// Refreshes the Hcp list.
        /// </summary>
        public static void RefreshHCPDataList() {
            hcpDataList = WebManagement.GetHCPDetails();
        }

        /// <summary>
        /// Refreshes the dispensing options list.
        /// </summary>
        public static void RefreshDispensingOptionsList() {
            dispensingOptionList = LookupManagement.DispensingOptionSearch(true);
        }
        /// <summary>
        /// Refreshes the job titles list.
        /// </summary>
        public static void RefreshJobTitlesList() {
            jobTitleList = LookupManagement.JobTitleSearch(true);
        }

        /// <summary>
        /// Reloads both delivery option dictionaries so that they are refreshed as a pair.
        /// </summary>
        public static void RefreshDeliveryOptionList() {
            deliveryOptionList = LookupDataProvider.DeliveryOptionSearch();
            deliveryOptionAllList = LookupDataProvider.DeliveryOptionAllSearch();
        }

        /// <summary>
        /// Refreshes the System Quick tips list.
        /// </summary>
        public static void RefreshSystemQuickTipsList() {
            systemQuickTips = LookupDataProvider.SystemQuickTipSearch();
        }

        /// <summary>
        /// Reloads letter access lookup
        /// </summary>
        public static void RefreshLettersList() {
            // Loads active letters, then queries each letter's trust access rows and copies their
            // TrustId values into letter.TrustIds before publishing the dictionary. A null DataSet
            // leaves that letter with no added trust ids. An exception for one letter is logged
            // and the loop moves on to the next.
            Dictionary<string, Letter> letterTempList = LookupDataProvider.LetterSearch(new LetterSearch() { IsActive = true });
            foreach (Letter letter in letterTempList.Values) {
                try {
                    DataSet letterAccess = LookupDataProvider.LetterAccessSearch(letter.LetterId, letter.ContractId, true);
                    if (letterAccess != null) {
                        foreach (DataRow trustId in letterAccess.Tables[0].Rows) {
                            letter.TrustIds.Add(trustId["TrustId"].ToString());
                        }
                    }
                } catch (Exception ex) {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            // Assigned last, so the previous letter list stays visible while the per-letter
            // queries run.
            letterList = letterTempList;
        }

        /// <summary>
        /// Refreshes the languages list.
        /// </summary>
        public static void RefreshLanguagesList() {
            languageList = LookupManagement.LanguageSearch(true);
        }
        /// <summary>
        /// Reloads User Guide access lookup
        /// </summary>
        public static void RefreshUserGuidesList() {
            // Same shape as RefreshLettersList, but with no null check on the DataSet. A null
            // result therefore raises an exception when Tables is read, and the per-guide catch
            // logs it.
            Dictionary<string, UserGuide> userGuideTempList = LookupDataProvider.UserGuideSearch(new UserGuideSearch());
            foreach (UserGuide userGuide in userGuideTempList.Values) {
                try {
                    DataSet userGuideAccess = LookupDataProvider.UserGuideRoleSearch(userGuide.UserGuideId, true);
                    foreach (DataRow row in userGuideAccess.Tables[0].Rows) {
                        // Each row adds one entry to both RoleIds and RoleShortcodes, which keeps
                        // the two lists in step.
                        userGuide.RoleIds.Add(row["RoleId"].ToString());
                        userGuide.RoleShortcodes.Add(row["RoleShortcode"].ToString());
                    }
                } catch (Exception ex) {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            userGuideList = userGuideTempList;
        }

        /// <summary>
        /// Reloads User Guide Folder Lookup
        /// </summary>
        public static void RefreshUserGuidesFolderList() {
            userGuideFolderList = LookupDataProvider.UserGuideFolderGet(String.Empty);
        }

        /// <summary>
        /// Refreshes the letter tags list.
        /// </summary>
        public static void RefreshLetterTagsList() {
            letterTagList = LookupManagement.LetterTagSearch();
        }

        /// <summary>
        /// Trust product search
        /// </summary>
        /// <param name="search">The trust favourite product search.</param>
        public static List<TrustFavouriteProduct> TrustFavouriteProductSearch(TrustFavouriteProductSearch search) {
            // Passes straight through to the data provider. The result is not cached, and
            // TrustList is neither read nor updated.
            return LookupDataProvider.TrustFavouriteProductSearch(search);
        }

        /// <summary>
        /// Trust product save.
        /// </summary>
        /// <param name="trustFavouriteProduct">The trust favourite product.</param>
        public static void TrustFavouriteProductSave(TrustFavouriteProduct trustFavouriteProduct) {
            // Saves with the current user's id from WebManager. The cached TrustList keeps its old
            // ProductExcludedIds and ProductFavouriteIds until RefreshTrustsList runs again.
            LookupDataProvider.TrustFavouriteProductSave(trustFavouriteProduct, WebManager.CurrentLoggedUserId);
        }

        /// <summary>
        /// Filters the cached GPList in memory. A null search returns every cached GP in dictionary
        /// order, without sorting. Otherwise the caller's SearchText is overwritten with a
        /// lowercased, trimmed copy, so a null SearchText throws NullReferenceException here.
        /// </summary>
        public static IEnumerable<GP> SearchGPs(GPSearch gpSearch) {
            if (gpSearch == null) {
                return GPList.Values;
            }
            gpSearch.SearchText = gpSearch.SearchText.ToLower().Trim();
            // The text matches when it appears in the lowercased practice name or postcode; an
            // empty text matches every GP. An IsActive of null turns the active filter off.
            // Example: SearchText " AB1 " becomes "ab1" and matches postcode "AB1 2CD". The query
            // is deferred and captures gpSearch, so it runs only when enumerated and sees any
            // later change to that object.
            return GPList.Values.Where(p => ((String.IsNullOrEmpty(gpSearch.SearchText) ||
                p.GPPractice.ToLower().Contains(gpSearch.SearchText) ||
                p.GPAddressPostcode.ToLower().Contains(gpSearch.SearchText))
                 && (gpSearch.IsActive == null || p.IsActive == gpSearch.IsActive))).OrderBy(p => p.GPPractice);
        }

        /// <summary>
        /// Same filtering, trimming and ordering as SearchGPs, applied to PharmacyList using the
        /// pharmacy practice name and postcode.
        /// </summary>
        public static IEnumerable<Pharmacy> SearchPharmacys(PharmacySearch pharmacySearch) {
            if (pharmacySearch == null) {
                return PharmacyList.Values;
            }
            pharmacySearch.SearchText = pharmacySearch.SearchText.ToLower().Trim();
            return PharmacyList.Values.Where(p => ((String.IsNullOrEmpty(pharmacySearch.SearchText) ||
                p.PharmacyPractice.ToLower().Contains(pharmacySearch.SearchText) ||
                p.PharmacyAddressPostcode.ToLower().Contains(pharmacySearch.SearchText))
                 && (pharmacySearch.IsActive == null || p.IsActive == pharmacySearch.IsActive))).OrderBy(p => p.PharmacyPractice);
        }

        /// <summary>
        /// Unlike SearchGPs, the text is lowercased but not trimmed, is also matched against the
        /// contact name, and the results are not sorted.
        /// </summary>
        public static IEnumerable<GPContact> SearchGPContacts(GPSearch gpSearch) {
            if (gpSearch == null) {
                return GPContactList.Values;
            }
            gpSearch.SearchText = gpSearch.SearchText.ToLower();
            return GPContactList.Values.Where(p => (String.IsNullOrEmpty(gpSearch.SearchText) ||
                p.GPContactName.ToLower().Contains(gpSearch.SearchText) ||
                p.GPPractice.ToLower().Contains(gpSearch.SearchText) ||
                p.GPAddressPostcode.ToLower().Contains(gpSearch.SearchText))
                 && (gpSearch.IsActive == null || p.IsActive == gpSearch.IsActive));
        }

        /// <summary>
        /// Only SearchText is used. A null or empty text returns all hospitals, sorted by name.
        /// </summary>
        public static IEnumerable<Hospital> SearchHospitals(HospitalSearch hospitalSearch) {
            if (hospitalSearch == null) {
                return HospitalList.Values;
            }
            if (!String.IsNullOrEmpty(hospitalSearch.SearchText)) {
                hospitalSearch.SearchText = hospitalSearch.SearchText.ToLower();
            }
            return HospitalList.Values.Where(p => (String.IsNullOrEmpty(hospitalSearch.SearchText) ||
                p.HospitalName.ToLower().Contains(hospitalSearch.SearchText))).OrderBy(p => p.HospitalName);

        }

        /// <summary>
        /// Matches trusts by name text, by ContractId when one is given, and leaves out any TrustId
        /// listed in ExcludeTrustIds. For example, ContractId "C1" with ExcludeTrustIds ["T2"]
        /// returns the trusts of contract C1 other than T2, sorted by name.
        /// </summary>
        public static IEnumerable<Trust> SearchTrusts(TrustSearch trustSearch) {
            if (trustSearch == null) {
                return TrustList.Values;
            }
            if (!String.IsNullOrEmpty(trustSearch.SearchText)) {
                trustSearch.SearchText = trustSearch.SearchText.ToLower();
            }
            return TrustList.Values.Where(p => ((String.IsNullOrEmpty(trustSearch.SearchText) ||
                p.TrustName.ToLower().Contains(trustSearch.SearchText))
                 && ((String.IsNullOrEmpty(trustSearch.ContractId) || p.ContractId == trustSearch.ContractId) && (trustSearch.ExcludeTrustIds == null || !trustSearch.ExcludeTrustIds.Contains(p.TrustId))))).OrderBy(p => p.TrustName);

        }

        /// <summary>
        /// Searches the full InvoiceAddressList, not the feed-only list, filtering on
        /// DepartmentName text and an exact TrustId. No other field of the search is read here, and
        /// results keep dictionary order.
        /// </summary>
        public static IEnumerable<InvoiceAddress> SearchInvoiceAddresses(InvoiceAddressSearch invoiceAddressSearch) {
            if (invoiceAddressSearch == null) {
                return InvoiceAddressList.Values;
            }
            if (!String.IsNullOrEmpty(invoiceAddressSearch.DepartmentName)) {
                invoiceAddressSearch.DepartmentName = invoiceAddressSearch.DepartmentName.ToLower();
            }
            return InvoiceAddressList.Values.Where(p => ((String.IsNullOrEmpty(invoiceAddressSearch.DepartmentName) ||
                p.DepartmentName.ToLower().Contains(invoiceAddressSearch.DepartmentName)) && (String.IsNullOrEmpty(invoiceAddressSearch.TrustId) || p.TrustId == invoiceAddressSearch.TrustId)));

        }

        /// <summary>
        /// Same DepartmentName and TrustId filtering over the full SoldToList, with results left in
        /// dictionary order.
        /// </summary>
        public static IEnumerable<SoldTo> SearchSoldTos(SoldToSearch soldToSearch) {
            if (soldToSearch == null) {
                return SoldToList.Values;
            }
            if (!String.IsNullOrEmpty(soldToSearch.DepartmentName)) {
                soldToSearch.DepartmentName = soldToSearch.DepartmentName.ToLower();
            }
            return SoldToList.Values.Where(p => ((String.IsNullOrEmpty(soldToSearch.DepartmentName) ||
                p.DepartmentName.ToLower().Contains(soldToSearch.DepartmentName)) && (String.IsNullOrEmpty(soldToSearch.TrustId) || p.TrustId == soldToSearch.TrustId)));

        }

        /// <summary>
        /// One list instance for the life of the process. Refreshes clear and refill it in place
        /// rather than replacing it.
        /// </summary>
        private static List<MailAddress> NotificationContacts = new List<MailAddress>();

        /// <summary>
        /// Refreshes the contacts that may be notified.
        /// </summary>
        public static void RefreshNotificationContactsList() {
            try {
                // Because the list is cleared first, a failure part-way leaves only the contacts
                // added before it. Only contacts of Type E are used, and each ContactInfo must
                // parse as a MailAddress. A contact that fails to parse throws, is logged below,
                // and stops the remaining contacts from being added.
                NotificationContacts.Clear();
                foreach (SystemNotificationContact systemNotificationContact in LookupManagement.SystemNotificationContactSearch(true).Values.Where(p => p.Type == "E")) {
                    NotificationContacts.Add(new MailAddress(systemNotificationContact.ContactInfo));
                }
            } catch (Exception ex) {

                ExceptionHandler.ProcessException(ex);
            }
        }

        /// <summary>
        /// Notifies the admin.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void NotifyAdmin(string message) {
            try {
                // With no contacts, the message is dropped without a trace. Sending errors are
                // logged through ExceptionHandler rather than thrown, so calling this from error
                // handling raises no second exception from here.
                if (NotificationContacts.Count > 0) {
                    string subject = "Cytebex eRegistration Error Notification";
                    // The recipient array is a copy of the list taken at send time. The mail is
                    // sent at high priority with audit type Error.
                    WebManager.SendEmail(new EmailAudit() { EmailPriority = System.Net.Mail.MailPriority.High, EmailTO = NotificationContacts.ToArray(), MailSubject = subject, MailContent = message, AuditType = "Error" });
                }
            } catch (Exception ex) {

                ExceptionHandler.ProcessException(ex);
            }
        }

        private static DataTable enteralTubeActivitiesList;
        /// <summary>
        /// The DataTable is loaded once and the same instance is returned to every caller. No
        /// method here reloads it, so edits to its rows are visible to all callers.
        /// </summary>
        public static DataTable EnteralTubeActivitiesList {
            get {
                if (enteralTubeActivitiesList == null) {
                    enteralTubeActivitiesList = LookupDataProvider.EnteralTubeActivitiesGet();
                }
                return ListManager.enteralTubeActivitiesList;
            }
        }

        private static DataTable enteralTubesList;
        /// <summary>
        /// Same single-load behaviour as EnteralTubeActivitiesList: one shared DataTable, never
        /// reloaded by this class.
        /// </summary>
        public static DataTable EnteralTubesList {
            get {
                if (enteralTubesList == null) {
                    enteralTubesList = LookupDataProvider.EnteralTubesGet();
                }
                return ListManager.enteralTubesList;
            }
        }
        
        private static ReferringHealthBoardMasterOutput referringhealthboardList;
        /// <summary>
        /// Loaded once, on first read. If ReferringHealthBoardMasterList returns null, every later
        /// read calls it again.
        /// </summary>
        public static ReferringHealthBoardMasterOutput ReferringHealthBoardMasterList {
            get {
                if (referringhealthboardList == null) {
                    referringhealthboardList = LookupDataProvider.ReferringHealthBoardMasterList();
                }
                return ListManager.referringhealthboardList;
            }
        }
    }
}
