/*
 * Reads and writes several clinical lookup lists through stored procedures that share each
 * method's name: clinical teams, patient areas, tube types, feed administrations, reasons for
 * stopping, diagnosis categories and ACBS indicators. Each Search method builds a stored-procedure
 * command on the default configured database. It adds the id and deleted filters only when they
 * are supplied, then maps every returned row into an entity stored in a dictionary keyed by that
 * row's id. Each Save method sends the entity's fields plus the user id, reads one result row and
 * turns its ResponseCode column into the enum; on success it copies the returned id back onto the
 * caller's entity. No state is shared between calls: every call creates its own database object
 * and command and applies the configured timeout the same way.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class LookupDataProvider : DataProviderBase
    {
        #region ClinicalTeam
        public static Dictionary<string, ClinicalTeam> ClinicalTeamSearch(string clinicalTeamId, bool? isDeleted)
        {
            // Keyed by ClinicalTeamId. An empty result set leaves this empty rather than null, so
            // callers can enumerate it without a null check.
            Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.ClinicalTeam> dicClinicalTea = new Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.ClinicalTeam>();
            
            // With no name argument, Enterprise Library resolves the default database from the
            // application's configuration.
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "ClinicalTeamSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            // A value of zero skips the assignment below and leaves the command's own default
            // timeout in place; any other value, in seconds as CommandTimeout expects, replaces
            // it.
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // The parameter is left off the command entirely rather than sent as DBNull, so
            // whatever the procedure does with an absent @ClinicalTeamId applies.
            if (!string.IsNullOrEmpty(clinicalTeamId))
            {
                database.AddInParameter(dbCommand, "@ClinicalTeamId", DbType.String, clinicalTeamId);
            }

            // HasValue separates "no filter" (null) from an explicit false, which is sent as a
            // real Boolean parameter.
            if (isDeleted.HasValue)
            {
                database.AddInParameter(dbCommand, "@IsDeleted", DbType.Boolean, isDeleted);
            }

            // The using block disposes the reader once all rows are read, and also when a cast or
            // Add below throws partway through.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    ClinicalTeam _clinicalTea = new ClinicalTeam();

                    // ToString turns these column values into text. The direct casts two lines
                    // down instead require a DateTime and a Boolean, and throw
                    // InvalidCastException for anything else, including a database NULL.
                    _clinicalTea.ClinicalTeamName = reader["ClinicalTeamName"].ToString();
                    _clinicalTea.ClinicalTeamId = reader["ClinicalTeamId"].ToString();
                    _clinicalTea.DateCreated = (DateTime)reader["DateCreated"];
                    _clinicalTea.IsDeleted = (System.Boolean)reader["IsDeleted"];
                    // Dictionary.Add throws ArgumentException if two rows share a ClinicalTeamId,
                    // so the query must return unique ids.
                    dicClinicalTea.Add(_clinicalTea.ClinicalTeamId, _clinicalTea);
                }
            }
            return dicClinicalTea;
        }

        public static ResponseCode ClinicalTeamSave(ClinicalTeam clinicalTeam, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "ClinicalTeamSave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // An existing id is sent so the procedure can identify the row, while a null or empty
            // id omits the parameter. clinicalTeam itself must not be null, because its properties
            // are read here.
            if (!string.IsNullOrEmpty(clinicalTeam.ClinicalTeamId))
            {
                database.AddInParameter(dbCommand, "@ClinicalTeamId", DbType.String, clinicalTeam.ClinicalTeamId);
            }

            database.AddInParameter(dbCommand, "@ClinicalTeamName", DbType.String, clinicalTeam.ClinicalTeamName);
            database.AddInParameter(dbCommand, "@IsActive", DbType.String, clinicalTeam.IsDeleted);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

            // The outcome comes back as a result row rather than through output parameters, which
            // is why a reader is used; only the first row is examined.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // Enum.Parse accepts the column text as either a member name or a numeric
                    // string and throws ArgumentException for text that is neither. A number with
                    // no matching member still parses to that value.
                    ResponseCode code = (ResponseCode)(Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()));

                    if (code == ResponseCode.StatusTrue)
                    {
                        // The id is copied only on StatusTrue, so any other outcome leaves the
                        // caller's entity as it was.
                        clinicalTeam.ClinicalTeamId = reader["ClinicalTeamId"].ToString();
                        return ResponseCode.StatusTrue;
                    }
                    // Any other code is returned as parsed from the same column, so the caller
                    // sees the code the procedure reported.
                    return (ResponseCode)(Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()));
                }
                // Reached when the procedure returns no row at all; the caller then gets None
                // rather than StatusTrue.
                return ResponseCode.None;
            }
        }
        #endregion

        #region PatientArea
        public static Dictionary<string, PatientArea> PatientAreaSearch(string patientAreaId, bool? isDeleted)
        {
            Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.PatientArea> dicPatientArea = new Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.PatientArea>();

            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "PatientAreaSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // An empty string counts as no filter, just like null, so a caller cannot search for
            // an empty id.
            if (!string.IsNullOrEmpty(patientAreaId))
            {
                database.AddInParameter(dbCommand, "@PatientAreaId", DbType.String, patientAreaId);
            }

            if (isDeleted.HasValue)
            {
                database.AddInParameter(dbCommand, "@IsDeleted", DbType.Boolean, isDeleted);
            }

            // Rows are read to the end of the result set. Each PatientAreaId must be unique, or
            // Add below throws and no dictionary is returned.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    PatientArea _patientArea = new PatientArea();

                    _patientArea.PatientAreaName = reader["PatientAreaName"].ToString();
                    _patientArea.PatientAreaId = reader["PatientAreaId"].ToString();
                    // DateCreated and IsDeleted must be non-NULL values of the matching types for
                    // these casts to succeed.
                    _patientArea.DateCreated = (DateTime)reader["DateCreated"];
                    _patientArea.IsDeleted = (System.Boolean)reader["IsDeleted"];
                    dicPatientArea.Add(_patientArea.PatientAreaId, _patientArea);
                }
            }
            return dicPatientArea;
        }

        /// <summary>
        /// Saves a patient area via PatientAreaSave. It returns StatusTrue and sets
        /// patientArea.PatientAreaId from the reply, another parsed code when the save does not
        /// succeed, or None when no row comes back.
        /// </summary>
        public static ResponseCode PatientAreaSave(PatientArea patientArea, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "PatientAreaSave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // A new entry is recognised by a null or empty PatientAreaId and is sent without the
            // id parameter.
            if (!string.IsNullOrEmpty(patientArea.PatientAreaId))
            {
                database.AddInParameter(dbCommand, "@PatientAreaId", DbType.String, patientArea.PatientAreaId);
            }

            database.AddInParameter(dbCommand, "@PatientAreaName", DbType.String, patientArea.PatientAreaName);
            database.AddInParameter(dbCommand, "@IsActive", DbType.String, patientArea.IsDeleted);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                // Only the first result row is consulted; any further rows are discarded when the
                // reader is disposed.
                if (reader.Read())
                {
                    ResponseCode code = (ResponseCode)(Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()));

                    if (code == ResponseCode.StatusTrue)
                    {
                        // Overwrites any id the caller supplied with the one the procedure reports
                        // back.
                        patientArea.PatientAreaId = reader["PatientAreaId"].ToString();
                        return ResponseCode.StatusTrue;
                    }
                    return (ResponseCode)(Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()));
                }
                return ResponseCode.None;
            }
        }
        #endregion

        #region TubeType
        /// <summary>
        /// Loads tube types from TubeTypeSearch, using the same optional filters and row mapping as
        /// the other searches.
        /// </summary>
        public static Dictionary<string, TubeType> TubeTypeSearch(string tubeTypeId, bool? isDeleted)
        {
            Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.TubeType> dicTubeType = new Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.TubeType>();

            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "TubeTypeSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            // The timeout is read again on every call, so whatever value
            // UtilityHelper.SetCommandTimeout holds at that moment is used for this command.
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            if (!string.IsNullOrEmpty(tubeTypeId))
            {
                database.AddInParameter(dbCommand, "@TubeTypeId", DbType.String, tubeTypeId);
            }

            // true or false adds @IsDeleted; null leaves it off, so the procedure's handling of an
            // absent filter applies.
            if (isDeleted.HasValue)
            {
                database.AddInParameter(dbCommand, "@IsDeleted", DbType.Boolean, isDeleted);
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    TubeType _tubeType = new TubeType();

                    _tubeType.TubeTypeName = reader["TubeTypeName"].ToString();
                    _tubeType.TubeTypeId = reader["TubeTypeId"].ToString();
                    _tubeType.DateCreated = (DateTime)reader["DateCreated"];
                    _tubeType.IsDeleted = (System.Boolean)reader["IsDeleted"];
                    // Keying by TubeTypeId lets a caller look up a tube type directly by its id.
                    dicTubeType.Add(_tubeType.TubeTypeId, _tubeType);
                }
            }
            return dicTubeType;
        }

        public static ResponseCode TubeTypeSave(TubeType tubeType, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "TubeTypeSave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // Omitting the id for a blank TubeTypeId is how a new tube type is told apart from an
            // existing one.
            if (!string.IsNullOrEmpty(tubeType.TubeTypeId))
            {
                database.AddInParameter(dbCommand, "@TubeTypeId", DbType.String, tubeType.TubeTypeId);
            }

            database.AddInParameter(dbCommand, "@TubeTypeName", DbType.String, tubeType.TubeTypeName);
            database.AddInParameter(dbCommand, "@IsActive", DbType.String, tubeType.IsDeleted);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // If the column holds text that is neither a member name nor a number,
                    // Enum.Parse throws, and the exception leaves this method uncaught.
                    ResponseCode code = (ResponseCode)(Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()));

                    if (code == ResponseCode.StatusTrue)
                    {
                        // The caller's tubeType now carries the procedure's id, so a later save of
                        // the same object sends @TubeTypeId.
                        tubeType.TubeTypeId = reader["TubeTypeId"].ToString();
                        return ResponseCode.StatusTrue;
                    }
               return (ResponseCode)(Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()));
                }
                return ResponseCode.None;
            }
        }
        #endregion

        #region FeedAdministration
        public static Dictionary<string, FeedAdministration> FeedAdministrationSearch(string feedAdminId, bool? isDeleted)
        {
            Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.FeedAdministration> dicFeedAdmin = new Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.FeedAdministration>();

            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "FeedAdministrationSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // Same rule as the other searches: a null or empty id means every id is eligible,
            // subject to the procedure.
            if (!string.IsNullOrEmpty(feedAdminId))
            {
                database.AddInParameter(dbCommand, "@FeedAdministrationId", DbType.String, feedAdminId);
            }

            if (isDeleted.HasValue)
            {
                database.AddInParameter(dbCommand, "@IsDeleted", DbType.Boolean, isDeleted);
            }

            // The reader is consumed row by row and each row becomes one FeedAdministration entry.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    FeedAdministration _feedAdmin = new FeedAdministration();

                    _feedAdmin.FeedAdministrationName = reader["FeedAdministrationName"].ToString();
                    _feedAdmin.FeedAdministrationId = reader["FeedAdministrationId"].ToString();
                    _feedAdmin.DateCreated = (DateTime)reader["DateCreated"];
                    _feedAdmin.IsDeleted = (System.Boolean)reader["IsDeleted"];
                    // A repeated FeedAdministrationId in the result set makes Add throw
                    // ArgumentException.
                    dicFeedAdmin.Add(_feedAdmin.FeedAdministrationId, _feedAdmin);
                }
            }
            return dicFeedAdmin;
        }

        /// <summary>
        /// Saves a feed administration record. As with the other Save methods, it changes the
        /// passed entity only on StatusTrue.
        /// </summary>
        public static ResponseCode FeedAdministrationSave(FeedAdministration feedAdmin, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "FeedAdministrationSave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // feedAdmin must not be null; a blank FeedAdministrationId sends the record without an
            // id parameter.
            if (!string.IsNullOrEmpty(feedAdmin.FeedAdministrationId))
            {
                database.AddInParameter(dbCommand, "@FeedAdministrationId", DbType.String, feedAdmin.FeedAdministrationId);
            }

            database.AddInParameter(dbCommand, "@FeedAdministrationName", DbType.String, feedAdmin.FeedAdministrationName);
            database.AddInParameter(dbCommand, "@IsActive", DbType.String, feedAdmin.IsDeleted);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // The parsed code decides the branch: StatusTrue copies the id, anything else
                    // is returned unchanged.
                    ResponseCode code = (ResponseCode)(Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()));

                    if (code == ResponseCode.StatusTrue)
                    {
                        feedAdmin.FeedAdministrationId = reader["FeedAdministrationId"].ToString();
                        return ResponseCode.StatusTrue;
                    }
                    return (ResponseCode)(Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()));
                }
                // Reached only when the procedure returns no row; the using block still disposes
                // the reader.
                return ResponseCode.None;
            }
        }
        #endregion

        #region ReasonForStopping
        public static Dictionary<string, ReasonForStopping> ReasonForStoppingSearch(string reasonStoppingId, bool? isDeleted)
        {
            Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.ReasonForStopping> dicReasonForStopping = new Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.ReasonForStopping>();

            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "ReasonForStoppingSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // For example, passing "" and null sends neither filter, so the procedure runs with no
            // parameters at all.
            if (!string.IsNullOrEmpty(reasonStoppingId))
            {
                database.AddInParameter(dbCommand, "@ReasonForStoppingId", DbType.String, reasonStoppingId);
            }

            if (isDeleted.HasValue)
            {
                database.AddInParameter(dbCommand, "@IsDeleted", DbType.Boolean, isDeleted);
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    ReasonForStopping _reasonForStopping = new ReasonForStopping();

                    _reasonForStopping.ReasonForStoppingName = reader["ReasonForStoppingName"].ToString();
                    // The id column becomes both the entity's ReasonForStoppingId and its
                    // dictionary key two lines down.
                    _reasonForStopping.ReasonForStoppingId = reader["ReasonForStoppingId"].ToString();
                    _reasonForStopping.DateCreated = (DateTime)reader["DateCreated"];
                    _reasonForStopping.IsDeleted = (System.Boolean)reader["IsDeleted"];
                    // Duplicate ReasonForStoppingId values in the rows make Add throw, and the
                    // method then returns nothing.
                    dicReasonForStopping.Add(_reasonForStopping.ReasonForStoppingId, _reasonForStopping);
                }
            }
            return dicReasonForStopping;
        }

        /// <summary>
        /// Inserts or updates a reason for stopping. On StatusTrue the returned ReasonForStoppingId
        /// is written back onto reasonForStopping.
        /// </summary>
        public static ResponseCode ReasonForStoppingSave(ReasonForStopping reasonForStopping, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "ReasonForStoppingSave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // A null or empty id leaves @ReasonForStoppingId off the command.
            if (!string.IsNullOrEmpty(reasonForStopping.ReasonForStoppingId))
            {
                database.AddInParameter(dbCommand, "@ReasonForStoppingId", DbType.String, reasonForStopping.ReasonForStoppingId);
            }

            database.AddInParameter(dbCommand, "@ReasonForStoppingName", DbType.String, reasonForStopping.ReasonForStoppingName);
            database.AddInParameter(dbCommand, "@IsActive", DbType.String, reasonForStopping.IsDeleted);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    ResponseCode code = (ResponseCode)(Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()));

                    if (code == ResponseCode.StatusTrue)
                    {
                        // The id is taken from the same row that carried the StatusTrue code.
                        reasonForStopping.ReasonForStoppingId = reader["ReasonForStoppingId"].ToString();
                        return ResponseCode.StatusTrue;
                    }
                    // Returns the procedure's own code; the entity's id is left as the caller set
                    // it.
                    return (ResponseCode)(Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()));
                }
                return ResponseCode.None;
            }
        }
        #endregion


        #region DiagnosisCategory
        public static Dictionary<string, DiagnosisCategory> DiagnosisCategorySearch(string diaCategoryId, bool? isDeleted)
        {
            Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.DiagnosisCategory> dicDiagCategory = new Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.DiagnosisCategory>();

            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "DiagnosisCategorySearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // Blank ids are treated as no filter rather than a search for an empty id.
            if (!string.IsNullOrEmpty(diaCategoryId))
            {
                database.AddInParameter(dbCommand, "@DiagnosisCategoryId", DbType.String, diaCategoryId);
            }

            if (isDeleted.HasValue)
            {
                database.AddInParameter(dbCommand, "@IsDeleted", DbType.Boolean, isDeleted);
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    DiagnosisCategory _diagnosisCategory = new DiagnosisCategory();

                    _diagnosisCategory.DiagnosisCategoryName = reader["DiagnosisCategoryName"].ToString();
                    _diagnosisCategory.DiagnosisCategoryId = reader["DiagnosisCategoryId"].ToString();
                    _diagnosisCategory.DateCreated = (DateTime)reader["DateCreated"];
                    _diagnosisCategory.IsDeleted = (System.Boolean)reader["IsDeleted"];
                    // Keyed by DiagnosisCategoryId; a duplicate key makes Add throw
                    // ArgumentException.
                    dicDiagCategory.Add(_diagnosisCategory.DiagnosisCategoryId, _diagnosisCategory);
                }
            }
            return dicDiagCategory;
        }

        /// <summary>
        /// Saves a diagnosis category through DiagnosisCategorySave and returns StatusTrue, another
        /// parsed code, or None when there is no result row.
        /// </summary>
        public static ResponseCode DiagnosisCategorySave(DiagnosisCategory diagnosisCategory, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "DiagnosisCategorySave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // An existing category id is sent so the procedure can identify the row; a blank one
            // is omitted.
            if (!string.IsNullOrEmpty(diagnosisCategory.DiagnosisCategoryId))
            {
                database.AddInParameter(dbCommand, "@DiagnosisCategoryId", DbType.String, diagnosisCategory.DiagnosisCategoryId);
            }

            database.AddInParameter(dbCommand, "@DiagnosisCategoryName", DbType.String, diagnosisCategory.DiagnosisCategoryName);
            database.AddInParameter(dbCommand, "@IsActive", DbType.String, diagnosisCategory.IsDeleted);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    ResponseCode code = (ResponseCode)(Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()));

                    if (code == ResponseCode.StatusTrue)
                    {
                        // Writes the procedure's DiagnosisCategoryId back onto the caller's
                        // object.
                        diagnosisCategory.DiagnosisCategoryId = reader["DiagnosisCategoryId"].ToString();
                        return ResponseCode.StatusTrue;
                    }
                    return (ResponseCode)(Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()));
                }
                return ResponseCode.None;
            }
        }
        #endregion

        #region ACBSIndicators
        /// <summary>
        /// Reads ACBS indicators from ACBSIndicatorSearch with the same filter rules:
        /// acbsIndicatorId is sent only when non-empty, and isDeleted only when it has a value.
        /// </summary>
        public static Dictionary<string, ACBSIndicator> ACBSIndicatorSearch(string acbsIndicatorId, bool? isDeleted)
        {
            Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.ACBSIndicator> dicAcbsIndicator = new Dictionary<string, GalteTec.Client.Cytebex.ERegistration.Common.Entity.ACBSIndicator>();

            Database database = DatabaseFactory.CreateDatabase();
            string sqlCommand = "ACBSIndicatorSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // The parameter name @ACBSIndicatorId must match the procedure's own parameter name
            // for the filter to bind.
            if (!string.IsNullOrEmpty(acbsIndicatorId))
            {
                database.AddInParameter(dbCommand, "@ACBSIndicatorId", DbType.String, acbsIndicatorId);
            }

            if (isDeleted.HasValue)
            {
                database.AddInParameter(dbCommand, "@IsDeleted", DbType.Boolean, isDeleted);
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    ACBSIndicator _acbsIndicator = new ACBSIndicator();

                    _acbsIndicator.ACBSIndicatorName = reader["ACBSIndicatorName"].ToString();
                    _acbsIndicator.ACBSIndicatorId = reader["ACBSIndicatorId"].ToString();
                    _acbsIndicator.DateCreated = (DateTime)reader["DateCreated"];
                    _acbsIndicator.IsDeleted = (System.Boolean)reader["IsDeleted"];
                    // Keyed by ACBSIndicatorId; Add throws if two rows share that id.
                    dicAcbsIndicator.Add(_acbsIndicator.ACBSIndicatorId, _acbsIndicator);
                }
            }
            // When no rows match, the dictionary comes back empty.
            return dicAcbsIndicator;
        }
        #endregion
    }
}
