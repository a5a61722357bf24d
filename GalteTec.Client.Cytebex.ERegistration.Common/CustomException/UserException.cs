namespace GalteTec.Client.Cytebex.ERegistration.Common.CustomException
{
    using System;
    using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;

    /// <summary>
    /// Exception whose message is meant for the user. ExceptionHandler logs it at priority 3
    /// instead of 1. The single-message constructor fixes the layer to System, the module to
    /// PublicSite and the severity to High. Other overloads take the layer as their last argument,
    /// unlike SecurityException, which always uses BLL.
    /// </summary>
    public class UserException :
    ExceptionBase
    {
        /// <summary>
        /// Initializes a new instance of the UserException class
        /// </summary>
        public UserException(string message) :
            base(ApplicationLayer.System, ApplicationModule.PublicSite, ExceptionSeverityLevel.High, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the UserException class
        /// </summary>
        /// <param name="currentModule">The source of exception</param>
        /// <param name="severityLevel">The severity of the exception</param>
        public UserException(ApplicationModule currentModule, ExceptionSeverityLevel severityLevel)
            : base(ApplicationLayer.System, currentModule, severityLevel)
        {
        }

        /// <summary>
        /// Initializes a new instance of the UserException class
        /// </summary>
        /// <param name="currentModule">The source of exception</param>
        /// <param name="severityLevel">The severity of the exception</param>
        /// <param name="message">The descriptipn of the exception which is displayed to the user</param>
        /// <param name="applicationLayer">The exception layer</param>
        public UserException(
            ApplicationModule currentModule,
            ExceptionSeverityLevel severityLevel,
            string message, ApplicationLayer applicationLayer)
            : base(applicationLayer, currentModule, severityLevel, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the UserException class
        /// </summary>
        /// <param name="currentModule">The source of exception</param>
        /// <param name="severityLevel">The severity of the exception</param>
        /// <param name="message">The descriptipn of the exception which is displayed to the user</param>
        /// <param name="inner">The original exception</param>
        /// <param name="applicationLayer">The exception layer</param>
        public UserException(
            ApplicationModule currentModule,
            ExceptionSeverityLevel severityLevel,
            string message,
            Exception inner, ApplicationLayer applicationLayer)
            : base(applicationLayer, currentModule, severityLevel, message, inner)
        {
        }
    }
}
