namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum ApplicationModule
    {
        /// <summary>
        /// Indiates Public Website
        /// </summary>
        PublicSite,

        /// <summary>
        /// Indiates WindowsServiceOne
        /// </summary>
        WindowsServiceOne = 100000
    }
}
