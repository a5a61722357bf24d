/*
 * Thirteen menu entries valued 0 to 12 in declaration order, HOME being 0 and FEEDBACK 12.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum SiteMenu
    {
        HOME,
        DASHBOARD,
        PATIENTREGISTRATION,
        PATIENTS,
        PRINTLETTER,
        FAVOURITES,
        REPORTS,
        NURSEFORMS,
        TRANSACTIONS, 
        DATAEXPORT,
        MYPREFERENCE,
        USERMANUALS,
        FEEDBACK
    }
}
