namespace GalteTec.Client.Cytebex.ERegistration.Common.CustomException
{
    using System;
    using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;

    /// <summary>
    /// This exception should be thrown when a security breach has been identified e.g. length of password is out of range. 
    /// Note that it is inappropriate to pass back a message because it could be used in a 
    /// security breach attack and would defeat the purpose.
    /// </summary>
    public class SecurityException
        : ExceptionBase
    {
        /// <summary>
        /// Initializes a new instance of the SecurityException class
        /// </summary>
        /// <param name="currentModule">The source of exception</param>
        /// <param name="severityLevel">The severity of the exception</param>
        public SecurityException(ApplicationModule currentModule, ExceptionSeverityLevel severityLevel)
            : base(ApplicationLayer.BLL, currentModule, severityLevel)
        {
        }
        /// <summary>
        /// Initializes a new instance of the SecurityException class
        /// </summary>
        /// <param name="currentModule">The source of exception</param>
        /// <param name="severityLevel">The severity of the exception</param>
        /// <param name="message">The descriptipn of the exception which is not displayed to the user but is logged by the logger</param>
        public SecurityException(
            ApplicationModule currentModule,
            ExceptionSeverityLevel severityLevel,
            string message)
            : base(ApplicationLayer.BLL, currentModule, severityLevel, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SecurityException class
        /// </summary>
        /// <param name="currentModule">The source of exception</param>
        /// <param name="severityLevel">The severity of the exception</param>
        /// <param name="message">The descriptipn of the exception which is not displayed to the user but is logged by the logger</param>
        /// <param name="inner">The original exception</param>
        public SecurityException(
            ApplicationModule currentModule,
            ExceptionSeverityLevel severityLevel,
            string message,
            Exception inner)
            : base(ApplicationLayer.BLL, currentModule, severityLevel, message, inner)
        {
        }
    }
}
