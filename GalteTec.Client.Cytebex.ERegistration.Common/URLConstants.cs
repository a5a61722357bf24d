/*
 * Holds page paths that begin with "~", which ASP.NET resolves against the web application's root.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common
{
    public static class URLConstants
    {
        public const string CreateActivity = "~/Activity/Create.aspx";
        public const string CreateOutofHoursActivity = "~/Activity/OutofHoursActivity.aspx";
        public const string ManageActivity = "~/Activity/Manage.aspx";
        public const string PatieneSearch = "~/NurseView/PatientSearch.aspx";
        public const string NurseForms = "~/NurseView/NurseForms.aspx";
    }
}
