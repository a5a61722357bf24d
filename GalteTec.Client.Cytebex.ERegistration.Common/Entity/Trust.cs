using System;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class for a trust (health board) with its settings and the lookup lists that belong to
    /// it. Serializable so it can be cached like the other entities.
    /// </summary>
    [Serializable]
    public class Trust : EntityBase
    {
        //Table fields 
        public string TrustId { get; set; }
        public string TrustName { get; set; }
        public string TrustAutoNumber { get; set; }
        public string CrmReference { get; set; }
        public string ContractId { get; set; }
        public string ContractName { get; set; }
        public string TelephoneNumber { get; set; }
        public string ReportSectionFields { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressTown { get; set; }
        public string AddressPostcode { get; set; }
        public string AddressCountryId { get; set; }
        public string AddressCountryDescription { get; set; }
        public bool IsSetup { get; set; }
        public bool IsSystemRecord { get; set; }
        public bool IsReporting { get; set; }
        public bool IsScottishTrust { get; set; }
        public bool IsOffScript { get; set; }
        public bool IsAllowOffScript { get; set; }
        public bool IsLinkSurgeries { get; set; }
        public bool IsH2HHEF { get; set; }
        public bool IsH2HONS { get; set; }
        public bool IsNonH2HHEF { get; set; }
        public bool IsNonH2HONS { get; set; }
        public bool IsPreventPatientTransfer { get; set; }
        public bool IsReferringHealthBoard { get; set; }
        public bool IsAddAllRegimenCreateOrder { get; set; }

        /// <summary>
        /// The trust's lookup lists, each keyed by its record id. They start empty, so loaders can
        /// set entries by key without creating the dictionaries first.
        /// </summary>
        public Dictionary<string, ANA> ANAs = new Dictionary<string, ANA>();
        public Dictionary<string, GP> GPs = new Dictionary<string, GP>();
        public Dictionary<string, SoldTo> SoldTos = new Dictionary<string, SoldTo>();
        public Dictionary<string, InvoiceAddress> InvoiceAddresses = new Dictionary<string, InvoiceAddress>();
        public Dictionary<string, DeliveryOption> DeliveryOptions = new Dictionary<string, DeliveryOption>();
        public Dictionary<string, ACBSIndicator> ACBSIndicators = new Dictionary<string, ACBSIndicator>();
        public Dictionary<string, ClinicalTeam> ClinicalTeams = new Dictionary<string, ClinicalTeam>();
        public Dictionary<string, DiagnosisCategory> DiagnosisCategorys = new Dictionary<string, DiagnosisCategory>();
        public Dictionary<string, FeedAdministration> FeedAdministrations = new Dictionary<string, FeedAdministration>();
        public Dictionary<string, CommunityPrescribingLocationSeen> LocationSeens = new Dictionary<string, CommunityPrescribingLocationSeen>();
        public Dictionary<string, CommunityPrescribingOutcomeStatus> OutcomeStatuss = new Dictionary<string, CommunityPrescribingOutcomeStatus>();
        public Dictionary<string, PatientArea> PatientAreas = new Dictionary<string, PatientArea>();
        public Dictionary<string, ReasonForStopping> ReasonForStoppings = new Dictionary<string, ReasonForStopping>();
        public Dictionary<string, ReferringHealthBoard> ReferringHealthBoards = new Dictionary<string, ReferringHealthBoard>();
        public Dictionary<string, TubeType> TubeTypes = new Dictionary<string, TubeType>();

        /// <summary>
        /// Ids of the products the trust excludes, and of its favourite products.
        /// </summary>
        public List<string> ProductExcludedIds = new List<string>();
        public List<string> ProductFavouriteIds = new List<string>();

        public Trust()
        {

        }
    }
}
