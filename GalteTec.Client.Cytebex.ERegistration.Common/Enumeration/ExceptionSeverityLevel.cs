namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    /// <summary>
    /// Exception severity level enumeration
    /// </summary>
    public enum ExceptionSeverityLevel
    {
        /// <summary>
        /// Warning exception
        /// </summary>
        Warning,

        /// <summary>
        /// Cosmetic exception
        /// </summary>
        Cosmetic,

        /// <summary>
        /// High exception
        /// </summary>
        High,

        /// <summary>
        /// Critical exception
        /// </summary>
        Critical,

        /// <summary>
        /// Unrecoverable exception
        /// </summary>
        Unrecoverable
    }
}
