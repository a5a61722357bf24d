namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    /// <summary>
    /// Logger priority level Enumberation
    /// </summary>
    public enum LoggerPriorityLevel
    {
        /// <summary>
        /// Low priority
        /// </summary>
        Low = 1,

        /// <summary>
        /// Medium priority
        /// </summary>
        Medium = 2,

        /// <summary>
        /// High priority
        /// </summary>
        High = 3,

        /// <summary>
        /// Highest priority
        /// </summary>
        Highest = 4
    }
}
