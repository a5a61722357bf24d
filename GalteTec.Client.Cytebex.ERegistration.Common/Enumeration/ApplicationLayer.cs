using System.Xml.Serialization;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{    
    /// <summary>
    /// Specifies the various levels an exception or error may occur within the context of the application stack.
    /// </summary>
    public enum ApplicationLayer
    {
        /// <summary>
        /// Indicates an exception or error in the system (system/framework code)
        /// </summary>
        System,
        /// <summary>
        /// Indicates an exception or error occured in the WEB UI layer.
        /// </summary>
        WebUI,

        /// <summary>
        /// Indiates an exception or error occured in the BLL (buisness) layer.
        /// </summary>
        BLL,
        /// <summary>
        /// Indiates an exception or error occured in the DAL (data access) layer.
        /// </summary>
        DAL 
    }
}
