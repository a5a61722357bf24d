using System;
using System.Collections.Generic;
namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    /// <summary>
    /// The four lists are not initialised here and stay null until assigned.
    /// </summary>
    public class UserDTO : CommonDTO
    {
        public List<ANAList> analist { get; set; }
        public List<HCPList> hcplist { get; set; }
        public List<TrustList> trustlist { get; set; }
        public List<ANAAdminList> anaadminlist { get; set; }
        public String siganture { get; set; }
    }
}
