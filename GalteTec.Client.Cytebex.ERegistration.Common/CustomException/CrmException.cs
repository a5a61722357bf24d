/*
 * Exception type whose four constructors each pass an application layer, a module, a severity and,
 * in three of them, a message to ExceptionBase. The overloads differ in which of these values the
 * caller supplies and which are fixed defaults.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.CustomException
{
    public class CrmException : ExceptionBase
    {
        /// <summary>
        /// Message-only form: the layer is fixed to System, the module to PublicSite and the
        /// severity to High, so every exception built this way carries those three values.
        /// </summary>
        public CrmException(String message)
            : base(GalteTec.Client.Cytebex.ERegistration.Common.Enumeration.ApplicationLayer.System, GalteTec.Client.Cytebex.ERegistration.Common.Enumeration.ApplicationModule.PublicSite, GalteTec.Client.Cytebex.ERegistration.Common.Enumeration.ExceptionSeverityLevel.High, message)
        {
        }
        /// <summary>
        /// No message is passed here, and the layer is fixed to System.
        /// </summary>
        public CrmException(ApplicationModule currentModule, ExceptionSeverityLevel severityLevel)
            : base(GalteTec.Client.Cytebex.ERegistration.Common.Enumeration.ApplicationLayer.System, currentModule, severityLevel)
        {
        }
        public CrmException(ApplicationModule currentModule, ExceptionSeverityLevel severityLevel, String message, ApplicationLayer applicationLayer)
            : base(applicationLayer, currentModule, severityLevel, message)
        {
        }

        public CrmException(ApplicationModule currentModule, ExceptionSeverityLevel severityLevel, String message,
            Exception inner, ApplicationLayer applicationLayer)
            : base(applicationLayer, currentModule, severityLevel, message, inner)
        {

        }
    }
}
