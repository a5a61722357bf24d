/*
 * Search request and result shapes for patients and trusts. PatientSearchDTO adds a search key and
 * a patient type id to the token from CommonInput. PatientSearchOutput wraps the matching
 * PatientResults along with the status fields from CommonDTO.
 */
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    public class PatientSearchDTO : CommonInput
    {
        public string searchkey { get; set; }
        public string patienttypeid { get; set; }
    }

    /// <summary>
    /// patients is not created in a constructor, so it is null until assigned; check it before
    /// iterating.
    /// </summary>
    public class PatientSearchOutput : CommonDTO
    {
        public List<PatientResults> patients { get; set; }
    }

    public class SearchDTO
    {
        public string quickdetails { get; set; }
        public string id { get; set; }
    }

    /// <summary>
    /// One patient in a search answer; every value travels as text.
    /// </summary>
    public class PatientResults
    {
        public string id { get; set; }
        public string firstname { get; set; }
        public string lastname { get; set; }
        public string email { get; set; }
        public string username { get; set; }
        public string patienttypeid { get; set; }
        public string gender { get; set; }
        public string adultpaediatric { get; set; }
        public string postalcode { get; set; }
        public string nhsnumber { get; set; }
        public string addressline1 { get; set; }
        public string addressline2 { get; set; }
        public string addressline3 { get; set; }
        public string dob { get; set; }
        public string mobilenumber { get; set; }
        public string contactnumber { get; set; }
        public string trustid { get; set; }
        /// <summary>
        /// isnewnhsnumbersupported is a text flag, not a bool.
        /// </summary>
        public string isnewnhsnumbersupported { get; set; }
    }

    /// <summary>
    /// A trust in a search answer; quickdetails and id come from SearchDTO.
    /// </summary>
    public class TrustSearchDTO : SearchDTO
    {
        public string trustname { get; set; }
        public string addressline1 { get; set; }
        public string addressline2 { get; set; }
        public string addressline3 { get; set; }
        public string postcode { get; set; }
        /// <summary>
        /// isactive and issetup are real bools and default to false on a new instance, unlike the
        /// text flags used elsewhere.
        /// </summary>
        public bool isactive { get; set; }
        public bool issetup { get; set; }
    }
}
