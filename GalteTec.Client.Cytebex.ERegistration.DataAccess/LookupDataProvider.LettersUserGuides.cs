/*
 * Reads and writes invoice addresses, letters, letter tags and categories, letter access entries
 * and user guides by calling named stored procedures on the default Enterprise Library database.
 * Each method builds its own database object and stored-procedure command, and applies
 * UtilityHelper.SetCommandTimeout when that value is non-zero. It then adds its parameters,
 * several of them only when the matching input is present. Finally it either maps reader rows into
 * entity objects, returns a DataSet or executes a non-query. Search methods collect rows into
 * dictionaries keyed by each row's ID string, while the Get methods map only the first row. The
 * methods keep no state of their own between calls, so no call order is required.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class LookupDataProvider : DataProviderBase
    {
        /// <summary>
        /// To Fetch the InvoiceAddress with no Trust association
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string,InvoiceAddress> InvoiceAddressWithNoTrustSearch()
        {
            // Rows are keyed by InvoiceAddressId. The call sends no parameters, so which addresses
            // count as having no trust association is decided by the stored procedure alone.
            Dictionary<string, InvoiceAddress> invoiceAddresses = new Dictionary<string, InvoiceAddress>();
            // CreateDatabase with no name returns the database configured as the Enterprise
            // Library default, and every method in this class uses that same call.
            Database database = DatabaseFactory.CreateDatabase();     
            string sqlCommand = "InvoiceAddressWithNoTrustSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            // A SetCommandTimeout of 0 leaves the command's provider default timeout in place. Any
            // other value replaces it in seconds: for example, 120 gives the procedure two minutes
            // before the command times out.
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }           
            // The using block closes the reader when the loop ends, including when one of the
            // casts below throws part way through the rows.
            using (IDataReader reader = (IDataReader)database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    InvoiceAddress invoiceAddress = new InvoiceAddress();
                    invoiceAddress.CytebexAccountNumber = reader["CytebexAccountNumber"].ToString();
                    invoiceAddress.AddressLine1 = reader["AddressLine1"].ToString();
                    invoiceAddress.AddressLine2 = reader["AddressLine2"].ToString();
                    invoiceAddress.AddressLine3 = reader["AddressLine3"].ToString();
                    invoiceAddress.AddressPostcode = reader["AddressPostcode"].ToString();
                    invoiceAddress.AddressTown = reader["AddressTown"].ToString();
                    invoiceAddress.DepartmentName = reader["DepartmentName"].ToString();
                    invoiceAddress.FAO = reader["FAO"].ToString();
                    invoiceAddress.InvoiceAddressId = reader["InvoiceAddressId"].ToString();
                    invoiceAddress.OrganisationName = reader["OrganisationName"].ToString();
                    invoiceAddress.Branch = reader["Branch"].ToString();
                    // Direct casts require non-null values: a DBNull in DateCreated, DateModified,
                    // IsActive or IsCytebexFeedAddress throws InvalidCastException. The string
                    // columns instead become empty strings, because DBNull.ToString() returns "".
                    invoiceAddress.DateCreated = (DateTime)reader["DateCreated"];
                    invoiceAddress.DateModified = (DateTime)reader["DateModified"];
                    invoiceAddress.IsActive = (Boolean)reader["IsActive"];
                    invoiceAddress.IsCytebexFeedAddress = (Boolean)reader["IsCytebexFeedAddress"];
                    // Dictionary.Add throws ArgumentException if two rows share an
                    // InvoiceAddressId. A DBNull id becomes an empty-string key, so at most one
                    // such row can be added.
                    invoiceAddresses.Add(invoiceAddress.InvoiceAddressId, invoiceAddress);
                }
            }
            // An empty dictionary, not null, is returned when the procedure yields no rows.
            return invoiceAddresses;
        }

        /// <summary>
        /// To save IsCytebexFeedaddress of InvoiceAddress
        /// </summary>
        /// <param name="invoiceAddressId"></param>
        /// <param name="isCytebexFeedAddress"></param>
        public static void InvoiceAddressSaveForCytebexFeedAddress(string invoiceAddressId, bool isCytebexFeedAddress, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            //Command

            string sqlCommand = "InvoiceAddressSaveForCytebexFeedAddress";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            //Parameters
            if (!string.IsNullOrEmpty(invoiceAddressId) && !string.IsNullOrEmpty(userId))
            {
                // The three parameters are added only together. If invoiceAddressId or userId is
                // null or empty, none of them is added, yet the command below is still executed,
                // with no arguments at all.
                database.AddInParameter(dbCommand, "@invoiceAddressId", DbType.String, invoiceAddressId);
                database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
                database.AddInParameter(dbCommand, "@IsCytebexFeedAddress", DbType.Boolean, isCytebexFeedAddress);
            }
            //dataset
            database.ExecuteNonQuery(dbCommand);            
        }

        /// <summary>
        /// To save/update the trustId in InvoiceAddress
        /// </summary>
        /// <param name="invoiceAddressId"></param>
        /// <param name="trustId"></param>
        public static void InvoiceAddressSave(string invoiceAddressId,string trustId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            //Command

            string sqlCommand = "InvoiceAddressSave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            //Parameters
            if (!string.IsNullOrEmpty(invoiceAddressId) && !string.IsNullOrEmpty(userId))
            {
                // The id and user parameters follow the same all-or-nothing rule as the
                // feed-address save. If either is empty, the procedure is called with no
                // arguments, even when a trustId was given.
                database.AddInParameter(dbCommand, "@invoiceAddressId", DbType.String, invoiceAddressId);
                database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
                // @trustId is sent only when trustId is non-empty. An empty or null trustId
                // therefore reaches the procedure as a missing argument rather than as an empty
                // string.
                if (!string.IsNullOrEmpty(trustId))
                {
                    database.AddInParameter(dbCommand, "@trustId", DbType.String, trustId);
                }
            }

            //dataset
            database.ExecuteNonQuery(dbCommand);
            
        }

        #region Letter

        /// <summary>
        /// To fetch the particular selected Letter
        /// </summary>
        /// <param name="letterId"></param>
        /// <returns></returns>
        public static Letter LetterGet(string letterId)
        {
            // Stays null in two cases. One is a null or empty letterId, where no database call is
            // made. The other is a search that returns no row.
            Letter letter = null;
            if (!string.IsNullOrEmpty(letterId))
            {
                Database database = DatabaseFactory.CreateDatabase();
                //Command

                string sqlCommand = "LetterSearch";
                DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
                int commandTimeOut = 0;
                commandTimeOut = UtilityHelper.SetCommandTimeout;
                if (commandTimeOut != 0)
                {
                    dbCommand.CommandTimeout = commandTimeOut;
                }
                //Parameters
                database.AddInParameter(dbCommand, "@letterId", DbType.String, letterId);

               
                //dataset
                using (IDataReader reader = (IDataReader)database.ExecuteReader(dbCommand))
                {
                    // Only the first row is mapped; any further rows the procedure returns are
                    // ignored.
                    if (reader.Read())
                    {
                        //LetterDescription
                        letter = new Letter();
                        letter.LetterDescription = reader["LetterDescription"].ToString();
                        letter.LetterId = reader["LetterId"].ToString();
                        letter.LetterTemplateAutoNumber = reader["LetterTemplateAutoNumber"].ToString();
                        letter.ContractId = reader["ContractId"].ToString();
                        letter.ContractName = reader["ContractName"].ToString();
                        letter.CreatedBy = reader["CreatedBy"].ToString();
                        letter.ModifiedBy = reader["ModifiedBy"].ToString();
                        letter.DateCreated = (DateTime)reader["DateCreated"];
                        letter.DateModified = (DateTime)reader["DateModified"];
                        // The four name columns pass through DecryptUserData, while CreatedBy and
                        // ModifiedBy are copied as returned. A DBNull name reaches DecryptUserData
                        // as an empty string.
                        letter.CreatedByFirstName = DecryptUserData(reader["CreatedByFirstName"].ToString());
                        letter.CreatedByLastName = DecryptUserData(reader["CreatedByLastName"].ToString());
                        letter.ModifiedByFirstName = DecryptUserData(reader["ModifiedByFirstName"].ToString());
                        letter.ModifiedByLastName = DecryptUserData(reader["ModifiedByLastName"].ToString());
                        letter.IsActive = (Boolean)reader["IsActive"];
                    }
                }
            }
            return letter;
        }

        /// <summary>
        /// To List All the Letter
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, Letter> LetterSearch(LetterSearch letterSearch)
        {
            // Keyed by LetterId; a LetterId repeated in the results makes Add throw
            // ArgumentException.
            Dictionary<string, Letter> Letters = new Dictionary<string, Letter>();
            Database database = DatabaseFactory.CreateDatabase();     
            string sqlCommand = "LetterSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }           
            // letterSearch is read without a null check, so a null argument throws
            // NullReferenceException here. Each filter is sent only when set: IsActive when it is
            // not null, and ContractId and LetterDescription when non-empty. With all three unset,
            // the procedure is called with no arguments.
            if (letterSearch.IsActive != null)
            {
                database.AddInParameter(dbCommand, "@isActive", DbType.Boolean, letterSearch.IsActive);
            }

            if (!string.IsNullOrEmpty(letterSearch.ContractId))
            {
                database.AddInParameter(dbCommand, "@ContractId", DbType.String, letterSearch.ContractId);
            }

            if (!string.IsNullOrEmpty(letterSearch.LetterDescription))
            {
                database.AddInParameter(dbCommand, "@LetterDescription", DbType.String, letterSearch.LetterDescription);
            }
            using (IDataReader reader = (IDataReader)database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    // The mapping matches LetterGet field for field, including the DecryptUserData
                    // calls. A column read in one of the two methods is therefore expected in the
                    // other as well.
                    Letter letter = new Letter();
                    letter.LetterDescription = reader["LetterDescription"].ToString();
                    letter.LetterTemplateAutoNumber = reader["LetterTemplateAutoNumber"].ToString();
                    letter.LetterId = reader["LetterId"].ToString();
                    letter.ContractId = reader["ContractId"].ToString();
                    letter.ContractName = reader["ContractName"].ToString();
                    letter.CreatedBy = reader["CreatedBy"].ToString();
                    letter.ModifiedBy = reader["ModifiedBy"].ToString();
                    letter.DateCreated = (DateTime)reader["DateCreated"];
                    letter.DateModified = (DateTime)reader["DateModified"];
                    letter.CreatedByFirstName = DecryptUserData(reader["CreatedByFirstName"].ToString());
                    letter.CreatedByLastName = DecryptUserData(reader["CreatedByLastName"].ToString());
                    letter.ModifiedByFirstName = DecryptUserData(reader["ModifiedByFirstName"].ToString());
                    letter.ModifiedByLastName = DecryptUserData(reader["ModifiedByLastName"].ToString());
                    // As with the dates, a DBNull IsActive throws InvalidCastException and ends
                    // the whole search.
                    letter.IsActive = (Boolean)reader["IsActive"];

                    Letters.Add(letter.LetterId, letter);
                }
            }
            return Letters;
        }

        /// <summary>
        /// To save the current Letter
        /// </summary>
        /// <param name="letter"></param>
        /// <returns></returns>
        public static ResponseCode LetterSave(Letter letter,string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            //Command

            string sqlCommand = "LetterSave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            //Parameters
            if (!string.IsNullOrEmpty(letter.LetterId))
            {
                // @LetterId is omitted when LetterId is empty, so the call differs between a
                // letter that already carries an id and one that does not. @ContractId is likewise
                // omitted when empty.
                database.AddInParameter(dbCommand, "@LetterId", DbType.String, letter.LetterId);
            }
            if (!string.IsNullOrEmpty(letter.ContractId))
            {
                database.AddInParameter(dbCommand, "@ContractId", DbType.String, letter.ContractId);
            }
            // LetterDescription, IsActive and userId are always sent, whatever their values.
            database.AddInParameter(dbCommand, "@LetterDescription", DbType.String, letter.LetterDescription);
            database.AddInParameter(dbCommand, "@IsActive", DbType.String, letter.IsActive);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);

            //dataset
            using (IDataReader reader = (IDataReader)database.ExecuteReader(dbCommand))
            {
                // A row with a ResponseCode column is read. Enum.Parse accepts a member name or
                // numeric text, and throws ArgumentException for anything else, including the
                // empty string a DBNull becomes.
                if (reader.Read())
                {
                    if (((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString())) == ResponseCode.OK)
                    {
                        // On OK, the LetterId and LetterTemplateAutoNumber returned by the
                        // procedure are written back into the caller's letter object, so the
                        // caller can read them after the call. On any other code the object is
                        // left unchanged.
                        letter.LetterId = reader["LetterId"].ToString();
                        letter.LetterTemplateAutoNumber = reader["LetterTemplateAutoNumber"].ToString();
                        return ResponseCode.OK;
                    }
                    else
                    {
                        // The column is parsed a second time and that code is returned as it is.
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
            }
            // Reached only when the procedure returns no row. The constant 0 converts to
            // ResponseCode's zero value, whichever member, if any, has that value.
            return 0;
        }

        /// <summary>
        /// 
        /// To delete a letter
        /// </summary>
        /// <param name="letterId"></param>
        /// <returns></returns>
        public static void LetterDelete(string letterId, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            //Command

            string sqlCommand = "LetterDelete";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            //Parameters
            if (!string.IsNullOrEmpty(letterId) && !string.IsNullOrEmpty(userId))
            {
                // Both parameters are added only when letterId and userId are both non-empty.
                // Otherwise the delete procedure still executes, with no arguments.
                database.AddInParameter(dbCommand, "@LetterId", DbType.String, letterId);
                database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }

            //dataset
            database.ExecuteNonQuery(dbCommand);
        }
        #endregion

        #region Letter Tag

        /// <summary>
        /// To fetch the Letter Tag
        /// </summary>
        /// <returns></returns>
        public static Dictionary<String, LetterTag> LetterTagSearch()
        {
            // Keyed by LetterTagId; a repeated id makes Add throw ArgumentException.
            Dictionary<string, LetterTag> letterTag = new Dictionary<string, LetterTag>();
            Database database = DatabaseFactory.CreateDatabase();     
            string sqlCommand = "LetterTagSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }           
            using (IDataReader reader = (IDataReader)database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LetterTag letterTagIndividual = new LetterTag();
                    letterTagIndividual.LetterTagDescription = reader["LetterTagDescription"].ToString();
                    letterTagIndividual.LetterTagId = reader["LetterTagId"].ToString();
                    // The tag shortcode is wrapped in square brackets, so a stored ABC becomes
                    // [ABC]. A DBNull shortcode becomes [].
                    letterTagIndividual.LetterTagShortcode = "[" + reader["LetterTagShortcode"].ToString() + "]";
                    letterTagIndividual.LetterTagCategoryDescription = reader["LetterTagCategoryDescription"].ToString();
                    // The category shortcode is copied here without brackets, whereas
                    // LetterTagCategorySearch wraps it. The two methods therefore return different
                    // text for the same category.
                    letterTagIndividual.LetterTagCategoryShortcode = reader["LetterTagCategoryShortcode"].ToString();
                    letterTagIndividual.LetterTagCategoryId = reader["LetterTagCategoryId"].ToString();
                    // DateCreated is the only date read for tags, and the cast throws if it is
                    // DBNull.
                    letterTagIndividual.DateCreated = (DateTime)reader["DateCreated"];
                    letterTag.Add(letterTagIndividual.LetterTagId,letterTagIndividual);
                }
            }
            return letterTag;

        }

        /// <summary>
        /// To fetch the Letter Tag Category
        /// </summary>
        /// <returns></returns>
        public static Dictionary<String, LetterTagCategory> LetterTagCategorySearch()
        {
            // Keyed by LetterTagCategoryId; a repeated id makes Add throw ArgumentException.
            Dictionary<string, LetterTagCategory> letterTagCategories = new Dictionary<string, LetterTagCategory>();
            Database database = DatabaseFactory.CreateDatabase();     
            string sqlCommand = "LetterTagCategorySearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }          
            using (IDataReader reader = (IDataReader)database.ExecuteReader(dbCommand))
            {
                while (reader.Read())
                {
                    LetterTagCategory letterTagCategoryIndividual = new LetterTagCategory();
                    letterTagCategoryIndividual.LetterTagCategoryDescription = reader["LetterTagCategoryDescription"].ToString();
                    letterTagCategoryIndividual.LetterTagCategoryId = reader["LetterTagCategoryId"].ToString();
                    // Brackets are added as for tag shortcodes, for example XY becomes [XY].
                    letterTagCategoryIndividual.LetterTagCategoryShortcode ="[" + reader["LetterTagCategoryShortcode"].ToString() + "]";
                    letterTagCategories.Add(letterTagCategoryIndividual.LetterTagCategoryId,letterTagCategoryIndividual);
                }
            }
            return letterTagCategories;

        }
           /// <summary>
        /// To Save the Letter Tag
        /// </summary>
        /// <param name="letterTagCategoryId"></param>
        /// <param name="letterTagShortcode"></param>
        /// <param name="letterTagDescription"></param>
        public static void LetterTagSave(string letterTagCategoryId, string letterTagShortcode, string letterTagDescription)
        {
            Database database = DatabaseFactory.CreateDatabase();     
            string sqlCommand = "LetterTagSave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }           
            // All three values are sent as given, without the empty-string checks the letter and
            // invoice saves apply. No user id accompanies them.
            database.AddInParameter(dbCommand, "@letterTagCategoryId", DbType.String, letterTagCategoryId);
            database.AddInParameter(dbCommand, "@letterTagShortcode", DbType.String, letterTagShortcode);
            database.AddInParameter(dbCommand, "@letterTagDescription", DbType.String, letterTagDescription);
            database.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        ///  To Delete the Letter Tag
        /// </summary>
        /// <param name="letterTagId"></param>
        public static void LetterTagDelete(string letterTagId)
        {
            Database database = DatabaseFactory.CreateDatabase();     
            string sqlCommand = "LetterTagDelete";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }           
            // letterTagId is sent without a check, and the result of ExecuteNonQuery is not
            // inspected.
            database.AddInParameter(dbCommand, "@letterTagId", DbType.String, letterTagId);
            database.ExecuteNonQuery(dbCommand);
        }
        #endregion

        #region Letter Access


        /// <summary>
        /// To list the letter access
        /// </summary>
        /// <param name="letterId"></param>
        /// <param name="contractId"></param>
        /// <param name="isIncluded"></param>
        /// <returns></returns>
        public static DataSet LetterAccessSearch(string letterId, string contractId, bool? isIncluded)
        {
            Database database = DatabaseFactory.CreateDatabase();     
            string sqlCommand = "LetterAccessSearch";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // Nothing is executed without a contractId. When it is null or empty, the method
            // returns null instead of a DataSet, so callers must handle null.
            if (!string.IsNullOrEmpty(contractId))
            {
                database.AddInParameter(dbCommand, "@contractId", DbType.String, contractId);
                // letterId and isIncluded are added only inside the contractId branch, and only
                // when given. An isIncluded of false is still sent, because only null is skipped.
                if (!string.IsNullOrEmpty(letterId))
                {
                    database.AddInParameter(dbCommand, "@letterId", DbType.String, letterId);
                }
                if (isIncluded != null)
                {
                    database.AddInParameter(dbCommand, "@IsIncluded", DbType.Boolean, isIncluded);
                }
                // ExecuteDataSet fills a new DataSet with the procedure's result sets before
                // returning it.
                return database.ExecuteDataSet(dbCommand);
            }
            return null;
        }


        /// <summary>
        /// To save the letter access Save
        /// </summary>
        /// <param name="letterId"></param>
        /// <param name="trustId"></param>
        /// <param name="isDeleted"></param>
        public static void LetterAccessSave(string letterId, string trustId, Boolean isDeleted, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();     
            string sqlCommand = "LetterAccessSave";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }           
            // All four values are sent as given, with no empty checks. isDeleted goes as a Boolean
            // whether true or false, and LoggedUserId identifies the acting user.
            database.AddInParameter(dbCommand, "@LetterId", DbType.String, letterId);
            database.AddInParameter(dbCommand, "@trustId", DbType.String, trustId);
            database.AddInParameter(dbCommand, "@IsDeleted", DbType.Boolean, isDeleted);
            database.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, loggedUserId);


            database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// To Clear the Letter Access List
        /// </summary>
        /// <param name="letterId"></param>
        public static void LetterAccessClear(string letterId, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();     
            string sqlCommand = "LetterAccessClear";
            DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
            int commandTimeOut = 0;
            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }           
            // Unlike LetterAccessSave, no trust id is taken, so the call carries only @LetterId
            // and @LoggedUserId.
            database.AddInParameter(dbCommand, "@LetterId", DbType.String, letterId);
            database.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, loggedUserId);

            database.ExecuteNonQuery(dbCommand);
        }
        #endregion


        #region UserGuide

        /// <summary>
        /// To fetch the particular selected UserGuide
        /// </summary>
        /// <param name="userGuideId"></param>
        /// <returns></returns>
        public static UserGuide UserGuideGet(string userGuideId)
        {

            // Null is returned when userGuideId is null or empty, without any database call, and
            // also when UserGuideSearch yields no row.
            UserGuide userGuide = null;
            if (!string.IsNullOrEmpty(userGuideId))
            {

                Database database = DatabaseFactory.CreateDatabase();
                //Command
                string sqlCommand = "UserGuideSearch";
                DbCommand dbCommand = database.GetStoredProcCommand(sqlCommand);
                int commandTimeOut = 0;
                commandTimeOut = UtilityHelper.SetCommandTimeout;
                if (commandTimeOut != 0)
                {
                    dbCommand.CommandTimeout = commandTimeOut;
                }
                //Parameters
                database.AddInParameter(dbCommand, "@userGuideId", DbType.String, userGuideId);


                //dataset
                using (IDataReader reader = (IDataReader)database.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        //UserGuideDescription
                        userGuide = new UserGuide();
                        userGuide.UserGuideDescription = reader["UserGuideDescription"].ToString();
                        userGuide.UserGuideId = reader["UserGuideId"].ToString();
                        // Besides the fields shared with letters, user guides carry folder,
                        // information and file-format columns. All of these are copied as strings,
                        // with DBNull becoming an empty string.
                        userGuide.UserGuideFolderId = reader["UserGuideFolderId"].ToString();
                        userGuide.UserGuideAutoNumber = reader["UserGuideAutoNumber"].ToString();
                        userGuide.UserGuideInformation = reader["UserGuideInformation"].ToString();
                        userGuide.FileFormatDescription = reader["FileFormatDescription"].ToString();
                        userGuide.FileFormatId = reader["FileFormatId"].ToString();
                        userGuide.CreatedBy = reader["CreatedBy"].ToString();
                        userGuide.ModifiedBy = reader["ModifiedBy"].ToString();
                        // DateCreated, DateModified and IsActive are cast directly and throw
                        // InvalidCastException if the column is DBNull.
                        userGuide.DateCreated = (DateTime)reader["DateCreated"];
                        userGuide.DateModified = (DateTime)reader["DateModified"];
                        // The name columns pass through DecryptUserData, as in LetterGet and
                        // LetterSearch.
                        userGuide.CreatedByFirstName = DecryptUserData(reader["CreatedByFirstName"].ToString());
                        userGuide.CreatedByLastName = DecryptUserData(reader["CreatedByLastName"].ToString());
                        userGuide.ModifiedByFirstName = DecryptUserData(reader["ModifiedByFirstName"].ToString());
                        userGuide.ModifiedByLastName = DecryptUserData(reader["ModifiedByLastName"].ToString());
                        userGuide.IsActive = (Boolean)reader["IsActive"];
                    }
                }
            }
            return userGuide;
        }
        #endregion

    }
}
