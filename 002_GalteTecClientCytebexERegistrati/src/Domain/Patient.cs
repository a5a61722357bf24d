using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    /// <summary>
    /// Inherits token from CommonInput. searchkey is free text, and patienttypeid narrows the
    /// search.
    /// </summary>
    public class PatientSearchDTO : CommonInput
    {
        public string searchkey { get; set; }
        public string patienttypeid { get; set; }
    }

    public class PatientSearchOutput : CommonDTO
    {
        /// <summary>
        /// Not initialised, so patients is null unless set or deserialised.
        /// </summary>
        public List<PatientResults> patients { get; set; }
    }

    public class SearchDTO
    {
        public string quickdetails { get; set; }
        public string id { get; set; }
    }
}
