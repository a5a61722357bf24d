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

    /// <summary>
    /// A user in the ANA list; formattedresult is the display text "first last : email".
    /// </summary>
    public class ANAList
    {
        public string id { get; set; }
        public string firstname { get; set; }
        public string lastname { get; set; }
        public string middlename { get; set; }
        public string username { get; set; }
        public string email { get; set; }
        public string jobtitledescription { get; set; }
        public string jobtitleshortcode { get; set; }
        public string signature { get; set; }
        public string mobilenumber { get; set; }
        public string formattedresult { get; set; }
    }

    /// <summary>
    /// An HCP, with the trust and hospital the HCP works for.
    /// </summary>
    public class HCPList : ANAList
    {
        public string trustid { get; set; }
        public string hospitalid { get; set; }
        public string hospitalname { get; set; }
    }

    /// <summary>
    /// An admin user; the same members as ANAList.
    /// </summary>
    public class ANAAdminList : ANAList
    {
    }

    /// <summary>
    /// A trust in the user lists; formattedresult is "trust name : postcode".
    /// </summary>
    public class TrustList
    {
        public string id { get; set; }
        public string name { get; set; }
        public string addressline1 { get; set; }
        public string addressline2 { get; set; }
        public string addressline3 { get; set; }
        public string formattedresult { get; set; }
    }
}
