/*
 * Business-layer facade over the data providers: nearly every static method forwards its arguments
 * to EREGDataProvider, or to UserDataProvider for SMS settings, and returns the result unchanged.
 * Several save methods turn the provider's ResponseCode into an outcome. Success refreshes the
 * matching cached list in ListManager. Duplicate becomes a UserException carrying a message. Any
 * other code becomes a generic ApplicationException, which is logged through
 * ExceptionHandler.ProcessException and rethrown. Deletes stamp the id of the user currently
 * logged in through WebManager, and some of them refresh a ListManager list afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Domain;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using System.Linq;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management
{
    /// <summary>
    /// Business layer entry point for activities, preferences, working hours, out of office, holidays,
    /// activity tasks, SMS settings and form management
    /// </summary>
    public class WebManagement
    {
        public static UserDTO GetANAAdminList()
        {
            // Returns the provider's UserDTO as is, with no filtering or error handling at this
            // layer.
            return EREGDataProvider.GetANAAdminList();
        }
        public static bool CheckOutofOffice(string ANAId)
        {
            // The first provider argument is always string.Empty here, so only the ANA id varies.
            // The boolean comes straight from the provider.
            return EREGDataProvider.CheckOutofOffice(string.Empty, ANAId);
        }

        public static Outofoffice GetOutofOfficedata(string ANAId, string date)
        {
            // Two-argument overload: only the ANA id and date are passed. The four-argument
            // overload below also forwards a type and a recipient id.
            return EREGDataProvider.GetOutofOfficedata(ANAId, date);
        }

        public static GalteTec.Client.Cytebex.ERegistration.Common.Entity.User GetUserDataForSMS(string userid)
        {
            // The return type is written fully qualified as the Common.Entity User type.
            return EREGDataProvider.GetUserDataForSMS(userid);
        }

        public static Outofoffice GetOutofOfficedata(string type, string recipientid, string anaid, string date)
        {
            // Forwards type, recipient id, ANA id and date in that order, so callers must keep the
            // provider's parameter order.
            return EREGDataProvider.GetOutofOfficedata(type, recipientid, anaid, date);
        }

        public static DataTable PatientFeedSearch(string patientId, string prodType)
        {
            // The raw DataTable from the provider is returned without mapping to an entity.
            return EREGDataProvider.PatientFeedSearch(patientId, prodType);
        }

        public static UpdateANA RellocateANA(string activityid, string anaid)
        {
            // Forwards to the provider's UpdateReceivingANA with the activity id and new ANA id,
            // and returns its UpdateANA result.
            return EREGDataProvider.UpdateReceivingANA(activityid, anaid);
        }

        public static List<TrustSearchDTO> TrustSearchData(string searchkey)
        {
            // Runs the provider trust search with the caller's key and returns its list directly.
            return EREGDataProvider.TrustSearchData(searchkey);
        }

        public static List<TrustSearchDTO> TrustDataOofH(string searchkey)
        {
            // Uses the same provider query as TrustSearchData.
            List<TrustSearchDTO> searchactivity = EREGDataProvider.TrustSearchData(searchkey);
            // The identity Select followed by ToList returns a new List object that holds the same
            // element references. If the provider returned null, Select would throw
            // ArgumentNullException.
            return searchactivity.Select(data => data).ToList();

        }

        public static List<TrustSearchDTO> GetTrustData()
        {
            return EREGDataProvider.GetTrustData();
        }
        public static DataTable ViewTaskListData(ViewTaskList objview)
        {
            DataTable dataSet;
            // The provider's DataTable is returned unchanged. The objview argument carries all
            // filter values.
            dataSet = EREGDataProvider.ViewTaskListData(objview);
            return dataSet;
        }
        public static DataSet GetActivityStatusTypeData()
        {
            return EREGDataProvider.GetActivityStatusTypeData();
        }

        public static DataSet GetRegionData()
        {
            return EREGDataProvider.GetRegionData();
        }

        /// <summary>
        /// Function to Save HCP Preference contact settings
        /// </summary>
        /// <param name="prefData"></param>
        public static void SaveHCPPreference(PreferenceData prefData)
        {
            try
            {
                // The provider result is cast to ResponseCode. Any value other than Success,
                // Duplicate included, becomes the generic ApplicationException below.
                if ((ResponseCode)EREGDataProvider.SaveHCPPreference(prefData) != ResponseCode.Success)
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                // UserException is caught first and rethrown untouched, so user-facing messages
                // skip ExceptionHandler. Because every C# exception derives from Exception, this
                // catch must stay above the general one.
                throw;
            }
            catch (Exception ex)
            {
                // Non-user failures, including the ApplicationException thrown above, are passed
                // to ExceptionHandler before rethrowing.
                ExceptionHandler.ProcessException(ex);
                // A bare throw keeps the original stack trace for callers.
                throw;
            }
        }

        public static string GetANANameByUserId(string UserId)
        {
            // Returns the provider's string for the given user id unchanged.
            return EREGDataProvider.GetANANameByUserId(UserId);
        }

        /// <summary>
        /// Gets ANA List
        /// </summary>
        /// <returns>DataTable</returns>
        public static DataTable GetANAList()
        {
            return EREGDataProvider.GetANAList();
        }

        /// <summary>
        /// Function to Save ANA Preference contact settings
        /// </summary>
        /// <param name="prefData"></param>
        public static void SaveANAPreference(PreferenceData prefData)
        {
            try
            {
                // Same response check as SaveHCPPreference: anything but Success becomes an
                // ApplicationException.
                if ((ResponseCode)EREGDataProvider.SaveANAPreference(prefData) != ResponseCode.Success)
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                // Rethrows after ExceptionHandler so the caller still sees the failure.
                throw;
            }
        }

        #region Manage Activity

        /// <summary>
        /// Delete Activities from Activity List
        /// </summary>
        /// <param name="activityId"></param>
        public static void DeleteActivity(string activityId)
        {
            // The current user's id is passed with the activity id. Unlike holiday, task and
            // out-of-office deletes, no ListManager list is refreshed afterwards.
            EREGDataProvider.DeleteActivity(activityId, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region Working Hours

        public static DataSet GetActivityMonth(int year)
        {
            // Returns the provider's DataSet for the given year.
            return EREGDataProvider.GetActivityMonth(year);
        }

        /// <summary>
        /// Function to Save Activity Month Closure
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="user"></param>
        public static void SaveActivityClosure(int year, int month, string user)
        {
            try
            {
                // Three outcomes: Success refreshes a cached list, Duplicate raises a
                // UserException, and anything else raises an ApplicationException.
                var rspCode = EREGDataProvider.SaveActivityClosure(year, month, user);
                if (rspCode == ResponseCode.Success)
                {
                    // The cached list is refreshed only after a successful save. The list
                    // refreshed here is the maintenance task list.
                    ListManager.RefreshMaintTaskList();
                }
                else if (rspCode == ResponseCode.Duplicate)
                {
                    // This UserException passes through the first catch unchanged and is not sent
                    // to ExceptionHandler.
                    throw new UserException("Unable to save. Activity Task name already exists for this Activity Type");
                }
                else
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets close Activitydetails data
        /// </summary>
        /// <returns>Dictionary<string, ClosureData></returns>
        public static Dictionary<string, ClosureData> GetClosureDetails()
        {
            // Dictionary keys and values come from the provider as is.
            return EREGDataProvider.GetClosureDetails();
        }

        /// <summary>
        /// Function to Delete Activity Closure
        /// </summary>
        /// <param name="ClosureId"></param>
        public static void ClosureDelete(string ClosureId)
        {
            // Stamps the current user id on the delete. No list refresh follows.
            EREGDataProvider.ClosureDelete(ClosureId, WebManager.CurrentLoggedUserId);
        }

        #endregion

        #region Manage Activity

        public static ManageActivityOutput ManageActivityDta(string activityid)
        {
            // Returns the provider's ManageActivityOutput for the activity id.
            return EREGDataProvider.ManageActivityDta(activityid);
        }
        public static ActivityOutput SaveManageActivity(ManageActivityInput inputobj)
        {
            // The provider's ActivityOutput is returned without any response-code check.
            return EREGDataProvider.SaveManageActivity(inputobj);
        }

        #endregion

        #region OutofHours
        public static DataSet GetOutofHoursActivity()
        {
            // Calls the provider's GetOutofHours and returns its DataSet.
            return EREGDataProvider.GetOutofHours();
        }

        public static OutofhoursOutput SaveOutofHours(OutofHoursInput inputobj)
        {
            OutofhoursOutput outputobj = new OutofhoursOutput();
            return outputobj;
        }

        public static OutofhoursOutput SaveOtuofHoursActivity(OutofHoursInput inputobj)
        {
           // Forwards the input to the provider's SaveOutofHoursActivity and returns its output.
           return EREGDataProvider.SaveOutofHoursActivity(inputobj);
        }
        #endregion
        /// <summary>
        /// Function to Save HCP Request settings
        /// </summary>
        /// <param name="hcpinput"></param>
        public static void SaveHCPRequest(HCPTrainingInput hcpinput)
        {
            try
            {
                // The HCP training request follows the same Success-or-ApplicationException rule
                // as the preference saves.
                if ((ResponseCode)EREGDataProvider.SaveHCPRequest(hcpinput) != ResponseCode.Success)
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                // Rethrows after ExceptionHandler has processed the exception.
                throw;
            }
        }

        #region Working Hours

        /// <summary>
        /// Function to Save Working Hours
        /// </summary>
        /// <param name="workinghour"></param>
        public static void WorkingHourSave(WorkingHoursData workinghour)
        {
            // Unlike the other save methods, this one forwards without checking a response code or
            // refreshing a list.
            EREGDataProvider.WorkingHourSave(workinghour);
        }

        /// <summary>
        /// Gets Working Hours by User Id
        /// </summary>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public static WorkingHoursData GetWorkingHoursById(string UserId)
        {
            // Returns the provider's WorkingHoursData for the user id.
            return EREGDataProvider.GetWorkingHoursById(UserId);
        }

        #endregion

        #region Out of Office

        /// <summary>
        /// Gets Out Of Office Details
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, OutofOfficeData> GetOutofOfficeDetails()
        {
            // Defaults to an empty recipient id for every role other than HCP.
            string recipientid = string.Empty;

            // For an HCP user the provider receives that user's own id. Any other role, for
            // example an admin, sends string.Empty. A logged-in user is required, or
            // CurrentLoggedUser.Role would throw.
            if (WebManager.CurrentLoggedUser.Role == Role.HCP)
                recipientid = WebManager.CurrentLoggedUserId;

            return EREGDataProvider.GetOutofOfficeDetails(recipientid);
        }

        /// <summary>
        /// Function to Save Out Of OFfice
        /// </summary>
        /// <param name="outofOffice"></param>
        public static void OutofOfficeSave(OutofOfficeData outofOffice)
        {
            try
            {
                // Duplicate means an out-of-office entry already exists for the date. It becomes a
                // UserException; other non-success codes become an ApplicationException.
                var rspCode = EREGDataProvider.OutofOfficeSave(outofOffice);
                if (rspCode == ResponseCode.Success)
                {
                    // The cached out-of-office list is refreshed only on success, so a failed save
                    // leaves it as it was.
                    ListManager.RefreshOutofOfficeList();
                }
                else if (rspCode == ResponseCode.Duplicate)
                {
                    throw new UserException("Unable to save. Out of Office already set for the date");
                }
                else
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Function to Delete Out Of Office
        /// </summary>
        /// <param name="LeaveId"></param>
        public static void OutofOfficeDelete(string LeaveId)
        {
            // The delete runs first, then the refresh, so the cached list is rebuilt after
            // removal. If the delete throws, the refresh is skipped.
            EREGDataProvider.OutofOfficeDelete(LeaveId, WebManager.CurrentLoggedUserId);
            ListManager.RefreshOutofOfficeList();
        }

        #endregion

        #region Holidays

        /// <summary>
        /// Gets Holiday Details
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, HolidayData> GetHolidayDetails()
        {
            // Returns the provider's holiday dictionary unchanged.
            return EREGDataProvider.GetHolidayDetails();
        }

        /// <summary>
        /// Function to Save Holiday
        /// </summary>
        /// <param name="holidayList"></param>
        public static void HolidaySave(HolidayData holidayList)
        {
            try
            {
                // Duplicate here means the holiday date already exists for the region, and it
                // raises a UserException.
                var rspCode = EREGDataProvider.HolidaySave(holidayList);
                if (rspCode == ResponseCode.Success)
                {
                    // The holiday cache is refreshed only after a Success code.
                    ListManager.RefreshHolidayList();
                }
                else if (rspCode == ResponseCode.Duplicate)
                {
                    throw new UserException("Unable to save. Holiday date already exists for the Region");
                }
                else
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Function to Delete Holiday
        /// </summary>
        /// <param name="HolidayId"></param>
        public static void HolidayDelete(string HolidayId)
        {
            // Deletes with the current user id, then refreshes the holiday list in that order.
            EREGDataProvider.HolidayDelete(HolidayId, WebManager.CurrentLoggedUserId);
            ListManager.RefreshHolidayList();
        }

        #endregion

        #region Activity Tasks

        /// <summary>
        /// Gets Activity Tasks
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, MaintainTask> GetActivityTasks()
        {
            // Returns all activity tasks keyed as the provider supplies them.
            return EREGDataProvider.GetActivityTasks();
        }

        /// <summary>
        /// Gets Activity Task by Id
        /// </summary>
        /// <param name="TaskId"></param>
        /// <returns></returns>
        public static MaintainTask GetActivityTaskById(string TaskId)
        {
            // Returns the provider's MaintainTask for the id.
            return EREGDataProvider.GetActivityTaskById(TaskId);
        }

        /// <summary>
        /// Function to Save Activity Task
        /// </summary>
        /// <param name="maintainTask"></param>
        public static void MaintainTaskSave(MaintainTask maintainTask)
        {
            try
            {
                // Same three-way outcome as the holiday and out-of-office saves. Here Duplicate
                // means a task name already used for the activity type.
                var rspCode = EREGDataProvider.MaintainTaskSave(maintainTask);
                if (rspCode == ResponseCode.Success)
                {
                    // Refreshes the maintenance task cache after a successful save.
                    ListManager.RefreshMaintTaskList();
                }
                else if (rspCode == ResponseCode.Duplicate)
                {
                    throw new UserException("Unable to save. Activity Task name already exists for this Activity Type");
                }
                else
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }

        /// <summary>
        /// Function to Delete Activity Task
        /// </summary>
        /// <param name="TaskId"></param>
        public static void MaintTaskDelete(string TaskId)
        {
            // The delete is stamped with the current user id and is followed by a task-list
            // refresh.
            EREGDataProvider.MaintTaskDelete(TaskId, WebManager.CurrentLoggedUserId);
            ListManager.RefreshMaintTaskList();
        }

        #endregion  

        #region SMS Settings

        /// <summary>
        /// Gets SMS Details
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, SMSDet> GetSMSData()
        {
            // SMS settings come from UserDataProvider, not EREGDataProvider.
            return UserDataProvider.GetSMSData();
        }

        /// <summary>
        /// Gets SMS By Id
        /// </summary>
        /// <param name="ANAId"></param>
        /// <returns></returns>
        public static SMSDet GetSMSDataById(string ANAId)
        {
            // The lookup is keyed by ANA id.
            return UserDataProvider.GetSMSDataById(ANAId);
        }

        /// <summary>
        /// Function to Save SMS Data
        /// </summary>
        /// <param name="sms"></param>
        public static void SMSDataSave(SMSDet sms)
        {
            try
            {
                // There is no Duplicate branch here, so every non-Success code becomes an
                // ApplicationException.
                var rspCode = UserDataProvider.SMSDataSave(sms);
                if (rspCode == ResponseCode.Success)
                {
                    // The SMS cache is refreshed only on success.
                    ListManager.RefreshSMSList();
                }
                else
                {
                    throw new ApplicationException("The system was unable to process your last request.");
                }
            }
            catch (UserException)
            {
                // Reached only if the provider or the refresh itself throws a UserException.
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                throw;
            }
        }
        #endregion

        #region Form Pack Management-ANADev



        public static MasterOutput GetMasterdata()
        {
            // Returns the provider's MasterOutput unchanged.
            return EREGDataProvider.GetMasterdata();
        }

        public static List<FormAssociationOutput> GetFormassociationData(string activityid)
        {
            // List form of the form associations for an activity. The next method returns the same
            // lookup as a DataTable.
            return EREGDataProvider.GetFormassociationData(activityid);
        }

        public static DataTable GetFormassociationDataTable(string activityid)
        {
            return EREGDataProvider.GetFormassociationDataTable(activityid);
        }
        public static Dictionary<string, HCPData> GetHCPDetails()
        {
            // Returns the provider's HCP dictionary unchanged.
            return EREGDataProvider.GetHCPDetails();
        }

        public static FormInput GetFormInput(string activityid)
        {
            // Calls the provider's GetFormData for the activity and returns its FormInput.
            return EREGDataProvider.GetFormData(activityid);
        }

        public static List<FormTypes> GetFormDetails()
        {
            // Returns the provider's list of form types.
            return EREGDataProvider.GetFormDetails();
        }

        public static bool SaveFormAssociation(PDFInput inputobj)
        {
            // The provider's boolean is returned directly, with no exception translation or list
            // refresh.
            return EREGDataProvider.SaveFormAssociation(inputobj);
        }

        #endregion
        #region Clinical Trainng ANADev

        public static List<ActivityTaslkListFormatted> GetActivityTaskList(string activityid)
        {
            // Task list for a single activity id.
            return EREGDataProvider.GetActivityTaskList(activityid);
        }
        public static List<ActivityTaslkListFormatted> GetActivityTaskListByActivitytype(string activitytypeid)
        {
            // Same formatted list type as above, selected by activity type id instead of activity
            // id.
            return EREGDataProvider.GetActivityTaskListByActivitytype(activitytypeid);
        }
        #endregion

        #region OUTOFHOURS & HOLIDAYS
        public static  DataSet CheckOOHActivity()
        {
            // Takes no arguments and returns the provider's DataSet as is.
            return EREGDataProvider.CheckOOHActivity();
        }
        public static DataTable GetCallTimeDiff(string activityid)
        {
            // Returns the provider's DataTable for the activity id.
            return EREGDataProvider.GetCallTimeDiff(activityid);
        }

        public static bool IsNonBusinessDay(string date, string type, string recipientid)
        {
            // The date is passed as a string along with type and recipient id. The boolean
            // decision is made entirely by the provider.
            return EREGDataProvider.IsNonBusinessDay(date, type, recipientid);
        }
        #endregion

        #region Tube Feeding Training
        public static TubeData GetTubeFeedDetails(string activityid)
        {
            // Returns the tube-feed details for the activity id.
            return EREGDataProvider.GetTubeFeedDetails(activityid);
        }
        public static bool SaveTubeFeed(TubeData inputobj)
        {
            // Returns the provider's success flag directly, with no response-code handling.
            return EREGDataProvider.SaveTubeFeed(inputobj);
        }
        #endregion

        #region Developer ToolKit

        /// <summary>
        /// Check Query Performance
        /// </summary>
        /// <param name="sqlText"></param>
        /// <param name="PredefinedQueryValue"></param>
        /// <returns></returns>
        public static DataSet CheckPerformance(string sqlText,string PredefinedQueryValue)
        {
            // Both the SQL text and the predefined query value go to the data provider unchanged.
            // This layer adds no handling of its own.
            return EREGDataProvider.CheckPerformance(sqlText, PredefinedQueryValue);
        }

        #endregion




    }
}
