namespace GalteTec.Client.Cytebex.ERegistration.Common.Domain
{
    /// <summary>
    /// Has no members, so an instance carries no data.
    /// </summary>
    public class LoginDTO
    {
        public LoginDTO()
        {
        }
    }

    public class LoginInput
    {
        public string username { get; set; }
        public string password { get; set; }
        /// <summary>
        /// attemptcount is a string. Any counting or limit on it happens outside this type.
        /// </summary>
        public string attemptcount { get; set; }
    }

    /// <summary>
    /// Answer to an app login: the user, and the inactivity timeout from appSettings.
    /// </summary>
    public class LoginOutput : CommonDTO
    {
        public string userid { get; set; }
        public string firstname { get; set; }
        public string middlename { get; set; }
        public string lastname { get; set; }
        public string roledescription { get; set; }
        public string AppInactivityTimeout { get; set; }
    }
}
