namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    /// <summary>
    /// Logger severity level Enumberation
    /// </summary>
    public enum LoggerSeverityLevel
    {
        /// <summary>
        /// Critical error
        /// </summary>
        Critical = 1,

        /// <summary>
        /// error
        /// </summary>
        Error = 2,

        /// <summary>
        /// warning
        /// </summary>
        Warning = 4,

        /// <summary>
        /// Information
        /// </summary>
        Information = 8,

        /// <summary>
        /// verbose
        /// </summary>
        Verbose = 16
    }
}
