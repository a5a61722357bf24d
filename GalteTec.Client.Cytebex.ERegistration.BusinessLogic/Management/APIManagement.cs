/*
 * Serves as a static front for the web API: most methods pass their arguments straight to
 * EREGDataProvider and return its result unchanged. GetActivityList and GetFormassociationData
 * also rewrite each form's file name into an absolute URL. That URL is built from the current
 * request's scheme and host plus the last folder name of the configured nurse forms path, so both
 * methods need a live HttpContext. SearchPatient runs PatientLuceneSearch, keeps only results of
 * the requested patient type and maps them to output objects. The two logging methods append
 * timestamped lines to hourly files under a configured folder, serialized through a lock shared
 * with ExceptionHandler.
 */
using System;
using System.Data;
using System.Linq;
using GalteTec.Client.Cytebex.ERegistration.Common.Domain;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using System.Security.Cryptography;
using System.Configuration;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Search;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using System.IO;

using System.Web;
using System.Collections.Generic;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management
{
    public static class APIManagement
    {
        #region ANA admin list#
        public static UserDTO GetANAAdminList()
        {
            return EREGDataProvider.GetANAAdminList();
        }
        #endregion

        #region checkout of office#

        public static bool CheckOutofOffice(string date, string ANAId)
        {
            return EREGDataProvider.CheckOutofOffice(date, ANAId);
        }
        #endregion

        #region get out of office data#
        public static Outofoffice GetOutofOfficedata(string ANAId, string date)
        {
            return EREGDataProvider.GetOutofOfficedata(ANAId, date);

        }
        public static Outofoffice GetOutofOfficedata(string type, string recipientid, string anaid, string date)
        {
            return EREGDataProvider.GetOutofOfficedata(type, recipientid, anaid, date);

        }
        /// <summary>
        /// The five-argument overload goes to the provider's HCP training request lookup rather
        /// than the general out-of-office lookup, so adding the trust id selects a different query.
        /// </summary>
        public static Outofoffice GetOutofOfficedata(string type, string recipientid, string anaid, string date, string recipienttrustid)
        {
            return EREGDataProvider.GetOutofOfficedataforHCPTrainingRequest(type, recipientid, anaid, date, recipienttrustid);
        }
        #endregion

        #region change log#
        /// <summary>
        /// Returns the same master data change log as GetMasterDataChangeLog.
        /// </summary>
        public static DataSet GetChangeLogdata(string ANAId)
        {
            return EREGDataProvider.GetMasterdataChangeLog();
        }
        #endregion

        #region get master data#
        public static MasterOutput GetMasterdata()
        {

            return EREGDataProvider.GetMasterdata();

        }
        #endregion

        #region Get Activty list#
        public static ActivitylistOutput GetActivityList(ActivitylistInput input)
        {
            // Each form filename in every returned activity is rewritten below; a filename for
            // which Uri.TryCreate fails keeps its original value.
            var activitylist = EREGDataProvider.GetActivityList(input);
            foreach (var res in activitylist.activities)
            {
                foreach (var val in res.formlist)
                {
                    // GetDirectoryName drops the last segment and GetFileName then takes the
                    // folder above it, so a trailing separator matters: C:\Sites\NurseForms\ gives
                    // NurseForms, but C:\Sites\NurseForms gives Sites.
                    var eRegNurseFormsFolderPath = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(ConfigurationHelper.AppSettingeRegNurseFormsFolderPath));

                    Uri baseUrl = new Uri(HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority));
                    Uri fullUrl;
                    var linkUrl = Uri.TryCreate(baseUrl, "/" + eRegNurseFormsFolderPath + "/" + val.filename, out fullUrl);
                    if (linkUrl)
                    {
                        val.filename = fullUrl.AbsoluteUri;
                    }
                }
            }
            return activitylist;
        }
        #endregion

        #region Get Userlist#
        /// <summary>
        /// Getuserdata
        /// </summary>
        public static UserDTO GetUserList()
        {

            return EREGDataProvider.GetUserList();

        }
        #endregion

        #region save ANA activity#
        /// <summary>
        /// Save ANA activity
        /// </summary>
        public static ActivityOutput SaveANAActivity(ActivityInput inputobj)
        {
            return EREGDataProvider.SaveAnaActivity(inputobj);
        }
        #endregion

        #region Save manage activity
        /// <summary>
        /// Save manage activity
        /// </summary>
        public static ActivityOutput SaveManageActivity(ManageActivityInput inputobj)
        {
            return EREGDataProvider.SaveManageActivity(inputobj);
        }
        #endregion

        #region Get Createdby Id For the activity
        /// <summary>
        /// Get Createdby Id For the activity
        /// </summary>
        /// <param name="activityid"></param>
        public static string GetCreatedByIdForAnActivity(string activityid)
        {
            return EREGDataProvider.GetCreatedByIdForAnActivity(activityid);
        }

        #endregion

        #region Get Pre Status Id For the activity
        /// <summary>
        /// Get Pre Status Id For the activity
        /// </summary>
        /// <param name="activityid"></param>
        public static string GetPreStatusIdForAnActivity(string activityid)
        {
            return EREGDataProvider.GetPreStatusIdForAnActivity(activityid);
        }
        #endregion

        #region Get Pre ReceivingAna Id For the Activity
        public static string GetPreReceivingAnaIdForAnActivity(string activityid)
        {
            return EREGDataProvider.GetPreReceivingAnaIdForAnActivity(activityid);
        }
        #endregion
        #region OutoftHoursActivity#
        /// <summary>
        /// insert outoftheours activity
        /// </summary>
        public static OutofhoursOutput SaveOtuofHoursActivity(OutofHoursInput inputobj)
        {
            return EREGDataProvider.SaveOutofHoursActivity(inputobj);
        }
        #endregion



        #region Change log
        /// <summary>
        /// the master data history
        /// </summary>
        public static DataSet GetMasterDataChangeLog()
        {
            return EREGDataProvider.GetMasterdataChangeLog();
        }
        #endregion


        #region Workflow search
        /// <summary>
        /// SearchPatient
        /// </summary>
        /// <param name="patienttypeid"></param>
        /// <param name="searchkey"></param>
        public static PatientSearchOutput SearchPatient(string patienttypeid, string searchkey)
        {
             // Written only when EnableMessageLogging is set to 1, as checked inside
             // LogAPIMessagesToFile.
             LogAPIMessagesToFile("search patient , patient type id is :"+patienttypeid+"search key : "+searchkey);
            PatientSearch patientSearch = new PatientSearch();
            // Both inputs are lowered for the search; a null patienttypeid or searchkey throws
            // here before any search runs.
            patientSearch.SearchTerm = searchkey.ToLower();
            patientSearch.PatientTypeId = patienttypeid.ToLower();
            // The lowered local copy is compared against each result's lowered PatientTypeId
            // below, which makes the type filter case-insensitive.
            patienttypeid = patienttypeid.ToLower();
            List<PatientResults> finalResult = new List<PatientResults>();
            PatientSearchOutput output = new PatientSearchOutput();
            LogAPIMessagesToFile("before lucene search call");
            // Results are filtered again by exact type id after the search. nhsnumber is filled
            // from the hospital number field, and dob and isnewnhsnumbersupported are returned as
            // the ToString text of their source values, with dob set to empty when that text is
            // empty.
            finalResult = PatientLuceneSearch.SearchPatient(patientSearch).Where(p => p.PatientTypeId.ToLower() == patienttypeid).
                Select(p => new PatientResults
                {
                    id = p.PatientId,
                    firstname = p.FirstName,
                    lastname = p.LastName,
                    patienttypeid = p.PatientTypeId,
                    adultpaediatric = p.AdultPaediatric,
                    postalcode = p.AddressPostcode,
                    nhsnumber = p.PatientHospitalNumber,
                    dob = !string.IsNullOrEmpty(p.DateOfBirth.ToString()) ? p.DateOfBirth.ToString() : string.Empty,
                    trustid = p.TrustId,
                    isnewnhsnumbersupported = p.IsNewNhsNumberSupported.ToString()
                }).ToList();
            LogAPIMessagesToFile("after lucene search call");
            output.patients = finalResult;
            return output;
        }
        #endregion

        /// <summary>
        /// Save HCPTraining
        /// </summary>

        public static HCPTrainingOutput SaveHCPTraining(HCPTrainingInput inputobj)
        {
            return EREGDataProvider.SaveHCPTraining(inputobj);
        }
        #region SaveFormAssociation
        public static bool SaveFormAssociation(PDFInput inputobj)
        {
            return EREGDataProvider.SaveFormAssociation(inputobj);
        }
        #endregion
        #region GetFormassociationData
        public static List<FormAssociationOutput> GetFormassociationData(FormAssociationInput inputobj)
        {
            // Each returned row has its server formpath reduced to a file name to build a public
            // URL in filename. formpath is then cleared, so callers never receive it.
            var filterdata = EREGDataProvider.GetFormassociationData(inputobj.activityid);

            filterdata.ForEach(m =>
            {
                var eRegNurseFormsFolderPath = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(ConfigurationHelper.AppSettingeRegNurseFormsFolderPath));

                Uri baseUrl = new Uri(HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority));
                // Only the last path segment is used, e.g. D:\Forms\Uploads\abc.pdf gives abc.pdf.
                string fileName = Path.GetFileName(m.formpath);
                Uri fullUrl;
                var linkUrl = Uri.TryCreate(baseUrl, "/" + eRegNurseFormsFolderPath + "/" + fileName, out fullUrl);
                if (linkUrl)
                {
                    m.filename = fullUrl.AbsoluteUri;
                }
                // formpath is cleared even when TryCreate fails; in that case filename keeps
                // whatever the provider returned.
                m.formpath = string.Empty;
            });
            return filterdata;
        }

        #endregion
        #region
        public static bool SetFormData(TubeData inputobj)
        {
            return EREGDataProvider.SaveTubeFeed(inputobj);
        }
        #endregion
        #region
        public static TubeData GetFormData(string activityid)
        {
            return EREGDataProvider.GetTubeFeedDetails(activityid);
        }
        #endregion
        #region Getfilename
        public static string Getfilename(PDFInput input)
        {
            return EREGDataProvider.Getfilename(input);
        }
        #endregion
        #region Check Users
        /// <summary>
        /// Check Users
        /// </summary>
        public static PatientSearchOutput CheckUsers(string activitysourceid, string dob, string name)
        {
            return EREGDataProvider.CheckUsers(activitysourceid, dob, name);
        }
        #endregion
        #region Check activity closed

        public static string CheckActivityClosed(DateTime daterequested)
        {
            return EREGDataProvider.CheckActivityClosed(daterequested);
        }

        #endregion
        #region check out of hours

        public static DataSet CheckOOHActivity()
        {
            return EREGDataProvider.CheckOOHActivity();
        }

        #endregion

        public static DataTable CheckSyncActivity(string date, string activityid)
        {
            return EREGDataProvider.CheckSyncActivity(date, activityid);
        }
        /// <summary>
        /// A missing key yields an empty string rather than null, so callers such as
        /// LogAPIMessagesToFile can call Equals on the result directly.
        /// </summary>
        public static string GetConfigurationValue(string configurationKey)
        {
            if (ConfigurationManager.AppSettings[configurationKey] != null)
                return ConfigurationManager.AppSettings[configurationKey].ToString();
            else
                return "";
        }
        public static void LogAPIMessagesToFile(string Message)
        {
            // Any value other than exactly 1, including an absent key, turns message logging off.
            if (GetConfigurationValue("EnableMessageLogging").Equals("1"))
            {
                string FilePath = GetConfigurationValue("WebAPILoggingFilePath");
                // The prefix starts with a backslash, so WebAPILoggingFilePath is expected without
                // a trailing one; C:\Logs gives C:\Logs\APIMessages_ followed by the hour stamp.
                string Log_Prefix = "\\APIMessages_";

                // The lock is shared with every other writer using ExceptionHandler.LogFileLock,
                // so lines from different threads in this process do not interleave. The hh format
                // is a 12-hour clock, so 03:00 and 15:00 on one day write to the same file.
                lock (ExceptionHandler.LogFileLock)
                using (FileStream fs = new FileStream(FilePath + Log_Prefix + System.DateTime.Now.ToString("yyyyMMddhh") + ".txt", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    StreamWriter m_streamWriter = new StreamWriter(fs);
                    // OpenOrCreate leaves the position at the start, so seeking to the end makes
                    // each write append instead of overwriting earlier lines.
                    m_streamWriter.BaseStream.Seek(0, SeekOrigin.End);
                    m_streamWriter.WriteLine(System.DateTime.Now.ToString() + ": " + Message);
                    // Closing the writer flushes the buffered line and closes the underlying
                    // stream before the using block disposes it.
                    m_streamWriter.Close();
                }

            }
        }

        public static void LogAPIErrorToFile(string Message)
        {
            // Unlike message logging, errors are always written regardless of
            // EnableMessageLogging, to APIError_ files under the same path and hourly naming.
            string FilePath = GetConfigurationValue("WebAPILoggingFilePath");
            string Log_Prefix = "\\APIError_";

            lock (ExceptionHandler.LogFileLock)
            using (FileStream fs = new FileStream(FilePath + Log_Prefix + System.DateTime.Now.ToString("yyyyMMddhh") + ".txt", FileMode.OpenOrCreate, FileAccess.Write))
            {
                StreamWriter m_streamWriter = new StreamWriter(fs);
                // The seek to the end is needed for the same reason as in LogAPIMessagesToFile,
                // because OpenOrCreate does not append on its own.
                m_streamWriter.BaseStream.Seek(0, SeekOrigin.End);
                m_streamWriter.WriteLine(System.DateTime.Now.ToString() + ": " + Message);
                m_streamWriter.Close();
            }

        }
    }
}
