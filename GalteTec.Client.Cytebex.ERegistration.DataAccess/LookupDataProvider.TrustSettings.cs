/*
 * Reads and writes a trust's configuration through stored procedures on the default Enterprise
 * Library database. TrustSave stores the trust's own flags. Each other section pairs a search,
 * which returns what a trust has or can have, with a save, which adds or removes one link between
 * the trust and a lookup item. Every method builds its own Database and stored-procedure command,
 * applies the shared UtilityHelper.SetCommandTimeout value when it is non-zero, binds its
 * parameters and runs the command, so calls are independent and need no particular order. Results
 * come back as a ResponseCode parsed from the first row, as typed entities mapped column by column
 * from a reader, or as a raw DataSet left for the caller to read.
 */
#region Namespace References
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
#endregion

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    /// <summary>
    /// Global Look up data provider class
    /// </summary>
    public partial class LookupDataProvider : DataProviderBase
    {
        #region TRUST BO
        /// <summary>
        /// Save the Trust details.
        /// </summary>
        /// <param name="trust">Trust Entity</param>
        /// <param name="userId">User Id</param>
        /// <returns>Response code of the save.</returns>
        public static ResponseCode TrustSave(Trust trust, string userId)
        {
            // CreateDatabase with no name returns the database marked as default in the Enterprise
            // Library data configuration, so every method in this class works against that same
            // connection string.
            Database database = DatabaseFactory.CreateDatabase();
            string queryName = "TrustSave";
            // GetStoredProcCommand takes queryName as the exact name of a stored procedure, and
            // the parameters added below are attached to it by name. Renaming this string changes
            // which database object runs.
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            // The timeout setting is read on each call, so a change to it affects commands built
            // afterwards but not commands already running.
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            // Zero is treated as "not configured". In ADO.NET a CommandTimeout of 0 means wait
            // without limit, so the guard keeps the provider's default instead. For example, a
            // setting of 120 gives this command 120 seconds, while 0 leaves it unchanged.
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }

            // Every trust flag is bound on each save, not just the changed ones. A caller that
            // edits one flag must start from a fully loaded Trust, or the other properties are
            // sent with whatever default values the entity holds.
            database.AddInParameter(command, "@TrustId", DbType.String, trust.TrustId);
            database.AddInParameter(command, "@IsScottishTrust", DbType.Boolean, trust.IsScottishTrust);
            database.AddInParameter(command, "@IsOffScript", DbType.Boolean, trust.IsOffScript);
            database.AddInParameter(command, "@IsAllowOffScript", DbType.Boolean, trust.IsAllowOffScript);
            database.AddInParameter(command, "@IsSetup", DbType.Boolean, trust.IsSetup);
            database.AddInParameter(command, "@IsActive", DbType.Boolean, trust.IsActive);
            database.AddInParameter(command, "@IsTrustHCPHasViewAccess", DbType.Boolean, trust.IsTrustHCPHasViewAccess);
            // userId is passed through exactly as the caller gives it. It is not taken from the
            // Trust entity, so the same Trust can be saved on behalf of different users.
            database.AddInParameter(command, "@UserId", DbType.String, userId);
            database.AddInParameter(command, "@IsLinkSurgeries", DbType.Boolean, trust.IsLinkSurgeries);
            database.AddInParameter(command, "@IsReferringHealthBoard", DbType.Boolean, trust.IsReferringHealthBoard);
            database.AddInParameter(command, "@IsH2HHEF", DbType.Boolean, trust.IsH2HHEF);
            database.AddInParameter(command, "@IsNonH2HHEF", DbType.Boolean, trust.IsNonH2HHEF);
            database.AddInParameter(command, "@IsH2HONS", DbType.Boolean, trust.IsH2HONS);
            database.AddInParameter(command, "@IsNonH2HONS", DbType.Boolean, trust.IsNonH2HONS);
            database.AddInParameter(command, "@IsReporting", DbType.Boolean, trust.IsReporting);
            // The entity property is IsPreventPatientTransfer (singular) while the SQL parameter
            // is @IsPreventPatientTransfers. Search for both names when tracing this flag.
            database.AddInParameter(command, "@IsPreventPatientTransfers", DbType.Boolean, trust.IsPreventPatientTransfer);
            database.AddInParameter(command, "@IsAddAllRegimenCreateOrder", DbType.Boolean, trust.IsAddAllRegimenCreateOrder);
            // ReportSectionFields is the only non-Boolean setting besides the ids. It is sent as a
            // string exactly as the entity holds it, with no parsing or validation here.
            database.AddInParameter(command, "@ReportSectionFields", DbType.String, trust.ReportSectionFields);

            // The using block disposes the reader on every exit, including the early returns
            // inside it and any exception thrown by Enum.Parse.
            using (IDataReader dataReader = database.ExecuteReader(command))
            {
                // Only the first row is examined. Any further rows or result sets the procedure
                // produces are ignored.
                if (dataReader.Read())
                {
                    // Enum.Parse accepts the ResponseCode column either as a member name such as
                    // "Success" or as its numeric text. Text that matches neither throws
                    // ArgumentException, and a DBNull column becomes an empty string, which also
                    // throws.
                    if (((ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString())) == ResponseCode.Success)
                    {
                        return ResponseCode.Success;
                    }
                    else
                    {
                        // Any code other than Success is returned as parsed, so callers can tell
                        // apart the individual failure codes the procedure puts in the
                        // ResponseCode column.
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString());
                    }
                }
            }
            // Reached only when the procedure returns no row. Once a row exists, its code is
            // always returned from inside the reader block.
            return ResponseCode.Failure;
        }
        #endregion

        #region TRUST ANA
        /// <summary>
        /// Trust Area of Nurse Advisor Save 
        /// </summary>
        /// <param name="anaId">ANA Id</param>
        /// <param name="trustId">Trust Id</param>
        /// <param name="isDeleted">Is Deleted</param>
        /// <param name="loggedUserId">Logged User Id</param>
        public static void TrustANASave(String anaId, String trustId, Boolean isDeleted, String loggedUserId)
        {
            // Same connection and timeout setup as TrustSave. Each method owns its command, and
            // nothing carries over between calls except the shared timeout setting.
            Database database = DatabaseFactory.CreateDatabase();
            string queryName = "TrustANASave";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }

            // The four parameters are bound only when anaId, trustId and loggedUserId are all
            // non-null and non-empty. isDeleted is not checked because a Boolean always has a
            // value. For example, anaId "" skips all four bindings, @isDeleted included, and the
            // procedure is still executed below.
            if (!string.IsNullOrEmpty(anaId) && !string.IsNullOrEmpty(trustId) && !string.IsNullOrEmpty(loggedUserId))
            {
                database.AddInParameter(command, "@anaId", DbType.String, anaId);
                database.AddInParameter(command, "@trustId", DbType.String, trustId);
                database.AddInParameter(command, "@loggedUserId", DbType.String, loggedUserId);
                // isDeleted is passed straight through, so one procedure serves both values of the
                // flag, and the caller picks the behaviour by what it sends.
                database.AddInParameter(command, "@isDeleted", DbType.Boolean, isDeleted);
            }

            // ExecuteNonQuery returns an affected-row count that is discarded here, so the caller
            // gets no sign of whether anything changed. Database errors reach the caller only as
            // exceptions.
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Trust Area of Nurse Advisor Search 
        /// </summary>
        /// <param name="trustId">Trust Id</param>
        /// <param name="isIncluded">Is Included</param>
        /// <returns>List of Trust Area of Nurse Advisors</returns>
        public static Dictionary<string, ANA> TrustANASearch(String trustId, Boolean? isIncluded)
        {
            // Keyed by ANAId so callers can look up an advisor directly. It is returned empty,
            // never null, when the procedure yields no rows.
            Dictionary<String, ANA> ana = new Dictionary<string, ANA>();

            Database database = DatabaseFactory.CreateDatabase();
            string queryName = "TrustANASearch";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            // trustId is bound unconditionally, even when null or empty, unlike the optional
            // isIncluded filter that follows.
            database.AddInParameter(command, "@trustId", DbType.String, trustId);
            // When isIncluded is null the parameter is left out entirely rather than sent as a
            // null value. That makes null, true and false three distinct requests to the
            // procedure.
            if (isIncluded != null)
            {
                database.AddInParameter(command, "@isIncluded", DbType.Boolean, isIncluded);
            }

            using (IDataReader dataReader = database.ExecuteReader(command))
            {
                while (dataReader.Read())
                {
                    // Each column is read through ToString, so a DBNull value becomes an empty
                    // string rather than null. A missing column name throws when it is indexed.
                    ANA nurseadvisor = new ANA();
                    nurseadvisor.ANAId = dataReader["ANAId"].ToString();
                    nurseadvisor.ANAEmailAddress = dataReader["ANAEmailAddress"].ToString();
                    nurseadvisor.ANAFirstName = dataReader["ANAFirstName"].ToString();
                    nurseadvisor.ANALastName = dataReader["ANALastName"].ToString();
                    nurseadvisor.ANATelephoneNumber = dataReader["ANATelephoneNumber"].ToString();
                    // Dictionary.Add throws ArgumentException when two rows share an ANAId, so the
                    // procedure's rows must carry unique ids. An empty ANAId is still accepted as
                    // a key, but only once.
                    ana.Add(nurseadvisor.ANAId, nurseadvisor);
                }
            }

            return ana;
        }

        /// <summary>
        /// Trust Available Area of Nurse Advisor Search 
        /// </summary>
        /// <param name="trustId">Trust Id</param>
        /// <returns>Trust Available Area of Nurse Advisors</returns>
        public static DataSet TrustAvailableANASearch(String trustId)
        {
            // Unlike TrustANASearch, this returns the raw DataSet. Callers read columns by name
            // and therefore depend directly on the procedure's result shape.
            Database database = DatabaseFactory.CreateDatabase();
            string queryName = "TrustAvailableANASearch";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            database.AddInParameter(command, "@trustId", DbType.String, trustId);
            // ExecuteDataSet opens and closes its own connection and fills one DataTable for each
            // result set the procedure returns.
            return database.ExecuteDataSet(command);
        }
        #endregion

        #region TRUST FAVOURITE PRODUCT
        /// <summary>
        /// Returns trust favorite product details
        /// </summary>
        /// <param name="search">TrustFavouriteProductSearch</param>
        /// <returns>List of TrustFavouriteProduct</returns>
        public static List<TrustFavouriteProduct> TrustFavouriteProductSearch(TrustFavouriteProductSearch search)
        {
            // Returned empty rather than null when nothing matches.
            List<TrustFavouriteProduct> trustFavouriteProducts = new List<TrustFavouriteProduct>();

            Database database = DatabaseFactory.CreateDatabase();
            string queryName = "TrustFavouriteProductSearch";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }

            // search must not be null, because its properties are read directly. Each string
            // filter is added only when it is non-empty, so a blank search object calls the
            // procedure with no parameters. For example, TrustId "T1" with every other field empty
            // and IsIncluded null binds only @TrustId.
            if (!string.IsNullOrEmpty(search.TrustId))
            {
                database.AddInParameter(command, "@TrustId", DbType.String, search.TrustId);
            }
            if (!string.IsNullOrEmpty(search.FavouriteTypeId))
            {
                database.AddInParameter(command, "@FavouriteTypeId", DbType.String, search.FavouriteTypeId);
            }
            if (!string.IsNullOrEmpty(search.ProductTypeId))
            {
                database.AddInParameter(command, "@ProductTypeId", DbType.String, search.ProductTypeId);
            }
            // IsIncluded is nullable. Null leaves the parameter out, while false is still sent, so
            // false and null are different requests.
            if (search.IsIncluded != null)
            {
                database.AddInParameter(command, "@IsIncluded", DbType.Boolean, search.IsIncluded);
            }

            // The reader is disposed by the using block even if a cast below throws partway
            // through the rows.
            using (IDataReader dataReader = database.ExecuteReader(command))
            {
                while (dataReader.Read())
                {
                    TrustFavouriteProduct trustFavouriteProduct = new TrustFavouriteProduct();
                    // String columns go through ToString, so DBNull arrives as an empty string.
                    // Only the two Boolean columns further down are cast directly.
                    trustFavouriteProduct.FavouriteTypeId = dataReader["FavouriteTypeId"].ToString();
                    trustFavouriteProduct.FavouriteTypeShortcode = dataReader["FavouriteTypeShortcode"].ToString();
                    trustFavouriteProduct.ProductDescription = dataReader["ProductDescription"].ToString();
                    trustFavouriteProduct.ProductId = dataReader["ProductId"].ToString();
                    trustFavouriteProduct.ProductTypeId = dataReader["ProductTypeId"].ToString();
                    trustFavouriteProduct.ProductTypeShortcode = dataReader["ProductTypeShortcode"].ToString();
                    trustFavouriteProduct.TrustFavouriteProductId = dataReader["TrustFavouriteProductId"].ToString();
                    trustFavouriteProduct.TrustId = dataReader["TrustId"].ToString();
                    // The direct casts throw InvalidCastException if IsIncluded or
                    // IsCytebexProduct comes back as DBNull, so the procedure must never return
                    // null for these columns.
                    trustFavouriteProduct.IsIncluded = (Boolean)dataReader["IsIncluded"];
                    trustFavouriteProduct.IsCytebexProduct = (Boolean)dataReader["IsCytebexProduct"];
                    // Rows are appended in the order the reader returns them. No de-duplication is
                    // done.
                    trustFavouriteProducts.Add(trustFavouriteProduct);
                }
            }

            return trustFavouriteProducts;
        }

        /// <summary>
        /// Trust favourite product save
        /// </summary>
        /// <param name="trustFavouriteProduct">trust favourite product</param>
        /// <param name="loggedUserId">logged user id</param>
        public static void TrustFavouriteProductSave(TrustFavouriteProduct trustFavouriteProduct, String loggedUserId)
        {
            // trustFavouriteProduct must not be null, since its properties are read to build every
            // parameter.
            Database database = DatabaseFactory.CreateDatabase();
            string queryName = "TrustFavouriteProductSave";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }

            // @FavouriteTypeId is the only optional parameter here and is left out when the
            // entity's value is null or empty. ProductId, TrustId, IsDeleted and the user id are
            // always sent, even when they are empty strings.
            if (!string.IsNullOrEmpty(trustFavouriteProduct.FavouriteTypeId))
            {
                database.AddInParameter(command, "@FavouriteTypeId", DbType.String, trustFavouriteProduct.FavouriteTypeId);
            }
            database.AddInParameter(command, "@ProductId", DbType.String, trustFavouriteProduct.ProductId);
            database.AddInParameter(command, "@TrustId", DbType.String, trustFavouriteProduct.TrustId);
            database.AddInParameter(command, "@IsDeleted", DbType.Boolean, trustFavouriteProduct.IsDeleted);
            database.AddInParameter(command, "@LoggedUserId", DbType.String, loggedUserId);

            // No result is read back. A failed save shows only as an exception from
            // ExecuteNonQuery.
            database.ExecuteNonQuery(command);
        }
        #endregion

        #region TRUST DELIVERY OPTION
        /// <summary>
        /// Trust Available Delivery Option Search
        /// </summary>
        /// <param name="trustId">Trust Id</param>
        /// <returns>Trust Available Delivery Option</returns>
        public static DataSet TrustAvailableDeliveryOptionSearch(String trustId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // The procedure name is a shortened form of the method name and is used verbatim.
            // Changing it to match the method name would call a different procedure name.
            string queryName = "TrustAvailableDelvryOptionSearch";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            // Whatever the procedure selects for this trust is returned as a DataSet, with no
            // filtering or mapping in this method.
            database.AddInParameter(command, "@trustId", DbType.String, trustId);
            return database.ExecuteDataSet(command);
        }

        /// <summary>
        /// Trust Delivery Option Save 
        /// </summary>
        /// <param name="deliveryOptiionId">Delivery Option Id</param>
        /// <param name="trustId">Trust Id</param>
        /// <param name="isDeleted">Is Deleted</param>
        /// <param name="loggedUserId">Logged User Id</param>
        public static void TrustDeliveryOptionSave(String deliveryOptiionId, String trustId, Boolean isDeleted, String loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string queryName = "TrustDeliveryOptionSave";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }

            // Same guard as TrustANASave: the delivery option id, trustId and loggedUserId must
            // all be non-empty before any of the four parameters is bound, @isDeleted included.
            if (!string.IsNullOrEmpty(deliveryOptiionId) && !string.IsNullOrEmpty(trustId) && !string.IsNullOrEmpty(loggedUserId))
            {
                // The C# argument is spelled deliveryOptiionId, but the procedure sees only the
                // quoted name @DeliveryOptionId.
                database.AddInParameter(command, "@DeliveryOptionId", DbType.String, deliveryOptiionId);
                database.AddInParameter(command, "@trustId", DbType.String, trustId);
                database.AddInParameter(command, "@loggedUserId", DbType.String, loggedUserId);
                database.AddInParameter(command, "@isDeleted", DbType.Boolean, isDeleted);
            }

            // The row count is discarded, as in the other save methods.
            database.ExecuteNonQuery(command);
        }
        #endregion

        #region TRUST REFERRING HEALTH BOARD
        /// <summary>
        /// Trust Available Referring Health Board Search
        /// </summary>
        /// <param name="trustId">Trust Id</param>
        /// <returns>Trust Available Referring Health Board</returns>
        public static DataSet TrustAvailableReferringHealthBoardSearch(String trustId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Another abbreviated procedure name, passed exactly as written.
            string queryName = "TrustAvailableRefHlthBoardSearch";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            // Only the trust id is sent. Callers receive the raw DataSet and read its tables
            // themselves.
            database.AddInParameter(command, "@trustId", DbType.String, trustId);
            return database.ExecuteDataSet(command);
        }

        /// <summary>
        /// Trust Referring Health Board Save 
        /// </summary>
        /// <param name="referringHealthBoardId">Referring Health Board Id</param>
        /// <param name="trustId">Trust Id</param>
        /// <param name="isDeleted">Is Deleted</param>
        /// <param name="loggedUserId">Logged User Id</param>
        public static void TrustReferringHealthBoardSave(String referringHealthBoardId, String trustId, Boolean isDeleted, String loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // The procedure name spells Refering with one r, unlike the method name. The string is
            // used as written, so editing it to match the method would target a different name.
            string queryName = "TrustReferingHealthBoardSave";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }

            // All three string arguments must be non-empty before the four parameters are bound.
            // isDeleted alone cannot trigger binding.
            if (!string.IsNullOrEmpty(referringHealthBoardId) && !string.IsNullOrEmpty(trustId) && !string.IsNullOrEmpty(loggedUserId))
            {
                database.AddInParameter(command, "@ReferringHealthBoardId", DbType.String, referringHealthBoardId);
                database.AddInParameter(command, "@trustId", DbType.String, trustId);
                database.AddInParameter(command, "@loggedUserId", DbType.String, loggedUserId);
                database.AddInParameter(command, "@isDeleted", DbType.Boolean, isDeleted);
            }

            database.ExecuteNonQuery(command);
        }
        #endregion

        #region TRUST CLINICAL TEAM
        /// <summary>
        /// Trust Available Clinical Team Search
        /// </summary>
        /// <param name="trustId">Trust Id</param>
        /// <returns>Trust Available Clinical Team</returns>
        public static DataSet TrustAvailableClinicalTeamSearch(String trustId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // The procedure name shortens Clinical to Clinic; the method name does not.
            string queryName = "TrustAvailableClinicTeamSearch";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            database.AddInParameter(command, "@trustId", DbType.String, trustId);
            // Returns the DataSet filled by ExecuteDataSet, one table per result set.
            return database.ExecuteDataSet(command);
        }

        /// <summary>
        /// Trust Clinical Team Save 
        /// </summary>
        /// <param name="clinicalTeamId">Clinical Team Id</param>
        /// <param name="trustId">Trust Id</param>
        /// <param name="isDeleted">Is Deleted</param>
        /// <param name="loggedUserId">Logged User Id</param>
        public static void TrustClinicalTeamSave(String clinicalTeamId, String trustId, Boolean isDeleted, String loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string queryName = "TrustClinicalTeamSave";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }

            // Binding happens only when clinicalTeamId, trustId and loggedUserId all have text,
            // following the same rule as the other link saves.
            if (!string.IsNullOrEmpty(clinicalTeamId) && !string.IsNullOrEmpty(trustId) && !string.IsNullOrEmpty(loggedUserId))
            {
                // The SQL name @ClinicalTeamId is capitalised differently from @trustId and
                // @loggedUserId. Keep each quoted name exactly as it is.
                database.AddInParameter(command, "@ClinicalTeamId", DbType.String, clinicalTeamId);
                database.AddInParameter(command, "@trustId", DbType.String, trustId);
                database.AddInParameter(command, "@loggedUserId", DbType.String, loggedUserId);
                database.AddInParameter(command, "@isDeleted", DbType.Boolean, isDeleted);
            }

            database.ExecuteNonQuery(command);
        }
        #endregion

        #region TRUST PATIENT AREA
        /// <summary>
        /// Trust Available Patient Area Search
        /// </summary>
        /// <param name="trustId">Trust Id</param>
        /// <returns>Trust Available Patient Area</returns>
        public static DataSet TrustAvailablePatientAreaSearch(String trustId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Here the procedure name matches the method name. Only the trust id is bound.
            string queryName = "TrustAvailablePatientAreaSearch";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            database.AddInParameter(command, "@trustId", DbType.String, trustId);
            return database.ExecuteDataSet(command);
        }

        /// <summary>
        /// Trust Patient Area Save 
        /// </summary>
        /// <param name="patientAreaId">Patient Area Id</param>
        /// <param name="trustId">Trust Id</param>
        /// <param name="isDeleted">Is Deleted</param>
        /// <param name="loggedUserId">Logged User Id</param>
        public static void TrustPatientAreaSave(String patientAreaId, String trustId, Boolean isDeleted, String loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string queryName = "TrustPatientAreaSave";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }

            // Patient area links follow the same rule as the other link saves: an empty id, trust
            // or user skips every parameter binding.
            if (!string.IsNullOrEmpty(patientAreaId) && !string.IsNullOrEmpty(trustId) && !string.IsNullOrEmpty(loggedUserId))
            {
                database.AddInParameter(command, "@PatientAreaId", DbType.String, patientAreaId);
                database.AddInParameter(command, "@trustId", DbType.String, trustId);
                database.AddInParameter(command, "@loggedUserId", DbType.String, loggedUserId);
                database.AddInParameter(command, "@isDeleted", DbType.Boolean, isDeleted);
            }

            // Executes the save whether or not the guard above bound its parameters. The result
            // count is not used.
            database.ExecuteNonQuery(command);
        }
        #endregion

        #region TRUST TUBE TYPE
        /// <summary>
        /// Trust Available Tube Type Search
        /// </summary>
        /// <param name="trustId">Trust Id</param>
        /// <returns>Trust Available Tube Type</returns>
        public static DataSet TrustAvailableTubeTypeSearch(String trustId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Tube types follow the shared pattern of search by trust id, returning the raw
            // DataSet.
            string queryName = "TrustAvailableTubeTypeSearch";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            database.AddInParameter(command, "@trustId", DbType.String, trustId);
            return database.ExecuteDataSet(command);
        }

        /// <summary>
        /// Trust Tube Type Save 
        /// </summary>
        /// <param name="tubeTypeId">Tube Type Id</param>
        /// <param name="trustId">Trust Id</param>
        /// <param name="isDeleted">Is Deleted</param>
        /// <param name="loggedUserId">Logged User Id</param>
        public static void TrustTubeTypeSave(String tubeTypeId, String trustId, Boolean isDeleted, String loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string queryName = "TrustTubeTypeSave";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }

            // tubeTypeId, trustId and loggedUserId must all be non-empty for @TubeTypeId,
            // @trustId, @loggedUserId and @isDeleted to be added.
            if (!string.IsNullOrEmpty(tubeTypeId) && !string.IsNullOrEmpty(trustId) && !string.IsNullOrEmpty(loggedUserId))
            {
                database.AddInParameter(command, "@TubeTypeId", DbType.String, tubeTypeId);
                database.AddInParameter(command, "@trustId", DbType.String, trustId);
                database.AddInParameter(command, "@loggedUserId", DbType.String, loggedUserId);
                database.AddInParameter(command, "@isDeleted", DbType.Boolean, isDeleted);
            }

            database.ExecuteNonQuery(command);
        }
        #endregion

        #region TRUST FEED ADMIN
        /// <summary>
        /// Trust Available Feed and Admin Search
        /// </summary>
        /// <param name="trustId">Trust Id</param>
        /// <returns>Trust Available Feed and Admin</returns>
        public static DataSet TrustAvailableFeedAdminSearch(String trustId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Feed and administration options are listed for one trust through this procedure, and
            // the DataSet is returned unchanged.
            string queryName = "TrustAvailableFeedAdminSearch";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            database.AddInParameter(command, "@trustId", DbType.String, trustId);
            return database.ExecuteDataSet(command);
        }

        /// <summary>
        /// Trust Feed and Admin Save 
        /// </summary>
        /// <param name="feedAdminId">Feed and Admin Id</param>
        /// <param name="trustId">Trust Id</param>
        /// <param name="isDeleted">Is Deleted</param>
        /// <param name="loggedUserId">Logged User Id</param>
        public static void TrustFeedAdminSave(String feedAdminId, String trustId, Boolean isDeleted, String loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string queryName = "TrustFeedAdminSave";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }

            if (!string.IsNullOrEmpty(feedAdminId) && !string.IsNullOrEmpty(trustId) && !string.IsNullOrEmpty(loggedUserId))
            {
                // The argument is feedAdminId, but the procedure sees @FeedAdministrationId. Only
                // the quoted name matters when matching the procedure's parameters.
                database.AddInParameter(command, "@FeedAdministrationId", DbType.String, feedAdminId);
                database.AddInParameter(command, "@trustId", DbType.String, trustId);
                database.AddInParameter(command, "@loggedUserId", DbType.String, loggedUserId);
                database.AddInParameter(command, "@isDeleted", DbType.Boolean, isDeleted);
            }

            database.ExecuteNonQuery(command);
        }
        #endregion

        #region TRUST REASON STOPPING
        /// <summary>
        /// Trust Available Reason Stopping Search
        /// </summary>
        /// <param name="trustId">Trust Id</param>
        /// <returns>Trust Available Reason Stopping</returns>
        public static DataSet TrustAvailableReasonStoppingSearch(String trustId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // The procedure name shortens Reason Stopping to ReasonStop and is passed verbatim.
            string queryName = "TrustAvailableReasonStopSearch";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            database.AddInParameter(command, "@trustId", DbType.String, trustId);
            return database.ExecuteDataSet(command);
        }

        /// <summary>
        /// Trust Reason Stopping Save 
        /// </summary>
        /// <param name="reasonStoppingId">Reason Stopping Id</param>
        /// <param name="trustId">Trust Id</param>
        /// <param name="isDeleted">Is Deleted</param>
        /// <param name="loggedUserId">Logged User Id</param>
        public static void TrustReasonStoppingSave(String reasonStoppingId, String trustId, Boolean isDeleted, String loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // The save procedure name includes For, unlike the method name, and is passed exactly
            // as written.
            string queryName = "TrustReasonForStoppingSave";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }

            if (!string.IsNullOrEmpty(reasonStoppingId) && !string.IsNullOrEmpty(trustId) && !string.IsNullOrEmpty(loggedUserId))
            {
                // @ReasonForStoppingId is the SQL name under which reasonStoppingId is sent.
                database.AddInParameter(command, "@ReasonForStoppingId", DbType.String, reasonStoppingId);
                database.AddInParameter(command, "@trustId", DbType.String, trustId);
                database.AddInParameter(command, "@loggedUserId", DbType.String, loggedUserId);
                database.AddInParameter(command, "@isDeleted", DbType.Boolean, isDeleted);
            }

            // As with every link save here, the caller receives no status, and only an exception
            // signals failure.
            database.ExecuteNonQuery(command);
        }
        #endregion

        #region TRUST DIAGNOSIS CATEGORY
        /// <summary>
        /// Trust Available Diagnosis Category Search
        /// </summary>
        /// <param name="trustId">Trust Id</param>
        /// <returns>Trust Available Diagnosis Category</returns>
        public static DataSet TrustAvailableDiaCategorySearch(String trustId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // Diagnosis categories for the trust, returned as a raw DataSet.
            string queryName = "TrustAvailableDiaCategorySearch";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            database.AddInParameter(command, "@trustId", DbType.String, trustId);
            return database.ExecuteDataSet(command);
        }

        /// <summary>
        /// Trust Diagnosis Category Save 
        /// </summary>
        /// <param name="diagnosisCategoryId">Diagnosis Category Id</param>
        /// <param name="trustId">Trust Id</param>
        /// <param name="isDeleted">Is Deleted</param>
        /// <param name="loggedUserId">Logged User Id</param>
        public static void TrustDiagnosisCategorySave(String diagnosisCategoryId, String trustId, Boolean isDeleted, String loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string queryName = "TrustDiagnosisCategorySave";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }

            // The diagnosis category id, trustId and loggedUserId must all be non-empty before any
            // of the four parameters is bound.
            if (!string.IsNullOrEmpty(diagnosisCategoryId) && !string.IsNullOrEmpty(trustId) && !string.IsNullOrEmpty(loggedUserId))
            {
                database.AddInParameter(command, "@DiagnosisCategoryId", DbType.String, diagnosisCategoryId);
                database.AddInParameter(command, "@trustId", DbType.String, trustId);
                database.AddInParameter(command, "@loggedUserId", DbType.String, loggedUserId);
                database.AddInParameter(command, "@isDeleted", DbType.Boolean, isDeleted);
            }

            database.ExecuteNonQuery(command);
        }
        #endregion

       #region TRUST ACBS INDICATOR
        /// <summary>
        /// Trust Available ACBS Indicator Search
        /// </summary>
        /// <param name="trustId">Trust Id</param>
        /// <returns>Trust Available ACBS Indicator</returns>
        public static DataSet TrustAvailableACBSIndicatorSearch(String trustId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // The procedure name shortens Indicator to Indi and is used verbatim.
            string queryName = "TrustAvailableACBSIndiSearch";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            database.AddInParameter(command, "@trustId", DbType.String, trustId);
            return database.ExecuteDataSet(command);
        }

        /// <summary>
        /// Trust ACBS Indicator Save 
        /// </summary>
        /// <param name="acbsIndicatorId">ACBS Indicator Id</param>
        /// <param name="trustId">Trust Id</param>
        /// <param name="isDeleted">Is Deleted</param>
        /// <param name="loggedUserId">Logged User Id</param>
        public static void TrustACBSIndicatorSave(String acbsIndicatorId, String trustId, Boolean isDeleted, String loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string queryName = "TrustACBSIndicatorSave";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }

            // acbsIndicatorId, trustId and loggedUserId must all have text for the four
            // parameters, @isDeleted included, to be attached.
            if (!string.IsNullOrEmpty(acbsIndicatorId) && !string.IsNullOrEmpty(trustId) && !string.IsNullOrEmpty(loggedUserId))
            {
                database.AddInParameter(command, "@ACBSIndicatorId", DbType.String, acbsIndicatorId);
                database.AddInParameter(command, "@trustId", DbType.String, trustId);
                database.AddInParameter(command, "@loggedUserId", DbType.String, loggedUserId);
                database.AddInParameter(command, "@isDeleted", DbType.Boolean, isDeleted);
            }

            database.ExecuteNonQuery(command);
        }
        #endregion
        #region Trust OUT STATUS
        /// <summary>
        /// Trust Available OutStatus Search
        /// </summary>
        /// <param name="trustId">Trust Id</param>
        /// <returns>Trust Available OutStatus</returns>
        public static DataSet TrustAvailableOutStatusSearch(String trustId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // The procedure name is passed exactly as spelled, including the d before Search. This
            // section holds only the search.
            string queryName = "TrustAvailableOutStatusdSearch";
            DbCommand command = database.GetStoredProcCommand(queryName);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                command.CommandTimeout = commandTimeOut;
            }
            database.AddInParameter(command, "@trustId", DbType.String, trustId);
            // Returns the DataSet as filled, with no mapping, so callers read its columns by name.
            return database.ExecuteDataSet(command);
        }
        #endregion
    }
}
