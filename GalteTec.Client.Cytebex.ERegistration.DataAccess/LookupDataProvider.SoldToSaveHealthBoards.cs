/*
 * Static data-access helpers on the partial LookupDataProvider class. Each one opens the default
 * Enterprise Library database through DatabaseFactory, builds a stored-procedure or raw SQL
 * command, and then either runs it for its side effects or maps its results into entity objects.
 * Every stored-procedure call reads UtilityHelper.SetCommandTimeout and applies it only when it is
 * non-zero, and several inputs are added only when present. The two health-board master-list
 * methods turn a ten-result-set DataSet into typed lists by position, the search method streams
 * rows into a dictionary keyed by id, and the save method reads one response row to decide its
 * result. No state is shared between calls, because each method creates its own Database and
 * command.
 */
namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
    using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
    using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;

    public partial class LookupDataProvider : DataProviderBase
    {

        #region "Save Sold To"
        /// <summary>
        /// PECOS_1134
        /// </summary>
        /// <param name="soldToId"></param>
        /// <param name="isCytebexFeedAddress"></param>
        /// <param name="userId"></param>
        public static void SoldToSaveForCytebexFeedAddress(string soldToId, bool isCytebexFeedAddress, string userId)
        {
            // A new Database is created on every call from the default configured connection, so
            // nothing is cached or shared between calls.
            Database cytebexEReferral = DatabaseFactory.CreateDatabase();
            string sql = "SoldToSaveForCytebexFeedAddress";
            DbCommand cmd = cytebexEReferral.GetStoredProcCommand(sql);
            int commandTimeOut = 0;
            // The configured timeout replaces the command's default only when it is non-zero; a
            // zero value leaves the command's own default in place.
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                cmd.CommandTimeout = commandTimeOut;
            }
            // Both ids must be non-empty for any parameter to be added. If either is null or
            // empty, the procedure still runs but with no parameters at all, and the feed-address
            // flag is dropped too.
            if (string.IsNullOrEmpty(soldToId) == false && string.IsNullOrEmpty(userId) == false)
            {
                cytebexEReferral.AddInParameter(cmd, "@soldToId", DbType.String, soldToId);
                cytebexEReferral.AddInParameter(cmd, "@UserId", DbType.String, userId.ToString());
                cytebexEReferral.AddInParameter(cmd, "@IsCytebexFeedAddress", DbType.Boolean, isCytebexFeedAddress);
            }
            // No result is read back, so the only sign of success is that no exception was thrown.
            cytebexEReferral.ExecuteNonQuery(cmd);
        }
        #endregion

        #region "Save Sold To Trust"
        /// <summary>
        /// Save Sold To
        /// </summary>
        /// <param name="soldToId"></param>
        /// <param name="trustId"></param>
        /// <param name="userId"></param>
        public static void SoldToSave(string soldToId, string trustId, string userId)
        {
            Database cytebexEReferral = DatabaseFactory.CreateDatabase();
            string sql = "SoldToSave";
            DbCommand cmd = cytebexEReferral.GetStoredProcCommand(sql);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                cmd.CommandTimeout = commandTimeOut;
            }
            // This is the same guard as in the feed-address save: a missing sold-to id or user id
            // sends the call with no parameters.
            if (string.IsNullOrEmpty(soldToId) == false && string.IsNullOrEmpty(userId) == false)
            {
                cytebexEReferral.AddInParameter(cmd, "@soldToId", DbType.String, soldToId);
                cytebexEReferral.AddInParameter(cmd, "@UserId", DbType.String, userId.ToString());
                // The trust id is optional and is added only inside the outer guard, so it is
                // skipped both when it is empty and when either required id is missing.
                if (!string.IsNullOrEmpty(trustId))
                {
                    cytebexEReferral.AddInParameter(cmd, "@trustId", DbType.String, trustId.ToString());
                }
            }
            cytebexEReferral.ExecuteNonQuery(cmd);
        }
        #endregion

        /// <summary>
        /// PECOS-870 : Method to get Enteral Tube Activity List
        /// </summary>
        /// <returns></returns>
        public static DataTable EnteralTubeActivitiesGet()
        {
            DataTable enteralTubeActivityListDataSet = new DataTable();
            Database galteTecDatabase = DatabaseFactory.CreateDatabase();
            string sql = "EnteralTubeActivityListSearch";
            DbCommand command = galteTecDatabase.GetStoredProcCommand(sql);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            // Only the first result set is returned, so a procedure that yields no result set
            // would make Tables[0] throw.
            return galteTecDatabase.ExecuteDataSet(command).Tables[0];
        }

        /// <summary>
        /// PECOS-870 : Method to get Enteral Tube  List
        /// </summary>
        /// <returns></returns>
        public static DataTable EnteralTubesGet()
        {
            DataTable enteralTubesListDataSet = new DataTable();
            Database galteTecDatabase = DatabaseFactory.CreateDatabase();
            string sql = "EnteralTubesListSearch";
            DbCommand command = galteTecDatabase.GetStoredProcCommand(sql);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            // This has the same shape as the activity list: the same timeout rule applies and only
            // Tables[0] is returned.
            return galteTecDatabase.ExecuteDataSet(command).Tables[0];
        }

        /// <summary>
        /// Method to Execute Dataset Query
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static DataSet ExecuteDatasetQuery(string query)
        {
            Database cytebexERegistration = DatabaseFactory.CreateDatabase();
            // The query text runs exactly as passed, with no parameters and without the configured
            // timeout, so the command keeps its default timeout.
            DbCommand cmd = cytebexERegistration.GetSqlStringCommand(query);
            // Every result set the text produces is returned, unlike the lookup getters above,
            // which keep only Tables[0].
            return cytebexERegistration.ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Method to Execute Scalar
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static string ExecuteScalarQuery(string query)
        {
            Database cytebexERegistration = DatabaseFactory.CreateDatabase();
            // The text runs as given, as in ExecuteDatasetQuery, and only the first column of the
            // first row is taken.
            DbCommand cmd = cytebexERegistration.GetSqlStringCommand(query);
            // A query returning no rows gives a null scalar, which is returned as null;
            // a DBNull result becomes an empty string.
            object scalarResult = cytebexERegistration.ExecuteScalar(cmd);
            return scalarResult == null ? null : scalarResult.ToString();
        }

        #region "Referring Health Board Master"

        /// <summary>
        /// Loads ten lookup lists in one stored-procedure call and maps each result set into its
        /// own list on a new ReferringHealthBoardMasterOutput.
        /// </summary>
        public static ReferringHealthBoardMasterOutput ReferringHealthBoardMasterList()
        {
            Dictionary<string, ReferringHealthBoardMasterOutput> clinicalTeamDictionary = new Dictionary<string, ReferringHealthBoardMasterOutput>();
            Database enteralNutritionAssessment = DatabaseFactory.CreateDatabase();
            string sql = "ReferringHealthBoardMasterList";
            DbCommand cmd = enteralNutritionAssessment.GetStoredProcCommand(sql);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                cmd.CommandTimeout = commandTimeout;
            }
            // All ten lists come from one round trip, so the procedure's result sets must arrive
            // in exactly the order they are read below.
            DataSet dataSet = enteralNutritionAssessment.ExecuteDataSet(cmd);
            ReferringHealthBoardMasterOutput referringHealthBoards = new ReferringHealthBoardMasterOutput();
            // The guard covers only a null or empty DataSet, and in that case the output is
            // returned with its lists as the constructor left them. Tables[1] to Tables[9] are
            // indexed by position with no count check, so fewer than ten result sets makes the
            // indexing throw.
            if (dataSet != null && dataSet.Tables.Count > 0)
            {
                // Every Id and Name is read with ToString, so a DBNull column becomes an empty
                // string rather than null.
                referringHealthBoards.referringhealthboard = dataSet.Tables[0].AsEnumerable()//Referringhealthboard
                                     .Select(row => new ReferringHealthBoard
                                     {
                                         ReferringHealthBoardId = row["ReferringHealthBoardId"].ToString(),
                                         ReferringHealthBoardName = row["ReferringHealthBoardName"].ToString()
                                     }).ToList();
                // The table index alone decides which list a result set fills; here the second set
                // becomes the clinical teams.
                referringHealthBoards.clinicalteam = dataSet.Tables[1].AsEnumerable() //Clinical Team
                                     .Select(row => new ClinicalTeam
                                     {
                                         ClinicalTeamId = row["ClinicalTeamId"].ToString(),
                                         ClinicalTeamName = row["ClinicalTeamName"].ToString()
                                     }).ToList();

                // Tube type names go through DecryptPatientClinicalMasterData before they are
                // stored, as do diagnosis category names further down; every other name is kept
                // exactly as read.
                referringHealthBoards.tubetype = dataSet.Tables[2].AsEnumerable() //Tube Type
                                     .Select(row => new TubeType
                                     {
                                         TubeTypeId = row["TubeTypeId"].ToString(),
                                         TubeTypeName = DecryptPatientClinicalMasterData(row["TubeTypeName"].ToString())
                                     }).ToList();

                referringHealthBoards.feedadministration = dataSet.Tables[3].AsEnumerable() //Feed Administration
                                     .Select(row => new FeedAdministration
                                     {
                                         FeedAdministrationId = row["FeedAdministrationId"].ToString(),
                                         FeedAdministrationName = row["FeedAdministrationName"].ToString()
                                     }).ToList();

                referringHealthBoards.reasonforstopping = dataSet.Tables[4].AsEnumerable() //Reason for Stopping
                                     .Select(row => new ReasonForStopping
                                     {
                                         ReasonForStoppingId = row["ReasonForStoppingId"].ToString(),
                                         ReasonForStoppingName = row["ReasonForStoppingName"].ToString()
                                     }).ToList();
                referringHealthBoards.diagnosiscategory = dataSet.Tables[5].AsEnumerable() // Diagnosis Category
                    .Select(row => new DiagnosisCategory
                    {
                        DiagnosisCategoryId = row["DiagnosisCategoryId"].ToString(),
                        DiagnosisCategoryName = DecryptPatientClinicalMasterData(row["DiagnosisCategoryName"].ToString())
                    }).ToList();

                referringHealthBoards.patientarea = dataSet.Tables[6].AsEnumerable() // Patient Area
                    .Select(row => new PatientArea
                    {
                        PatientAreaId = row["PatientAreaId"].ToString(),
                        PatientAreaName = row["PatientAreaName"].ToString()
                    }).ToList();

                referringHealthBoards.communityprescribingoutcomestatus = dataSet.Tables[7].AsEnumerable() // Community Prescribing Outcome Status
                    .Select(row => new CommunityPrescribingOutcomeStatus
                    {
                        OutcomeStatusId = row["OutcomeStatusId"].ToString(),
                        OutcomeStatusName = row["OutcomeStatusName"].ToString()
                    }).ToList();

                referringHealthBoards.communityprescribinglocationseen = dataSet.Tables[8].AsEnumerable() // Community Prescribing Location Seen
                    .Select(row => new CommunityPrescribingLocationSeen
                    {
                        LocationSeenId = row["LocationSeenId"].ToString(),
                        LocationSeenName = row["LocationSeenName"].ToString()
                    }).ToList();

                referringHealthBoards.acbsindicators = dataSet.Tables[9].AsEnumerable() // ACBS Indicator
                    .Select(row => new ACBSIndicator
                    {
                        ACBSIndicatorId = row["ACBSIndicatorId"].ToString(),
                        ACBSIndicatorName = row["ACBSIndicatorName"].ToString()
                    }).ToList();
            }
            return referringHealthBoards;
        }
        /// <summary>
        /// Uses the same ten-set mapping as ReferringHealthBoardMasterList, but calls a procedure
        /// that takes a trust id. Any change to a column name or to the set order has to be made in
        /// both methods.
        /// </summary>
        public static ReferringHealthBoardMasterOutput ReferringHealthBoardMasterListByTrust(string trustId)
        {
            Dictionary<string, ReferringHealthBoardMasterOutput> clinicalTeamDictionary = new Dictionary<string, ReferringHealthBoardMasterOutput>();
            Database enteralNutritionAssessment = DatabaseFactory.CreateDatabase();
            string sql = "ReferringHealthBoardMasterListByTrust";
            DbCommand cmd = enteralNutritionAssessment.GetStoredProcCommand(sql);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                cmd.CommandTimeout = commandTimeout;
            }
            // Unlike the optional inputs elsewhere in this class, the trust id is added without a
            // null or empty check.
            enteralNutritionAssessment.AddInParameter(cmd, "@TrustId", DbType.String, trustId);
            DataSet dataSet = enteralNutritionAssessment.ExecuteDataSet(cmd);
            ReferringHealthBoardMasterOutput referringHealthBoards = new ReferringHealthBoardMasterOutput();
            // This is the same guard as the unfiltered list: an empty DataSet returns an output
            // whose lists are untouched, and fewer than ten sets makes the positional reads throw.
            if (dataSet != null && dataSet.Tables.Count > 0)
            {
                referringHealthBoards.referringhealthboard = dataSet.Tables[0].AsEnumerable()//Referringhealthboard
                                     .Select(row => new ReferringHealthBoard
                                     {
                                         ReferringHealthBoardId = row["ReferringHealthBoardId"].ToString(),
                                         ReferringHealthBoardName = row["ReferringHealthBoardName"].ToString()
                                     }).ToList();
                referringHealthBoards.clinicalteam = dataSet.Tables[1].AsEnumerable() //Clinical Team
                                     .Select(row => new ClinicalTeam
                                     {
                                         ClinicalTeamId = row["ClinicalTeamId"].ToString(),
                                         ClinicalTeamName = row["ClinicalTeamName"].ToString()
                                     }).ToList();

                referringHealthBoards.tubetype = dataSet.Tables[2].AsEnumerable() //Tube Type
                                     .Select(row => new TubeType
                                     {
                                         TubeTypeId = row["TubeTypeId"].ToString(),
                                         TubeTypeName = DecryptPatientClinicalMasterData(row["TubeTypeName"].ToString())
                                     }).ToList();

                referringHealthBoards.feedadministration = dataSet.Tables[3].AsEnumerable() //Feed Administration
                                     .Select(row => new FeedAdministration
                                     {
                                         FeedAdministrationId = row["FeedAdministrationId"].ToString(),
                                         FeedAdministrationName = row["FeedAdministrationName"].ToString()
                                     }).ToList();

                referringHealthBoards.reasonforstopping = dataSet.Tables[4].AsEnumerable() //Reason for Stopping
                                     .Select(row => new ReasonForStopping
                                     {
                                         ReasonForStoppingId = row["ReasonForStoppingId"].ToString(),
                                         ReasonForStoppingName = row["ReasonForStoppingName"].ToString()
                                     }).ToList();
                referringHealthBoards.diagnosiscategory = dataSet.Tables[5].AsEnumerable() // Diagnosis Category
                    .Select(row => new DiagnosisCategory
                    {
                        DiagnosisCategoryId = row["DiagnosisCategoryId"].ToString(),
                        DiagnosisCategoryName = DecryptPatientClinicalMasterData(row["DiagnosisCategoryName"].ToString())
                    }).ToList();

                referringHealthBoards.patientarea = dataSet.Tables[6].AsEnumerable() // Patient Area
                    .Select(row => new PatientArea
                    {
                        PatientAreaId = row["PatientAreaId"].ToString(),
                        PatientAreaName = row["PatientAreaName"].ToString()
                    }).ToList();

                referringHealthBoards.communityprescribingoutcomestatus = dataSet.Tables[7].AsEnumerable() // Community Prescribing Outcome Status
                    .Select(row => new CommunityPrescribingOutcomeStatus
                    {
                        OutcomeStatusId = row["OutcomeStatusId"].ToString(),
                        OutcomeStatusName = row["OutcomeStatusName"].ToString()
                    }).ToList();

                referringHealthBoards.communityprescribinglocationseen = dataSet.Tables[8].AsEnumerable() // Community Prescribing Location Seen
                    .Select(row => new CommunityPrescribingLocationSeen
                    {
                        LocationSeenId = row["LocationSeenId"].ToString(),
                        LocationSeenName = row["LocationSeenName"].ToString()
                    }).ToList();

                referringHealthBoards.acbsindicators = dataSet.Tables[9].AsEnumerable() // ACBS Indicator
                    .Select(row => new ACBSIndicator
                    {
                        ACBSIndicatorId = row["ACBSIndicatorId"].ToString(),
                        ACBSIndicatorName = row["ACBSIndicatorName"].ToString()
                    }).ToList();
            }
            return referringHealthBoards;
        }


        /// <summary>
        /// Referring Health Board Search
        /// </summary>
        /// <param name="refHealthBoardId"></param>
        /// <param name="isDeleted"></param>
        /// <returns></returns>
        public static Dictionary<string, ReferringHealthBoard> ReferringHealthBoardSearch(string refHealthBoardId, bool? isDeleted)
        {
            // Results are keyed by ReferringHealthBoardId, so two rows with the same id make
            // Dictionary.Add throw an ArgumentException.
            Dictionary<string, ReferringHealthBoard> referringHealthBoard = new Dictionary<string, ReferringHealthBoard>();
            Database cytebexERegistration = DatabaseFactory.CreateDatabase();
            string sql = "ReferringHealthBoardSearch";
            DbCommand cmd = cytebexERegistration.GetStoredProcCommand(sql);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                cmd.CommandTimeout = commandTimeOut;
            }
            // Each filter is sent only when given; a null or empty id and a null isDeleted are
            // both left out of the call.
            if (string.IsNullOrEmpty(refHealthBoardId) == false)
            {
                cytebexERegistration.AddInParameter(cmd, "@ReferringHealthBoardId", DbType.String, refHealthBoardId);
            }
            if (isDeleted != null)
            {
                cytebexERegistration.AddInParameter(cmd, "@IsDeleted", DbType.Boolean, isDeleted);
            }

            // The using block disposes the reader, which also closes it if one of the casts below
            // throws partway through the rows.
            using (IDataReader cytebexERegistrationReader = cytebexERegistration.ExecuteReader(cmd))
            {
                while (cytebexERegistrationReader.Read())
                {
                    // A fresh entity is built for every row. Its id and name go through ToString,
                    // so a DBNull value there becomes an empty string.
                    ReferringHealthBoard rfHealth = new ReferringHealthBoard();
                    rfHealth.ReferringHealthBoardName = cytebexERegistrationReader["ReferringHealthBoardName"].ToString();
                    rfHealth.ReferringHealthBoardId = cytebexERegistrationReader["ReferringHealthBoardId"].ToString();
                    // These direct casts need non-null columns of the matching type; a DBNull
                    // DateCreated or IsDeleted throws InvalidCastException.
                    rfHealth.DateCreated = (DateTime)cytebexERegistrationReader["DateCreated"];
                    rfHealth.IsDeleted = (bool)cytebexERegistrationReader["IsDeleted"];

                    referringHealthBoard.Add(rfHealth.ReferringHealthBoardId, rfHealth);
                }
            }
            return referringHealthBoard;
        }

        /// <summary>
        /// Method to Save Referring health Board
        /// </summary>
        /// <param name="referringHealthBoard"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static ResponseCode ReferringHealthBoardSave(ReferringHealthBoard referringHealthBoard, string userId)
        {
            Database cytebexERegistration = DatabaseFactory.CreateDatabase();
            string sql = "ReferringHealthBoardSave";
            DbCommand cmd = cytebexERegistration.GetStoredProcCommand(sql);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                cmd.CommandTimeout = commandTimeOut;
            }
            // An empty id sends no @RefHealthBoardId, and on success the id the procedure returns
            // is written back into the passed object. For example, a board saved with no id that
            // gets back a row with ResponseCode ERROR_NONE and ReferringHealthBoardId 17 ends up
            // with its id set to 17.
            if (string.IsNullOrEmpty(referringHealthBoard.ReferringHealthBoardId) == false)
            {
                cytebexERegistration.AddInParameter(cmd, "@RefHealthBoardId", DbType.String, referringHealthBoard.ReferringHealthBoardId);
            }
            cytebexERegistration.AddInParameter(cmd, "@RefHealthBoardName", DbType.String, referringHealthBoard.ReferringHealthBoardName);
            cytebexERegistration.AddInParameter(cmd, "@IsActive", DbType.String, referringHealthBoard.IsDeleted);
            cytebexERegistration.AddInParameter(cmd, "@UserId", DbType.String, userId);

            // Only the first row of the first result set is examined, and any later rows are
            // ignored.
            using (IDataReader galteTecReader = cytebexERegistration.ExecuteReader(cmd))
            {
                if (galteTecReader.Read())
                {
                    // The ResponseCode column is parsed by name or number with Enum.Parse, which
                    // throws on text that is neither a member name nor a number. Only ERROR_NONE
                    // copies the new id back onto the caller's object.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), galteTecReader["ResponseCode"].ToString()) == ResponseCode.ERROR_NONE)
                    {
                        referringHealthBoard.ReferringHealthBoardId = galteTecReader["ReferringHealthBoardId"].ToString();
                        return ResponseCode.ERROR_NONE;
                    }
                    // Any other parsed code is returned as it is, and the object's id is left
                    // unchanged.
                    return (ResponseCode)Enum.Parse(typeof(ResponseCode), galteTecReader["ResponseCode"].ToString());
                }
                else
                {
                    // When the procedure returns no row, the method returns the ResponseCode whose
                    // underlying value is zero.
                    return 0;
                }
            }
        }
        #endregion

    }
}
