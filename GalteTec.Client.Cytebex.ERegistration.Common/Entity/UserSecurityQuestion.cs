#region Using Directives


#endregion

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// This is the UserSecurityQuestion Entity Class
    /// </summary>
    public class UserSecurityQuestion: EntityBase
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the UserSecurityQuestionId.
        /// </summary>
        /// <value>The UserSecurityQuestionId.</value>
        public string UserSecurityQuestionId { get; set; }

        /// <summary>
        /// Gets or sets the UserSecurityQuestionDescription.
        /// </summary>
        /// <value>The UserSecurityQuestionDescription.</value>
        public string UserSecurityQuestionDescription { get; set; }

        /// <summary>
        /// Gets or sets the SecurityLevel(1,2,3).
        /// </summary>
        /// <value>The SecurityLevel.</value>
        public int SecurityLevel { get; set; }
        #endregion
    }
}
