/*
 * Role names held as display strings, each matched as plain text.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common
{
    public static class RoleConstants
    {
        public const string HCP = "HCP";
        /// <summary>
        /// The value "ANA Administration" is the same as SystemConstant.ANAAdmin, and HCP appears
        /// in both classes too, so the two sets must be changed together.
        /// </summary>
        public const string NM = "ANA Administration";
        //Department - Admin Roles
        public const string System = "System";
        public const string CytebexAdmin = "Cytebex Admin";
        public const string ANA = "Cytebex Nurse Advisor";
        public const string HCPAdmin = "HCP Admin";
    }
}
