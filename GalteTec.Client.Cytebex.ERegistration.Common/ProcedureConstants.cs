/*
 * Maps readable member names to database stored procedure names, all as public string constants.
 * Because they are const, each value is copied into any assembly that uses it when that assembly
 * is compiled, so a changed value only takes effect in callers after they are rebuilt. Each value
 * must match the procedure name in the database exactly, and several values differ from their
 * member names, so a value cannot be derived from the name of its constant.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common
{
    public static class ProcedureConstants
    {
        public const string ANASaveActivity = "p_ActivitySave";
        public const string GetUserList = "p_getUserlist";
        public const string GetMasterData = "p_GetMasterdata";
        public const string GetMasterDataChangeLog = "p_getDataChangeLog";
        /// <summary>
        /// A separate procedure from GetANANextBusinessday, whose value is "P_CheckANAOutofOffice";
        /// the two values differ in more than letter case, so neither constant can stand in for the
        /// other.
        /// </summary>
        public const string CheckANAOutofOffice = "p_checkOutOfOffice";
        public const string ViewTasklist = "p_ViewTaskList";
        public const string ViewTasklistData = "p_ViewTaskListData";
        public const string GetStatusType = "p_GetStatusTypedata";
        public const string Searchdata = "p_searchdata";
        public const string GetActivityData = "p_GetActivityData";
        public const string ManageActivitydata = "p_getManageactivitydata";
        public const string SaveManageActivity = "p_SaveManagedActivity";
        /// <summary>
        /// The value names an activity timings procedure, not a task list one; the member name
        /// gives no guide to the procedure it calls.
        /// </summary>
        public const string savetasklist = "p_SaveActivityTimings";
        public const string deletetasklist = "p_DeleteActivityTasklist";
        public const string saveoutofhoursactivity = "p_SaveOutofHoursActivity";
        public const string GetOutofHours = "p_OutofHoursInitialData";
        public const string GetMaintTask = "p_GetMaintTask";
        public const string GetMaintTaskById = "p_GetMaintTaskById";
        public const string MaintTaskSave = "p_SaveMaintTask";
        public const string MaintTaskDelete = "p_DeleteMaintTask";
        public const string GetSMSData = "p_GetSMSData";
        public const string GetSMSDataById = "p_GetSMSDataById";
        public const string SMSDataSave = "p_SaveSMSData";
        public const string GetActivityMonth = "p_GetMonthdata";
        public const string GetClosureMonth = "p_GetClosureMonth";
        public const string ActivityClosureSave = "p_SaveActivityClosure";
        public const string ClosureDelete = "p_DeleteClosureMonth";
        public const string HCPViewTaskAccessSave = "p_SaveHCPViewTask";
        public const string SaveHCPPreference = "p_SaveHCPPreference";
        public const string SaveANAPreference = "p_SaveANAPreference";
        public const string SearchPatient = "p_searchPatient";
        public const string SaveHCPTrainingRequest = "p_SaveHCPTrainingRequest";
        public const string SaveHCPRequest = "p_SaveHCPRequest";
        /// <summary>
        /// The value reads "form" where the member name reads "From"; the value is what must match
        /// the database.
        /// </summary>
        public const string SaveFromAssociation = "p_saveformassociation";
        public const string GetFormAssociationdata = "p_getformassociationdata";
        public const string GetHCPData = "p_GetHCPData";
        public const string GetTrustData = "p_GetTrustdata";
        public const string GetFormData = "p_GetFormData";
        public const string GetFormNames = "p_GetFormNames";
        public const string GetFilename = "p_GetFileName";
        public const string GetPatientActivityList = "p_GetPatientActivityList";
        public const string GetRegion = "p_GetRegiondata";
        public const string GetHolidayDet = "p_GetHolidayDet";
        public const string HolidaySave = "p_SaveHolidayDet";
        public const string HolidayDelete = "p_DeleteHolidayDet";
        public const string GetOutofOfficeDet = "p_GetOutofOfficeDet";
        public const string OutofOfficeSave = "p_SaveOutofOffice";
        public const string OutofOfficeDelete = "p_DeleteOutofOffice";
        public const string WorkingHourSave = "p_SaveWorkingHours";
        public const string GetWorkingHoursById = "p_GetWorkingHoursById";
        public const string ANAList = "p_GetANAList";
        /// <summary>
        /// The member name says CheckUsers, but the value names a patient type id lookup.
        /// </summary>
        public const string CheckUsers = "p_getpatientypeid";
        public const string ActivityDelete = "p_DeleteActivity";
        /// <summary>
        /// The value names an activity closure check rather than a month check.
        /// </summary>
        public const string CheckActiveMonth = "p_CheckActivityClosure";
        public const string GetActivityTaskList = "p_GetActivityTaskList";
        public const string GetActivityTaskListByActivityType = "p_GetActivityTaskListByActivityType";
        public const string CheckOOHActivity = "p_CheckOOHActivity";
        public const string CheckSyncActivity = "p_CheckSyncActivity";
        public const string GetCallTimeDiff = "p_GetCallTimeDiff";
        /// <summary>
        /// The value is spelled "Receving", not "Receiving", and is used as it stands.
        /// </summary>
        public const string UpdateReceivingANA = "p_UpdateRecevingANA";
        public const string CheckIsBusinessDay = "p_IsBusinessDay";
        public const string ANAListById = "p_GetANAByUserId";
        /// <summary>
        /// The value begins with an upper-case P, unlike every other value in this class.
        /// </summary>
        public const string GetANANextBusinessday = "P_CheckANAOutofOffice";
        public const string GetANAAdminList = "p_GetNMList";

        /* SMS Handling Start */
        public const string GetPatientFeed = "p_GetPatientFeed";
        /* SMS Handling End */

        public const string GetTubeFeed = "p_GetTubeFeed";
        /// <summary>
        /// Paired with GetTubeFeed, one naming the read procedure and the other the write
        /// procedure.
        /// </summary>
        public const string SetTubeFeed = "p_SetTubeFeed";

        /* ANA Audit Log Start */
        public const string GetCreatedByIdForAnActivity = "p_GetCreatedByIdForAnActivity";
        /// <summary>
        /// Like the constant above it, this value keeps the member name with a "p_" prefix added.
        /// </summary>
        public const string GetPreStatusIdForAnActivity = "p_GetPreStatusIdForAnActivity";
        public const string GetPreReceivingAnaIdForAnActivity = "p_GetPreReceivingAnaIdForAnActivity";
        /* ANA Audit Log End */
    }
}
