/*
 * Abstract base over ApplicationException that records, for every exception it builds, the
 * application layer, the module and a severity level. Each public constructor passes its message
 * and inner exception to the base class, then stores the three values through SetError.
 * SecurityException fixes the layer to BLL, while UserException chooses its layer or defaults it
 * to System with PublicSite and High.
 */
using System;
using System.Web;
using System.Runtime.Serialization;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;

namespace GalteTec.Client.Cytebex.ERegistration.Common.CustomException
{
    /// <summary>
    /// Base class for different type of exceptions for this solution
    /// </summary>
    public abstract class ExceptionBase : ApplicationException
    {
        private ApplicationLayer _AppLayer;
        private ApplicationModule _ApplicationModules;       
        private ExceptionSeverityLevel _ExceptionSeverityLevel;
        
        /// <summary>
        /// Defaults to false; nothing in this class sets it.
        /// </summary>
        private bool isProcessed = false;
        public bool IsProcessed
        {
            get { return isProcessed; }
            set { isProcessed = value; }
        }

        /// <summary>
        /// Used when an instance is deserialized; only the state the base exception serialized is
        /// restored, and SetError is not called.
        /// </summary>
        protected ExceptionBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Shared by the three public constructors, so the stored layer, module and severity are
        /// set the same way whichever overload is used.
        /// </summary>
        private void SetError(ApplicationLayer layer, ApplicationModule currentModule, ExceptionSeverityLevel severityLevel)
        {
            _AppLayer = layer;
            _ApplicationModules = currentModule;
            _ExceptionSeverityLevel = severityLevel;
        }

        /// <summary>
        /// With no message argument, the base class falls back to its own default message text.
        /// </summary>
        public ExceptionBase(
            ApplicationLayer layer,
            ApplicationModule CurrentModule,
            ExceptionSeverityLevel severityLevel)
        {
            SetError(layer, CurrentModule, severityLevel);
        }

        public ExceptionBase(
            ApplicationLayer layer,
            ApplicationModule CurrentModule,
            ExceptionSeverityLevel severityLevel,
            string message)            
            : base(message)
        {
            SetError(layer, CurrentModule, severityLevel);
        }
        public ExceptionBase(
            ApplicationLayer layer,
            ApplicationModule CurrentModule,
            ExceptionSeverityLevel severityLevel,
            string message,
            Exception inner)
            : base(message, inner)
        {
            SetError(layer, CurrentModule, severityLevel);
        }
    }
}
