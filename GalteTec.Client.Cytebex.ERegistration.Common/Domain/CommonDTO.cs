/*
 * Base response fields for the output types that derive from CommonDTO, and the token-only base
 * for request types such as PatientSearchDTO.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    using  GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
    public class CommonDTO
    {
        public String status { get; set; }
        public String message { get; set; }
        public string masterdatachangelog { get; set; }
        public string userdatachangelog { get; set; }
    }

    public class CommonInput
    {
        public string token { get; set; }
    }
}
