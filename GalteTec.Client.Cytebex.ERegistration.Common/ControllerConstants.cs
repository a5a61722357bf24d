/*
 * Holds the HTTP method names, the relative routes of the ereg endpoints and the token path, all
 * as compile-time string constants.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common
{
    public static class ControllerConstants
    {
        #region Methods
        public const string GET = "GET";
        public const string POST = "POST";
        public const string PUT = "PUT";
        public const string DELETE = "DELETE";
        #endregion
        #region Controller
        public const string LoginUrl = "ereg/login";
        public const string GetMasterdataUrl = "ereg/masterdata";
        public const string GetuserListUrl = "ereg/userlist";
        public const string PatientSearch = "ereg/patientsearch";
        public const string SaveANAActivityUrl = "ereg/activity";        
        #endregion

        #region Token
        /// <summary>
        /// Unlike the ereg routes, this path begins with a slash, so joining it to a base address
        /// yields a root-relative path rather than one under a base path.
        /// </summary>
        public const string TokenURL = "/api/v1/token";        
        #endregion

       
    }
}
