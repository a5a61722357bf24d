/*
 * Reads and writes nurse forms, the per-HCP notifications attached to them and their extra file
 * entries through the Enterprise Library Database wrapper. Every method that reaches the database
 * follows the same path: it gets the default Database from DatabaseFactory, builds a command,
 * applies UtilityHelper.SetCommandTimeout when that value is non-zero, adds parameters, then
 * executes the command and maps the rows onto NurseForm or NurseFormExtra objects. The two save
 * methods copy the generated id and auto number back into the entity they were given, so callers
 * read those fields after the call returns. The search methods return dictionaries keyed by id.
 * NurseFormSearchReport is the one reader that builds its SQL text in code instead of naming a
 * stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using System.Text;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    /// <summary>
    /// A class with only static methods and no fields of its own, so calls share nothing but
    /// configuration. DecryptPatientData and DecryptUserData are called without qualification and
    /// are not declared here, so they come from DataProviderBase.
    /// </summary>
    public class NurseFormDataProvider : DataProviderBase
    {
        #region public static ResponseCode NurseFormSave method
        /// <summary>
        /// Runs NurseFormSave and returns the ResponseCode taken from the first result row. On
        /// Success, nurseForm is changed in place: its NurseFormId and NurseFormAutoNumber are
        /// overwritten with the values the procedure returns.
        /// </summary>
        public static ResponseCode NurseFormSave(NurseForm nurseForm, string userId)
        {
            // With no name argument, CreateDatabase returns the database configured as the
            // default, so every method in this class talks to the same configured connection.
            Database _db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseFormSave";

            DbCommand dbCommand = _db.GetStoredProcCommand(sqlCommand);

            // Time out in seconds
            int timeoutDb = 0;
            // The timeout value comes from a shared helper, so every command in this class uses
            // the same setting.
            timeoutDb = UtilityHelper.SetCommandTimeout;
            // A value of zero means the command's CommandTimeout is left as it is, so the
            // provider's own default applies.
            if (timeoutDb != 0)
            {
                dbCommand.CommandTimeout = timeoutDb;
            }

            // new Guid throws ArgumentNullException when PatientId is null and FormatException
            // when the text is not a GUID, so an invalid id fails here before anything is sent to
            // the database.
            _db.AddInParameter(dbCommand, "@PatientId", DbType.Guid, new Guid(nurseForm.PatientId));

            // The id is sent only when the form already has one. A form with a null or empty id
            // reaches the procedure without this parameter.
            if (!String.IsNullOrEmpty(nurseForm.NurseFormId))
            {
                _db.AddInParameter(dbCommand, "@NurseFormId", DbType.Guid, new Guid(nurseForm.NurseFormId));
            }
            // LocalANAId is optional in the same way. When it is empty, the parameter is left off
            // rather than sent as an empty GUID, which would throw in the Guid constructor.
            if (!string.IsNullOrEmpty(nurseForm.LocalANAId))
            {
                _db.AddInParameter(dbCommand, "@LocalANAId", DbType.Guid, new Guid(nurseForm.LocalANAId));
            }
            // FileFormatId, NurseFormPriorityTypeId, NurseFormTypeId and userId all go through new
            // Guid with no emptiness check, so each of them must hold valid GUID text.
            _db.AddInParameter(dbCommand, "@FileFormatId", DbType.Guid, new Guid(nurseForm.FileFormatId));
            // The nurse manager address list is passed as a single string, exactly as the entity
            // holds it.
            _db.AddInParameter(dbCommand, "@EmailAddressesOfNurseManagers", DbType.String, nurseForm.EmailAddressesOfNurseManagers);
            _db.AddInParameter(dbCommand, "@IsOutOfHours", DbType.Boolean, nurseForm.IsOutOfHours);
            _db.AddInParameter(dbCommand, "@IsTroubleshoot", DbType.Boolean, nurseForm.IsTroubleshoot);
            _db.AddInParameter(dbCommand, "@NurseFormPriorityTypeId", DbType.Guid, new Guid(nurseForm.NurseFormPriorityTypeId));
            _db.AddInParameter(dbCommand, "@NurseFormTypeId", DbType.Guid, new Guid(nurseForm.NurseFormTypeId));
            _db.AddInParameter(dbCommand, "@VisitType", DbType.String, nurseForm.VisitType);
            // VisitDate is sent as it is, while ReferralDate below is sent only when it has a
            // value.
            _db.AddInParameter(dbCommand, "@VisitDate", DbType.DateTime, nurseForm.VisitDate);
            _db.AddInParameter(dbCommand, "@userId", DbType.Guid, new Guid(userId));
            // ReferralDate is nullable. When it is null, the parameter is left off the call
            // instead of being sent as a database null.
            if (nurseForm.ReferralDate != null)
            {
                _db.AddInParameter(dbCommand, "@ReferralDate", DbType.DateTime, nurseForm.ReferralDate);
            }

            // Disposing the reader at the end of the using block also releases the command's
            // connection, including on the early returns inside the block.
            using (IDataReader dataReader = _db.ExecuteReader(dbCommand))
            {
                // Only the first row is examined, and any further rows are ignored.
                if (dataReader.Read())
                {
                    // Nurse form save success
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // These two columns are read only on the Success branch. On any other
                        // code, the entity keeps the values it had before the call.
                        nurseForm.NurseFormId = dataReader["NurseFormId"].ToString();
                        nurseForm.NurseFormAutoNumber = dataReader["NurseFormAutoNumber"].ToString();
                        return ResponseCode.Success;
                    }
                    else
                    {
                        // Enum.Parse accepts either a ResponseCode member name or its numeric
                        // text. Text that is neither throws ArgumentException.
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString());
                    }
                }
            }
            // ResponseCode.None means the procedure returned no row at all, which is different
            // from a row carrying a failure code.
            return ResponseCode.None;
        }
        #endregion

        #region public static void NurseFormDelete method
        /// <summary>
        /// public static void NurseFormDelete method
        /// </summary>
        /// <param name="nurseFormId"></param>
        /// <param name="userId"></param>
        public static void NurseFormDelete(string nurseFormId, string userId)
        {
            // NurseFormDelete runs the NurseFormDelete procedure and returns nothing, so any
            // outcome other than an exception is invisible to the caller.
            Database _db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseFormDelete";

            DbCommand dbCommand = _db.GetStoredProcCommand(sqlCommand);

            // Time out in seconds
            int timeoutDb = 0;
            timeoutDb = UtilityHelper.SetCommandTimeout;
            if (timeoutDb != 0)
            {
                dbCommand.CommandTimeout = timeoutDb;
            }
            // Unlike the save path, the ids here are passed as strings, so their text is not
            // checked as a GUID on the client side.
            _db.AddInParameter(dbCommand, "@NurseFormId", DbType.String, nurseFormId);
            _db.AddInParameter(dbCommand, "@userId", DbType.String, userId);
            _db.ExecuteNonQuery(dbCommand);
        }
        #endregion

        #region public static void NurseFormNotificationCreate method
        /// <summary>
        /// public static void NurseFormNotificationCreate method
        /// </summary>
        /// <param name="nurseFormNotification"></param>
        /// <param name="loggedUserId"></param>
        public static void NurseFormNotificationCreate(NurseFormNotification nurseFormNotification, string loggedUserId)
        {
            // NurseFormNotificationCreate writes one notification row that links an HCP to a nurse
            // form, with the IsNotified flag taken from the entity and the acting user passed as
            // loggedUserId.
            Database _db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseFormNotificationCreate";

            DbCommand dbCommand = _db.GetStoredProcCommand(sqlCommand);

            // Time out in seconds
            int timeoutDb = 0;
            timeoutDb = UtilityHelper.SetCommandTimeout;
            if (timeoutDb != 0)
            {
                dbCommand.CommandTimeout = timeoutDb;
            }
            // The HCP id and the form id are sent as strings. No GUID parsing happens on this
            // side, so malformed text reaches the procedure as it is.
            _db.AddInParameter(dbCommand, "@HCPId", DbType.String, nurseFormNotification.HCPId);
            _db.AddInParameter(dbCommand, "@IsNotified", DbType.Boolean, nurseFormNotification.IsNotified);
            _db.AddInParameter(dbCommand, "@NurseFormId", DbType.String, nurseFormNotification.NurseFormId);
            _db.AddInParameter(dbCommand, "@loggedUserId", DbType.String, loggedUserId);
            _db.ExecuteNonQuery(dbCommand);

        }
        #endregion

        #region public static void NurseFormAcknowledge method
        /// <summary>
        /// public static void NurseFormAcknowledge method
        /// </summary>
        public static void NurseFormAcknowledge(string nurseFormId, string userId)
        {
            // NurseFormAcknowledge runs the NurseFormAcknowledge procedure for one form on behalf
            // of userId. The procedure produces no result here, and only exceptions are raised
            // back to the caller.
            Database _db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseFormAcknowledge";

            DbCommand dbCommand = _db.GetStoredProcCommand(sqlCommand);

            // Time out in seconds
            int timeoutDb = 0;
            timeoutDb = UtilityHelper.SetCommandTimeout;
            if (timeoutDb != 0)
            {
                dbCommand.CommandTimeout = timeoutDb;
            }
            _db.AddInParameter(dbCommand, "@NurseFormId", DbType.String, nurseFormId);
            _db.AddInParameter(dbCommand, "@userId", DbType.String, userId);
            _db.ExecuteNonQuery(dbCommand);
        }
        #endregion

        #region public static NurseForm NurseFormGet method
        /// <summary>
        /// public static NurseForm NurseFormGet method
        /// </summary>
        /// <param name="nurseFormId"></param>
        /// <returns>NurseForm</returns>
        public static NurseForm NurseFormGet(string nurseFormId)
        {
            // The result stays null when the id is null or empty, in which case no database call
            // is made, and also when the procedure returns no row.
            NurseForm nurseForm = null;

            if (!String.IsNullOrEmpty(nurseFormId))
            {
                Database _db = DatabaseFactory.CreateDatabase();
                // This is the same NurseFormSearch procedure that the NurseFormSearch method uses,
                // called here with only the form id filter, so it yields at most the single form
                // this method reads.
                string sqlCommand = "NurseFormSearch";

                DbCommand dbCommand = _db.GetStoredProcCommand(sqlCommand);

                // Time out in seconds
                int timeoutDb = 0;
                timeoutDb = UtilityHelper.SetCommandTimeout;
                if (timeoutDb != 0)
                {
                    dbCommand.CommandTimeout = timeoutDb;
                }
                _db.AddInParameter(dbCommand, "@nurseFormId", DbType.String, nurseFormId);
                using (IDataReader dataReader = _db.ExecuteReader(dbCommand))
                {
                    // Only the first row is mapped. Columns that hold DBNull become empty strings
                    // through ToString, not null.
                    if (dataReader.Read())
                    {
                        nurseForm = new NurseForm();
                        nurseForm.NurseFormId = dataReader["NurseFormId"].ToString();
                        nurseForm.AcknowledgedBy = dataReader["AcknowledgedBy"].ToString();
                        // The name of the user who acknowledged the form is passed through
                        // DecryptUserData, while the patient fields below use DecryptPatientData.
                        // The two helpers are kept separate per kind of data.
                        nurseForm.AcknowledgedByFirstName = DecryptUserData(dataReader["AcknowledgedByFirstName"].ToString());
                        nurseForm.AcknowledgedByLastName = DecryptUserData(dataReader["AcknowledgedByLastName"].ToString());
                        // The boolean and DateCreated/DateModified columns are cast directly
                        // without a DBNull check, so a null in any of them throws
                        // InvalidCastException.
                        nurseForm.IsActive = (Boolean)dataReader["IsActive"];
                        nurseForm.PatientId = dataReader["PatientId"].ToString();
                        nurseForm.PatientAutoNumber = dataReader["PatientAutoNumber"].ToString();
                        nurseForm.LocalANAId = dataReader["LocalANAId"].ToString();
                        nurseForm.EmailAddressesOfNurseManagers = dataReader["EmailAddressesOfNurseManagers"].ToString();
                        // Nullable dates are assigned only when the column is not DBNull.
                        // Otherwise the property keeps the default that NurseForm gives it.
                        if (dataReader["DateAcknowledged"] != null && dataReader["DateAcknowledged"] != DBNull.Value)
                        {
                            nurseForm.DateAcknowledged = (DateTime?)dataReader["DateAcknowledged"];
                        }
                        nurseForm.IsAcknowledged = (Boolean)dataReader["IsAcknowledged"];
                        nurseForm.IsOutOfHours = (Boolean)dataReader["IsOutOfHours"];
                        nurseForm.IsTroubleshoot = (Boolean)dataReader["IsTroubleshoot"];
                        nurseForm.NurseFormAutoNumber = dataReader["NurseFormAutoNumber"].ToString();
                        nurseForm.NurseFormId = dataReader["NurseFormId"].ToString();
                        nurseForm.NurseFormPriorityTypeDescription = dataReader["NurseFormPriorityTypeDescription"].ToString();
                        nurseForm.NurseFormPriorityTypeId = dataReader["NurseFormPriorityTypeId"].ToString();
                        nurseForm.NurseFormTypeDescription = dataReader["NurseFormTypeDescription"].ToString();
                        nurseForm.NurseFormTypeId = dataReader["NurseFormTypeId"].ToString();
                        nurseForm.FileFormatId = dataReader["FileFormatId"].ToString();
                        nurseForm.FileFormatShortcode = dataReader["FileFormatShortcode"].ToString();
                        // PatientDateOfBirth, VisitDate and ReferralDate are guarded the same way,
                        // so a missing date leaves the property untouched instead of failing the
                        // read.
                        if (dataReader["PatientDateOfBirth"] != null && dataReader["PatientDateOfBirth"] != DBNull.Value)
                        {
                            nurseForm.PatientDateOfBirth = (DateTime)dataReader["PatientDateOfBirth"];
                        }
                        nurseForm.PatientFirstName = DecryptPatientData(dataReader["PatientFirstName"].ToString());
                        nurseForm.PatientHospitalNumber = DecryptPatientData(dataReader["PatientHospitalNumber"].ToString());
                        nurseForm.PatientLastName = DecryptPatientData(dataReader["PatientLastName"].ToString());
                        nurseForm.PatientTrustId = dataReader["PatientTrustId"].ToString();
                        nurseForm.VisitType = dataReader["VisitType"].ToString();
                        if (dataReader["VisitDate"] != null && dataReader["VisitDate"] != DBNull.Value)
                        {
                            nurseForm.VisitDate = (DateTime)dataReader["VisitDate"];
                        }
                        if (dataReader["ReferralDate"] != null && dataReader["ReferralDate"] != DBNull.Value)
                        {
                            nurseForm.ReferralDate = (DateTime?)dataReader["ReferralDate"];
                        }
                        // CreatedBy and ModifiedBy are filled here and in NurseFormSearch, but not
                        // by NurseFormSearchReport.
                        nurseForm.CreatedBy = dataReader["CreatedBy"].ToString();
                        nurseForm.ModifiedBy = dataReader["ModifiedBy"].ToString();
                        nurseForm.DateCreated = (DateTime)dataReader["DateCreated"];
                        nurseForm.DateModified = (DateTime)dataReader["DateModified"];
                    }
                }
            }

            return nurseForm;
        }
        #endregion

        #region public static Dictionary<string, NurseForm> NurseFormSearchReport method
        /// <summary>
        /// public static Dictionary<string, NurseForm> NurseFormSearchReport
        /// </summary>
        /// <param name="nurseFormSearch"></param>
        /// <returns></returns>
        public static Dictionary<string, NurseForm> NurseFormSearchReport(NurseFormSearch nurseFormSearch)
        {
            // NurseFormSearchReport builds a SELECT in code from whichever search criteria are set
            // and returns the matching forms keyed by NurseFormId. It maps fewer columns than
            // NurseFormSearch: the CreatedBy, ModifiedBy, acknowledger names and PatientAutoNumber
            // fields are never filled.
            Dictionary<string, NurseForm> dictionary = new Dictionary<string, NurseForm>();

            StringBuilder strBuilder = new StringBuilder();
            // DISTINCT matters because of the left join to NurseFormNotification below. No
            // notification columns are selected, so rows that differ only by which notification
            // matched collapse into one row per form.
            strBuilder.Append(" Select\t\tdistinct NurseForm.*, ");
            strBuilder.Append(" FileFormat.FileFormatShortCode,");
            strBuilder.Append(" NurseFormType.NurseFormTypeDescription, ");
            strBuilder.Append(" NurseFormPriorityType.NurseFormPriorityTypeDescription, NurseFormPriorityType.NurseFormPriorityTypeShortcode, ");
            strBuilder.Append(" Patient.FirstName PatientFirstName, Patient.LastName PatientLastName, Patient.PatientHospitalNumber, ");
            strBuilder.Append(" Patient.DateOfBirth PatientDateOfBirth,Patient.PatientAutoNumber, Patient.TrustId as PatientTrustId ");
            strBuilder.Append(" From\t\tNurseForm\t");
            // Inner joins drop any form whose patient is soft-deleted or whose file format, type
            // or priority type row is missing.
            strBuilder.Append(" Inner Join\tPatient on Patient.PatientId = NurseForm.PatientId and Patient.Isdeleted = 0 ");
            strBuilder.Append(" Inner join\tFileFormat on FileFormat.FileFormatId = NurseForm.FileFormatId ");
            strBuilder.Append(" Inner Join\tNurseFormType on \tNurseFormType.NurseFormTypeId = NurseForm.NurseFormTypeId ");
            strBuilder.Append(" Inner Join\tNurseFormPriorityType on \tNurseFormPriorityType.NurseFormPriorityTypeId = NurseForm.NurseFormPriorityTypeId ");
            // The notification join keeps only notifications that are not deleted and have been
            // acknowledged. Forms without such a notification still appear unless an HCP or trust
            // filter is applied.
            strBuilder.Append(" Left Join\tNurseFormNotification on NurseFormNotification.NurseFormId = NurseForm.NurseFormId ");
            strBuilder.Append(" AND NurseFormNotification.IsDeleted = 0 ");
            strBuilder.Append(" AND NurseFormNotification.IsAcknowledged = 1 ");
            strBuilder.Append(" Where\tNurseForm.IsDeleted = 0 ");
            // When this filter is set, forms with no acknowledged notification drop out, because
            // the unmatched left-join row has a null HcpId and fails the equality test.
            strBuilder.Append(!String.IsNullOrEmpty(nurseFormSearch.AcknowledgedHcpId) ? " AND NurseFormNotification.HcpId = @AcknowledgedHcpId" : "");
            // The trust filter works on the acknowledging HCP, not on the patient. It keeps forms
            // acknowledged by any user who has non-deleted access to that trust.
            strBuilder.Append(!String.IsNullOrEmpty(nurseFormSearch.TrustId) ? " AND NurseFormNotification.HcpId in (Select UserId from UserTrustAccess Where trustId=@TrustId and isdeleted=0) " : "");
            strBuilder.Append(!String.IsNullOrEmpty(nurseFormSearch.NurseFormPriorityTypeId) ? " AND NurseForm.NurseFormPriorityTypeId = @NurseFormPriorityTypeId" : "");
            strBuilder.Append(!String.IsNullOrEmpty(nurseFormSearch.NurseFormTypeId) ? " AND NurseForm.NurseFormTypeId = @NurseFormTypeId" : "");
            strBuilder.Append(!String.IsNullOrEmpty(nurseFormSearch.PatientId) ? " AND NurseForm.PatientId = @PatientId" : "");
            // The access filter, by contrast, works on the patient's trust. It keeps forms whose
            // patient belongs to a trust that the given user can access.
            strBuilder.Append(!String.IsNullOrEmpty(nurseFormSearch.ByAccessUserId) ? " AND (Patient.TrustId in (Select TrustId from UserTrustAccess Where UserId=@ByAccessUserId and isdeleted=0)) " : "");
            // The text returned by ConvertListToQueryParameters is placed between the IN
            // parentheses. No command parameters are added for either id list.
            strBuilder.Append(nurseFormSearch.NurseFormPriorityTypeIds != null && nurseFormSearch.NurseFormPriorityTypeIds.Count > 0 ? " AND NurseForm.NurseFormPriorityTypeId in (" + UtilityHelper.ConvertListToQueryParameters(nurseFormSearch.NurseFormPriorityTypeIds) + ") " : "");
            strBuilder.Append(nurseFormSearch.NurseFormTypeIds != null && nurseFormSearch.NurseFormTypeIds.Count > 0 ? " AND NurseForm.NurseFormTypeId in (" + UtilityHelper.ConvertListToQueryParameters(nurseFormSearch.NurseFormTypeIds) + ") " : "");
            // The nullable boolean filters are written into the SQL text as the literals '1' or
            // '0'. A null filter adds nothing, so both states are returned.
            strBuilder.Append(nurseFormSearch.IsHcpDeleted != null ? " AND [Patient].IsHcpDeleted = '" + (nurseFormSearch.IsHcpDeleted.Value ? "1" : "0") + "'" : "");
            strBuilder.Append(nurseFormSearch.IsActive != null ? " AND [NurseForm].IsActive = '" + (nurseFormSearch.IsActive.Value ? "1" : "0") + "'" : "");
            strBuilder.Append(nurseFormSearch.IsTroubleshoot != null ? " AND [NurseForm].IsTroubleshoot = '" + (nurseFormSearch.IsTroubleshoot.Value ? "1" : "0") + "'" : "");
            strBuilder.Append(nurseFormSearch.IsOutOfHours != null ? " AND [NurseForm].IsOutOfHours = '" + (nurseFormSearch.IsOutOfHours.Value ? "1" : "0") + "'" : "");
            strBuilder.Append(nurseFormSearch.IsAcknowledged != null ? " AND [NurseForm].IsAcknowledged = '" + (nurseFormSearch.IsAcknowledged.Value ? "1" : "0") + "'" : "");
            // datediff(day, today, DateCreated) is negative for past days. For example, From = -7
            // and To = 0 keep forms created up to seven days ago: a form from three days ago gives
            // -3, which passes both -3 >= -7 and -3 <= 0.
            strBuilder.Append(nurseFormSearch.DateCreatedFromDaysAdd != null ? "  AND datediff(day, Getdate(), [NurseForm].DateCreated) >= " + nurseFormSearch.DateCreatedFromDaysAdd.Value.ToString() : "");
            strBuilder.Append(nurseFormSearch.DateCreatedToDaysAdd != null ? "  AND datediff(day, Getdate(), [NurseForm].DateCreated) <= " + nurseFormSearch.DateCreatedToDaysAdd.Value.ToString() : "");
            // This ordering puts unacknowledged forms first and the newest first within each
            // group, but the Dictionary type does not promise to enumerate its entries in
            // insertion order.
            strBuilder.Append(" Order By IsAcknowledged ASC, DateCreated Desc, NurseFormTypeDescription ");

            Database _db = DatabaseFactory.CreateDatabase();
            // Because the SQL is plain text rather than a procedure, each parameter added below
            // must match a placeholder that the builder above wrote into the text.
            DbCommand dbCommand = _db.GetSqlStringCommand(strBuilder.ToString());

            // Time out in seconds
            int timeoutDb = 0;
            timeoutDb = UtilityHelper.SetCommandTimeout;
            if (timeoutDb != 0)
            {
                dbCommand.CommandTimeout = timeoutDb;
            }

            // Each parameter is added under exactly the same condition that wrote its placeholder.
            // Changing one condition without the other leaves either an undeclared variable in the
            // SQL or an extra parameter on the command.
            if (!String.IsNullOrEmpty(nurseFormSearch.AcknowledgedHcpId))
            {
                _db.AddInParameter(dbCommand, "@AcknowledgedHcpId", DbType.String, nurseFormSearch.AcknowledgedHcpId);
            }
            if (!String.IsNullOrEmpty(nurseFormSearch.TrustId))
            {
                _db.AddInParameter(dbCommand, "@TrustId", DbType.String, nurseFormSearch.TrustId);
            }
            if (!String.IsNullOrEmpty(nurseFormSearch.NurseFormPriorityTypeId))
            {
                _db.AddInParameter(dbCommand, "@NurseFormPriorityTypeId", DbType.String, nurseFormSearch.NurseFormPriorityTypeId);
            }
            if (!String.IsNullOrEmpty(nurseFormSearch.NurseFormTypeId))
            {
                _db.AddInParameter(dbCommand, "@NurseFormTypeId", DbType.String, nurseFormSearch.NurseFormTypeId);
            }
            if (!String.IsNullOrEmpty(nurseFormSearch.PatientId))
            {
                _db.AddInParameter(dbCommand, "@PatientId", DbType.String, nurseFormSearch.PatientId);
            }
            if (!String.IsNullOrEmpty(nurseFormSearch.ByAccessUserId))
            {
                _db.AddInParameter(dbCommand, "@ByAccessUserId", DbType.String, nurseFormSearch.ByAccessUserId);
            }

            // Every row becomes a new NurseForm. Unguarded casts on IsActive, the flags and the
            // two audit dates throw if any of those columns is null.
            using (IDataReader dataReader = _db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    NurseForm dataPopulate = new NurseForm();
                    dataPopulate.NurseFormId = dataReader["NurseFormId"].ToString();
                    dataPopulate.AcknowledgedBy = dataReader["AcknowledgedBy"].ToString();
                    dataPopulate.IsActive = (Boolean)dataReader["IsActive"];
                    dataPopulate.PatientId = dataReader["PatientId"].ToString();
                    dataPopulate.LocalANAId = dataReader["LocalANAId"].ToString();
                    dataPopulate.EmailAddressesOfNurseManagers = dataReader["EmailAddressesOfNurseManagers"].ToString();
                    if (dataReader["DateAcknowledged"] != null && dataReader["DateAcknowledged"] != DBNull.Value)
                    {
                        dataPopulate.DateAcknowledged = (DateTime?)dataReader["DateAcknowledged"];
                    }
                    dataPopulate.IsAcknowledged = (Boolean)dataReader["IsAcknowledged"];
                    dataPopulate.IsOutOfHours = (Boolean)dataReader["IsOutOfHours"];
                    dataPopulate.IsTroubleshoot = (Boolean)dataReader["IsTroubleshoot"];
                    dataPopulate.NurseFormAutoNumber = dataReader["NurseFormAutoNumber"].ToString();
                    dataPopulate.NurseFormId = dataReader["NurseFormId"].ToString();
                    dataPopulate.NurseFormPriorityTypeDescription = dataReader["NurseFormPriorityTypeDescription"].ToString();
                    dataPopulate.NurseFormPriorityTypeId = dataReader["NurseFormPriorityTypeId"].ToString();
                    dataPopulate.NurseFormTypeDescription = dataReader["NurseFormTypeDescription"].ToString();
                    dataPopulate.NurseFormTypeId = dataReader["NurseFormTypeId"].ToString();
                    if (dataReader["PatientDateOfBirth"] != null && dataReader["PatientDateOfBirth"] != DBNull.Value)
                    {
                        dataPopulate.PatientDateOfBirth = (DateTime)dataReader["PatientDateOfBirth"];
                    }
                    // The patient name and hospital number columns are passed through
                    // DecryptPatientData before they are stored on the entity.
                    dataPopulate.PatientFirstName = DecryptPatientData(dataReader["PatientFirstName"].ToString());
                    dataPopulate.PatientHospitalNumber = DecryptPatientData(dataReader["PatientHospitalNumber"].ToString());
                    dataPopulate.PatientLastName = DecryptPatientData(dataReader["PatientLastName"].ToString());
                    if (dataReader["VisitDate"] != null && dataReader["VisitDate"] != DBNull.Value)
                    {
                        dataPopulate.VisitDate = (DateTime)dataReader["VisitDate"];
                    }
                    if (dataReader["ReferralDate"] != null && dataReader["ReferralDate"] != DBNull.Value)
                    {
                        dataPopulate.ReferralDate = (DateTime?)dataReader["ReferralDate"];
                    }
                    dataPopulate.FileFormatId = dataReader["FileFormatId"].ToString();
                    dataPopulate.FileFormatShortcode = dataReader["FileFormatShortcode"].ToString();
                    dataPopulate.VisitType = dataReader["VisitType"].ToString();
                    dataPopulate.DateCreated = (DateTime)dataReader["DateCreated"];
                    dataPopulate.DateModified = (DateTime)dataReader["DateModified"];
                    // Dictionary.Add throws ArgumentException on a repeated NurseFormId, which
                    // DISTINCT is there to prevent.
                    dictionary.Add(dataPopulate.NurseFormId, dataPopulate);
                }
            }
            return dictionary;
        }
        #endregion

        #region public static Dictionary<string, NurseForm> NurseFormSearch method
        /// <summary>
        /// public static Dictionary<string, NurseForm> NurseFormSearch method
        /// </summary>
        /// <param name="nurseFormSearch"></param>
        /// <returns></returns>
        public static Dictionary<string, NurseForm> NurseFormSearch(NurseFormSearch nurseFormSearch)
        {
            // NurseFormSearch hands all filtering to the NurseFormSearch procedure and returns the
            // matching forms keyed by NurseFormId, with the same full column mapping as
            // NurseFormGet except PatientAutoNumber and PatientTrustId.
            Dictionary<string, NurseForm> dictionary = new Dictionary<string, NurseForm>();

            Database _db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseFormSearch";

            DbCommand dbCommand = _db.GetStoredProcCommand(sqlCommand);

            // Time out in seconds
            int timeoutDb = 0;
            timeoutDb = UtilityHelper.SetCommandTimeout;
            if (timeoutDb != 0)
            {
                dbCommand.CommandTimeout = timeoutDb;
            }

            // Each criterion becomes a parameter only when it is set. An empty string or null
            // leaves the parameter off the call entirely, rather than sending an empty or null
            // value.
            if (!String.IsNullOrEmpty(nurseFormSearch.ByAccessUserId))
            {
                _db.AddInParameter(dbCommand, "@ByAccessUserId", DbType.String, nurseFormSearch.ByAccessUserId);
            }
            if (!String.IsNullOrEmpty(nurseFormSearch.NurseFormId))
            {
                _db.AddInParameter(dbCommand, "@NurseFormId", DbType.String, nurseFormSearch.NurseFormId);
            }
            if (!String.IsNullOrEmpty(nurseFormSearch.NurseFormPriorityTypeId))
            {
                _db.AddInParameter(dbCommand, "@NurseFormPriorityTypeId", DbType.String, nurseFormSearch.NurseFormPriorityTypeId);
            }
            if (!String.IsNullOrEmpty(nurseFormSearch.NurseFormTypeId))
            {
                _db.AddInParameter(dbCommand, "@NurseFormTypeId", DbType.String, nurseFormSearch.NurseFormTypeId);
            }
            if (!String.IsNullOrEmpty(nurseFormSearch.PatientId))
            {
                _db.AddInParameter(dbCommand, "@PatientId", DbType.String, nurseFormSearch.PatientId);
            }
            if (!String.IsNullOrEmpty(nurseFormSearch.TrustId))
            {
                _db.AddInParameter(dbCommand, "@TrustId", DbType.String, nurseFormSearch.TrustId);
            }
            if (!String.IsNullOrEmpty(nurseFormSearch.AcknowledgedHcpId))
            {
                _db.AddInParameter(dbCommand, "@AcknowledgedHcpId", DbType.String, nurseFormSearch.AcknowledgedHcpId);
            }
            // The day offsets are sent as Int32 parameters here, whereas the report method writes
            // them into its SQL text.
            if (nurseFormSearch.DateCreatedFromDaysAdd != null)
            {
                _db.AddInParameter(dbCommand, "@DateCreatedFromDaysAdd", DbType.Int32, nurseFormSearch.DateCreatedFromDaysAdd);
            }
            if (nurseFormSearch.DateCreatedToDaysAdd != null)
            {
                _db.AddInParameter(dbCommand, "@DateCreatedToDaysAdd", DbType.Int32, nurseFormSearch.DateCreatedToDaysAdd);
            }
            // The nullable booleans are sent as the nullable value itself, which at this point is
            // known to be non-null.
            if (nurseFormSearch.IsAcknowledged != null)
            {
                _db.AddInParameter(dbCommand, "@IsAcknowledged", DbType.Boolean, nurseFormSearch.IsAcknowledged);
            }
            if (nurseFormSearch.IsActive != null)
            {
                _db.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, nurseFormSearch.IsActive);
            }
            if (nurseFormSearch.IsOutOfHours != null)
            {
                _db.AddInParameter(dbCommand, "@IsOutOfHours", DbType.Boolean, nurseFormSearch.IsOutOfHours);
            }
            if (nurseFormSearch.IsTroubleshoot != null)
            {
                _db.AddInParameter(dbCommand, "@IsTroubleshoot", DbType.Boolean, nurseFormSearch.IsTroubleshoot);
            }
            if (nurseFormSearch.IsHcpDeleted != null)
            {
                _db.AddInParameter(dbCommand, "@IsHcpDeleted", DbType.Boolean, nurseFormSearch.IsHcpDeleted);
            }
            // DischargeReceivingHcpId is a criterion that only this search passes on, and the
            // report method ignores it.
            if (!String.IsNullOrEmpty(nurseFormSearch.DischargeReceivingHcpId))
            {
                _db.AddInParameter(dbCommand, "@DischargeReceivingHcpId", DbType.String, nurseFormSearch.DischargeReceivingHcpId);
            }

            using (IDataReader dataReader = _db.ExecuteReader(dbCommand))
            {
                // Rows are mapped the same way as in NurseFormGet, but every returned row is kept,
                // not just the first one.
                while (dataReader.Read())
                {
                    NurseForm nurseForm = new NurseForm();
                    nurseForm.NurseFormId = dataReader["NurseFormId"].ToString();
                    nurseForm.AcknowledgedBy = dataReader["AcknowledgedBy"].ToString();
                    nurseForm.AcknowledgedByFirstName = DecryptUserData(dataReader["AcknowledgedByFirstName"].ToString());
                    nurseForm.AcknowledgedByLastName = DecryptUserData(dataReader["AcknowledgedByLastName"].ToString());
                    nurseForm.IsActive = (Boolean)dataReader["IsActive"];
                    nurseForm.PatientId = dataReader["PatientId"].ToString();
                    nurseForm.LocalANAId = dataReader["LocalANAId"].ToString();
                    nurseForm.EmailAddressesOfNurseManagers = dataReader["EmailAddressesOfNurseManagers"].ToString();
                    if (dataReader["DateAcknowledged"] != null && dataReader["DateAcknowledged"] != DBNull.Value)
                    {
                        nurseForm.DateAcknowledged = (DateTime?)dataReader["DateAcknowledged"];
                    }
                    nurseForm.IsAcknowledged = (Boolean)dataReader["IsAcknowledged"];
                    nurseForm.IsOutOfHours = (Boolean)dataReader["IsOutOfHours"];
                    nurseForm.IsTroubleshoot = (Boolean)dataReader["IsTroubleshoot"];
                    nurseForm.NurseFormAutoNumber = dataReader["NurseFormAutoNumber"].ToString();
                    nurseForm.NurseFormId = dataReader["NurseFormId"].ToString();
                    nurseForm.NurseFormPriorityTypeDescription = dataReader["NurseFormPriorityTypeDescription"].ToString();
                    nurseForm.NurseFormPriorityTypeId = dataReader["NurseFormPriorityTypeId"].ToString();
                    nurseForm.NurseFormTypeDescription = dataReader["NurseFormTypeDescription"].ToString();
                    nurseForm.NurseFormTypeId = dataReader["NurseFormTypeId"].ToString();
                    if (dataReader["PatientDateOfBirth"] != null && dataReader["PatientDateOfBirth"] != DBNull.Value)
                    {
                        nurseForm.PatientDateOfBirth = (DateTime)dataReader["PatientDateOfBirth"];
                    }
                    nurseForm.PatientFirstName = DecryptPatientData(dataReader["PatientFirstName"].ToString());
                    nurseForm.PatientHospitalNumber = DecryptPatientData(dataReader["PatientHospitalNumber"].ToString());
                    nurseForm.PatientLastName = DecryptPatientData(dataReader["PatientLastName"].ToString());
                    if (dataReader["VisitDate"] != null && dataReader["VisitDate"] != DBNull.Value)
                    {
                        nurseForm.VisitDate = (DateTime)dataReader["VisitDate"];
                    }
                    if (dataReader["ReferralDate"] != null && dataReader["ReferralDate"] != DBNull.Value)
                    {
                        nurseForm.ReferralDate = (DateTime?)dataReader["ReferralDate"];
                    }
                    nurseForm.FileFormatId = dataReader["FileFormatId"].ToString();
                    nurseForm.FileFormatShortcode = dataReader["FileFormatShortcode"].ToString();
                    nurseForm.VisitType = dataReader["VisitType"].ToString();
                    nurseForm.CreatedBy = dataReader["CreatedBy"].ToString();
                    nurseForm.ModifiedBy = dataReader["ModifiedBy"].ToString();
                    nurseForm.DateCreated = (DateTime)dataReader["DateCreated"];
                    nurseForm.DateModified = (DateTime)dataReader["DateModified"];
                    // A repeated NurseFormId in the procedure's result throws ArgumentException
                    // here and stops the whole search.
                    dictionary.Add(nurseForm.NurseFormId, nurseForm);
                }
            }
            return dictionary;
        }
        #endregion

        #region public static bool NurseFormNotificationIsHcpAcknowledged method
        /// <summary>
        /// public static bool NurseFormNotificationIsHcpAcknowledged method
        /// </summary>
        /// <param name="nurseFormId"></param>
        /// <param name="hcpId"></param>
        /// <returns>bool</returns>
        public static bool NurseFormNotificationIsHcpAcknowledged(string nurseFormId, string hcpId)
        {
            // NurseFormNotificationIsHcpAcknowledged runs a procedure that must return a single
            // bit value, which is unboxed to bool and returned.
            Database _db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseFormNotificationIsHcpAcknowledged";

            DbCommand dbCommand = _db.GetStoredProcCommand(sqlCommand);

            // Time out in seconds
            int timeoutDb = 0;
            timeoutDb = UtilityHelper.SetCommandTimeout;
            if (timeoutDb != 0)
            {
                dbCommand.CommandTimeout = timeoutDb;
            }
            _db.AddInParameter(dbCommand, "@nurseFormId", DbType.String, nurseFormId);
            _db.AddInParameter(dbCommand, "@hcpId", DbType.String, hcpId);

            // ExecuteScalar yields the first column of the first row. A missing row or a DBNull
            // value makes the bool cast throw rather than return false.
            return (bool)_db.ExecuteScalar(dbCommand);
        }
        #endregion

        #region public static DataSet NurseFormNotificationSearch method
        /// <summary>
        /// NurseFormNotificationSearch returns the procedure's result sets as an untyped DataSet,
        /// leaving the column mapping to the caller.
        /// </summary>
        public static DataSet NurseFormNotificationSearch(string nurseFormId)
        {
            Database _db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseFormNotificationSearch";

            DbCommand dbCommand = _db.GetStoredProcCommand(sqlCommand);

            // Time out in seconds
            int timeoutDb = 0;
            timeoutDb = UtilityHelper.SetCommandTimeout;
            if (timeoutDb != 0)
            {
                dbCommand.CommandTimeout = timeoutDb;
            }
            _db.AddInParameter(dbCommand, "@nurseFormId", DbType.String, nurseFormId);
            return _db.ExecuteDataSet(dbCommand);
        }
        #endregion

        #region public static void NurseFormNotificationSave method
        public static void NurseFormNotificationSave(NurseFormNotification nurseFormNotification)
        {

        }
        #endregion

        #region public static ResponseCode NurseFormExtraSave method
        /// <summary>
        /// NurseFormExtraSave runs the NurseFormExtraSave procedure for one extra file entry and
        /// returns its ResponseCode. On Success, the generated NurseFormExtraId and
        /// NurseFormExtraAutoNumber are written back into nurseFormExtra.
        /// </summary>
        public static ResponseCode NurseFormExtraSave(NurseFormExtra nurseFormExtra, string loggedUserId)
        {
            Database _db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseFormExtraSave";

            DbCommand dbCommand = _db.GetStoredProcCommand(sqlCommand);

            // Time out in seconds
            int timeoutDb = 0;
            timeoutDb = UtilityHelper.SetCommandTimeout;
            if (timeoutDb != 0)
            {
                dbCommand.CommandTimeout = timeoutDb;
            }

            // All four values are passed as strings, Sequence included, so any conversion of them
            // happens on the database side.
            _db.AddInParameter(dbCommand, "@FileFormatId", DbType.String, nurseFormExtra.FileFormatId);
            _db.AddInParameter(dbCommand, "@NurseFormId", DbType.String, nurseFormExtra.NurseFormId);
            _db.AddInParameter(dbCommand, "@Sequence", DbType.String, nurseFormExtra.Sequence);
            _db.AddInParameter(dbCommand, "@loggedUserId", DbType.String, loggedUserId);

            using (IDataReader dataReader = _db.ExecuteReader(dbCommand))
            {
                // As in NurseFormSave, only the first row counts, and receiving no row at all
                // leads to ResponseCode.None.
                if (dataReader.Read())
                {
                    // Nurse form extra save success
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        nurseFormExtra.NurseFormExtraId = dataReader["NurseFormExtraId"].ToString();
                        nurseFormExtra.NurseFormExtraAutoNumber = dataReader["NurseFormExtraAutoNumber"].ToString();
                        return ResponseCode.Success;
                    }
                    else
                    {
                        // A non-success code is parsed from the same column, so ResponseCode text
                        // that does not parse throws ArgumentException instead of being returned.
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString());
                    }
                }
            }
            return ResponseCode.None;
        }
        #endregion

        #region public static void NurseFormExtraDelete method
        /// <summary>
        /// NurseFormExtraDelete runs the NurseFormExtraDelete procedure for one extra entry on
        /// behalf of userId and returns nothing.
        /// </summary>
        public static void NurseFormExtraDelete(string nurseFormExtraId, string userId)
        {
            Database _db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseFormExtraDelete";

            DbCommand dbCommand = _db.GetStoredProcCommand(sqlCommand);

            // Time out in seconds
            int timeoutDb = 0;
            timeoutDb = UtilityHelper.SetCommandTimeout;
            if (timeoutDb != 0)
            {
                dbCommand.CommandTimeout = timeoutDb;
            }
            _db.AddInParameter(dbCommand, "@nurseFormExtraId", DbType.String, nurseFormExtraId);
            _db.AddInParameter(dbCommand, "@userId", DbType.String, userId);
            _db.ExecuteNonQuery(dbCommand);
        }
        #endregion
        #region public static Dictionary<string, NurseFormExtra> NurseFormExtraSearch method
        /// <summary>
        /// NurseFormExtraSearch lists the extra entries of one nurse form, keyed by
        /// NurseFormExtraId.
        /// </summary>
        public static Dictionary<string, NurseFormExtra> NurseFormExtraSearch(string nurseFormId)
        {
            Dictionary<string, NurseFormExtra> dictionary = new Dictionary<string, NurseFormExtra>();

            Database _db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "NurseFormExtraSearch";

            DbCommand dbCommand = _db.GetStoredProcCommand(sqlCommand);

            // Time out in seconds
            int timeoutDb = 0;
            timeoutDb = UtilityHelper.SetCommandTimeout;
            if (timeoutDb != 0)
            {
                dbCommand.CommandTimeout = timeoutDb;
            }
            _db.AddInParameter(dbCommand, "@NurseFormId", DbType.String, nurseFormId);
            using (IDataReader dataReader = _db.ExecuteReader(dbCommand))
            {
                // Sequence is unboxed directly to int, so the column must be a non-null 32-bit
                // integer. DateCreated must likewise be non-null.
                while (dataReader.Read())
                {
                    NurseFormExtra nurseFormExtra = new NurseFormExtra();
                    nurseFormExtra.NurseFormId = dataReader["NurseFormId"].ToString();
                    nurseFormExtra.FileFormatId = dataReader["FileFormatId"].ToString();
                    nurseFormExtra.FileFormatShortcode = dataReader["FileFormatShortcode"].ToString();
                    nurseFormExtra.NurseFormExtraAutoNumber = dataReader["NurseFormExtraAutoNumber"].ToString();
                    nurseFormExtra.NurseFormExtraId = dataReader["NurseFormExtraId"].ToString();
                    nurseFormExtra.Sequence = (int)dataReader["Sequence"];
                    nurseFormExtra.DateCreated = (DateTime)dataReader["DateCreated"];
                    // A repeated NurseFormExtraId throws ArgumentException. An empty result gives
                    // an empty dictionary, not null.
                    dictionary.Add(nurseFormExtra.NurseFormExtraId, nurseFormExtra);
                }
            }

            return dictionary;
        }
        #endregion
    }
}
