/*
 * Reads and writes lookup, nurse-manager, API-call-log and email-audit rows through stored
 * procedures, using the Enterprise Library Data Access Block. Each operation is a static method on
 * the partial LookupDataProvider class. Every method builds its own Database and stored-procedure
 * command, applies the shared timeout rule, attaches parameters and then executes, so no state
 * carries over between calls. Search methods map reader rows into entities and return dictionaries
 * keyed by an id or a shortcode. Get methods return the first matching row or null, and the Save
 * and Create methods either run a non-query or read back a ResponseCode row and copy the generated
 * id onto the caller's entity.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

using GalteTec.Client.Cytebex.ERegistration.Common;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class LookupDataProvider : DataProviderBase
    {
        #region methods

        #region TrustOutcomeStatus

        /// <summary>
        /// Runs the TrustOutcomeStatusSave procedure with the status id, the trust id, the acting
        /// user and the isDeleted flag. Nothing is read back, so a failure shows up only as an
        /// exception from ExecuteNonQuery.
        /// </summary>
        public static void TrustOutcomeStatusSave(string outcomeStatusId, string trustId, bool isDeleted, string loggedUserId)
        {
            // CreateDatabase with no name uses the default database from configuration, and a
            // fresh instance is created on every call.
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "TrustOutcomeStatusSave";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            int timeout = 0;
            timeout = UtilityHelper.SetCommandTimeout;
            // A timeout of 0 from UtilityHelper.SetCommandTimeout leaves the command's default
            // timeout in place. Any other value, such as 120, replaces it in seconds. The same
            // rule is repeated in every method below.
            if (timeout != 0)
            {
                dbCommand.CommandTimeout = timeout;
            }

            if (!string.IsNullOrEmpty(outcomeStatusId) && !string.IsNullOrEmpty(trustId) && !string.IsNullOrEmpty(loggedUserId))
            {
                db.AddInParameter(dbCommand, "@OutcomeStatusId", DbType.String, outcomeStatusId);
                db.AddInParameter(dbCommand, "@trustId", DbType.String, trustId);
                db.AddInParameter(dbCommand, "@loggedUserId", DbType.String, loggedUserId);
                db.AddInParameter(dbCommand, "@isDeleted", DbType.Boolean, isDeleted);
            }

            // The affected-row count returned by ExecuteNonQuery is discarded.
            db.ExecuteNonQuery(dbCommand);
        }

        #endregion TrustOutcomeStatus

        #region TrustLocationSeen

        /// <summary>
        /// Returns the procedure's raw DataSet for one trust, leaving column mapping to the caller.
        /// Unlike the dictionary-returning searches, no entity is built here.
        /// </summary>
        public static DataSet TrustAvailableLocationSeenSearch(string trustId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "TrustAvailableLocatioSeenSearch";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            int timeout = 0;
            timeout = UtilityHelper.SetCommandTimeout;
            if (timeout != 0)
            {
                dbCommand.CommandTimeout = timeout;
            }
            db.AddInParameter(dbCommand, "@trustId", DbType.String, trustId);
            // ExecuteDataSet fills the DataSet with every result set the procedure returns, fully
            // in memory, before returning.
            return db.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Runs the TrustLocationSeenSave procedure with the location-seen id, the trust id, the
        /// acting user and the isDeleted flag. No result is read back.
        /// </summary>
        public static void TrustLocationSeenSave(string locationSeenId, string trustId, bool isDeleted, string loggedUserId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "TrustLocationSeenSave";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            int timeout = 0;
            timeout = UtilityHelper.SetCommandTimeout;
            if (timeout != 0)
            {
                dbCommand.CommandTimeout = timeout;
            }
            if (!string.IsNullOrEmpty(locationSeenId) && !string.IsNullOrEmpty(trustId) && !string.IsNullOrEmpty(loggedUserId))
            {
                db.AddInParameter(dbCommand, "@LocationSeenId", DbType.String, locationSeenId);
                db.AddInParameter(dbCommand, "@trustId", DbType.String, trustId);
                db.AddInParameter(dbCommand, "@loggedUserId", DbType.String, loggedUserId);
                db.AddInParameter(dbCommand, "@isDeleted", DbType.Boolean, isDeleted);
            }
            db.ExecuteNonQuery(dbCommand);
        }

        #endregion TrustLocationSeen

        #region TrustAccessType

        /// <summary>
        /// Loads every trust access type into a dictionary keyed by TrustAccessTypeId. Each column
        /// is read with ToString, so a database null becomes an empty string rather than an
        /// exception.
        /// </summary>
        public static Dictionary<string, TrustAccessType> TrustAccessTypeSearch()
        {
            var data = new Dictionary<string, TrustAccessType>();

            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "TrustAccessTypeSearch";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            int timeout = 0;
            timeout = UtilityHelper.SetCommandTimeout;
            if (timeout != 0)
            {
                dbCommand.CommandTimeout = timeout;
            }

            // The using block disposes the reader when the loop finishes or when an exception
            // leaves it part-way.
            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    var trustAccessType = new TrustAccessType();
                    trustAccessType.TrustAccessTypeDescription = dr["TrustAccessTypeDescription"].ToString();
                    trustAccessType.TrustAccessTypeId = dr["TrustAccessTypeId"].ToString();
                    trustAccessType.TrustAccessTypeShortcode = dr["TrustAccessTypeShortcode"].ToString();

                    // Add throws ArgumentException when two rows share an id, so the procedure
                    // must return unique TrustAccessTypeId values or the whole search fails.
                    data.Add(trustAccessType.TrustAccessTypeId, trustAccessType);
                }
            }

            return data;
        }

        #endregion TrustAccessType

        #region PaediatricAdultAccessType

        /// <summary>
        /// Uses the same mapping as TrustAccessTypeSearch for paediatric/adult access types, keyed
        /// by PaediatricAdultAccessTypeId. Duplicate ids throw in the same way.
        /// </summary>
        public static Dictionary<string, PaediatricAdultAccessType> PaediatricAdultAccessTypeSearch()
        {
            var data = new Dictionary<string, PaediatricAdultAccessType>();

            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "PaediatricAdultAccessTypeSearch";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            int timeout = 0;
            timeout = UtilityHelper.SetCommandTimeout;
            if (timeout != 0)
            {
                dbCommand.CommandTimeout = timeout;
            }

            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    var paedAdaultAccessType = new PaediatricAdultAccessType();
                    paedAdaultAccessType.PaedAdultAccessTypeDescription = dr["PaedAdultAccessTypeDescription"].ToString();
                    paedAdaultAccessType.PaediatricAdultAccessTypeId = dr["PaediatricAdultAccessTypeId"].ToString();
                    paedAdaultAccessType.PaedAdultAccessTypeShortCode = dr["PaedAdultAccessTypeShortCode"].ToString();

                    data.Add(paedAdaultAccessType.PaediatricAdultAccessTypeId, paedAdaultAccessType);
                }
            }

            return data;
        }

        #endregion PaediatricAdultAccessType

        #region SystemQuickTip

        /// <summary>
        /// Keys the tips by shortcode rather than by id, so callers look up a tip by its shortcode.
        /// </summary>
        public static Dictionary<string, SystemQuickTip> SystemQuickTipSearch()
        {
            var data = new Dictionary<string, SystemQuickTip>();

            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "SystemQuickTipSearch";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            int timeout = 0;
            timeout = UtilityHelper.SetCommandTimeout;
            if (timeout != 0)
            {
                dbCommand.CommandTimeout = timeout;
            }

            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    var systemQuickTip = new SystemQuickTip();
                    systemQuickTip.SystemQuickTipDescription = dr["SystemQuickTipDescription"].ToString();
                    systemQuickTip.SystemQuickTipShortcode = dr["SystemQuickTipShortcode"].ToString();
                    systemQuickTip.SystemQuickTipId = dr["SystemQuickTipId"].ToString();
                    // The indexer overwrites instead of throwing. If rows with ids 1 and 2 both
                    // carry shortcode X, the dictionary keeps only the row read last.
                    data[systemQuickTip.SystemQuickTipShortcode] = systemQuickTip;

                }
            }

            return data;
        }

        /// <summary>
        /// Sends only the tip id, the description and the acting user. The shortcode on the entity
        /// is not passed, and no result is read back.
        /// </summary>
        public static void SystemQuickTipSave(SystemQuickTip systemQuickTip, string userId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "SystemQuickTipSave";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            int timeout = 0;
            timeout = UtilityHelper.SetCommandTimeout;
            if (timeout != 0)
            {
                dbCommand.CommandTimeout = timeout;
            }

            db.AddInParameter(dbCommand, "@SystemQuickTipId", DbType.String, systemQuickTip.SystemQuickTipId);
            db.AddInParameter(dbCommand, "@SystemQuickTipDescription", DbType.String, systemQuickTip.SystemQuickTipDescription);
            db.AddInParameter(dbCommand, "@userId", DbType.String, userId);

            db.ExecuteNonQuery(dbCommand);
        }

        #endregion SystemQuickTip

        #region Hospital

        /// <summary>
        /// Each filter is attached only when it is set: a non-empty id or name, or an IsActive that
        /// has a value. An empty HospitalSearch therefore runs the procedure with no parameters.
        /// The argument itself must not be null, because the first property access would throw.
        /// </summary>
        public static Dictionary<string, Hospital> HospitalSearch(HospitalSearch hospitalSearch)
        {
            var data = new Dictionary<string, Hospital>();
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "HospitalSearch";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            int timeout = 0;
            timeout = UtilityHelper.SetCommandTimeout;
            if (timeout != 0)
            {
                dbCommand.CommandTimeout = timeout;
            }

            if (!string.IsNullOrEmpty(hospitalSearch.HospitalId))
                db.AddInParameter(dbCommand, "@HospitalId", DbType.String, hospitalSearch.HospitalId);

            if (!string.IsNullOrEmpty(hospitalSearch.HospitalName))
                db.AddInParameter(dbCommand, "@HospitalName", DbType.String, hospitalSearch.HospitalName);

            // IsActive is passed as the nullable value itself. The HasValue check guarantees it is
            // not null at this point.
            if (hospitalSearch.IsActive.HasValue)
                db.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, hospitalSearch.IsActive);
           

            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    var hospital = new Hospital();
                    hospital.HospitalAutoNumber = dr["HospitalAutoNumber"].ToString();
                    hospital.HospitalId = dr["HospitalId"].ToString();
                    hospital.HospitalName = dr["HospitalName"].ToString();
                    hospital.AddressLine1 = dr["AddressLine1"].ToString();
                    hospital.AddressLine2 = dr["AddressLine2"].ToString();
                    hospital.AddressLine3 = dr["AddressLine3"].ToString();
                    hospital.AddressTown = dr["AddressTown"].ToString();
                    hospital.AddressPostcode = dr["AddressPostcode"].ToString();
                    hospital.AddressCountryId = dr["AddressCountryId"].ToString();
                    hospital.TelephoneNumber = dr["TelephoneNumber"].ToString();
                    // CrmReference is normalised before it is stored on the entity, so a stored
                    // value of " AB12 " becomes "ab12".
                    hospital.CrmReference = dr["CrmReference"].ToString().Trim().ToLower();
                    // The dates use direct casts, so a DBNull in DateCreated or DateModified
                    // throws InvalidCastException and aborts the whole search.
                    hospital.DateCreated = (DateTime)dr["DateCreated"];
                    hospital.DateModified = (DateTime)dr["DateModified"];
                    // Results are keyed by HospitalId with Add, so a duplicate HospitalId in the
                    // results throws ArgumentException.
                    data.Add(hospital.HospitalId, hospital);
                }
            }

            return data;
        }
        #endregion Hospital

        #region NurseManager
        public static NurseManager NurseManagerGet(string nurseManagerId)
        {
            NurseManager nurseManager = null;
            if (!string.IsNullOrEmpty(nurseManagerId))
            {
                Database db = DatabaseFactory.CreateDatabase();
                string sqlCommand = "NurseManagerSearch";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
                int timeout = 0;
                timeout = UtilityHelper.SetCommandTimeout;
                if (timeout != 0)
                {
                    dbCommand.CommandTimeout = timeout;
                }

                db.AddInParameter(dbCommand, "@nurseManagerId", DbType.String, nurseManagerId);

                using (IDataReader dr = db.ExecuteReader(dbCommand))
                {
                    if (dr.Read())
                    {
                        nurseManager = new NurseManager();
                        nurseManager.NurseManagerEmailAddress = dr["NurseManagerEmailAddress"].ToString();
                        nurseManager.NurseManagerId = dr["NurseManagerId"].ToString();
                        nurseManager.NurseManagerFirstName = dr["NurseManagerFirstName"].ToString();
                        nurseManager.NurseManagerLastName = dr["NurseManagerLastName"].ToString();
                        nurseManager.CreatedBy = dr["CreatedBy"].ToString();
                        nurseManager.ModifiedBy = dr["ModifiedBy"].ToString();
                        nurseManager.DateCreated = (DateTime)dr["DateCreated"];
                        nurseManager.DateModified = (DateTime)dr["DateModified"];
                        // IsActive and both dates are cast directly, so these columns must be
                        // non-null for the row to map.
                        nurseManager.IsActive = (bool)dr["IsActive"];
                    }
                }
            }
            return nurseManager;
        }

        /// <summary>
        /// Both filters are optional: with IsActive unset and Name empty, no parameters are sent.
        /// Rows are keyed by NurseManagerId. The row mapping matches NurseManagerGet field for
        /// field, so a column change must be made in both places.
        /// </summary>
        public static Dictionary<string, NurseManager> NurseManagerSearch(NurseManagerSearch nurseManagerSearch)
        {
            var data = new Dictionary<string, NurseManager>();
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseManagerSearch";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            int timeout = 0;
            timeout = UtilityHelper.SetCommandTimeout;
            if (timeout != 0)
            {
                dbCommand.CommandTimeout = timeout;
            }
            // The HasValue check means a null IsActive is never sent. The nullable is passed
            // through only when it holds true or false.
            if (nurseManagerSearch.IsActive.HasValue)
                db.AddInParameter(dbCommand, "@isActive", DbType.Boolean, nurseManagerSearch.IsActive);
            if (!string.IsNullOrEmpty(nurseManagerSearch.Name))
                db.AddInParameter(dbCommand, "@Name", DbType.String, nurseManagerSearch.Name);

            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                while (dr.Read())
                {
                    var nurseManager = new NurseManager();
                    nurseManager.NurseManagerEmailAddress = dr["NurseManagerEmailAddress"].ToString();
                    nurseManager.NurseManagerId = dr["NurseManagerId"].ToString();
                    nurseManager.NurseManagerFirstName = dr["NurseManagerFirstName"].ToString();
                    nurseManager.NurseManagerLastName = dr["NurseManagerLastName"].ToString();
                    nurseManager.CreatedBy = dr["CreatedBy"].ToString();
                    nurseManager.ModifiedBy = dr["ModifiedBy"].ToString();
                    nurseManager.DateCreated = (DateTime)dr["DateCreated"];
                    nurseManager.DateModified = (DateTime)dr["DateModified"];
                    nurseManager.IsActive = (bool)dr["IsActive"];
                    data.Add(nurseManager.NurseManagerId, nurseManager);
                }
            }

            return data;
        }

        public static ResponseCode NurseManagerSave(NurseManager nurseManager, string userId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseManagerSave";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            int timeout = 0;
            timeout = UtilityHelper.SetCommandTimeout;
            if (timeout != 0)
            {
                dbCommand.CommandTimeout = timeout;
            }

            if (!string.IsNullOrEmpty(nurseManager.NurseManagerId))
            {
                db.AddInParameter(dbCommand, "@NurseManagerId", DbType.String, nurseManager.NurseManagerId);
            }

            db.AddInParameter(dbCommand, "@NurseManagerFirstName", DbType.String, nurseManager.NurseManagerFirstName);
            db.AddInParameter(dbCommand, "@NurseManagerLastName", DbType.String, nurseManager.NurseManagerLastName);
            db.AddInParameter(dbCommand, "@NurseManagerEmailAddress", DbType.String, nurseManager.NurseManagerEmailAddress);
            db.AddInParameter(dbCommand, "@IsActive", DbType.String, nurseManager.IsActive);
            db.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                // When no row comes back, the method reports ResponseCode.None rather than
                // throwing. The using block still disposes the reader on every return path.
                if (dr.Read())
                {
                    // Enum.Parse accepts either a member name such as "Success" or numeric text.
                    // An unrecognised name throws ArgumentException. Any code other than Success
                    // is returned as parsed, and the entity is left unchanged.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), dr["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        nurseManager.NurseManagerId = dr["NurseManagerId"].ToString();
                        return ResponseCode.Success;
                    }
                    else
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), dr["ResponseCode"].ToString());
                }
                else
                    return ResponseCode.None;
            }
        }

        /// <summary>
        /// Runs the NurseManagerDelete procedure with the manager id and the acting user id. No
        /// result or response code is read back.
        /// </summary>
        public static void NurseManagerDelete(string nurseManagerId, string userId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseManagerDelete";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            int timeout = 0;
            timeout = UtilityHelper.SetCommandTimeout;
            if (timeout != 0)
            {
                dbCommand.CommandTimeout = timeout;
            }

            if (!string.IsNullOrEmpty(nurseManagerId) && !string.IsNullOrEmpty(userId))
            {
                db.AddInParameter(dbCommand, "@NurseManagerId", DbType.String, nurseManagerId);
                db.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }

            db.ExecuteNonQuery(dbCommand);
        }
        #endregion NurseManager

        #region SystemApiCallLog
        /// <summary>
        /// Writes one API-call log entry. When either the call-type id or the entity-type id is
        /// null or empty, it returns silently without any database call. The catch passes any
        /// exception to ExceptionHandler.ProcessException and does not rethrow it itself. That
        /// includes a NullReferenceException from a null argument, because the first property
        /// access sits inside the try.
        /// </summary>
        public static void SystemApiCallLogSave(SystemApiCallLog systemApiCallLog)
        {
            try
            {
                if (string.IsNullOrEmpty(systemApiCallLog.SystemApiCallTypeId) ||
                    string.IsNullOrEmpty(systemApiCallLog.SystemApiCallEntityTypeId))
                    return;

                Database db = DatabaseFactory.CreateDatabase();
                string sqlCommand = "SystemApiCallLogSave";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
                int timeout = 0;
                timeout = UtilityHelper.SetCommandTimeout;
                if (timeout != 0)
                {
                    dbCommand.CommandTimeout = timeout;
                }

                // The log id, the two dates and EntityId are optional and are attached only when
                // set. The six parameters after them are always sent.
                if (!string.IsNullOrEmpty(systemApiCallLog.SystemApiCallLogId))
                    db.AddInParameter(dbCommand, "@SystemApiCallLogId", DbType.String, systemApiCallLog.SystemApiCallLogId);

                // A nullable date goes in only when it holds a value, and .Value makes the
                // parameter carry a plain DateTime.
                if (systemApiCallLog.DateProcessed.HasValue)
                    db.AddInParameter(dbCommand, "@DateProcessed", DbType.DateTime, systemApiCallLog.DateProcessed.Value);

                if (systemApiCallLog.DateProcessLastAttempted.HasValue)
                    db.AddInParameter(dbCommand, "@DateProcessLastAttempted", DbType.DateTime, systemApiCallLog.DateProcessLastAttempted.Value);

                if (!string.IsNullOrEmpty(systemApiCallLog.EntityId))
                    db.AddInParameter(dbCommand, "@EntityId", DbType.String, systemApiCallLog.EntityId);

                db.AddInParameter(dbCommand, "@AttemptsCount", DbType.Int32, systemApiCallLog.AttemptsCount);
                db.AddInParameter(dbCommand, "@Details", DbType.String, systemApiCallLog.Details);
                db.AddInParameter(dbCommand, "@EntityName", DbType.String, systemApiCallLog.EntityName);
                db.AddInParameter(dbCommand, "@IsProcessed", DbType.Boolean, systemApiCallLog.IsProcessed);
                db.AddInParameter(dbCommand, "@SystemApiCallEntityTypeId", DbType.String, systemApiCallLog.SystemApiCallEntityTypeId);
                db.AddInParameter(dbCommand, "@SystemApiCallTypeId", DbType.String, systemApiCallLog.SystemApiCallTypeId);

                db.ExecuteNonQuery(dbCommand);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
            }
        }
        #endregion SystemApiCallLog

        #region EmailAudit

        /// <summary>
        /// A null or empty id returns null without a database call. Otherwise only the first row
        /// from EmailAuditGet is mapped, and a missing row also gives null.
        /// </summary>
        public static EmailAudit EmailAuditGet(string emailAuditId)
        {
            EmailAudit emailAudit = null;
            if (!string.IsNullOrEmpty(emailAuditId))
            {
                Database db = DatabaseFactory.CreateDatabase();
                string sqlCommand = "EmailAuditGet";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
                int timeout = 0;
                timeout = UtilityHelper.SetCommandTimeout;
                if (timeout != 0)
                {
                    dbCommand.CommandTimeout = timeout;
                }

                db.AddInParameter(dbCommand, "@emailAuditId", DbType.String, emailAuditId);

                using (IDataReader dr = db.ExecuteReader(dbCommand))
                {
                    if (dr.Read())
                    {
                        emailAudit = new EmailAudit();
                        emailAudit.EmailAuditId = dr["EmailAuditId"].ToString();
                        emailAudit.MailBcc = dr["MailBcc"].ToString();
                        emailAudit.MailCc = dr["MailCc"].ToString();
                        emailAudit.MailContent = dr["MailContent"].ToString();
                        emailAudit.MailFrom = dr["MailFrom"].ToString();
                        emailAudit.MailSubject = dr["MailSubject"].ToString();
                        emailAudit.MailTo = dr["MailTo"].ToString();
                        emailAudit.MailToUserId = dr["MailToUserId"].ToString();
                        // Only MailToUserName passes through DecryptUserData. The other mail
                        // fields are copied as stored.
                        emailAudit.MailToUserName = DecryptUserData(dr["MailToUserName"].ToString());
                    }
                }
            }
            return emailAudit;
        }

        /// <summary>
        /// The sender, recipient, copy, subject and content fields are always sent. MailToUserId
        /// and RecordId are sent only when non-empty. As in NurseManagerSave, a Success row copies
        /// the generated EmailAuditId onto the entity, other codes are returned as parsed, and no
        /// row yields ResponseCode.None.
        /// </summary>
        public static ResponseCode EmailAuditCreate(EmailAudit emailAudit)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "EmailAuditCreate";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            int timeout = 0;
            timeout = UtilityHelper.SetCommandTimeout;
            if (timeout != 0)
            {
                dbCommand.CommandTimeout = timeout;
            }

            db.AddInParameter(dbCommand, "@MailBcc", DbType.String, emailAudit.MailBcc);
            db.AddInParameter(dbCommand, "@MailCc", DbType.String, emailAudit.MailCc);
            db.AddInParameter(dbCommand, "@MailContent", DbType.String, emailAudit.MailContent);
            db.AddInParameter(dbCommand, "@MailFrom", DbType.String, emailAudit.MailFrom);
            db.AddInParameter(dbCommand, "@MailSubject", DbType.String, emailAudit.MailSubject);
            db.AddInParameter(dbCommand, "@MailTo", DbType.String, emailAudit.MailTo);
            if (!string.IsNullOrEmpty(emailAudit.MailToUserId))
                db.AddInParameter(dbCommand, "@MailToUserId", DbType.String, emailAudit.MailToUserId);
            if (!string.IsNullOrEmpty(emailAudit.RecordId))
                db.AddInParameter(dbCommand, "@RecordId", DbType.String, emailAudit.RecordId);

            // The reader is disposed on each return path, including the early Success return.
            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                if (dr.Read())
                {
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), dr["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        emailAudit.EmailAuditId = dr["EmailAuditId"].ToString();
                        return ResponseCode.Success;
                    }
                    else
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), dr["ResponseCode"].ToString());
                }
                else
                    return ResponseCode.None;
            }
        }
        #endregion EmailAudit

        #region EmailAuditLog       
        /// <summary>
        /// Appends one audit-log row that refers to an email audit. All five values are sent
        /// unconditionally, so empty strings reach the procedure exactly as given. strEmailAuditId
        /// can be the id that EmailAuditCreate writes onto its entity on success.
        /// </summary>
        public static void EmailAuditLogCreate(string strPatientUserId, string strAuditNotes, string strCreatedBy,
                                         string strAuditType, string strEmailAuditId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "EmailAuditLogCreate";
            DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);
            int timeout = 0;
            timeout = UtilityHelper.SetCommandTimeout;
            if (timeout != 0)
            {
                dbCommand.CommandTimeout = timeout;
            }

            db.AddInParameter(dbCommand, "@PatientUserId", DbType.String, strPatientUserId);
            db.AddInParameter(dbCommand, "@AuditNotes", DbType.String, strAuditNotes);
            db.AddInParameter(dbCommand, "@CreatedBy", DbType.String, strCreatedBy);
            db.AddInParameter(dbCommand, "@AuditType", DbType.String, strAuditType);
            db.AddInParameter(dbCommand, "@EmailAuditId", DbType.String, strEmailAuditId);

            db.ExecuteNonQuery(dbCommand);
        }
       #endregion EmailAuditLog

        #endregion methods
    }
}
