/*
 * Static data-access methods for system settings, message boards, message-board trust links and
 * sold-to records, each calling one stored procedure on the default configured database. Every
 * method follows the same steps: create a Database, build a stored-procedure command, apply
 * UtilityHelper.SetCommandTimeout only when it is non-zero, add parameters, then execute. Read
 * methods copy result columns onto new entity objects, either from the first row only or from
 * every row into a dictionary keyed by id. Save methods read a ResponseCode column from the first
 * result row and return Fail when no row comes back. The methods share no state beyond the
 * helper's timeout value and the database configuration, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class LookupDataProvider : DataProviderBase
    {
        #region System Configuration

        /// <summary>
        /// Returns the settings from the first row of SystemConfigurationSearch, or null when the
        /// procedure returns no rows; any later rows are ignored. String columns go through
        /// ToString, so a DBNull value becomes an empty string. The int, bool and DateTime columns
        /// are unboxed directly, so a DBNull there throws InvalidCastException.
        /// </summary>
        public static SystemConfiguration SystemConfigurationGet()
        {
            SystemConfiguration systemConfiguration = null;

            // The parameterless overload resolves the default database named in the Enterprise
            // Library configuration, and each call builds a new Database instance.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcedure = @"SystemConfigurationSearch";

            DbCommand dbCommand = database.GetStoredProcCommand(storedProcedure);
            // A zero timeout leaves the command's own default in place; any other value overrides
            // it for this call only.
            int timeoutLength = 0;
            timeoutLength = UtilityHelper.SetCommandTimeout;

            if (timeoutLength != 0)
            {
                dbCommand.CommandTimeout = timeoutLength;
            }

            // Disposing the reader at the end of the block releases it even when a column cast
            // throws part way through the mapping.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    systemConfiguration = new SystemConfiguration();

                    systemConfiguration.EmailCCAddress = reader["EmailCCAddress"].ToString();
                    systemConfiguration.EmailFooterAddress = reader["EmailFooterAddress"].ToString();
                    systemConfiguration.EmailFooterDepartment = reader["EmailFooterDepartment"].ToString();
                    systemConfiguration.EmailFooterEmailAddress = reader["EmailFooterEmailAddress"].ToString();
                    systemConfiguration.EmailFooterJobTitle = reader["EmailFooterJobTitle"].ToString();
                    systemConfiguration.EmailFooterLegalNotice = reader["EmailFooterLegalNotice"].ToString();
                    systemConfiguration.EmailFooterMobileNumber = reader["EmailFooterMobileNumber"].ToString();
                    systemConfiguration.EmailFooterName = reader["EmailFooterName"].ToString();
                    systemConfiguration.EmailFooterOfficeNumber = reader["EmailFooterOfficeNumber"].ToString();
                    systemConfiguration.EmailSenderName = reader["EmailSenderName"].ToString();
                    systemConfiguration.SystemConfigurationId = reader["SystemConfigurationId"].ToString();
                    systemConfiguration.EnglishLanguageId = reader["EnglishLanguageId"].ToString();
                    systemConfiguration.CytebexDefaultFeedInvoiceAddressId = reader["CytebexDefaultFeedInvoiceAddressId"].ToString();
                    systemConfiguration.CytebexDefaultFeedSoldToId = reader["CytebexDefaultFeedSoldToId"].ToString();
                    systemConfiguration.CytebexDefaultFeedInvoiceNumber = reader["CytebexDefaultFeedInvoiceNumber"].ToString();
                    systemConfiguration.CrmUnknownHcpId = reader["CrmUnknownHcpId"].ToString();
                    // Unboxing needs the column to hold exactly an Int32. A smaller integer type
                    // or a DBNull throws here rather than converting.
                    systemConfiguration.DataMigrationJobHour = (Int32)reader["DataMigrationJobHour"];
                    systemConfiguration.DataMigrationJobMinute = (Int32)reader["DataMigrationJobMinute"];
                    systemConfiguration.DataMigrationJobThreshold = (Int32)reader["DataMigrationJobThreshold"];
                    systemConfiguration.CrmMaximumAutoReTry = (Int32)reader["CrmMaximumAutoReTry"];
                    systemConfiguration.IsEnablePerformanceMonitor = (bool)reader["IsEnablePerformanceMonitor"];
                    systemConfiguration.ModifiedBy = reader["ModifiedBy"].ToString();
                    systemConfiguration.DateCreated = (DateTime)reader["DateCreated"];
                    systemConfiguration.DateModified = (DateTime)reader["DateModified"];
                    // Only these two name columns are passed through DecryptUserData. The other
                    // text columns, including ModifiedBy, are copied as read.
                    systemConfiguration.ModifiedByFirstName = LookupDataProvider.DecryptUserData(reader["ModifiedByFirstName"].ToString());
                    systemConfiguration.ModifiedByLastName = LookupDataProvider.DecryptUserData(reader["ModifiedByLastName"].ToString());
                }
            }

            return systemConfiguration;
        }

        /// <summary>
        /// Sends every setting plus the acting userId to SystemConfigurationSave and returns the
        /// ResponseCode from the first result row. The three id fields are added only when
        /// non-empty, so an empty id is left off the command instead of being sent as an empty
        /// string. If no row is returned, the result is Fail.
        /// </summary>
        public static ResponseCode SystemConfigurationSave(SystemConfiguration systemConfiguration, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcedure = @"SystemConfigurationSave";

            DbCommand dbCommand = database.GetStoredProcCommand(storedProcedure);
            int timeoutLength = 0;
            timeoutLength = UtilityHelper.SetCommandTimeout;

            if (timeoutLength != 0)
            {
                dbCommand.CommandTimeout = timeoutLength;
            }


            database.AddInParameter(dbCommand, "@EmailCCAddress", DbType.String, systemConfiguration.EmailCCAddress);
            database.AddInParameter(dbCommand, "@EmailFooterAddress", DbType.String, systemConfiguration.EmailFooterAddress);
            database.AddInParameter(dbCommand, "@EmailFooterDepartment", DbType.String, systemConfiguration.EmailFooterDepartment);
            database.AddInParameter(dbCommand, "@EmailFooterEmailAddress", DbType.String, systemConfiguration.EmailFooterEmailAddress);
            database.AddInParameter(dbCommand, "@EmailFooterJobTitle", DbType.String, systemConfiguration.EmailFooterJobTitle);
            database.AddInParameter(dbCommand, "@EmailFooterLegalNotice", DbType.String, systemConfiguration.EmailFooterLegalNotice);
            database.AddInParameter(dbCommand, "@EmailFooterMobileNumber", DbType.String, systemConfiguration.EmailFooterMobileNumber);
            database.AddInParameter(dbCommand, "@EmailFooterName", DbType.String, systemConfiguration.EmailFooterName);
            database.AddInParameter(dbCommand, "@EmailFooterOfficeNumber", DbType.String, systemConfiguration.EmailFooterOfficeNumber);
            database.AddInParameter(dbCommand, "@EmailSenderName", DbType.String, systemConfiguration.EmailSenderName);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            database.AddInParameter(dbCommand, "@CytebexDefaultFeedInvoiceNumber", DbType.String, systemConfiguration.CytebexDefaultFeedInvoiceNumber);

            // When this id is null or empty the parameter is not added at all, and the same
            // applies to the next two ids.
            if (!string.IsNullOrEmpty(systemConfiguration.CytebexDefaultFeedInvoiceAddressId))
            {
                database.AddInParameter(dbCommand, "@CytebexDefaultFeedInvoiceAddressId", DbType.String, systemConfiguration.CytebexDefaultFeedInvoiceAddressId);
            }

            if (!string.IsNullOrEmpty(systemConfiguration.CytebexDefaultFeedSoldToId))
            {
                database.AddInParameter(dbCommand, "@CytebexDefaultFeedSoldToId", DbType.String, systemConfiguration.CytebexDefaultFeedSoldToId);
            }

            if (!string.IsNullOrEmpty(systemConfiguration.EnglishLanguageId))
            {
                database.AddInParameter(dbCommand, "@EnglishLanguageId", DbType.String, systemConfiguration.EnglishLanguageId);
            }

            // The numeric and boolean settings are always sent, because their entity types cannot
            // be empty in the same way a string can.
            database.AddInParameter(dbCommand, "@CrmMaximumAutoReTry", DbType.Int32, systemConfiguration.CrmMaximumAutoReTry);
            database.AddInParameter(dbCommand, "@DataMigrationJobThreshold", DbType.Int32, systemConfiguration.DataMigrationJobThreshold);
            database.AddInParameter(dbCommand, "@DataMigrationJobMinute", DbType.Int32, systemConfiguration.DataMigrationJobMinute);
            database.AddInParameter(dbCommand, "@DataMigrationJobHour", DbType.Int32, systemConfiguration.DataMigrationJobHour);
            database.AddInParameter(dbCommand, "@IsEnablePerformanceMonitor", DbType.Boolean, systemConfiguration.IsEnablePerformanceMonitor);
            database.AddInParameter(dbCommand, "@CrmUnknownHcpId", DbType.String, systemConfiguration.CrmUnknownHcpId);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    // Enum.Parse accepts either a member name such as "Success" or its numeric
                    // text. A value that matches neither throws ArgumentException instead of
                    // returning a code. Both branches end up returning the parsed code.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }

                // Reached only when the procedure returns no row, so an empty result is reported
                // as Fail.
                return ResponseCode.Fail;
            }
        }

        #endregion

        #region Message Board

        /// <summary>
        /// Returns the first row of MessageBoardSearch for one board id. A null or empty id returns
        /// null without touching the database, and so does an id that matches no row.
        /// MessageBoardSearch uses the same procedure with no id, which returns all boards.
        /// </summary>
        public static MessageBoard MessageBoardGet(string messageBoardId)
        {
            MessageBoard messageBoard = null;

            if (!string.IsNullOrEmpty(messageBoardId))
            {
                Database database = DatabaseFactory.CreateDatabase();
                string storedProcedure = @"MessageBoardSearch";

                DbCommand dbCommand = database.GetStoredProcCommand(storedProcedure);
                int timeoutLength = 0;
                timeoutLength = UtilityHelper.SetCommandTimeout;

                if (timeoutLength != 0)
                {
                    dbCommand.CommandTimeout = timeoutLength;
                }

                // The parameter name is lower-case here, while the save and delete methods use
                // "@MessageBoardId".
                database.AddInParameter(dbCommand, "@messageBoardId", DbType.String, messageBoardId);

                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        messageBoard = new MessageBoard();

                        messageBoard.MessageBoardId = reader["MessageBoardId"].ToString();
                        messageBoard.MessageBoardTitle = reader["MessageBoardTitle"].ToString();
                        messageBoard.MessageBoardContents = reader["MessageBoardContents"].ToString();
                        messageBoard.ContractId = reader["ContractId"].ToString();
                        // IsGlobal and IsTicker must be non-null bit values; a DBNull in either
                        // column throws InvalidCastException.
                        messageBoard.IsGlobal = (bool)reader["IsGlobal"];
                        messageBoard.CreatedBy = reader["CreatedBy"].ToString();
                        messageBoard.ModifiedBy = reader["ModifiedBy"].ToString();
                        messageBoard.DateCreated = (DateTime)reader["DateCreated"];
                        messageBoard.DateModified = (DateTime)reader["DateModified"];
                        messageBoard.IsTicker = (bool)reader["IsTicker"];
                    }
                }
            }

            return messageBoard;
        }

        /// <summary>
        /// Runs MessageBoardSearch without an id and maps every row into a dictionary keyed by
        /// MessageBoardId. When there are no rows the result is an empty dictionary, never null.
        /// </summary>
        public static Dictionary<string, MessageBoard> MessageBoardSearch()
        {
            Dictionary<string, MessageBoard> messageBoardList = new Dictionary<string, MessageBoard>();

            Database database = DatabaseFactory.CreateDatabase();
            string storedProcedure = @"MessageBoardSearch";

            DbCommand dbCommand = database.GetStoredProcCommand(storedProcedure);
            int timeoutLength = 0;
            timeoutLength = UtilityHelper.SetCommandTimeout;

            if (timeoutLength != 0)
            {
                dbCommand.CommandTimeout = timeoutLength;
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    MessageBoard messageBoard = new MessageBoard();

                    messageBoard.MessageBoardId = reader["MessageBoardId"].ToString();
                    messageBoard.MessageBoardTitle = reader["MessageBoardTitle"].ToString();
                    messageBoard.MessageBoardContents = reader["MessageBoardContents"].ToString();
                    messageBoard.ContractId = reader["ContractId"].ToString();
                    messageBoard.IsGlobal = (bool)reader["IsGlobal"];
                    messageBoard.CreatedBy = reader["CreatedBy"].ToString();
                    messageBoard.ModifiedBy = reader["ModifiedBy"].ToString();
                    messageBoard.DateCreated = (DateTime)reader["DateCreated"];
                    messageBoard.DateModified = (DateTime)reader["DateModified"];
                    messageBoard.IsTicker = (bool)reader["IsTicker"];

                    // Dictionary.Add throws ArgumentException if two rows share a MessageBoardId,
                    // and the partly filled dictionary is lost. For example, two rows with id "7"
                    // fail on the second row.
                    messageBoardList.Add(messageBoard.MessageBoardId, messageBoard);
                }
            }

            return messageBoardList;
        }

        /// <summary>
        /// Sends a board to MessageBoardSave and returns the procedure's ResponseCode.
        /// MessageBoardId and ContractId are added only when non-empty. On success the id returned
        /// by the procedure is written back onto the caller's object, including when no id was sent
        /// in. The object is changed in place.
        /// </summary>
        public static ResponseCode MessageBoardSave(MessageBoard messageBoard, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcedure = @"MessageBoardSave";

            DbCommand dbCommand = database.GetStoredProcCommand(storedProcedure);
            int timeoutLength = 0;
            timeoutLength = UtilityHelper.SetCommandTimeout;

            if (timeoutLength != 0)
            {
                dbCommand.CommandTimeout = timeoutLength;
            }

            if (!string.IsNullOrEmpty(messageBoard.MessageBoardId))
            {
                database.AddInParameter(dbCommand, "@MessageBoardId", DbType.String, messageBoard.MessageBoardId);
            }

            if (!string.IsNullOrEmpty(messageBoard.ContractId))
            {
                database.AddInParameter(dbCommand, "@ContractId", DbType.String, messageBoard.ContractId);
            }

            database.AddInParameter(dbCommand, "@MessageBoardTitle", DbType.String, messageBoard.MessageBoardTitle);
            database.AddInParameter(dbCommand, "@MessageBoardContents", DbType.String, messageBoard.MessageBoardContents);
            database.AddInParameter(dbCommand, "@IsGlobal", DbType.Boolean, messageBoard.IsGlobal);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            database.AddInParameter(dbCommand, "@IsTicker", DbType.Boolean, messageBoard.IsTicker);

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // The id is written back only on success, so after a failure the caller's
                        // object keeps whatever id it had before.
                        messageBoard.MessageBoardId = reader["MessageBoardId"].ToString();

                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }

                // No result row means Fail, and the board object is left untouched.
                return ResponseCode.Fail;
            }
        }

        /// <summary>
        /// Links a patient id to a message board id through PatientMessageBoardSave and returns its
        /// ResponseCode. Both values are sent as given, with no empty check, so a null argument
        /// reaches the procedure as a null parameter value. No row in the result gives Fail.
        /// </summary>
        public static ResponseCode PatientMessageBoardSave(string patientid, string messageboardid)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcedure = @"PatientMessageBoardSave";

            DbCommand dbCommand = database.GetStoredProcCommand(storedProcedure);
            int timeoutLength = 0;
            timeoutLength = UtilityHelper.SetCommandTimeout;

            if (timeoutLength != 0)
            {
                dbCommand.CommandTimeout = timeoutLength;
            }

            database.AddInParameter(dbCommand, "@patientid", DbType.String, patientid);
            database.AddInParameter(dbCommand, "@messageboardid", DbType.String, messageboardid);


            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                if (reader.Read())
                {
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }

                return ResponseCode.Fail;
            }
        }

        /// <summary>
        /// Runs MessageBoardDelete and returns nothing. The procedure's result and the affected-row
        /// count are not inspected, so any outcome other than an exception goes unreported to the
        /// caller.
        /// </summary>
        public static void MessageBoardDelete(string messageBoardId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcedure = @"MessageBoardDelete";

            DbCommand dbCommand = database.GetStoredProcCommand(storedProcedure);
            int timeoutLength = 0;
            timeoutLength = UtilityHelper.SetCommandTimeout;

            if (timeoutLength != 0)
            {
                dbCommand.CommandTimeout = timeoutLength;
            }

            // Both parameters are added only when both values are non-empty. If either is null or
            // empty, neither is added and the command below still executes with no parameters.
            if (!string.IsNullOrEmpty(messageBoardId) && !string.IsNullOrEmpty(userId))
            {
                database.AddInParameter(dbCommand, "@MessageBoardId", DbType.String, messageBoardId);
                database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }

            database.ExecuteNonQuery(dbCommand);
        }

        #endregion

        #region Sold To (Trust Hierarchy)

        /// <summary>
        /// Returns the raw DataSet from MessageBoardTrustSearch, so callers read its tables and
        /// column names directly. Each filter is optional: empty strings and a null isIncluded are
        /// left off the command rather than sent.
        /// </summary>
        public static DataSet MessageBoardTrustSearch(string messageBoardId, string contractId, bool? isIncluded)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcedure = @"MessageBoardTrustSearch";

            DbCommand dbCommand = database.GetStoredProcCommand(storedProcedure);
            int timeoutLength = 0;
            timeoutLength = UtilityHelper.SetCommandTimeout;

            if (timeoutLength != 0)
            {
                dbCommand.CommandTimeout = timeoutLength;
            }

            if (!string.IsNullOrEmpty(messageBoardId) ) 
            {
                database.AddInParameter(dbCommand, "@messageBoardId", DbType.String, messageBoardId);
            }

            if (!string.IsNullOrEmpty(contractId))
            {
                database.AddInParameter(dbCommand, "@contractId", DbType.String, contractId);
            }

            if (isIncluded != null)
            {
                // Inside this branch the nullable flag has a value, so a plain true or false is
                // what is sent.
                database.AddInParameter(dbCommand, "@IsIncluded", DbType.Boolean, isIncluded);
            }

            // ExecuteDataSet fills and returns the DataSet in one call, so no reader has to be
            // disposed here.
            return database.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Sends a message board id, a trust id, an isDeleted flag and the acting user id to
        /// MessageBoardTrustSave. All four are always sent without checks. Nothing is read back, so
        /// the caller gets no success code.
        /// </summary>
        public static void MessageBoardTrustSave(string messageBoardId, string trustId, bool isDeleted, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcedure = @"MessageBoardTrustSave";

            DbCommand dbCommand = database.GetStoredProcCommand(storedProcedure);
            int timeoutLength = 0;
            timeoutLength = UtilityHelper.SetCommandTimeout;

            if (timeoutLength != 0)
            {
                dbCommand.CommandTimeout = timeoutLength;
            }

            database.AddInParameter(dbCommand, "@MessageBoardId", DbType.String, messageBoardId);
            database.AddInParameter(dbCommand, "@trustId", DbType.String, trustId);
            database.AddInParameter(dbCommand, "@IsDeleted", DbType.Boolean, isDeleted);
            database.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, loggedUserId);

            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Filters sold-to records with the fields of the search object and returns them keyed by
        /// SoldToId. Each string filter is sent only when non-empty, and each nullable flag only
        /// when it has a value. An all-empty search object therefore runs the procedure with no
        /// parameters. A null search object throws NullReferenceException at the first property
        /// read, before anything is executed.
        /// </summary>
        public static Dictionary<string, SoldTo> SoldToSearch(Common.Search.SoldToSearch soldToSearch)
        {
            Dictionary<string, SoldTo> soldToList = new Dictionary<string, SoldTo>();

            Database database = DatabaseFactory.CreateDatabase();
            string storedProcedure = @"SoldToSearch";

            DbCommand dbCommand = database.GetStoredProcCommand(storedProcedure);
            int timeoutLength = 0;
            timeoutLength = UtilityHelper.SetCommandTimeout;

            if (timeoutLength != 0)
            {
                dbCommand.CommandTimeout = timeoutLength;
            }

            if (!string.IsNullOrEmpty(soldToSearch.DepartmentName))
            {
                database.AddInParameter(dbCommand, "@DepartmentName", DbType.String, soldToSearch.DepartmentName);
            }

            if (!string.IsNullOrEmpty(soldToSearch.OrganisationName))
            {
                database.AddInParameter(dbCommand, "@OrganisationName", DbType.String, soldToSearch.OrganisationName);
            }

            if (!string.IsNullOrEmpty(soldToSearch.TrustId))
            {
                database.AddInParameter(dbCommand, "@TrustId", DbType.String, soldToSearch.TrustId);
            }

            if (!string.IsNullOrEmpty(soldToSearch.SoldToId))
            {
                database.AddInParameter(dbCommand, "@SoldToId", DbType.String, soldToSearch.SoldToId);
            }

            if (soldToSearch.IsActive != null)
            {
                database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, soldToSearch.IsActive);
            }

            if (soldToSearch.IsAssociatedWithTrust != null)
            {
                database.AddInParameter(dbCommand, "@IsAssociatedWithTrust", DbType.Boolean, soldToSearch.IsAssociatedWithTrust);
            }

            if (soldToSearch.IsCytebexFeedAddress != null)
            {
                database.AddInParameter(dbCommand, "@IsCytebexFeedAddress", DbType.Boolean, soldToSearch.IsCytebexFeedAddress);
            }


            // When no rows match, the loop never runs and the empty dictionary is returned.
            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    SoldTo soldTo = new SoldTo();

                    soldTo.CytebexAccountNumber = reader["CytebexAccountNumber"].ToString();
                    // CrmReference is the only column trimmed and lower-cased, using the current
                    // culture. For example, " ABC12 " becomes "abc12", so any code that compares
                    // against it must normalise its own value the same way.
                    soldTo.CrmReference = reader["CrmReference"].ToString().Trim().ToLower();
                    soldTo.AddressLine1 = reader["AddressLine1"].ToString();
                    soldTo.AddressLine2 = reader["AddressLine2"].ToString();
                    soldTo.AddressLine3 = reader["AddressLine3"].ToString();
                    soldTo.AddressPostcode = reader["AddressPostcode"].ToString();
                    soldTo.AddressTown = reader["AddressTown"].ToString();
                    soldTo.DepartmentName = reader["DepartmentName"].ToString();
                    soldTo.FAO = reader["FAO"].ToString();
                    soldTo.SoldToId = reader["SoldToId"].ToString();
                    soldTo.OrganisationName = reader["OrganisationName"].ToString();
                    soldTo.TrustId = reader["TrustId"].ToString();
                    soldTo.TrustName = reader["TrustName"].ToString();
                    soldTo.Branch = reader["Branch"].ToString();
                    // The two dates and the two flags must be non-null in every row; a DBNull
                    // value throws InvalidCastException and abandons the whole search.
                    soldTo.DateCreated = (DateTime)reader["DateCreated"];
                    soldTo.DateModified = (DateTime)reader["DateModified"];
                    soldTo.IsActive = (bool)reader["IsActive"];
                    soldTo.IsCytebexFeedAddress = (bool)reader["IsCytebexFeedAddress"];

                    // A SoldToId repeated across rows makes Dictionary.Add throw
                    // ArgumentException, so each returned row must have a distinct id.
                    soldToList.Add(soldTo.SoldToId, soldTo);
                }
            }

            return soldToList;
        }

        /// <summary>
        /// Runs SoldToWithNoTrustSearch with no parameters and returns every row keyed by SoldToId.
        /// It maps the same columns as SoldToSearch except CrmReference, TrustId and TrustName.
        /// Those three properties keep whatever default SoldTo gives them.
        /// </summary>
        public static Dictionary<string, SoldTo> SoldToWithNoTrustSearch()
        {
            Dictionary<string, SoldTo> soldToList = new Dictionary<string, SoldTo>();

            Database database = DatabaseFactory.CreateDatabase();
            string storedProcedure = @"SoldToWithNoTrustSearch";

            DbCommand dbCommand = database.GetStoredProcCommand(storedProcedure);
            int timeoutLength = 0;
            timeoutLength = UtilityHelper.SetCommandTimeout;

            if (timeoutLength != 0)
            {
                dbCommand.CommandTimeout = timeoutLength;
            }

            using (IDataReader reader = database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    SoldTo soldTo = new SoldTo();

                    soldTo.CytebexAccountNumber = reader["CytebexAccountNumber"].ToString();
                    soldTo.AddressLine1 = reader["AddressLine1"].ToString();
                    soldTo.AddressLine2 = reader["AddressLine2"].ToString();
                    soldTo.AddressLine3 = reader["AddressLine3"].ToString();
                    soldTo.AddressPostcode = reader["AddressPostcode"].ToString();
                    soldTo.AddressTown = reader["AddressTown"].ToString();
                    soldTo.DepartmentName = reader["DepartmentName"].ToString();
                    soldTo.FAO = reader["FAO"].ToString();
                    soldTo.SoldToId = reader["SoldToId"].ToString();
                    soldTo.OrganisationName = reader["OrganisationName"].ToString();
                    soldTo.Branch = reader["Branch"].ToString();
                    soldTo.DateCreated = (DateTime)reader["DateCreated"];
                    soldTo.DateModified = (DateTime)reader["DateModified"];
                    soldTo.IsActive = (bool)reader["IsActive"];
                    soldTo.IsCytebexFeedAddress = (bool)reader["IsCytebexFeedAddress"];

                    // A repeated SoldToId throws ArgumentException here in the same way as in
                    // SoldToSearch.
                    soldToList.Add(soldTo.SoldToId, soldTo);
                }
            }

            return soldToList;

        }

        #endregion
    }
}
