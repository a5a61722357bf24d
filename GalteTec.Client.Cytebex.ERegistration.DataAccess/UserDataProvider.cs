using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Security.Cryptography;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
    using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
    using GalteTec.Client.Cytebex.ERegistration.Common.Search;

    /// <summary>
    /// Declares only static members and no fields, so callers use it without an instance and
    /// concurrent calls share nothing through it. EncryptUserData, DecryptUserData,
    /// EncryptAutoCacheData, DecryptAutoCacheData and the patient decrypt helpers are called
    /// unqualified but are not declared here, so they come from DataProviderBase or one of its
    /// bases. Any column written through one helper must be read back through its counterpart, or
    /// the stored text will not round-trip.
    /// </summary>
    public class UserDataProvider : DataProviderBase
    {
        /// <summary>
        /// Finds a user id from a CRM reference, a username, or both. Either argument may be null
        /// or empty, and an unset argument is simply not sent, so the procedure sees only the
        /// criteria the caller supplied. The result is the UserId of the first row, or "" when no
        /// row comes back, so callers test for an empty string rather than for null.
        /// </summary>
        public static string UserSearchUserId(string userCrmReference, string username)
        {
            // With no name, CreateDatabase returns the default database from the Enterprise
            // Library configuration; each method here makes its own instance per call instead of
            // sharing one.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserSearchUserId";
            // The command text is the procedure name and its type is StoredProcedure, so
            // parameters are bound by name; a parameter name that the procedure does not declare
            // fails when the command runs, not at compile time.
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            // SetCommandTimeout is read from UtilityHelper on every call. A value of 0 means no
            // override, so the command keeps its provider default instead of being set to 0; a
            // setting of 120 makes the command wait up to 120 seconds. The same guard is repeated
            // in nearly every method below.
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            if (!String.IsNullOrEmpty(userCrmReference))
            {
                // The reference is lowercased here, as it is in UserSubmissionAccept and when
                // UserGet reads CrmReference back, so all three handle one case form; "AB12C" is
                // sent as "ab12c".
                database.AddInParameter(storedProcCommand, "@crmReference", DbType.String, userCrmReference.ToLower());
            }
            if (!String.IsNullOrEmpty(username))
            {
                // The username is lowercased before encryption, so EncryptUserData receives the
                // same text whatever case the caller typed. UserCreate, UserSearch, UsernameChange
                // and UserAuthenticate prepare usernames the same way, and a change here must be
                // made in all of them.
                database.AddInParameter(storedProcCommand, "@username", DbType.String, EncryptUserData(username.ToLower()));
            }
            // The using block disposes the reader when the method leaves it, including through the
            // return inside, so the early return does not leave the reader open.
            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                // Only the first row is read; if the procedure returns several matches, the rest
                // are ignored.
                if (reader.Read())
                {
                    // A NULL UserId column turns into "" through DBNull.ToString, so a row with no
                    // id looks the same to the caller as no row at all.
                    return reader["UserId"].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the UserRegimentId that the procedure finds for this pair of ids, or "" when
        /// either id is empty or no row comes back.
        /// </summary>
        public static string UserSearchAmendmentId(string userId, string userRegimentId)
        {
            // When either id is empty, no database call is made and the method falls through to
            // the "" result.
            if (!String.IsNullOrEmpty(userId) && !String.IsNullOrEmpty(userRegimentId))
            {
                Database database = DatabaseFactory.CreateDatabase();
                string storedProcName = "UserSearchAmendmentId";
                DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
                int timeoutDuration = 0;
                timeoutDuration = UtilityHelper.SetCommandTimeout;
                if (timeoutDuration != 0)
                {
                    storedProcCommand.CommandTimeout = timeoutDuration;
                }
                // Both ids are sent as strings exactly as given, with no case change or
                // encryption.
                database.AddInParameter(storedProcCommand, "@userId", DbType.String, userId);
                database.AddInParameter(storedProcCommand, "@userRegimentId", DbType.String, userRegimentId);

                using (IDataReader reader = database.ExecuteReader(storedProcCommand))
                {
                    if (reader.Read())
                    {
                        // The value comes from the UserRegimentId column of the first row; further
                        // rows are ignored.
                        return reader["UserRegimentId"].ToString();
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// The UserGet function gets all the user details based on a given User Id
        /// </summary>
        /// <param name="userId">The given Id, of the user to be searched for</param>
        /// <param name="ContractId">The ContractId searched, to check HCP assignment with the contract</param>
        /// <returns>the User object containing the refined details of the user</returns>
        public static User UserGet(string userId, string ContractId)
        {
            // The result is null both for an empty userId and for a query with no row, so callers
            // must check for null before use.
            User user = null;
            if (!String.IsNullOrEmpty(userId))
            {

                Database database = DatabaseFactory.CreateDatabase();
                string storedProcName = "UserGet";

                DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
                int timeoutDuration = 0;
                timeoutDuration = UtilityHelper.SetCommandTimeout;
                if (timeoutDuration != 0)
                {
                    storedProcCommand.CommandTimeout = timeoutDuration;
                }
                // The user id is sent as given; unlike usernames, ids are never lowercased or
                // encrypted in this class.
                database.AddInParameter(storedProcCommand, "@userId", DbType.String, userId);

                // ContractId is optional. When it is empty, the parameter is left out, and the
                // procedure gets no value for it.
                if (!String.IsNullOrEmpty(ContractId))
                {
                    database.AddInParameter(storedProcCommand, "@ContractId", DbType.String, ContractId);
                }


                // The signature check and image load further down each build their own Database
                // and command, so they run as separate calls while this reader is still open.
                using (IDataReader reader = database.ExecuteReader(storedProcCommand))

                {

                    if (reader.Read())
                    {
                        // The User is created only once a row exists, which is what makes null the
                        // no-row result.
                        user = new User();

                        // RoleShortcode is parsed with Enum.Parse, which is case-sensitive by
                        // default. A shortcode that names no Role member exactly, and is not a
                        // number, throws ArgumentException and the whole call fails. A numeric
                        // string parses even if no member has that value.
                        user.Role = (Common.Enumeration.Role)Enum.Parse(typeof(Common.Enumeration.Role), reader["RoleShortcode"].ToString());
                        user.HospitalId = reader["HospitalId"].ToString();
                        user.HospitalName = reader["HospitalName"].ToString();
                        user.JobTitleDescription = reader["JobTitleDescription"].ToString();
                        user.JobTitleShortCode = reader["JobTitleShortCode"].ToString();
                        user.ContractId = reader["ContractId"].ToString();
                        user.TrustId = reader["TrustId"].ToString();
                        user.TrustName = reader["TrustName"].ToString();
                        // Personal text columns go through DecryptUserData; ids, lookup codes and
                        // descriptions are read as stored. A NULL text column reaches the helper
                        // as "", because DBNull.ToString returns an empty string.
                        user.EmailAddress = DecryptUserData(reader["EmailAddress"].ToString());
                        user.FirstName = DecryptUserData(reader["FirstName"].ToString());
                        user.JobTitleId = reader["JobTitleId"].ToString();
                        user.LastName = DecryptUserData(reader["LastName"].ToString());
                        user.MobileNumber = DecryptUserData(reader["MobileNumber"].ToString());
                        user.RoleId = reader["RoleId"].ToString();
                        user.TelephoneExtension = DecryptUserData(reader["TelephoneExtension"].ToString());
                        user.TelephoneNumber = DecryptUserData(reader["TelephoneNumber"].ToString());
                        user.UserId = reader["UserId"].ToString();
                        user.Username = DecryptUserData(reader["Username"].ToString());
                        // The token is lowercased on read, so a stored "AbC" is held as "abc"; any
                        // comparison against this property must lowercase the other side as well.
                        user.SecurityToken = reader["SecurityToken"].ToString().ToLower();
                        // These direct bool casts need non-NULL bit columns. A NULL unboxes as
                        // DBNull and throws InvalidCastException, unlike the date columns further
                        // down, which are checked before the cast.
                        user.IsAccountLocked = (bool)reader["IsAccountLocked"];
                        user.IsPasswordChangeRequired = (bool)reader["IsPasswordChangeRequired"];
                        user.IsRegistrationComplete = (bool)reader["IsRegistrationComplete"];
                        user.ActiveStatusId = reader["ActiveStatusId"].ToString();
                        user.SalutationId = reader["SalutationId"].ToString();
                        user.MiddleName = DecryptUserData(reader["MiddleName"].ToString());
                        user.IsAddressDifferentAsDU = (bool)reader["IsAddressDifferentAsDU"];
                        user.Department = DecryptUserData(reader["Department"].ToString());
                        user.AddressLine1 = DecryptUserData(reader["AddressLine1"].ToString());
                        user.AddressLine2 = DecryptUserData(reader["AddressLine2"].ToString());
                        user.AddressLine3 = DecryptUserData(reader["AddressLine3"].ToString());
                        user.AddressPostcode = DecryptUserData(reader["AddressPostcode"].ToString());
                        user.AddressTown = DecryptUserData(reader["AddressTown"].ToString());
                        user.AddressCountryId = reader["AddressCountryId"].ToString();
                        user.IsEnableAutoSave = (bool)reader["IsEnableAutoSave"];
                        user.IsEnableCloseWindowOnLogOff = (bool)reader["IsEnableCloseWindowOnLogOff"];
                        user.IsEnableFullScreen = (bool)reader["IsEnableFullScreen"];
                        user.IsEnableQuickTip = (bool)reader["IsEnableQuickTip"];
                        user.IsEnableStickySearch = (bool)reader["IsEnableStickySearch"];
                        user.IsHasPendingRegiment = (bool)reader["IsHasPendingRegiment"];
                        user.IsReceiveNurseFormAlert = (bool)reader["IsReceiveNurseFormAlert"];
                        user.IsHCPHasViewTaskAccess = (bool)reader["IsHCPHasViewTaskAccess"];
                        // The property and the column have different names: IsReceiveSMSAlerts is
                        // filled from IsReceiveAlerts. A rename must keep the column string, not
                        // the property name.
                        user.IsReceiveSMSAlerts = (bool)reader["IsReceiveAlerts"];
                        user.IsNotifyAcknowledged = (bool)reader["IsNotifyAcknowledged"];
                        user.IsNotifyBooked = (bool)reader["IsNotifyBooked"];
                        user.IsNotifyCompleted = (bool)reader["IsNotifyCompleted"];
                        user.IsNotifyCancelled = (bool)reader["IsNotifyCancelled"];
                        //Check whether the user has a signature stamp image
                        if (Convert.ToInt16(UserSignatureStampImageCheck(userId)) == 1)
                        {
                            // Only an availability value of exactly 1 loads the image; 0, or any
                            // other number, takes the else branch. Convert.ToInt16 accepts the int
                            // result because the check procedure's output is declared as Int16.
                            user.HasSignatureStampImage = true;
                            // The image bytes come from a second, separate procedure call, so a
                            // user with an image costs two extra round trips on top of UserGet
                            // itself.
                            user.SignatureImageArray = UserGetSignatureStampImage(userId);
                        }
                        else
                        {
                            user.HasSignatureStampImage = false;
                            // Setting SignatureImageArray to null matters later: UserCreate and
                            // UserSave save an image only when this array is not null, so a User
                            // loaded without an image writes none back.
                            user.SignatureImageArray = null;
                        }

                        // Each nullable date column is compared with DBNull.Value before the cast.
                        // When the column is NULL, the property keeps whatever value a new User
                        // gives it.
                        if (reader["DateCurrentLoggedIn"] != null && reader["DateCurrentLoggedIn"] != DBNull.Value)
                        {
                            user.DateCurrentLoggedIn = (DateTime)reader["DateCurrentLoggedIn"];
                        }

                        if (reader["DateLastLocked"] != null && reader["DateLastLocked"] != DBNull.Value)
                        {
                            user.DateLastLocked = (DateTime)reader["DateLastLocked"];
                        }

                        if (reader["DateLastLoggedIn"] != null && reader["DateLastLoggedIn"] != DBNull.Value)
                        {
                            user.DateLastLoggedIn = (DateTime)reader["DateLastLoggedIn"];
                        }

                        if (reader["UserSubmissionDateTimeAccepted"] != null && reader["UserSubmissionDateTimeAccepted"] != DBNull.Value)
                        {
                            user.UserSubmissionDateTimeAccepted = (DateTime)reader["UserSubmissionDateTimeAccepted"];
                        }

                        if (reader["UserSubmissionDateTimeIssued"] != null && reader["UserSubmissionDateTimeIssued"] != DBNull.Value)
                        {
                            user.UserSubmissionDateTimeIssued = (DateTime)reader["UserSubmissionDateTimeIssued"];
                        }

                        if (reader["UserSubmissionDateTimeRejected"] != null && reader["UserSubmissionDateTimeRejected"] != DBNull.Value)
                        {
                            user.UserSubmissionDateTimeRejected = (DateTime)reader["UserSubmissionDateTimeRejected"];
                        }

                        user.IsAddressDifferentAsDU = (bool)reader["IsAddressDifferentAsDU"];

                        user.Department = DecryptUserData(reader["Department"].ToString());

                        user.AddressLine1 = DecryptUserData(reader["AddressLine1"].ToString());
                        user.AddressLine2 = DecryptUserData(reader["AddressLine2"].ToString());
                        user.AddressLine3 = DecryptUserData(reader["AddressLine3"].ToString());
                        user.AddressPostcode = DecryptUserData(reader["AddressPostcode"].ToString());
                        user.AddressTown = DecryptUserData(reader["AddressTown"].ToString());
                        user.AddressCountryId = reader["AddressCountryId"].ToString();

                        user.IsEnableAutoSave = (bool)reader["IsEnableAutoSave"];
                        user.IsEnableCloseWindowOnLogOff = (bool)reader["IsEnableCloseWindowOnLogOff"];
                        user.IsEnableFullScreen = (bool)reader["IsEnableFullScreen"];
                        user.IsEnableQuickTip = (bool)reader["IsEnableQuickTip"];
                        user.IsEnableStickySearch = (bool)reader["IsEnableStickySearch"];
                        user.IsHasPendingRegiment = (bool)reader["IsHasPendingRegiment"];
                        user.IsReceiveNurseFormAlert = (bool)reader["IsReceiveNurseFormAlert"];

                        // Both regiment ids are read as plain strings, and a NULL becomes "".
                        // Callers that pass these to UserSearchAmendmentId or UserRegimentGet
                        // should treat "" as no regiment.
                        user.CurrentUserRegimentId = reader["CurrentUserRegimentId"].ToString();
                        user.LastUserRegimentId = reader["LastUserRegimentId"].ToString();

                        // Description and id of the submission status are read together, so the UI
                        // can show the text without a second lookup.
                        user.UserSubmissionStatusDescription = reader["UserSubmissionStatusDescription"].ToString();
                        user.UserSubmissionStatusId = reader["UserSubmissionStatusId"].ToString();

                        // CrmReference is lowercased on read, in the same form in which
                        // UserSearchUserId and UserSubmissionAccept send it.
                        user.CrmReference = reader["CrmReference"].ToString().ToLower();

                        // The default display filters are plain strings. A NULL comes back as "",
                        // and UserSave then leaves that parameter out because the value is empty.
                        user.DefaultDisplayFilterHcpId = reader["DefaultDisplayFilterHcpId"].ToString();
                        user.DefaultDisplayFilterPatientStatusId = reader["DefaultDisplayFilterPatientStatusId"].ToString();
                        user.DefaultDisplayFilterPatientSubmissionStatusId = reader["DefaultDisplayFilterPatientSubmissionStatusId"].ToString();
                        user.DefaultDisplayFilterTrustId = reader["DefaultDisplayFilterTrustId"].ToString();
                        user.DefaultDisplayPatientPerView = reader["DefaultDisplayPatientPerView"].ToString();
                        user.DefaultDisplaySortColumn = reader["DefaultDisplaySortColumn"].ToString();
                        // The (int) cast unboxes, so the column must be a 32-bit integer. A
                        // smallint or bigint value throws InvalidCastException even when it is not
                        // NULL. UserSave sends the value back as Int32.
                        if (reader["DefaultDisplayFavouriteListLenth"] != null && reader["DefaultDisplayFavouriteListLenth"] != DBNull.Value)
                        {
                            user.DefaultDisplayFavouriteListLenth = (int)reader["DefaultDisplayFavouriteListLenth"];
                        }

                        user.IsHasPSSFAdminAccess = (bool)reader["IsHasPSSFAdminAccess"];
                        user.DefaultDisplayAdultPaediatric = reader["DefaultDisplayAdultPaediatric"].ToString();

                        // Unlike most text columns, IndividualEmailAddress is decrypted only when
                        // it is not NULL. Otherwise the property is left untouched instead of
                        // receiving the helper's result for "".
                        if (reader["IndividualEmailAddress"] != null && reader["IndividualEmailAddress"] != DBNull.Value)
                        { user.IndividualEmailAddress = DecryptUserData(reader["IndividualEmailAddress"].ToString()); }

                        user.CreatedBy = reader["CreatedBy"].ToString();
                        user.ModifiedBy = reader["ModifiedBy"].ToString();
                        // DateModified and DateCreated are cast without a DBNull check, so these
                        // columns must always hold a value for this procedure's row.
                        user.DateModified = (DateTime)reader["DateModified"];
                        user.DateCreated = (DateTime)reader["DateCreated"];

                        // The creator and modifier name columns are decrypted like the user's own
                        // names, so the procedure returns them in the same stored form as
                        // FirstName and LastName.
                        user.CreatedByFirstName = DecryptUserData(reader["CreatedByFirstName"].ToString());
                        user.CreatedByLastName = DecryptUserData(reader["CreatedByLastName"].ToString());
                        user.ModifiedByFirstName = DecryptUserData(reader["ModifiedByFirstName"].ToString());
                        user.ModifiedByLastName = DecryptUserData(reader["ModifiedByLastName"].ToString());

                        // Security answers come back decrypted. They are written by
                        // UserSecurityDetailsUpdate and UserSecurityAnswersUpdate through
                        // EncryptUserData, so the pair must stay matched.
                        user.UserSecurityAnswer1 = DecryptUserData(reader["UserSecurityAnswer1"].ToString());
                        user.UserSecurityAnswer2 = DecryptUserData(reader["UserSecurityAnswer2"].ToString());
                        user.UserSecurityAnswer3 = DecryptUserData(reader["UserSecurityAnswer3"].ToString());


                        // LastVerifiedDate is optional and is left at the User default when NULL.
                        if (reader["LastVerifiedDate"] != null && reader["LastVerifiedDate"] != DBNull.Value)
                        {
                            user.LastVerifiedDate = (DateTime)reader["LastVerifiedDate"];
                        }

                        user.IsRestrictCytebexFeedsOnly = (bool)reader["IsRestrictCytebexFeedsOnly"];
                        user.SalutationDescription = reader["SalutationDescription"].ToString();
                        user.IsEnableInternetAccess = (bool)reader["IsEnableInternetAccess"];
                        // The e-signature password is read as stored, with no decrypt call.
                        // UserSignaturePasswordSave sends it without an encrypt call, and
                        // UserVerifySignaturePassword compares against it the same way.
                        user.EsignaturePassword = reader["EsignaturePassword"].ToString();

                        // Both submitted-date columns are optional and are set only when present.
                        if (reader["LasteSignSubmittedDate"] != null && reader["LasteSignSubmittedDate"] != DBNull.Value)
                        {
                            user.LasteSignSubmittedDate = (DateTime)reader["LasteSignSubmittedDate"];
                        }

                        if (reader["LastLoginSubmittedDate"] != null && reader["LastLoginSubmittedDate"] != DBNull.Value)
                        {
                            user.LastLoginSubmittedDate = (DateTime)reader["LastLoginSubmittedDate"];
                        }
                    }
                }
            }
            // Returns the populated User, or null for an empty id or no row.
            return user;
        }


        /// <summary>
        /// Returns a User that carries only the two signature fields. Unlike UserGet it never
        /// returns null: an empty userId gives a new User whose signature fields are left at their
        /// defaults, without any database call.
        /// </summary>
        public static User UserGetSiganture(string userId)
        {
            User user = new User();
            if (!String.IsNullOrEmpty(userId))
            {

                //Check whether the user has a signature stamp image
                if (Convert.ToInt16(UserSignatureStampImageCheck(userId)) == 1)
                {
                    // This is the same check-then-load sequence as in UserGet. The check call
                    // decides whether the second call, which fetches the bytes, is made at all.
                    user.HasSignatureStampImage = true;
                    user.SignatureImageArray = UserGetSignatureStampImage(userId);
                }
                else
                {
                    user.HasSignatureStampImage = false;
                    // The array is cleared explicitly, so a caller can use HasSignatureStampImage
                    // and a null array interchangeably.
                    user.SignatureImageArray = null;
                }
            }

            return user;
        }

        /// <summary>
        /// Returns the decrypted email address for one user, or "" for an empty userId without a
        /// database call.
        /// </summary>
        public static string UserGetEmailAddress(string userId)
        {
            if (!String.IsNullOrEmpty(userId))
            {

                Database database = DatabaseFactory.CreateDatabase();
                string storedProcName = "UserGetEmailAddress";
                DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
                int timeoutDuration = 0;
                timeoutDuration = UtilityHelper.SetCommandTimeout;
                if (timeoutDuration != 0)
                {
                    storedProcCommand.CommandTimeout = timeoutDuration;
                }
                database.AddInParameter(storedProcCommand, "@userId", DbType.String, userId);

                // ExecuteScalar returns the first column of the first row. A NULL column arrives
                // as DBNull, whose ToString is "", and that empty text is what DecryptUserData
                // receives.
                return DecryptUserData(database.ExecuteScalar(storedProcCommand).ToString());
            }

            return "";
        }

        /// <summary>
        /// This method is use to search user
        /// </summary>
        /// <param name="userSearch">The search criteria</param>
        /// <returns>The matching users keyed by user id</returns>
        public static Dictionary<string, User> UserSearch(UserSearch userSearch)
        {
            // Results are keyed by UserId, so callers can look a user up directly. An empty
            // dictionary means no match.
            Dictionary<string, User> users = new Dictionary<string, User>();

            Database database = DatabaseFactory.CreateDatabase();
            // The log line is written only when EnableMessageLogging is "1". It is written before
            // the procedure runs, so it also appears when the call then fails.
            LogAPIMessagesToFile("before UserSearch SP call");
            string storedProcName = "UserSearch";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            // Each criterion is sent only when set: strings when non-empty, and nullable flags and
            // numbers when they have a value. An unset criterion becomes an absent parameter
            // rather than a NULL one, so the procedure's own default applies.
            if (!String.IsNullOrEmpty(userSearch.LoggedUserId))
            {
                database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, userSearch.LoggedUserId);
            }

            if (!String.IsNullOrEmpty(userSearch.UserId))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userSearch.UserId);
            }

            if (!String.IsNullOrEmpty(userSearch.HospitalId))
            {
                database.AddInParameter(storedProcCommand, "@HospitalId", DbType.String, userSearch.HospitalId);
            }

            if (!String.IsNullOrEmpty(userSearch.ContractId))
            {
                database.AddInParameter(storedProcCommand, "@ContractId", DbType.String, userSearch.ContractId);
            }

            if (!String.IsNullOrEmpty(userSearch.Username))
            {
                // The username filter is lowercased and encrypted in the same way as in
                // UserCreate, so the procedure compares it with the stored form.
                database.AddInParameter(storedProcCommand, "@Username", DbType.String, EncryptUserData(userSearch.Username.ToLower()));
            }

            if (!String.IsNullOrEmpty(userSearch.EmailAddress))
            {
                database.AddInParameter(storedProcCommand, "@EmailAddress", DbType.String, userSearch.EmailAddress);
            }

            if (!String.IsNullOrEmpty(userSearch.RoleId))
            {
                database.AddInParameter(storedProcCommand, "@RoleId", DbType.String, userSearch.RoleId);
            }

            if (!String.IsNullOrEmpty(userSearch.TrustId))
            {
                database.AddInParameter(storedProcCommand, "@TrustId", DbType.String, userSearch.TrustId);
            }

            if (!String.IsNullOrEmpty(userSearch.ExcludeUserId))
            {
                database.AddInParameter(storedProcCommand, "@ExcludeUserId", DbType.String, userSearch.ExcludeUserId);
            }

            // The nullable flag gives three states: null sends nothing and does not filter, false
            // sends 0 and true sends 1. Passing false is therefore a real filter, not the same as
            // omitting it.
            if (userSearch.IsAccountLocked != null)
            {
                database.AddInParameter(storedProcCommand, "@IsAccountLocked", DbType.Boolean, userSearch.IsAccountLocked);
            }

            if (userSearch.IsRegistrationComplete != null)
            {
                database.AddInParameter(storedProcCommand, "@IsRegistrationComplete", DbType.Boolean, userSearch.IsRegistrationComplete);
            }

            if (userSearch.IsReceiveNurseFormAlert != null)
            {
                database.AddInParameter(storedProcCommand, "@IsReceiveNurseFormAlert", DbType.Boolean, userSearch.IsReceiveNurseFormAlert);
            }

            if (userSearch.IsHasCrmReference != null)
            {
                database.AddInParameter(storedProcCommand, "@IsHasCrmReference", DbType.Boolean, userSearch.IsHasCrmReference);
            }

            if (!String.IsNullOrEmpty(userSearch.UserSubmissionStatusId))
            {
                database.AddInParameter(storedProcCommand, "@UserSubmissionStatusId", DbType.String, userSearch.UserSubmissionStatusId);
            }

            // The numeric criteria are sent as Int32 only when they have a value. A value of 0 is
            // a real value and is sent; only null leaves the parameter out.
            if (userSearch.DateSubmittedFromDaysAdd != null)
            {
                database.AddInParameter(storedProcCommand, "@DateSubmittedFromDaysAdd", DbType.Int32, userSearch.DateSubmittedFromDaysAdd);
            }

            if (userSearch.DateSubmittedToDaysAdd != null)
            {
                database.AddInParameter(storedProcCommand, "@DateSubmittedToDaysAdd", DbType.Int32, userSearch.DateSubmittedToDaysAdd);
            }

            if (userSearch.DateLastUpdatedInSeconds != null)
            {
                database.AddInParameter(storedProcCommand, "@DateLastUpdatedInSeconds", DbType.Int32, userSearch.DateLastUpdatedInSeconds);
            }

            // Every row becomes a new User. The reader is read to the end before the dictionary is
            // returned.
            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    User user = new User();

                    // The list mapping reads fewer columns than UserGet. Fields it does not read,
                    // such as notification flags and signature data, keep the User defaults.
                    user.CrmReference = reader["CrmReference"].ToString().ToLower();
                    user.ContractId = reader["ContractId"].ToString();
                    user.ContractName = reader["ContractName"].ToString();
                    user.HospitalId = reader["HospitalId"].ToString();
                    user.HospitalName = reader["HospitalName"].ToString();
                    user.TrustId = reader["TrustId"].ToString();
                    user.TrustName = reader["TrustName"].ToString();
                    user.EmailAddress = DecryptUserData(reader["EmailAddress"].ToString());
                    user.FirstName = DecryptUserData(reader["FirstName"].ToString());
                    user.JobTitleDescription = reader["JobTitleDescription"].ToString();
                    user.JobTitleId = reader["JobTitleId"].ToString();
                    user.JobTitleShortCode = reader["JobTitleShortCode"].ToString();
                    user.LastName = DecryptUserData(reader["LastName"].ToString());
                    user.MobileNumber = DecryptUserData(reader["MobileNumber"].ToString());
                    user.RoleDescription = reader["RoleDescription"].ToString();
                    user.RoleId = reader["RoleId"].ToString();
                    user.TelephoneExtension = DecryptUserData(reader["TelephoneExtension"].ToString());
                    user.TelephoneNumber = DecryptUserData(reader["TelephoneNumber"].ToString());
                    user.UserId = reader["UserId"].ToString();
                    user.Username = DecryptUserData(reader["Username"].ToString());
                    user.ActiveStatusDescription = reader["ActiveStatusDescription"].ToString();
                    user.ActiveStatusId = reader["ActiveStatusId"].ToString();
                    // As in UserGet, these bool casts need non-NULL columns, or
                    // InvalidCastException ends the whole search.
                    user.IsAccountLocked = (bool)reader["IsAccountLocked"];
                    user.IsPasswordChangeRequired = (bool)reader["IsPasswordChangeRequired"];
                    user.IsRegistrationComplete = (bool)reader["IsRegistrationComplete"];
                    user.Department = DecryptUserData(reader["Department"].ToString());
                    user.SalutationId = reader["SalutationId"].ToString();
                    user.SalutationDescription = reader["SalutationDescription"].ToString();
                    user.MiddleName = DecryptUserData(reader["MiddleName"].ToString());

                    user.UserSubmissionStatusId = reader["UserSubmissionStatusId"].ToString();

                    // Only the four optional date columns are checked for NULL here; the search
                    // row carries no created or modified dates.
                    if (reader["DateCurrentLoggedIn"] != null && reader["DateCurrentLoggedIn"] != DBNull.Value)
                    {
                        user.DateCurrentLoggedIn = (DateTime)reader["DateCurrentLoggedIn"];
                    }

                    if (reader["DateLastLocked"] != null && reader["DateLastLocked"] != DBNull.Value)
                    {
                        user.DateLastLocked = (DateTime)reader["DateLastLocked"];
                    }

                    if (reader["DateLastLoggedIn"] != null && reader["DateLastLoggedIn"] != DBNull.Value)
                    {
                        user.DateLastLoggedIn = (DateTime)reader["DateLastLoggedIn"];
                    }

                    if (reader["UserSubmissionDateTimeIssued"] != null && reader["UserSubmissionDateTimeIssued"] != DBNull.Value)
                    {
                        user.UserSubmissionDateTimeIssued = (DateTime)reader["UserSubmissionDateTimeIssued"];
                    }

                    user.IsEnableAutoSave = (bool)reader["IsEnableAutoSave"];
                    user.IsEnableCloseWindowOnLogOff = (bool)reader["IsEnableCloseWindowOnLogOff"];
                    user.IsEnableFullScreen = (bool)reader["IsEnableFullScreen"];
                    user.IsEnableQuickTip = (bool)reader["IsEnableQuickTip"];
                    user.IsEnableStickySearch = (bool)reader["IsEnableStickySearch"];
                    user.IsReceiveNurseFormAlert = (bool)reader["IsReceiveNurseFormAlert"];

                    // IsIncludeSecurity is a nullable bool. Null and false both skip this block,
                    // so the security columns are read only when it is true, and a result set
                    // without them works in the other two cases.
                    if (userSearch.IsIncludeSecurity != null)
                    {
                        if ((bool)userSearch.IsIncludeSecurity)
                        {
                            // The answers are decrypted with the same helper that
                            // UserSecurityDetailsUpdate and UserSecurityAnswersUpdate pair with
                            // EncryptUserData.
                            user.UserSecurityAnswer1 = DecryptUserData(reader["UserSecurityAnswer1"].ToString());
                            user.UserSecurityAnswer2 = DecryptUserData(reader["UserSecurityAnswer2"].ToString());
                            user.UserSecurityAnswer3 = DecryptUserData(reader["UserSecurityAnswer3"].ToString());

                            // Question ids are stored and read in plain form; only the answers are
                            // encrypted.
                            user.UserSecurityQuestionId1 = reader["UserSecurityQuestionId1"].ToString();
                            user.UserSecurityQuestionId2 = reader["UserSecurityQuestionId2"].ToString();
                            user.UserSecurityQuestionId3 = reader["UserSecurityQuestionId3"].ToString();
                        }
                    }

                    // Here IndividualEmailAddress is decrypted unconditionally, so a NULL column
                    // reaches DecryptUserData as "". UserGet skips the call instead.
                    user.IndividualEmailAddress = DecryptUserData(reader["IndividualEmailAddress"].ToString());

                    // Dictionary.Add throws ArgumentException when a key is already present. If
                    // the procedure returns the same UserId on two rows, the search throws and
                    // returns nothing.
                    users.Add(user.UserId, user);
                }
            }

            return users;
        }

        /// <summary>
        /// Takes the same criteria object and the same row mapping as UserSearch, but runs a
        /// different procedure. It writes no log line and does not read IndividualEmailAddress.
        /// </summary>
        public static Dictionary<string, User> UserTrustBasedHcpNamesGet(UserSearch userSearch)
        {
            Dictionary<string, User> users = new Dictionary<string, User>();

            Database database = DatabaseFactory.CreateDatabase();
            // Apart from the procedure name, the parameters built below match UserSearch one for
            // one, so a new criterion added to one method is not seen by the other.
            string storedProcName = "UserTrustBasedHcpNamesGet";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            if (!String.IsNullOrEmpty(userSearch.LoggedUserId))
            {
                database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, userSearch.LoggedUserId);
            }

            if (!String.IsNullOrEmpty(userSearch.UserId))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userSearch.UserId);
            }

            if (!String.IsNullOrEmpty(userSearch.HospitalId))
            {
                database.AddInParameter(storedProcCommand, "@HospitalId", DbType.String, userSearch.HospitalId);
            }

            if (!String.IsNullOrEmpty(userSearch.ContractId))
            {
                database.AddInParameter(storedProcCommand, "@ContractId", DbType.String, userSearch.ContractId);
            }

            if (!String.IsNullOrEmpty(userSearch.Username))
            {
                // The username filter is prepared exactly as in UserSearch: lowercased, then
                // encrypted.
                database.AddInParameter(storedProcCommand, "@Username", DbType.String, EncryptUserData(userSearch.Username.ToLower()));
            }

            if (!String.IsNullOrEmpty(userSearch.EmailAddress))
            {
                database.AddInParameter(storedProcCommand, "@EmailAddress", DbType.String, userSearch.EmailAddress);
            }

            if (!String.IsNullOrEmpty(userSearch.RoleId))
            {
                database.AddInParameter(storedProcCommand, "@RoleId", DbType.String, userSearch.RoleId);
            }

            if (!String.IsNullOrEmpty(userSearch.TrustId))
            {
                database.AddInParameter(storedProcCommand, "@TrustId", DbType.String, userSearch.TrustId);
            }

            if (!String.IsNullOrEmpty(userSearch.ExcludeUserId))
            {
                database.AddInParameter(storedProcCommand, "@ExcludeUserId", DbType.String, userSearch.ExcludeUserId);
            }

            if (userSearch.IsAccountLocked != null)
            {
                database.AddInParameter(storedProcCommand, "@IsAccountLocked", DbType.Boolean, userSearch.IsAccountLocked);
            }

            if (userSearch.IsRegistrationComplete != null)
            {
                database.AddInParameter(storedProcCommand, "@IsRegistrationComplete", DbType.Boolean, userSearch.IsRegistrationComplete);
            }

            if (userSearch.IsReceiveNurseFormAlert != null)
            {
                database.AddInParameter(storedProcCommand, "@IsReceiveNurseFormAlert", DbType.Boolean, userSearch.IsReceiveNurseFormAlert);
            }

            if (userSearch.IsHasCrmReference != null)
            {
                database.AddInParameter(storedProcCommand, "@IsHasCrmReference", DbType.Boolean, userSearch.IsHasCrmReference);
            }

            if (!String.IsNullOrEmpty(userSearch.UserSubmissionStatusId))
            {
                database.AddInParameter(storedProcCommand, "@UserSubmissionStatusId", DbType.String, userSearch.UserSubmissionStatusId);
            }

            if (userSearch.DateSubmittedFromDaysAdd != null)
            {
                database.AddInParameter(storedProcCommand, "@DateSubmittedFromDaysAdd", DbType.Int32, userSearch.DateSubmittedFromDaysAdd);
            }

            if (userSearch.DateSubmittedToDaysAdd != null)
            {
                database.AddInParameter(storedProcCommand, "@DateSubmittedToDaysAdd", DbType.Int32, userSearch.DateSubmittedToDaysAdd);
            }

            if (userSearch.DateLastUpdatedInSeconds != null)
            {
                database.AddInParameter(storedProcCommand, "@DateLastUpdatedInSeconds", DbType.Int32, userSearch.DateLastUpdatedInSeconds);
            }

            // Rows are mapped as in UserSearch; a NULL in any of the cast bool columns throws
            // InvalidCastException.
            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    User user = new User();

                    user.CrmReference = reader["CrmReference"].ToString().ToLower();
                    user.ContractId = reader["ContractId"].ToString();
                    user.ContractName = reader["ContractName"].ToString();
                    user.HospitalId = reader["HospitalId"].ToString();
                    user.HospitalName = reader["HospitalName"].ToString();
                    user.TrustId = reader["TrustId"].ToString();
                    user.TrustName = reader["TrustName"].ToString();
                    user.EmailAddress = DecryptUserData(reader["EmailAddress"].ToString());
                    user.FirstName = DecryptUserData(reader["FirstName"].ToString());
                    user.JobTitleDescription = reader["JobTitleDescription"].ToString();
                    user.JobTitleId = reader["JobTitleId"].ToString();
                    user.JobTitleShortCode = reader["JobTitleShortCode"].ToString();
                    user.LastName = DecryptUserData(reader["LastName"].ToString());
                    user.MobileNumber = DecryptUserData(reader["MobileNumber"].ToString());
                    user.RoleDescription = reader["RoleDescription"].ToString();
                    user.RoleId = reader["RoleId"].ToString();
                    user.TelephoneExtension = DecryptUserData(reader["TelephoneExtension"].ToString());
                    user.TelephoneNumber = DecryptUserData(reader["TelephoneNumber"].ToString());
                    user.UserId = reader["UserId"].ToString();
                    user.Username = DecryptUserData(reader["Username"].ToString());
                    user.ActiveStatusDescription = reader["ActiveStatusDescription"].ToString();
                    user.ActiveStatusId = reader["ActiveStatusId"].ToString();
                    user.IsAccountLocked = (bool)reader["IsAccountLocked"];
                    user.IsPasswordChangeRequired = (bool)reader["IsPasswordChangeRequired"];
                    user.IsRegistrationComplete = (bool)reader["IsRegistrationComplete"];
                    user.Department = DecryptUserData(reader["Department"].ToString());
                    user.SalutationId = reader["SalutationId"].ToString();
                    user.SalutationDescription = reader["SalutationDescription"].ToString();
                    user.MiddleName = DecryptUserData(reader["MiddleName"].ToString());

                    user.UserSubmissionStatusId = reader["UserSubmissionStatusId"].ToString();

                    if (reader["DateCurrentLoggedIn"] != null && reader["DateCurrentLoggedIn"] != DBNull.Value)
                    {
                        user.DateCurrentLoggedIn = (DateTime)reader["DateCurrentLoggedIn"];
                    }

                    if (reader["DateLastLocked"] != null && reader["DateLastLocked"] != DBNull.Value)
                    {
                        user.DateLastLocked = (DateTime)reader["DateLastLocked"];
                    }

                    if (reader["DateLastLoggedIn"] != null && reader["DateLastLoggedIn"] != DBNull.Value)
                    {
                        user.DateLastLoggedIn = (DateTime)reader["DateLastLoggedIn"];
                    }

                    if (reader["UserSubmissionDateTimeIssued"] != null && reader["UserSubmissionDateTimeIssued"] != DBNull.Value)
                    {
                        user.UserSubmissionDateTimeIssued = (DateTime)reader["UserSubmissionDateTimeIssued"];
                    }

                    user.IsEnableAutoSave = (bool)reader["IsEnableAutoSave"];
                    user.IsEnableCloseWindowOnLogOff = (bool)reader["IsEnableCloseWindowOnLogOff"];
                    user.IsEnableFullScreen = (bool)reader["IsEnableFullScreen"];
                    user.IsEnableQuickTip = (bool)reader["IsEnableQuickTip"];
                    user.IsEnableStickySearch = (bool)reader["IsEnableStickySearch"];
                    user.IsReceiveNurseFormAlert = (bool)reader["IsReceiveNurseFormAlert"];

                    // The security fields follow the same three-state rule as in UserSearch: only
                    // true reads them.
                    if (userSearch.IsIncludeSecurity != null)
                    {
                        if ((bool)userSearch.IsIncludeSecurity)
                        {
                            user.UserSecurityAnswer1 = DecryptUserData(reader["UserSecurityAnswer1"].ToString());
                            user.UserSecurityAnswer2 = DecryptUserData(reader["UserSecurityAnswer2"].ToString());
                            user.UserSecurityAnswer3 = DecryptUserData(reader["UserSecurityAnswer3"].ToString());

                            user.UserSecurityQuestionId1 = reader["UserSecurityQuestionId1"].ToString();
                            user.UserSecurityQuestionId2 = reader["UserSecurityQuestionId2"].ToString();
                            user.UserSecurityQuestionId3 = reader["UserSecurityQuestionId3"].ToString();
                        }
                    }

                    // The result is keyed by UserId, so a UserId repeated across rows throws
                    // ArgumentException, as in UserSearch.
                    users.Add(user.UserId, user);
                }
            }

            return users;
        }
        public static ResponseCode UserCreate(User user, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserCreate";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            // SalutationId is always sent, even when empty. HospitalId, ContractId, TrustId and
            // ActiveStatusId below are sent only when non-empty.
            database.AddInParameter(storedProcCommand, "@SalutationId", DbType.String, user.SalutationId);

            if (!String.IsNullOrEmpty(user.HospitalId))
            {
                database.AddInParameter(storedProcCommand, "@HospitalId", DbType.String, user.HospitalId);
            }

            if (!String.IsNullOrEmpty(user.ContractId))
            {
                database.AddInParameter(storedProcCommand, "@ContractId", DbType.String, user.ContractId);
            }

            if (!String.IsNullOrEmpty(user.TrustId))
            {
                database.AddInParameter(storedProcCommand, "@TrustId", DbType.String, user.TrustId);
            }

            if (!String.IsNullOrEmpty(user.ActiveStatusId))
            {
                database.AddInParameter(storedProcCommand, "@ActiveStatusId", DbType.String, user.ActiveStatusId);
            }

            // ToLower is called on EmailAddress and, further down, on Username. Both must
            // therefore be non-null, or NullReferenceException is thrown before any database work.
            // The email is lowercased before encryption, as in UserSave and
            // UserDetailsVerifictionSave.
            database.AddInParameter(storedProcCommand, "@EmailAddress", DbType.String, EncryptUserData(user.EmailAddress.ToLower()));
            database.AddInParameter(storedProcCommand, "@FirstName", DbType.String, EncryptUserData(user.FirstName));

            if (!String.IsNullOrEmpty(user.JobTitleId))
            {
                database.AddInParameter(storedProcCommand, "@JobTitleId", DbType.String, user.JobTitleId);
            }

            // The optional personal text fields are always sent through EncryptUserData, even when
            // empty. Only the id fields are left out when empty.
            database.AddInParameter(storedProcCommand, "@MiddleName", DbType.String, EncryptUserData(user.MiddleName));

            database.AddInParameter(storedProcCommand, "@LastName", DbType.String, EncryptUserData(user.LastName));
            database.AddInParameter(storedProcCommand, "@RoleId", DbType.String, user.RoleId);
            // The security token is sent in the case the caller gives. UserGet lowercases it when
            // reading back.
            database.AddInParameter(storedProcCommand, "@SecurityToken", DbType.String, user.SecurityToken);

            database.AddInParameter(storedProcCommand, "@TelephoneExtension", DbType.String, EncryptUserData(user.TelephoneExtension));
            database.AddInParameter(storedProcCommand, "@TelephoneNumber", DbType.String, EncryptUserData(user.TelephoneNumber));
            database.AddInParameter(storedProcCommand, "@MobileNumber", DbType.String, EncryptUserData(user.MobileNumber));
            database.AddInParameter(storedProcCommand, "@Department", DbType.String, EncryptUserData(user.Department));

            // The address flag and the address lines are sent together, so the procedure gets all
            // address fields in one call whatever the flag's value.
            database.AddInParameter(storedProcCommand, "@IsAddressDifferentAsDU", DbType.Boolean, user.IsAddressDifferentAsDU);
            database.AddInParameter(storedProcCommand, "@AddressLine1", DbType.String, EncryptUserData(user.AddressLine1));
            database.AddInParameter(storedProcCommand, "@AddressLine2", DbType.String, EncryptUserData(user.AddressLine2));
            database.AddInParameter(storedProcCommand, "@AddressLine3", DbType.String, EncryptUserData(user.AddressLine3));
            database.AddInParameter(storedProcCommand, "@AddressPostcode", DbType.String, EncryptUserData(user.AddressPostcode));
            database.AddInParameter(storedProcCommand, "@AddressTown", DbType.String, EncryptUserData(user.AddressTown));

            if (!String.IsNullOrEmpty(user.AddressCountryId))
            {
                database.AddInParameter(storedProcCommand, "@AddressCountryId", DbType.String, user.AddressCountryId);
            }

            // The preference flags are non-nullable on the entity, so they are always sent; a new
            // User's defaults are what the procedure stores if the caller sets none.
            database.AddInParameter(storedProcCommand, "@IsEnableAutoSave", DbType.Boolean, user.IsEnableAutoSave);
            database.AddInParameter(storedProcCommand, "@IsEnableCloseWindowOnLogOff", DbType.Boolean, user.IsEnableCloseWindowOnLogOff);
            database.AddInParameter(storedProcCommand, "@IsEnableFullScreen", DbType.Boolean, user.IsEnableFullScreen);
            database.AddInParameter(storedProcCommand, "@IsEnableQuickTip", DbType.Boolean, user.IsEnableQuickTip);
            database.AddInParameter(storedProcCommand, "@IsEnableStickySearch", DbType.Boolean, user.IsEnableStickySearch);
            database.AddInParameter(storedProcCommand, "@IsReceiveNurseFormAlert", DbType.Boolean, user.IsReceiveNurseFormAlert);

            database.AddInParameter(storedProcCommand, "@IsHasPSSFAdminAccess", DbType.Boolean, user.IsHasPSSFAdminAccess);
            // The username is lowercased before encryption. UserSearchUserId, UserSearch,
            // UsernameChange and UserAuthenticate prepare it the same way, and matching depends on
            // that.
            database.AddInParameter(storedProcCommand, "@Username", DbType.String, EncryptUserData(user.Username.ToLower()));

            // The acting user's id is recorded with the new row and is never replaced by the new
            // user's own id.
            database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, userId);

            if (!String.IsNullOrEmpty(user.IndividualEmailAddress))
            {
                // IndividualEmailAddress is optional. When it is present, it is lowercased and
                // then encrypted, like the main address.
                database.AddInParameter(storedProcCommand, "@IndividualEmailAddress", DbType.String, EncryptUserData(user.IndividualEmailAddress.ToLower()));
            }

            database.AddInParameter(storedProcCommand, "@IsRestrictCytebexFeedsOnly", DbType.Boolean, user.IsRestrictCytebexFeedsOnly);
            database.AddInParameter(storedProcCommand, "@IsEnableInternetAccess", DbType.Boolean, user.IsEnableInternetAccess);

            // ExecuteReader is used although this is a write, because the procedure answers with a
            // row that carries ResponseCode and the new UserId.
            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                if (reader.Read())
                {
                    // Success is success. Any other code is passed through, and Unknown means the
                    // procedure returned no row.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // The caller's User object is changed here: UserId takes the new id. This
                        // must come before the image save, which needs that id.
                        user.UserId = reader["UserId"].ToString();

                        if (user.SignatureImageArray != null && !String.IsNullOrEmpty(user.UserId))
                        {
                            // The image is saved with UserSignatureImageModify as a second,
                            // separate call after the user is created. An exception from it
                            // reaches the caller even though the create has already succeeded.
                            SaveUserSignatureImage(user.SignatureImageArray, user.UserId);
                        }
                        return ResponseCode.Success;
                    }
                    else
                    {
                        // The code is parsed again from the same column. A numeric code that no
                        // member names, such as "999", still parses and is returned as
                        // (ResponseCode)999.
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    // Unknown means the procedure returned no row.
                    return ResponseCode.Unknown;
                }
            }
        }

        /// <summary>
        /// Updates the user identified by user.UserId with the same personal fields as UserCreate,
        /// plus status, lock, notification and display settings. On Success it writes the returned
        /// UserId back and saves a signature image when the User carries one.
        /// </summary>
        public static ResponseCode UserSave(User user, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserSave";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            if (!String.IsNullOrEmpty(user.HospitalId))
            {
                database.AddInParameter(storedProcCommand, "@HospitalId", DbType.String, user.HospitalId);
            }

            if (!String.IsNullOrEmpty(user.ContractId))
            {
                database.AddInParameter(storedProcCommand, "@ContractId", DbType.String, user.ContractId);
            }

            if (!String.IsNullOrEmpty(user.TrustId))
            {
                database.AddInParameter(storedProcCommand, "@TrustId", DbType.String, user.TrustId);
            }

            // UserSubmissionStatusId is sent only when set, so an update that leaves it empty does
            // not send it.
            if (!String.IsNullOrEmpty(user.UserSubmissionStatusId))
            {
                database.AddInParameter(storedProcCommand, "@UserSubmissionStatusId", DbType.String, user.UserSubmissionStatusId);
            }

            database.AddInParameter(storedProcCommand, "@SalutationId", DbType.String, user.SalutationId);
            // UserId is always sent and identifies the row to update; an empty value reaches the
            // procedure as an empty string.
            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, user.UserId);
            database.AddInParameter(storedProcCommand, "@EmailAddress", DbType.String, EncryptUserData(user.EmailAddress.ToLower()));
            database.AddInParameter(storedProcCommand, "@FirstName", DbType.String, EncryptUserData(user.FirstName));

            database.AddInParameter(storedProcCommand, "@MiddleName", DbType.String, EncryptUserData(user.MiddleName));

            if (!String.IsNullOrEmpty(user.JobTitleId))
            {
                database.AddInParameter(storedProcCommand, "@JobTitleId", DbType.String, user.JobTitleId);
            }
            database.AddInParameter(storedProcCommand, "@LastName", DbType.String, EncryptUserData(user.LastName));
            database.AddInParameter(storedProcCommand, "@RoleId", DbType.String, user.RoleId);
            // ActiveStatusId is always sent here, although UserCreate sends it only when
            // non-empty.
            database.AddInParameter(storedProcCommand, "@ActiveStatusId", DbType.String, user.ActiveStatusId);

            // The token is sent only when non-empty, so an update from a User with no token does
            // not send one.
            if (!String.IsNullOrEmpty(user.SecurityToken))
            {
                database.AddInParameter(storedProcCommand, "@SecurityToken", DbType.String, user.SecurityToken);
            }

            database.AddInParameter(storedProcCommand, "@TelephoneExtension", DbType.String, EncryptUserData(user.TelephoneExtension));
            database.AddInParameter(storedProcCommand, "@TelephoneNumber", DbType.String, EncryptUserData(user.TelephoneNumber));
            database.AddInParameter(storedProcCommand, "@MobileNumber", DbType.String, EncryptUserData(user.MobileNumber));

            database.AddInParameter(storedProcCommand, "@IsAddressDifferentAsDU", DbType.Boolean, user.IsAddressDifferentAsDU);
            database.AddInParameter(storedProcCommand, "@AddressLine1", DbType.String, EncryptUserData(user.AddressLine1));
            database.AddInParameter(storedProcCommand, "@AddressLine2", DbType.String, EncryptUserData(user.AddressLine2));
            database.AddInParameter(storedProcCommand, "@AddressLine3", DbType.String, EncryptUserData(user.AddressLine3));
            database.AddInParameter(storedProcCommand, "@AddressPostcode", DbType.String, EncryptUserData(user.AddressPostcode));
            database.AddInParameter(storedProcCommand, "@AddressTown", DbType.String, EncryptUserData(user.AddressTown));

            if (!String.IsNullOrEmpty(user.AddressCountryId))
            {
                database.AddInParameter(storedProcCommand, "@AddressCountryId", DbType.String, user.AddressCountryId);
            }

            // Department is added after the address fields here, but the order does not matter
            // because parameters are bound by name.
            database.AddInParameter(storedProcCommand, "@Department", DbType.String, EncryptUserData(user.Department));

            database.AddInParameter(storedProcCommand, "@IsEnableAutoSave", DbType.Boolean, user.IsEnableAutoSave);
            database.AddInParameter(storedProcCommand, "@IsEnableCloseWindowOnLogOff", DbType.Boolean, user.IsEnableCloseWindowOnLogOff);
            database.AddInParameter(storedProcCommand, "@IsEnableFullScreen", DbType.Boolean, user.IsEnableFullScreen);
            database.AddInParameter(storedProcCommand, "@IsEnableQuickTip", DbType.Boolean, user.IsEnableQuickTip);
            database.AddInParameter(storedProcCommand, "@IsEnableStickySearch", DbType.Boolean, user.IsEnableStickySearch);

            // When no acting id is given, the user is recorded as the actor on their own record.
            // An empty userId with user.UserId "42" sends "42" as @LoggedUserId.
            if (!String.IsNullOrEmpty(userId))
            {
                database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, userId);
            }
            else
            {
                database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, user.UserId);
            }

            // Lock and password-change flags are written on every save, so a caller must load the
            // current values first or risk overwriting them with User defaults.
            database.AddInParameter(storedProcCommand, "@IsAccountLocked", DbType.Boolean, user.IsAccountLocked);
            database.AddInParameter(storedProcCommand, "@IsPasswordChangeRequired", DbType.Boolean, user.IsPasswordChangeRequired);
            database.AddInParameter(storedProcCommand, "@IsReceiveNurseFormAlert", DbType.Boolean, user.IsReceiveNurseFormAlert);

            // The four notification flags are read by UserGet and UserAuthenticate, and are saved
            // here and nowhere else in this class.
            database.AddInParameter(storedProcCommand, "@IsNotifyAcknowledged", DbType.Boolean, user.IsNotifyAcknowledged);
            database.AddInParameter(storedProcCommand, "@IsNotifyBooked", DbType.Boolean, user.IsNotifyBooked);
            database.AddInParameter(storedProcCommand, "@IsNotifyCompleted", DbType.Boolean, user.IsNotifyCompleted);
            database.AddInParameter(storedProcCommand, "@IsNotifyCancelled", DbType.Boolean, user.IsNotifyCancelled);

            // Each default display filter is sent only when non-empty. An empty value is not sent.
            if (!String.IsNullOrEmpty(user.DefaultDisplayFilterHcpId))
            {
                database.AddInParameter(storedProcCommand, "@DefaultDisplayFilterHcpId", DbType.String, user.DefaultDisplayFilterHcpId);
            }

            if (!String.IsNullOrEmpty(user.DefaultDisplayFilterPatientStatusId))
            {
                database.AddInParameter(storedProcCommand, "@DefaultDisplayFilterPatientStatusId", DbType.String, user.DefaultDisplayFilterPatientStatusId);
            }

            if (!String.IsNullOrEmpty(user.DefaultDisplayFilterPatientSubmissionStatusId))
            {
                database.AddInParameter(storedProcCommand, "@DefaultDisplayFilterPatientSubmissionStatusId", DbType.String, user.DefaultDisplayFilterPatientSubmissionStatusId);
            }

            if (!String.IsNullOrEmpty(user.DefaultDisplayFilterTrustId))
            {
                database.AddInParameter(storedProcCommand, "@DefaultDisplayFilterTrustId", DbType.String, user.DefaultDisplayFilterTrustId);
            }

            // DefaultDisplayPatientPerView is always sent, unlike the other display defaults
            // around it.
            database.AddInParameter(storedProcCommand, "@DefaultDisplayPatientPerView", DbType.String, user.DefaultDisplayPatientPerView);

            // The nullable length is sent as Int32 only when it has a value. 0 counts as a value
            // and is sent.
            if (user.DefaultDisplayFavouriteListLenth != null)
            {
                database.AddInParameter(storedProcCommand, "@DefaultDisplayFavouriteListLenth", DbType.Int32, user.DefaultDisplayFavouriteListLenth);
            }

            if (!String.IsNullOrEmpty(user.DefaultDisplaySortColumn))
            {
                database.AddInParameter(storedProcCommand, "@DefaultDisplaySortColumn", DbType.String, user.DefaultDisplaySortColumn);
            }

            database.AddInParameter(storedProcCommand, "@IsHasPSSFAdminAccess", DbType.Boolean, user.IsHasPSSFAdminAccess);

            if (!String.IsNullOrEmpty(user.DefaultDisplayAdultPaediatric))
            {
                database.AddInParameter(storedProcCommand, "@DefaultDisplayAdultPaediatric", DbType.String, user.DefaultDisplayAdultPaediatric);
            }

            if (!String.IsNullOrEmpty(user.IndividualEmailAddress))
            {
                database.AddInParameter(storedProcCommand, "@IndividualEmailAddress", DbType.String, EncryptUserData(user.IndividualEmailAddress.ToLower()));
            }

            database.AddInParameter(storedProcCommand, "@IsRestrictCytebexFeedsOnly", DbType.Boolean, user.IsRestrictCytebexFeedsOnly);
            database.AddInParameter(storedProcCommand, "@IsEnableInternetAccess", DbType.Boolean, user.IsEnableInternetAccess);

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                if (reader.Read())
                {
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // UserId is read back from the row and assigned again, so the object holds
                        // exactly what the procedure returned.
                        user.UserId = reader["UserId"].ToString();

                        if (user.SignatureImageArray != null && !String.IsNullOrEmpty(user.UserId))
                        {
                            // Any non-null image array is saved again. A User loaded by UserGet
                            // with an image resends the same bytes on every successful save.
                            SaveUserSignatureImage(user.SignatureImageArray, user.UserId);
                        }
                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    // No row gives Unknown, so the caller can tell "the procedure gave no answer"
                    // from any code the procedure returned.
                    return ResponseCode.Unknown;
                }
            }
        }


        /// <summary>
        /// Stores an SMS code for a user and returns the procedure's ResponseCode, or Unknown when
        /// no row comes back. Both values are sent as given, with no encryption.
        /// </summary>
        public static ResponseCode UserSMSTextCodeSave(string userId, string SmsTextCode)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserSMSTextCodeSave";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
            database.AddInParameter(storedProcCommand, "@SMSTextCode", DbType.String, SmsTextCode);

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                if (reader.Read())
                {
                    // The Success branch and the else branch both return the parsed code, so in
                    // effect any parsable code is passed through unchanged.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    return ResponseCode.Unknown;
                }
            }
        }

        /// <summary>
        /// Returns the stored SMS code for a user, or "" when no row comes back.
        /// UserAuthenticateInternetAccess does the matching check against this value on the
        /// database side.
        /// </summary>
        public static string UserSMSTextCodeGet(string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserSMSTextCodeGet";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            // An empty userId is not sent, yet the procedure still runs without it.
            if (!String.IsNullOrEmpty(userId))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
            }
            string SMSTextCode = string.Empty;
            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                if (reader.Read())
                {
                    // A NULL code column turns into "", the same value as no row.
                    SMSTextCode = reader["SMSTextCode"].ToString();
                    return SMSTextCode;
                }
            }
            return SMSTextCode;
        }


        /// <summary>
        /// Stores an e-signature password as given, with no encryption here.
        /// UserVerifySignaturePassword sends candidate passwords in the same form, so both must
        /// stay unchanged together.
        /// </summary>
        public static ResponseCode UserSignaturePasswordSave(string userId, string password)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserSignaturePasswordSave";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
            database.AddInParameter(storedProcCommand, "@Password", DbType.String, password);

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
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
                else
                {
                    return ResponseCode.Unknown;
                }
            }
        }

        /// <summary>
        /// Writes the password, the three security questions and answers, and the two account flags
        /// in one call. Nothing is read back, so only an exception signals failure. Both flags are
        /// overwritten, so the caller sets them to the state the account should have afterwards.
        /// </summary>
        public static void UserSecurityDetailsUpdate(User user, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserSecurityDetailsUpdate";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, user.UserId);
            // The password is sent as the entity holds it; any hashing, if there is one, happens
            // outside this method.
            database.AddInParameter(storedProcCommand, "@Password", DbType.String, user.Password);
            database.AddInParameter(storedProcCommand, "@UserSecurityQuestionId1", DbType.String, user.UserSecurityQuestionId1);
            database.AddInParameter(storedProcCommand, "@UserSecurityQuestionId2", DbType.String, user.UserSecurityQuestionId2);
            database.AddInParameter(storedProcCommand, "@UserSecurityQuestionId3", DbType.String, user.UserSecurityQuestionId3);
            // Answers are encrypted and question ids are not. UserGet and UserSearch decrypt the
            // answers on read.
            database.AddInParameter(storedProcCommand, "@UserSecurityAnswer1", DbType.String, EncryptUserData(user.UserSecurityAnswer1));
            database.AddInParameter(storedProcCommand, "@UserSecurityAnswer2", DbType.String, EncryptUserData(user.UserSecurityAnswer2));
            database.AddInParameter(storedProcCommand, "@UserSecurityAnswer3", DbType.String, EncryptUserData(user.UserSecurityAnswer3));
            database.AddInParameter(storedProcCommand, "@IsPasswordChangeRequired", DbType.Boolean, user.IsPasswordChangeRequired);
            database.AddInParameter(storedProcCommand, "@IsRegistrationComplete", DbType.Boolean, user.IsRegistrationComplete);
            database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, userId);

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Sends a new password for a user through UserPasswordChange. No acting user is recorded,
        /// unlike ChangePassword, which uses a different procedure and sends loggedUserId. The
        /// arguments come in the order newPassword then userId, the reverse of ChangePassword.
        /// </summary>
        public static void UserPasswordChange(string newPassword, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserPasswordChange";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@Password", DbType.String, newPassword);
            database.AddInParameter(storedProcCommand, "@userId", DbType.String, userId);
            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Sets a user's password through UserPasswordUpdate and records loggedUserId as the actor.
        /// The password is sent as given and nothing is read back.
        /// </summary>
        public static void ChangePassword(string userId, string password, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserPasswordUpdate";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
            database.AddInParameter(storedProcCommand, "@Password", DbType.String, password);
            database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, loggedUserId);
            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Updates only the three security questions and answers. The answers are encrypted as in
        /// UserSecurityDetailsUpdate, and no password or flag is touched.
        /// </summary>
        public static void UserSecurityAnswersUpdate(User user, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserSecurityAnswersUpdate";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, user.UserId);
            database.AddInParameter(storedProcCommand, "@UserSecurityQuestionId1", DbType.String, user.UserSecurityQuestionId1);
            database.AddInParameter(storedProcCommand, "@UserSecurityQuestionId2", DbType.String, user.UserSecurityQuestionId2);
            database.AddInParameter(storedProcCommand, "@UserSecurityQuestionId3", DbType.String, user.UserSecurityQuestionId3);
            database.AddInParameter(storedProcCommand, "@UserSecurityAnswer1", DbType.String, EncryptUserData(user.UserSecurityAnswer1));
            database.AddInParameter(storedProcCommand, "@UserSecurityAnswer2", DbType.String, EncryptUserData(user.UserSecurityAnswer2));
            database.AddInParameter(storedProcCommand, "@UserSecurityAnswer3", DbType.String, EncryptUserData(user.UserSecurityAnswer3));
            database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, loggedUserId);

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// This function authenticate the user by checking if he have correct username and password
        /// and if not is he is locked or not to login.
        /// </summary>
        public static ResponseCode UserAuthenticate(string username, string password, out User user)
        {
            // user is cleared first so that it is null on every early return. Callers should only
            // read it after a Success result.
            user = null;
            // The command is built before the credential check below, so an empty credential still
            // costs a CreateDatabase call but no query.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserAuthenticate";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            // Empty credentials return MissingParameters without calling the database.
            if (!String.IsNullOrEmpty(username) && !String.IsNullOrEmpty(password))
            {
                // The username takes the same lowercase-then-encrypt form that UserCreate stores,
                // which lets the procedure match it. The password is sent as given.
                database.AddInParameter(storedProcCommand, "@username", DbType.String, EncryptUserData(username.ToLower()));
                database.AddInParameter(storedProcCommand, "@password", DbType.String, password);

                // ExecuteDataSet is used because the procedure returns up to three result sets:
                // table 0 holds the outcome code, table 1 the user row and table 2 the user's
                // trust access rows.
                DataSet dsResult = database.ExecuteDataSet(storedProcCommand);
                // A missing DataSet or one with no tables is reported as RecordNotFound, the same as an
                // empty first table.
                if (dsResult == null || dsResult.Tables.Count == 0)
                    return ResponseCode.RecordNotFound;
                //validate the login result
                if (dsResult.Tables.Count > 0 && dsResult.Tables[0].Rows.Count > 0)
                {
                    // Any code other than Success is returned as is, and user stays null. A numeric
                    // code parses even if the enum does not name it.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), dsResult.Tables[0].Rows[0]["ResponseCode"].ToString()) != ResponseCode.Success)
                    {
                        // The code is parsed a second time from the same cell and returned. The
                        // out parameter stays null, because the User is built only after this
                        // point.
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), dsResult.Tables[0].Rows[0]["ResponseCode"].ToString());
                    }
                }
                else
                    return ResponseCode.RecordNotFound;

                //get login object details
                if (dsResult.Tables.Count > 1 && dsResult.Tables[1].Rows.Count > 0)
                {
                    // The User is built only when table 1 has at least one row; only its first row
                    // is used.
                    user = new User();
                    DataRow dr = dsResult.Tables[1].Rows[0];
                    user.HospitalId = dr["HospitalId"].ToString();
                    user.HospitalName = dr["HospitalName"].ToString();
                    user.ContractId = dr["ContractId"].ToString();
                    user.ContractName = dr["ContractName"].ToString();
                    user.TrustId = dr["TrustId"].ToString();
                    // A NULL column turns into "" through ToString, so the flag falls back to
                    // false instead of failing the (bool) cast.
                    if (!string.IsNullOrEmpty(dr["IsTrustHCPHasViewAccess"].ToString()))
                        user.IsTrustHCPHasViewAccess = (bool)dr["IsTrustHCPHasViewAccess"];
                    else
                        user.IsTrustHCPHasViewAccess = false;
                    user.EmailAddress = DecryptUserData(dr["EmailAddress"].ToString());
                    user.FirstName = DecryptUserData(dr["FirstName"].ToString());
                    user.JobTitleDescription = dr["JobTitleDescription"].ToString();
                    user.JobTitleId = dr["JobTitleId"].ToString();
                    user.LastName = DecryptUserData(dr["LastName"].ToString());
                    user.MobileNumber = DecryptUserData(dr["MobileNumber"].ToString());
                    user.RoleDescription = dr["RoleDescription"].ToString();
                    user.RoleId = dr["RoleId"].ToString();
                    user.TelephoneExtension = DecryptUserData(dr["TelephoneExtension"].ToString());
                    user.TelephoneNumber = DecryptUserData(dr["TelephoneNumber"].ToString());
                    user.UserId = dr["UserId"].ToString();
                    user.Username = DecryptUserData(dr["Username"].ToString());
                    // The token is read in the case the database holds; UserGet lowercases it when
                    // reading.
                    user.SecurityToken = dr["SecurityToken"].ToString();
                    user.IsAccountLocked = (bool)dr["IsAccountLocked"];
                    user.IsPasswordChangeRequired = (bool)dr["IsPasswordChangeRequired"];
                    user.IsRegistrationComplete = (bool)dr["IsRegistrationComplete"];

                    if (dr["DateCurrentLoggedIn"] != null && dr["DateCurrentLoggedIn"] != DBNull.Value)
                    {
                        user.DateCurrentLoggedIn = (DateTime)dr["DateCurrentLoggedIn"];
                    }

                    if (dr["DateLastLocked"] != null && dr["DateLastLocked"] != DBNull.Value)
                    {
                        user.DateLastLocked = (DateTime)dr["DateLastLocked"];
                    }

                    if (dr["DateLastLoggedIn"] != null && dr["DateLastLoggedIn"] != DBNull.Value)
                    {
                        user.DateLastLoggedIn = (DateTime)dr["DateLastLoggedIn"];
                    }

                    // This flag is cast directly, so the column must not be NULL; it also gates
                    // the decrypt call below.
                    user.IsHasAnExistingAutoCache = (bool)dr["IsHasAnExistingAutoCache"];

                    if (dr["DateLastAutoCached"] != null && dr["DateLastAutoCached"] != DBNull.Value)
                    {
                        user.DateLastAutoCached = (DateTime)dr["DateLastAutoCached"];
                    }

                    // Cache contents are decrypted with DecryptAutoCacheData, the counterpart of
                    // EncryptAutoCacheData in UserAutoCacheSave, and only when the flag is true
                    // and the text is non-empty. Otherwise AutoCacheContents keeps the User
                    // default.
                    if (dr["AutoCacheContents"] != null && dr["AutoCacheContents"] != DBNull.Value && !String.IsNullOrEmpty(dr["AutoCacheContents"].ToString()))
                    {
                        if (user.IsHasAnExistingAutoCache)
                            user.AutoCacheContents = DecryptAutoCacheData(dr["AutoCacheContents"].ToString());
                    }

                    user.IsEnableAutoSave = (bool)dr["IsEnableAutoSave"];
                    user.IsEnableCloseWindowOnLogOff = (bool)dr["IsEnableCloseWindowOnLogOff"];
                    user.IsEnableFullScreen = (bool)dr["IsEnableFullScreen"];
                    user.IsEnableQuickTip = (bool)dr["IsEnableQuickTip"];
                    user.IsEnableStickySearch = (bool)dr["IsEnableStickySearch"];
                    user.IsReceiveNurseFormAlert = (bool)dr["IsReceiveNurseFormAlert"];
                    user.IsHCPHasViewTaskAccess = (bool)dr["IsHCPHasViewTaskAccess"];
                    user.IsReceiveSMSAlerts = (bool)dr["IsReceiveAlerts"];
                    user.IsNotifyAcknowledged = (bool)dr["IsNotifyAcknowledged"];
                    user.IsNotifyBooked = (bool)dr["IsNotifyBooked"];
                    user.IsNotifyCompleted = (bool)dr["IsNotifyCompleted"];
                    user.IsNotifyCancelled = (bool)dr["IsNotifyCancelled"];
                    user.DefaultDisplayFilterHcpId = dr["DefaultDisplayFilterHcpId"].ToString();
                    user.DefaultDisplayFilterPatientStatusId = dr["DefaultDisplayFilterPatientStatusId"].ToString();
                    user.DefaultDisplayFilterPatientSubmissionStatusId = dr["DefaultDisplayFilterPatientSubmissionStatusId"].ToString();
                    user.DefaultDisplayFilterTrustId = dr["DefaultDisplayFilterTrustId"].ToString();
                    user.DefaultDisplayPatientPerView = dr["DefaultDisplayPatientPerView"].ToString();

                    // The unboxing cast needs an Int32 column, as in UserGet.
                    if (dr["DefaultDisplayFavouriteListLenth"] != null && dr["DefaultDisplayFavouriteListLenth"] != DBNull.Value)
                    {
                        user.DefaultDisplayFavouriteListLenth = (int)dr["DefaultDisplayFavouriteListLenth"];
                    }

                    user.DefaultDisplaySortColumn = dr["DefaultDisplaySortColumn"].ToString();
                    user.IsHasPSSFAdminAccess = (bool)dr["IsHasPSSFAdminAccess"];
                    user.DefaultDisplayAdultPaediatric = dr["DefaultDisplayAdultPaediatric"].ToString();
                    user.CreatedBy = dr["CreatedBy"].ToString();
                    user.ModifiedBy = dr["ModifiedBy"].ToString();
                    user.CreatedByFirstName = DecryptUserData(dr["CreatedByFirstName"].ToString());
                    user.CreatedByLastName = DecryptUserData(dr["CreatedByLastName"].ToString());
                    user.ModifiedByFirstName = DecryptUserData(dr["ModifiedByFirstName"].ToString());
                    user.ModifiedByLastName = DecryptUserData(dr["ModifiedByLastName"].ToString());
                    // The created and modified dates are cast without a NULL check, so these
                    // columns must always be filled for a login row.
                    user.DateCreated = (DateTime)dr["DateCreated"];
                    user.DateModified = (DateTime)dr["DateModified"];
                }

                //User trust access
                if (dsResult.Tables.Count > 2 && dsResult.Tables[2].Rows.Count > 0)
                {
                    // UserTrusts is created only when table 2 has rows. With no trust rows the
                    // property keeps the User default, which callers must allow for.
                    user.UserTrusts = new List<UserTrustAccess>();
                    // Each trust row becomes one UserTrustAccess, in the order the procedure
                    // returns them.
                    foreach (DataRow dr in dsResult.Tables[2].Rows)
                    {
                        UserTrustAccess uta = new UserTrustAccess();
                        uta.TrustId = dr["TrustId"].ToString();
                        uta.TrustName = dr["TrustName"].ToString();
                        uta.UserId = dr["UserId"].ToString();
                        uta.UserTrustAccessId = dr["UserTrustAccessId"].ToString();
                        uta.TrustAccessTypeId = dr["TrustAccessTypeId"].ToString();
                        uta.TrustAccessTypeShortcode = dr["TrustAccessTypeShortcode"].ToString();
                        uta.IsIncluded = (bool)dr["IsIncluded"];
                        // IsDefaultTrust may be NULL; it is set only when present, whereas
                        // IsIncluded is cast directly and must be filled.
                        if (dr["IsDefaultTrust"] != null && dr["IsDefaultTrust"] != DBNull.Value)
                        {
                            uta.IsDefaultTrust = (bool)dr["IsDefaultTrust"];
                        }
                        uta.PaediatricAdultAccessTypeId = dr["PaediatricAdultAccessTypeId"].ToString();
                        uta.PaedAdultAccessTypeShortCode = dr["PaedAdultAccessTypeShortCode"].ToString();
                        user.UserTrusts.Add(uta);
                    }
                }
            }
            else
                return ResponseCode.MissingParameters;
            // Reached only after the first table reported Success.
            return ResponseCode.Success;
        }

        /// <summary>
        /// This function verifies the SMS text code a user entered for internet access.
        /// </summary>
        /// <param name="userId">The user to verify</param>
        /// <param name="smsTextCode">The code sent to the user by SMS</param>
        /// <returns>The response code returned by the database</returns>
        public static ResponseCode UserAuthenticateInternetAccess(string userId, string smsTextCode)
        {

            // The credential check comes after the command is built: empty input returns
            // MissingParameters, no row gives Unknown, and otherwise the procedure's code is
            // returned.
            Database database = DatabaseFactory.CreateDatabase();
            // The procedure name is shorter than the method name; a rename of the method must keep
            // this string unchanged.
            string storedProcName = "UserAuthenticateInterAccess";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            if (!String.IsNullOrEmpty(userId) && !String.IsNullOrEmpty(smsTextCode))
            {

                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
                // The SMS code is sent as entered; the comparison with the stored code from
                // UserSMSTextCodeSave happens inside the procedure.
                database.AddInParameter(storedProcCommand, "@SmsTextCode", DbType.String, smsTextCode);
                using (IDataReader reader = database.ExecuteReader(storedProcCommand))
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
                    else
                    {
                        return ResponseCode.Unknown;
                    }
                }

            }
            else
            {
                return ResponseCode.MissingParameters;
            }
        }


        /// <summary>
        /// Same contract as UserAuthenticateInternetAccess: MissingParameters for empty input, Unknown for no row,
        /// otherwise the procedure's code.
        /// </summary>
        public static ResponseCode UserVerifySignaturePassword(string userId, string eSignPassword)
        {

            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserVerifySignaturePassword";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            if (!String.IsNullOrEmpty(userId) && !String.IsNullOrEmpty(eSignPassword))
            {

                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
                // The candidate password is sent unencrypted, the same form in which
                // UserSignaturePasswordSave stores it.
                database.AddInParameter(storedProcCommand, "@SignaturePassword", DbType.String, eSignPassword);
                using (IDataReader reader = database.ExecuteReader(storedProcCommand))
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
                    else
                    {
                        return ResponseCode.Unknown;
                    }
                }

            }
            else
            {
                return ResponseCode.MissingParameters;
            }
        }


        /// <summary>
        /// Runs UserDelete for a user and records the acting id. Nothing is read back, so only an
        /// exception tells the caller that the procedure failed.
        /// </summary>
        public static void UserDelete(string userId, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserDelete";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            if (!String.IsNullOrEmpty(userId) && !String.IsNullOrEmpty(loggedUserId))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
                database.AddInParameter(storedProcCommand, "@loggedUserId", DbType.String, loggedUserId);
            }

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Reinstates a user through the UserHCPReInstate procedure, but only when userId is
        /// non-empty; an empty id makes no database call at all. loggedUserId is sent even when it
        /// is empty.
        /// </summary>
        public static void UserHCPReinstate(string userId, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserHCPReInstate";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            if (!String.IsNullOrEmpty(userId))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
                database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, loggedUserId);
                database.ExecuteNonQuery(storedProcCommand);
            }
        }

        /// <summary>
        /// All three arguments are required. If any is empty, returns MissingParameters without calling the
        /// database.
        /// </summary>
        public static ResponseCode UsernameChange(string userId, string username, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UsernameChange";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            if (!String.IsNullOrEmpty(userId) && !String.IsNullOrEmpty(username) && !String.IsNullOrEmpty(loggedUserId))
            {
                // The new username is prepared in the same lowercase-then-encrypt form as in
                // UserCreate, so later lookups by UserSearchUserId and UserAuthenticate match it.
                database.AddInParameter(storedProcCommand, "@username", DbType.String, EncryptUserData(username.ToLower()));
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
                database.AddInParameter(storedProcCommand, "@loggedUserId", DbType.String, loggedUserId);

                using (IDataReader reader = database.ExecuteReader(storedProcCommand))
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
                    else
                    {
                        return ResponseCode.Unknown;
                    }
                }
            }
            else
            {
                return ResponseCode.MissingParameters;
            }
        }

        /// <summary>
        /// Locks a user through the UserLock procedure with the fixed reason "Locked by
        /// Administrator". UserLockWithReason calls the same procedure with a caller-supplied
        /// reason.
        /// </summary>
        public static void UserLock(string userId, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserLock";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            if (!String.IsNullOrEmpty(userId) && !String.IsNullOrEmpty(loggedUserId))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
                database.AddInParameter(storedProcCommand, "@loggedUserId", DbType.String, loggedUserId);
                database.AddInParameter(storedProcCommand, "@LockReason", DbType.String, "Locked by Administrator");
            }

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Same as UserLock, except that the reason text comes from the caller and is sent exactly
        /// as given.
        /// </summary>
        public static void UserLockWithReason(string userId, string loggedUserId, string reason)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserLock";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            if (!String.IsNullOrEmpty(userId) && !String.IsNullOrEmpty(loggedUserId))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
                database.AddInParameter(storedProcCommand, "@loggedUserId", DbType.String, loggedUserId);
                database.AddInParameter(storedProcCommand, "@LockReason", DbType.String, reason);
            }

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Runs UserUnLock for the user with the acting id. No reason is sent, and nothing is read
        /// back.
        /// </summary>
        public static void UserUnLock(string userId, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserUnLock";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            if (!String.IsNullOrEmpty(userId) && !String.IsNullOrEmpty(loggedUserId))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
                database.AddInParameter(storedProcCommand, "@loggedUserId", DbType.String, loggedUserId);
            }

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Stores a user's auto-cache text after EncryptAutoCacheData. UserAuthenticate reads it
        /// back through DecryptAutoCacheData when IsHasAnExistingAutoCache is set.
        /// </summary>
        public static void UserAutoCacheSave(string userId, string autoCacheContents)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserAutoCacheSave";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            if (!String.IsNullOrEmpty(userId) && !String.IsNullOrEmpty(autoCacheContents))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
                // The cache is sent through the auto-cache helper, not the user-data helper, so
                // the two kinds of text are not interchangeable.
                database.AddInParameter(storedProcCommand, "@AutoCacheContents", DbType.String, EncryptAutoCacheData(autoCacheContents));
            }

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Clears a user's stored auto-cache through UserAutoCacheClear; nothing is read back.
        /// </summary>
        public static void UserAutoCacheClear(string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserAutoCacheClear";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            if (!String.IsNullOrEmpty(userId))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
            }

            database.ExecuteNonQuery(storedProcCommand);
        }


        /// <summary>
        /// Returns the favourite products that match the search as a list in row order. Every
        /// criterion is optional, and a null IsIncluded sends no filter, unlike false.
        /// </summary>
        public static List<UserFavouriteProduct> UserFavouriteProductSearch(UserFavouriteProductSearch search)
        {
            List<UserFavouriteProduct> uFavProduct = new List<UserFavouriteProduct>();

            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserFavouriteProductSearch";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            if (!String.IsNullOrEmpty(search.UserId))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, search.UserId);
            }

            if (!String.IsNullOrEmpty(search.ProductTypeId))
            {
                database.AddInParameter(storedProcCommand, "@ProductTypeId", DbType.String, search.ProductTypeId);
            }

            if (!String.IsNullOrEmpty(search.TrustId))
            {
                database.AddInParameter(storedProcCommand, "@TrustId", DbType.String, search.TrustId);
            }

            if (search.IsIncluded != null)
            {
                database.AddInParameter(storedProcCommand, "@IsIncluded", DbType.Boolean, search.IsIncluded);
            }

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    UserFavouriteProduct ufp = new UserFavouriteProduct();
                    ufp.FavouriteTypeId = reader["FavouriteTypeId"].ToString();
                    ufp.FavouriteTypeShortcode = reader["FavouriteTypeShortcode"].ToString();
                    ufp.FavouriteTypeDescription = reader["FavouriteTypeDescription"].ToString();
                    ufp.ProductDescription = reader["ProductDescription"].ToString();
                    ufp.ProductId = reader["ProductId"].ToString();
                    ufp.ProductTypeId = reader["ProductTypeId"].ToString();
                    ufp.ProductTypeShortcode = reader["ProductTypeShortcode"].ToString();
                    ufp.UserFavouriteProductId = reader["UserFavouriteProductId"].ToString();
                    ufp.UserId = reader["UserId"].ToString();
                    ufp.TrustId = reader["TrustId"].ToString();

                    // Both flags are cast directly and must not be NULL in the result set.
                    ufp.IsIncluded = (bool)reader["IsIncluded"];
                    ufp.IsInherited = (bool)reader["IsInherited"];

                    uFavProduct.Add(ufp);
                }
            }

            return uFavProduct;
        }

        /// <summary>
        /// Returns a lighter favourite-product list for one user. It reads fewer columns than
        /// UserFavouriteProductSearch: description, id and flag fields that are not read here keep
        /// their defaults.
        /// </summary>
        public static List<UserFavouriteProduct> UserFavouriteProductSearchCurrentOnly(string userId)
        {
            List<UserFavouriteProduct> uFavProduct = new List<UserFavouriteProduct>();

            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserFavouriteProductSearchCurrentOnly";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            // userId is always sent, even when empty; there is no guard as in the search method.
            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    UserFavouriteProduct ufp = new UserFavouriteProduct();
                    ufp.FavouriteTypeId = reader["FavouriteTypeId"].ToString();
                    ufp.FavouriteTypeShortcode = reader["FavouriteTypeShortcode"].ToString();
                    ufp.ProductDescription = reader["ProductDescription"].ToString();
                    ufp.ProductId = reader["ProductId"].ToString();
                    ufp.ProductTypeId = reader["ProductTypeId"].ToString();
                    ufp.ProductTypeShortcode = reader["ProductTypeShortcode"].ToString();
                    ufp.UserId = reader["UserId"].ToString();
                    ufp.TrustId = reader["TrustId"].ToString();

                    uFavProduct.Add(ufp);
                }
            }

            return uFavProduct;
        }

        /// <summary>
        /// Lists the contracts assigned to a user, one UserContract per row; an empty list means
        /// none.
        /// </summary>
        public static List<UserContract> UserContractGet(string userId)
        {
            List<UserContract> uContract = new List<UserContract>();

            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserContractGet";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    UserContract uc = new UserContract();
                    uc.UserContractId = reader["UserContractId"].ToString();
                    uc.UserId = reader["UserId"].ToString();
                    uc.ContractId = reader["ContractId"].ToString();
                    uc.ContractName = reader["ContractName"].ToString();
                    uContract.Add(uc);
                }
            }

            return uContract;
        }

        /// <summary>
        /// Links a contract to a user and records the actor. All three ids are always sent and
        /// nothing is read back.
        /// </summary>
        public static void UserContractSave(string userId, string contractId, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserContractSave";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
            database.AddInParameter(storedProcCommand, "@ContractId", DbType.String, contractId);
            database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, loggedUserId);

            database.ExecuteNonQuery(storedProcCommand);
        }


        /// <summary>
        /// Removes a user's contract link. contractId is optional, and when it is empty the
        /// parameter is left out, so the procedure receives no contract for the call.
        /// </summary>
        public static void UserContractDelete(string userId, string contractId, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserContractDelete";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
            if (!String.IsNullOrEmpty(contractId))
            {
                database.AddInParameter(storedProcCommand, "@ContractId", DbType.String, contractId);
            }
            database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, loggedUserId);

            database.ExecuteNonQuery(storedProcCommand);
        }
        /// <summary>
        /// Runs UserTrustAccessDeleteExContracts for a user and records the actor. The procedure
        /// name is a shortened form of the method name and must be kept as written.
        /// </summary>
        public static void UserTrustAccessDeleteExcludedContracts(string userId, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserTrustAccessDeleteExContracts";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
            database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, loggedUserId);

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Sends only the user id to UserVerificationDateUpdate; no date is passed from here, so
        /// whatever date gets stored is decided by the procedure.
        /// </summary>
        public static void UserVerificationDateUpdate(string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserVerificationDateUpdate";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Saves the subset of personal details a user confirms, with the same encryption and
        /// lowercase rules as UserSave, and writes the returned UserId back on Success. It saves no
        /// signature image and no settings.
        /// </summary>
        public static ResponseCode UserDetailsVerifictionSave(User user, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserDetailsVerifictionSave";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            if (!String.IsNullOrEmpty(user.HospitalId))
            {
                database.AddInParameter(storedProcCommand, "@HospitalId", DbType.String, user.HospitalId);
            }
            database.AddInParameter(storedProcCommand, "@SalutationId", DbType.String, user.SalutationId);
            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, user.UserId);
            // EmailAddress must be non-null because ToLower is called on it before encryption.
            database.AddInParameter(storedProcCommand, "@EmailAddress", DbType.String, EncryptUserData(user.EmailAddress.ToLower()));
            database.AddInParameter(storedProcCommand, "@FirstName", DbType.String, EncryptUserData(user.FirstName));
            database.AddInParameter(storedProcCommand, "@MiddleName", DbType.String, EncryptUserData(user.MiddleName));
            database.AddInParameter(storedProcCommand, "@LastName", DbType.String, EncryptUserData(user.LastName));
            database.AddInParameter(storedProcCommand, "@TelephoneExtension", DbType.String, EncryptUserData(user.TelephoneExtension));
            database.AddInParameter(storedProcCommand, "@TelephoneNumber", DbType.String, EncryptUserData(user.TelephoneNumber));
            database.AddInParameter(storedProcCommand, "@MobileNumber", DbType.String, EncryptUserData(user.MobileNumber));
            database.AddInParameter(storedProcCommand, "@IsAddressDifferentAsDU", DbType.Boolean, user.IsAddressDifferentAsDU);
            database.AddInParameter(storedProcCommand, "@AddressLine1", DbType.String, EncryptUserData(user.AddressLine1));
            database.AddInParameter(storedProcCommand, "@AddressLine2", DbType.String, EncryptUserData(user.AddressLine2));
            database.AddInParameter(storedProcCommand, "@AddressLine3", DbType.String, EncryptUserData(user.AddressLine3));
            database.AddInParameter(storedProcCommand, "@AddressPostcode", DbType.String, EncryptUserData(user.AddressPostcode));
            database.AddInParameter(storedProcCommand, "@AddressTown", DbType.String, EncryptUserData(user.AddressTown));
            if (!String.IsNullOrEmpty(user.AddressCountryId))
            {
                database.AddInParameter(storedProcCommand, "@AddressCountryId", DbType.String, user.AddressCountryId);
            }
            database.AddInParameter(storedProcCommand, "@Department", DbType.String, EncryptUserData(user.Department));

            // The actor falls back to the user's own id when no acting id is given, the same rule
            // as in UserSave.
            if (!String.IsNullOrEmpty(userId))
            {
                database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, userId);
            }
            else
            {
                database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, user.UserId);
            }
            if (!String.IsNullOrEmpty(user.IndividualEmailAddress))
            {
                database.AddInParameter(storedProcCommand, "@IndividualEmailAddress", DbType.String, EncryptUserData(user.IndividualEmailAddress.ToLower()));
            }

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                if (reader.Read())
                {
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // The caller's object is changed with the id the procedure returns.
                        user.UserId = reader["UserId"].ToString();
                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    return ResponseCode.Unknown;
                }
            }
        }

        /// <summary>
        /// Searches deleted users through the UserSearchDeleted procedure and returns them keyed by
        /// UserId. Only the id, names, deletion date and trust name are filled in.
        /// </summary>
        public static Dictionary<string, User> UserSearchDeletedHCPs(UserSearch userSearch)
        {
            Dictionary<string, User> users = new Dictionary<string, User>();

            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserSearchDeleted";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            if (!String.IsNullOrEmpty(userSearch.UserId))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userSearch.UserId);
            }

            if (!String.IsNullOrEmpty(userSearch.TrustId))
            {
                database.AddInParameter(storedProcCommand, "@TrustId", DbType.String, userSearch.TrustId);
            }

            if (!String.IsNullOrEmpty(userSearch.RoleId))
            {
                database.AddInParameter(storedProcCommand, "@RoleId", DbType.String, userSearch.RoleId);
            }

            // The deletion-date criteria are sent as Int32 only when set; 0 is sent as a real
            // value.
            if (userSearch.DateUserDeletedFromDaysAdd != null)
            {
                database.AddInParameter(storedProcCommand, "@DateUserDeletedFromDaysAdd", DbType.Int32, userSearch.DateUserDeletedFromDaysAdd);
            }

            if (userSearch.DateUserDeletedToDaysAdd != null)
            {
                database.AddInParameter(storedProcCommand, "@DateUserDeletedToDaysAdd", DbType.Int32, userSearch.DateUserDeletedToDaysAdd);
            }

            // IsDeleted is a nullable bool, so null sends no filter and false and true filter both
            // ways.
            if (userSearch.IsDeleted != null)
            {
                database.AddInParameter(storedProcCommand, "@IsDeleted", DbType.Boolean, userSearch.IsDeleted);
            }

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    User user = new User();

                    user.UserId = reader["UserId"].ToString();
                    user.FirstName = DecryptUserData(reader["FirstName"].ToString());
                    user.LastName = DecryptUserData(reader["LastName"].ToString());

                    if (reader["DateDeleted"] != null && reader["DateDeleted"] != DBNull.Value)
                    {
                        user.DateDeleted = (DateTime)reader["DateDeleted"];
                    }

                    user.TrustName = reader["TrustName"].ToString();

                    // As in UserSearch, a UserId repeated across rows makes Dictionary.Add throw
                    // ArgumentException.
                    users.Add(user.UserId, user);
                }
            }

            return users;
        }

        /// <summary>
        /// Method save user favourite product
        /// </summary>
        /// <param name="UserFavouriteProduct"></param>
        public static void UserFavouriteProductSave(UserFavouriteProduct UserFavouriteProduct, string loggedUserId)
        {
            // FavouriteTypeId is optional. The other fields are always sent, including IsDeleted,
            // so the procedure decides from that flag what to do with the favourite row.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserFavouriteProductSave";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            if (!String.IsNullOrEmpty(UserFavouriteProduct.FavouriteTypeId))
            {
                database.AddInParameter(storedProcCommand, "@FavouriteTypeId", DbType.String, UserFavouriteProduct.FavouriteTypeId);
            }

            database.AddInParameter(storedProcCommand, "@TrustId", DbType.String, UserFavouriteProduct.TrustId);
            database.AddInParameter(storedProcCommand, "@ProductId", DbType.String, UserFavouriteProduct.ProductId);
            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, UserFavouriteProduct.UserId);
            database.AddInParameter(storedProcCommand, "@IsDeleted", DbType.Boolean, UserFavouriteProduct.IsDeleted);
            database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, loggedUserId);

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Returns the procedure's DataSet unchanged, so column names and table order are set by
        /// ReportHomeAdminTrusts alone.
        /// </summary>
        public static DataSet ReportHomeAdminTrusts()
        {
            Database database = DatabaseFactory.CreateDatabase();

            string storedProcName = "ReportHomeAdminTrusts";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            return database.ExecuteDataSet(storedProcCommand);
        }

        /// <summary>
        /// Builds a table for display with five untyped columns, so each column holds strings.
        /// Names are decrypted and joined here, and the login date becomes text.
        /// </summary>
        public static DataTable ReportHomeAdminTrustUsers()
        {
            Database database = DatabaseFactory.CreateDatabase();

            DataTable dt = new DataTable();
            // Columns are added by name, and each row below fills them by name, so the order here
            // only sets the display order.
            dt.Columns.Add("Name");
            dt.Columns.Add("UserId");
            dt.Columns.Add("RoleDescription");
            dt.Columns.Add("TrustName");
            dt.Columns.Add("DateCurrentLoggedIn");

            string storedProcName = "ReportHomeAdminTrustUsers";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);

            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    DataRow dr = dt.NewRow();
                    // First name then last name, joined by one space: first name X and last name Y
                    // give "X Y".
                    dr["Name"] = DecryptUserData(reader["FirstName"].ToString()) + " " + DecryptUserData(reader["LastName"].ToString());
                    dr["UserId"] = reader["UserId"].ToString();
                    // The date is turned into text with ToString, which uses the current culture's
                    // format; a NULL date becomes "".
                    dr["DateCurrentLoggedIn"] = reader["DateCurrentLoggedIn"].ToString();
                    dr["RoleDescription"] = reader["RoleDescription"].ToString();
                    dr["TrustName"] = reader["TrustName"].ToString();
                    dt.Rows.Add(dr);
                }
            }

            return dt;
        }

        /// <summary>
        /// Same shape as ReportHomeAdminTrustUsers without the TrustName column, filled from the
        /// ReportHomeAdminCytebexUsers procedure.
        /// </summary>
        public static DataTable ReportHomeAdminCytebexUsers()
        {
            Database database = DatabaseFactory.CreateDatabase();

            DataTable dt = new DataTable();
            dt.Columns.Add("Name");
            dt.Columns.Add("UserId");
            dt.Columns.Add("DateCurrentLoggedIn");
            dt.Columns.Add("RoleDescription");

            string storedProcName = "ReportHomeAdminCytebexUsers";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);

            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    DataRow dr = dt.NewRow();
                    dr["Name"] = DecryptUserData(reader["FirstName"].ToString()) + " " + DecryptUserData(reader["LastName"].ToString());
                    dr["UserId"] = reader["UserId"].ToString();
                    dr["DateCurrentLoggedIn"] = reader["DateCurrentLoggedIn"].ToString();
                    dr["RoleDescription"] = reader["RoleDescription"].ToString();
                    dt.Rows.Add(dr);
                }
            }

            return dt;
        }

        /// <summary>
        /// Writes the image bytes for a user through UserSignatureImageModify as a binary
        /// parameter. UserCreate and UserSave call it after a successful save, and
        /// UserGetSignatureStampImage reads the bytes back.
        /// </summary>
        public static void SaveUserSignatureImage(byte[] imageData, string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("UserSignatureImageModify");
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
            database.AddInParameter(storedProcCommand, "@SignatureImage", DbType.Binary, imageData);

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Returns the stored signature bytes, or null for an empty userId or when no row comes
        /// back.
        /// </summary>
        public static byte[] UserGetSignatureStampImage(string userId)
        {
            byte[] imageData = null;

            if (!String.IsNullOrEmpty(userId))
            {
                Database database = DatabaseFactory.CreateDatabase();
                string storedProcName = "UserSignatureImageGet";
                DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
                int timeoutDuration = 0;
                timeoutDuration = UtilityHelper.SetCommandTimeout;
                if (timeoutDuration != 0)
                {
                    storedProcCommand.CommandTimeout = timeoutDuration;
                }
                database.AddInParameter(storedProcCommand, "@userId", DbType.String, userId);

                using (IDataReader reader = database.ExecuteReader(storedProcCommand))
                {
                    // The loop keeps overwriting imageData, so if several rows come back the last
                    // one wins.
                    while (reader.Read())
                    {
                        // The cast to byte[] needs a non-NULL value; a NULL image column throws
                        // InvalidCastException.
                        imageData = (byte[])reader["SignatureImage"];
                    }
                }
            }

            return imageData;
        }

        /// <summary>
        /// Asks the database whether a signature image exists and returns the output value as an
        /// int; 0 is returned without a call for an empty userId. UserGet and UserGetSiganture load
        /// the image only when this returns 1.
        /// </summary>
        public static int UserSignatureStampImageCheck(string userId)
        {
            int ImageAvailability = 0;

            if (!String.IsNullOrEmpty(userId))
            {
                Database database = DatabaseFactory.CreateDatabase();
                string storedProcName = "UserSignatureImageCheck";
                DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
                int timeoutDuration = 0;
                timeoutDuration = UtilityHelper.SetCommandTimeout;
                if (timeoutDuration != 0)
                {
                    storedProcCommand.CommandTimeout = timeoutDuration;
                }
                // The id is uppercased with the invariant culture here, while the other signature
                // calls send it as given.
                database.AddInParameter(storedProcCommand, "@userId", DbType.String, userId.ToUpperInvariant());
                // The output parameter is declared Int16 with size 1. ExecuteNonQuery fills it,
                // and its value is read from the command afterwards.
                database.AddOutParameter(storedProcCommand, "@ImageAvailability", DbType.Int16, 1);

                database.ExecuteNonQuery(storedProcCommand);
                // Convert.ToInt16 turns the boxed output into a number. If the procedure leaves
                // the output NULL, DBNull cannot convert and InvalidCastException is thrown.
                ImageAvailability = Convert.ToInt16(storedProcCommand.Parameters["@ImageAvailability"].Value);
            }

            return ImageAvailability;
        }

        /// <summary>
        /// Method save accepted eregistration
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="crmReference"></param>
        /// <param name="dateTimeAccepted"></param>
        public static void UserSubmissionAccept(string userId, string crmReference, DateTime dateTimeAccepted)
        {
            // Records the accepted submission. crmReference must be non-null because ToLower is
            // called on it before any database work.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserSubmissionAccept";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
            // The reference is lowercased in the same form used by UserSearchUserId and by UserGet
            // when reading it, so later lookups match.
            database.AddInParameter(storedProcCommand, "@crmReference", DbType.String, crmReference.ToLower());
            // The acceptance time is the caller's value, sent as DbType.DateTime, not a time taken
            // by the database.
            database.AddInParameter(storedProcCommand, "@dateTimeAccepted", DbType.DateTime, dateTimeAccepted);

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Method save rejected eregistration
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="rejectionReason"></param>
        /// <param name="dateTimeRejected"></param>
        public static void UserSubmissionReject(string userId, string rejectionReason, DateTime dateTimeRejected)
        {
            // Records a rejected submission with the caller's reason and time, both sent as given;
            // nothing is read back.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserSubmissionReject";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
            database.AddInParameter(storedProcCommand, "@rejectionReason", DbType.String, rejectionReason);
            database.AddInParameter(storedProcCommand, "@dateTimeRejected", DbType.DateTime, dateTimeRejected);

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Method for an Admin to Accept an eRegistration
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="regimentId"></param>
        /// <param name="dateTimeAccepted"></param>
        public static void UserRegimentSubmissionAccept(string userId, string regimentId, DateTime dateTimeAccepted)
        {
            // Records acceptance of one regiment submission for a user at the caller's time;
            // nothing is read back.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserRegimentSubmissionAccept";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
            database.AddInParameter(storedProcCommand, "@userRegimentId", DbType.String, regimentId);
            database.AddInParameter(storedProcCommand, "@dateTimeAccepted", DbType.DateTime, dateTimeAccepted);

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Method for an Admin to Reject an eRegistration
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="regimentId"></param>
        /// <param name="rejectionReason"></param>
        /// <param name="dateTimeRejected"></param>
        public static void UserRegimentSubmissionReject(string userId, string regimentId, string rejectionReason, DateTime dateTimeRejected)
        {
            // Records rejection of one regiment submission with the reason and time given; nothing
            // is read back.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserRegimentSubmissionReject";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@userRegimentId", DbType.String, regimentId);
            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);
            database.AddInParameter(storedProcCommand, "@rejectionReason", DbType.String, rejectionReason);
            database.AddInParameter(storedProcCommand, "@dateTimeRejected", DbType.DateTime, dateTimeRejected);

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// The actor and amendment flag are added before the userId check. An empty userId returns
        /// MissingParameters without calling the procedure.
        /// </summary>
        public static ResponseCode UserRegistrationSubmit(string userId, bool isAmendment, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserRegistrationSubmit";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            database.AddInParameter(storedProcCommand, "@loggedUserId", DbType.String, loggedUserId);
            database.AddInParameter(storedProcCommand, "@isAmendment", DbType.Boolean, isAmendment);

            if (!String.IsNullOrEmpty(userId))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userId);

                // The reader is used because the procedure answers with a ResponseCode row. No row
                // gives Unknown, as in the other write methods.
                using (IDataReader reader = database.ExecuteReader(storedProcCommand))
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
                    else
                    {
                        return ResponseCode.Unknown;
                    }
                }
            }
            else
            {
                return ResponseCode.MissingParameters;
            }
        }

        /// <summary>
        /// Lists a user's regiment entries in row order, in a list rather than a dictionary, so the
        /// same user may appear on several rows. The two day criteria are sent only when they have
        /// values.
        /// </summary>
        public static List<User> UserRegimentSearch(string userId, int? dateAuditFromDaysAdd, int? dateAuditToDaysAdd)
        {
            List<User> items = new List<User>();

            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserRegimentSearch";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            // userId is always sent, even when empty.
            database.AddInParameter(storedProcCommand, "@userId", DbType.String, userId);

            if (dateAuditFromDaysAdd.HasValue)
            {
                database.AddInParameter(storedProcCommand, "@dateAuditFromDaysAdd", DbType.Int32, dateAuditFromDaysAdd);
            }

            if (dateAuditToDaysAdd.HasValue)
            {
                database.AddInParameter(storedProcCommand, "@dateAuditToDaysAdd", DbType.Int32, dateAuditToDaysAdd);
            }

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    User user = new User();

                    user.ContractName = reader["ContractName"].ToString();
                    user.HospitalName = reader["HospitalName"].ToString();
                    user.TrustName = reader["TrustName"].ToString();
                    user.EmailAddress = DecryptUserData(reader["EmailAddress"].ToString());
                    user.FirstName = DecryptUserData(reader["FirstName"].ToString());
                    user.JobTitleDescription = reader["JobTitleDescription"].ToString();
                    user.LastName = DecryptUserData(reader["LastName"].ToString());
                    user.MobileNumber = DecryptUserData(reader["MobileNumber"].ToString());
                    user.Username = DecryptUserData(reader["Username"].ToString());
                    user.TelephoneExtension = DecryptUserData(reader["TelephoneExtension"].ToString());
                    user.TelephoneNumber = DecryptUserData(reader["TelephoneNumber"].ToString());
                    user.Department = DecryptUserData(reader["Department"].ToString());
                    user.SalutationDescription = reader["SalutationDescription"].ToString();
                    user.MiddleName = DecryptUserData(reader["MiddleName"].ToString());
                    user.IsAddressDifferentAsDU = (bool)reader["IsAddressDifferentAsDU"];
                    user.Department = DecryptUserData(reader["Department"].ToString());

                    user.AddressLine1 = DecryptUserData(reader["AddressLine1"].ToString());
                    user.AddressLine2 = DecryptUserData(reader["AddressLine2"].ToString());
                    user.AddressLine3 = DecryptUserData(reader["AddressLine3"].ToString());
                    user.AddressPostcode = DecryptUserData(reader["AddressPostcode"].ToString());
                    user.AddressTown = DecryptUserData(reader["AddressTown"].ToString());
                    // Here the country is read as a description, not as an id, unlike UserGet and
                    // UserRegimentGet.
                    user.AddressCountryDescription = reader["AddressCountryDescription"].ToString();

                    // All four date columns are checked for NULL here, including DateCreated,
                    // which UserGet casts without a check.
                    if (reader["UserSubmissionDateTimeAccepted"] != null && reader["UserSubmissionDateTimeAccepted"] != DBNull.Value)
                    {
                        user.UserSubmissionDateTimeAccepted = (DateTime)reader["UserSubmissionDateTimeAccepted"];
                    }

                    if (reader["UserSubmissionDateTimeIssued"] != null && reader["UserSubmissionDateTimeIssued"] != DBNull.Value)
                    {
                        user.UserSubmissionDateTimeIssued = (DateTime)reader["UserSubmissionDateTimeIssued"];
                    }

                    if (reader["UserSubmissionDateTimeRejected"] != null && reader["UserSubmissionDateTimeRejected"] != DBNull.Value)
                    {
                        user.UserSubmissionDateTimeRejected = (DateTime)reader["UserSubmissionDateTimeRejected"];
                    }

                    if (reader["DateCreated"] != null && reader["DateCreated"] != DBNull.Value)
                    {
                        user.DateCreated = (DateTime)reader["DateCreated"];
                    }

                    user.UserSubmissionStatusDescription = reader["UserSubmissionStatusDescription"].ToString();

                    items.Add(user);
                }
            }

            return items;
        }

        /// <summary>
        /// Returns the user details stored with one regiment entry, or null when no row comes back.
        /// userRegimentId is sent even when empty.
        /// </summary>
        public static User UserRegimentGet(string userRegimentId)
        {
            User user = null;

            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserRegimentGet";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            database.AddInParameter(storedProcCommand, "@userRegimentId", DbType.String, userRegimentId);

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                if (reader.Read())
                {
                    user = new User();

                    user.HospitalId = reader["HospitalId"].ToString();
                    user.ContractId = reader["ContractId"].ToString();
                    user.TrustId = reader["TrustId"].ToString();
                    user.EmailAddress = DecryptUserData(reader["EmailAddress"].ToString());
                    user.FirstName = DecryptUserData(reader["FirstName"].ToString());
                    user.JobTitleId = reader["JobTitleId"].ToString();
                    user.LastName = DecryptUserData(reader["LastName"].ToString());
                    user.MobileNumber = DecryptUserData(reader["MobileNumber"].ToString());
                    user.TelephoneExtension = DecryptUserData(reader["TelephoneExtension"].ToString());
                    user.TelephoneNumber = DecryptUserData(reader["TelephoneNumber"].ToString());
                    user.UserId = reader["UserId"].ToString();
                    user.Username = DecryptUserData(reader["Username"].ToString());
                    user.SalutationId = reader["SalutationId"].ToString();

                    user.MiddleName = DecryptUserData(reader["MiddleName"].ToString());
                    user.IsAddressDifferentAsDU = (bool)reader["IsAddressDifferentAsDU"];
                    user.Department = DecryptUserData(reader["Department"].ToString());

                    user.AddressLine1 = DecryptUserData(reader["AddressLine1"].ToString());
                    user.AddressLine2 = DecryptUserData(reader["AddressLine2"].ToString());
                    user.AddressLine3 = DecryptUserData(reader["AddressLine3"].ToString());
                    user.AddressPostcode = DecryptUserData(reader["AddressPostcode"].ToString());
                    user.AddressTown = DecryptUserData(reader["AddressTown"].ToString());
                    user.AddressCountryId = reader["AddressCountryId"].ToString();
                    // IndividualEmailAddress is decrypted without a NULL check here, so a NULL
                    // reaches the helper as "".
                    user.IndividualEmailAddress = DecryptUserData(reader["IndividualEmailAddress"].ToString());
                }
            }

            return user;
        }

        /// <summary>
        /// Method to search user trust access
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public static List<UserTrustAccess> UserTrustAccessSearch(UserTrustAccessSearch search)
        {
            // Returns the trust access rows that match the search, in row order. UserId and
            // LoggedUserId are optional, and a null IsIncluded sends no filter.
            List<UserTrustAccess> uta = new List<UserTrustAccess>();

            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserTrustAccessSearch";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            if (!String.IsNullOrEmpty(search.UserId))
            {
                database.AddInParameter(storedProcCommand, "@UserId", DbType.String, search.UserId);
            }

            if (!String.IsNullOrEmpty(search.LoggedUserId))
            {
                database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, search.LoggedUserId);
            }

            // ContractId is always sent, even when null or empty, unlike the criteria around it.
            database.AddInParameter(storedProcCommand, "@ContractId", DbType.String, search.ContractId);

            if (search.IsIncluded != null)
            {
                database.AddInParameter(storedProcCommand, "@IsIncluded", DbType.Boolean, search.IsIncluded);
            }

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    UserTrustAccess item = new UserTrustAccess();
                    item.TrustId = reader["TrustId"].ToString();
                    item.TrustName = reader["TrustName"].ToString();
                    item.UserId = reader["UserId"].ToString();
                    item.UserTrustAccessId = reader["UserTrustAccessId"].ToString();
                    item.TrustAccessTypeId = reader["TrustAccessTypeId"].ToString();
                    item.TrustAccessTypeShortcode = reader["TrustAccessTypeShortcode"].ToString();
                    item.IsIncluded = (bool)reader["IsIncluded"];
                    if (reader["IsDefaultTrust"] != null && reader["IsDefaultTrust"] != DBNull.Value)
                    {
                        item.IsDefaultTrust = (bool)reader["IsDefaultTrust"];
                    }
                    // IsPreventPatientTransfers is cast directly and must be filled;
                    // UserAuthenticate's trust mapping does not read it.
                    item.IsPreventPatientTransfers = (bool)reader["IsPreventPatientTransfers"];
                    item.PaediatricAdultAccessTypeId = reader["PaediatricAdultAccessTypeId"].ToString();
                    item.PaedAdultAccessTypeShortCode = reader["PaedAdultAccessTypeShortCode"].ToString();
                    uta.Add(item);
                }
            }

            return uta;
        }

        /// <summary>
        /// Method save user trust access
        /// </summary>
        /// <param name="userTrustAccess"></param>
        public static void UserTrustAccessSave(UserTrustAccess userTrustAccess, string loggedUserId)
        {
            // Saves one trust access entry for a user. Every field is always sent, including
            // IsDeleted, so the same call carries both adds and removals.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserTrustAccessSave";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@TrustId", DbType.String, userTrustAccess.TrustId);
            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, userTrustAccess.UserId);
            database.AddInParameter(storedProcCommand, "@IsDefaultTrust", DbType.Boolean, userTrustAccess.IsDefaultTrust);
            database.AddInParameter(storedProcCommand, "@TrustAccessTypeId", DbType.String, userTrustAccess.TrustAccessTypeId);
            database.AddInParameter(storedProcCommand, "@IsDeleted", DbType.Boolean, userTrustAccess.IsDeleted);
            database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, loggedUserId);
            database.AddInParameter(storedProcCommand, "@PaediatricAdultAccessTypeId", DbType.String, userTrustAccess.PaediatricAdultAccessTypeId);

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Method delete user trust access
        /// </summary>
        /// <param name="userTrustAccessId"></param>
        public static void UserTrustAccessDelete(string userTrustAccessId, string loggedUserId)
        {
            // Deletes one trust access entry by its own id and records the actor; nothing is read
            // back.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserTrustAccessDelete";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@userTrustAccessId", DbType.String, userTrustAccessId);
            database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, loggedUserId);

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Runs UserTrustAccessSetDefault with the given id and the acting user id. Nothing is read
        /// back, so only an exception signals failure.
        /// </summary>
        public static void UserTrustAccessSetDefault(string userTrustAccessId, string loggedUserId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserTrustAccessSetDefault";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@TrustId", DbType.String, userTrustAccessId);
            database.AddInParameter(storedProcCommand, "@LoggedUserId", DbType.String, loggedUserId);

            database.ExecuteNonQuery(storedProcCommand);
        }

        /// <summary>
        /// Returns the audit DataSet unchanged. The two day criteria are sent only when they have a
        /// value, and userId is always sent.
        /// </summary>
        public static DataSet UserAuditSearch(string userId, int? dateAuditFromDaysAdd, int? dateAuditToDaysAdd)
        {
            Database database = DatabaseFactory.CreateDatabase();


            DbCommand storedProcCommand = null;

            storedProcCommand = database.GetStoredProcCommand("UserAuditSearch");


            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            database.AddInParameter(storedProcCommand, "@userId", DbType.String, userId);

            if (dateAuditFromDaysAdd.HasValue)
            {
                database.AddInParameter(storedProcCommand, "@dateAuditFromDaysAdd", DbType.Int32, dateAuditFromDaysAdd);
            }

            if (dateAuditToDaysAdd.HasValue)
            {
                database.AddInParameter(storedProcCommand, "@dateAuditToDaysAdd", DbType.Int32, dateAuditToDaysAdd);
            }

            return database.ExecuteDataSet(storedProcCommand);
        }

        /// <summary>
        /// Returns SMS contact details for every row the procedure yields, keyed by UserId, which
        /// is stored in ANAId. The name is built last name first: last name Y and first name X give
        /// "Y X".
        /// </summary>
        public static Dictionary<string, SMSDet> GetSMSData()
        {
            Dictionary<string, SMSDet> items = new Dictionary<string, SMSDet>();
            // The catch only rethrows with throw;, so exceptions reach the caller unchanged with
            // their original stack trace.
            try
            {
                Database database = DatabaseFactory.CreateDatabase();
                DbCommand storedProcCommand = database.GetStoredProcCommand("p_GetSMSData");
                int timeoutDuration = 0;
                timeoutDuration = UtilityHelper.SetCommandTimeout;
                if (timeoutDuration != 0)
                {
                    storedProcCommand.CommandTimeout = timeoutDuration;
                }
                using (IDataReader reader = database.ExecuteReader(storedProcCommand))
                {
                    while (reader.Read())
                    {
                        SMSDet item = new SMSDet();
                        item.ANAId = reader["UserId"].ToString();
                        item.Name = DecryptUserData(reader["LastName"].ToString()) + " " + DecryptUserData(reader["FirstName"].ToString());
                        // The mobile number is decrypted here and encrypted again by SMSDataSave,
                        // so both sides use the same helper pair.
                        item.SMSNumber = DecryptUserData(reader["MobileNumber"].ToString());
                        // ANAId is the key, so a UserId repeated across rows makes Add throw
                        // ArgumentException.
                        items.Add(item.ANAId, item);
                    }
                }
                return items;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the value of the EMailNotificationRecipientForActivity column for an activity,
        /// or "" when no row comes back. The loop keeps the last row's value when there are
        /// several.
        /// </summary>
        public static string GetEMailNotificationRecipientForActivity(string activityid)
        {
            try
            {
                string createdById = "";

                Database database = DatabaseFactory.CreateDatabase();
                DbCommand storedProcCommand = database.GetStoredProcCommand("p_GetCreatedByIdForAnActivity");
                int timeoutDuration = 0;
                timeoutDuration = UtilityHelper.SetCommandTimeout;
                if (timeoutDuration != 0)
                {
                    storedProcCommand.CommandTimeout = timeoutDuration;
                }

                database.AddInParameter(storedProcCommand, "@activityid", DbType.String, activityid);

                using (IDataReader reader = database.ExecuteReader(storedProcCommand))
                {
                    while (reader.Read())
                    {
                        createdById = reader["EMailNotificationRecipientForActivity"].ToString();
                    }
                }
                return createdById;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Returns SMS details for one id, or null when no row comes back; the mapping matches
        /// GetSMSData.
        /// </summary>
        public static SMSDet GetSMSDataById(string ANAId)
        {
            SMSDet items = null;
            try
            {
                Database database = DatabaseFactory.CreateDatabase();
                DbCommand storedProcCommand = database.GetStoredProcCommand("p_GetSMSDataById");
                int timeoutDuration = 0;
                timeoutDuration = UtilityHelper.SetCommandTimeout;
                if (timeoutDuration != 0)
                {
                    storedProcCommand.CommandTimeout = timeoutDuration;
                }
                database.AddInParameter(storedProcCommand, "@ANAId", DbType.String, ANAId);
                using (IDataReader reader = database.ExecuteReader(storedProcCommand))
                {
                    if (reader.Read())
                    {
                        items = new SMSDet();
                        items.ANAId = reader["UserId"].ToString();
                        items.Name = DecryptUserData(reader["LastName"].ToString()) + " " + DecryptUserData(reader["FirstName"].ToString());
                        items.SMSNumber = DecryptUserData(reader["MobileNumber"].ToString());
                    }
                }
                return items;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Saves an SMS number, encrypted, for a user. ANAId is optional and sent only when
        /// non-empty, while UserId is always sent. It returns the procedure's code, or Unknown when
        /// no row comes back.
        /// </summary>
        public static ResponseCode SMSDataSave(SMSDet sms)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand storedProcCommand = database.GetStoredProcCommand("p_SaveSMSData");
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            if (!String.IsNullOrEmpty(sms.ANAId))
            {
                database.AddInParameter(storedProcCommand, "@ANAId", DbType.String, sms.ANAId);
            }
            database.AddInParameter(storedProcCommand, "@SMSNumber", DbType.String, EncryptUserData(sms.SMSNumber));
            database.AddInParameter(storedProcCommand, "@UserId", DbType.String, sms.UserId);
            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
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
                else
                {
                    return ResponseCode.Unknown;
                }
            }
        }

        /// <summary>
        /// Reads an appSettings value, returning "" instead of null when the key is missing, so
        /// callers can compare the result with a string directly.
        /// </summary>
        public static string GetConfigurationValue(string configurationKey)
        {
            if (ConfigurationManager.AppSettings[configurationKey] != null)
                return ConfigurationManager.AppSettings[configurationKey].ToString();
            else
                return "";
        }

        //This function is used to log message to file
        public static void LogAPIMessagesToFile(string Message)
        {
            // Logging is on only when the setting is exactly "1"; a missing key gives "", and any
            // other text also leaves it off.
            if (GetConfigurationValue("EnableMessageLogging") == "1")
            {
                // When WebAPILoggingFilePath is missing the folder is "", so the path starts with
                // the backslash alone, which Windows resolves against the root of the current
                // drive.
                string sPathName = GetConfigurationValue("WebAPILoggingFilePath");
                string logFile = "\\APIMessages_";
                // The using statement is the body of the lock, so opening, writing and closing the
                // file all happen while ExceptionHandler.LogFileLock is held. Other writers in
                // this process that use the same lock object wait; other processes are not
                // covered.
                lock (ExceptionHandler.LogFileLock)
                using (FileStream fs = new FileStream(sPathName + logFile + DateTime.Now.ToString("yyyyMMddhh") + ".txt", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    // The file name combines the folder, a fixed prefix and the current time
                    // formatted as yyyyMMddhh, so the name changes when the date or the hh hour
                    // value changes.
                    StreamWriter m_streamWriter = new StreamWriter(fs);
                    // OpenOrCreate opens at position 0, so seeking to the end turns each write
                    // into an append instead of overwriting earlier lines.
                    m_streamWriter.BaseStream.Seek(0, SeekOrigin.End);

                    // Write to the file.
                    m_streamWriter.WriteLine(DateTime.Now.ToString() + ": " + Message);

                    // Close the stream.
                    m_streamWriter.Close();
                }
            }
        }

        /// <summary>
        /// Same file handling as LogAPIMessagesToFile, with a different prefix and no
        /// EnableMessageLogging check, so error lines are always written.
        /// </summary>
        public static void LogAPIErrorToFile(string Message)
        {

            string sPathName = GetConfigurationValue("WebAPILoggingFilePath");
            string logFile = "\\APIError_";
            lock (ExceptionHandler.LogFileLock)
            using (FileStream fs = new FileStream(sPathName + logFile + DateTime.Now.ToString("yyyyMMddhh") + ".txt", FileMode.OpenOrCreate, FileAccess.Write))
            {
                StreamWriter m_streamWriter = new StreamWriter(fs);
                // The seek to the end keeps earlier error lines, and closing the writer flushes
                // the line and closes the stream before the lock is released.
                m_streamWriter.BaseStream.Seek(0, SeekOrigin.End);

                // Write to the file.
                m_streamWriter.WriteLine(DateTime.Now.ToString() + ": " + Message);

                // Close the stream.
                m_streamWriter.Close();
            }

        }

        /// <summary>
        /// Returns sharing candidates keyed by user id. Only the HCPSearchTerm property of the
        /// PatientShare argument is used, so the object serves only as a carrier for the search
        /// text.
        /// </summary>
        public static Dictionary<string, PatientShare> UserShareList(PatientShare HCPSearchTerm)
        {
            Dictionary<string, PatientShare> results = new Dictionary<string, PatientShare>();

            Database database = DatabaseFactory.CreateDatabase();
            DbCommand storedProc = null;

            storedProc = database.GetStoredProcCommand("PatientShareHCPListGet");
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProc.CommandTimeout = timeoutDuration;
            }

            // The search text is sent as given, with no case change or encryption.
            database.AddInParameter(storedProc, "@HCPSearchValue", DbType.String, HCPSearchTerm.HCPSearchTerm);

            using (IDataReader dr = database.ExecuteReader(storedProc))
            {
                while (dr.Read())
                {
                    PatientShare result = new PatientShare();
                    result.HcpId = dr["UserId"].ToString();
                    result.FirstName = DecryptUserData(dr["HCPFirstName"].ToString());
                    result.LastName = DecryptUserData(dr["HCPLastName"].ToString());
                    result.EmailAddress = DecryptUserData(dr["EmailAddress"].ToString());
                    result.TrustId = dr["TrustId"].ToString();
                    result.CoreTrustName = dr["CoreTrustName"].ToString();
                    // Each address column goes through the decrypt helper shown on its line, and
                    // the postcode through none; any change to how one of these columns is written
                    // must keep its helper in step.
                    result.AddressLine1 = DecryptPatientClinicalMasterData(dr["AddressLine1"].ToString());
                    result.AddressLine2 = DecryptPatientData(dr["AddressLine2"].ToString());
                    result.AddressLine3 = DecryptUserData(dr["AddressLine3"].ToString());
                    result.AddressTown = DecryptPatientAddressData(dr["AddressTown"].ToString());
                    result.AddressPostCode = dr["AddressPostCode"].ToString();
                    result.RoleId = dr["RoleId"].ToString();

                    // Keys are user ids, so an id repeated across rows makes Add throw
                    // ArgumentException.
                    results.Add(result.HcpId, result);
                }
            }

            return results;
        }

        /// <summary>
        /// This method searches for the Trust Access Types
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, PatientShare> TrustAccessTypeSearch()
        {
            // Lists every trust access type, keyed by TrustAccessTypeId. Only the three type
            // fields of each PatientShare are filled.
            Dictionary<string, PatientShare> trustaccesstype = new Dictionary<string, PatientShare>();

            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "TrustAccessTypeSearch";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }
            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                while (reader.Read())
                {
                    PatientShare item = new PatientShare();
                    item.TrustAccessTypeDescription = reader["TrustAccessTypeDescription"].ToString();
                    item.TrustAccessTypeId = reader["TrustAccessTypeId"].ToString();
                    item.TrustAccessTypeShortcode = reader["TrustAccessTypeShortcode"].ToString();
                    trustaccesstype.Add(item.TrustAccessTypeId, item);
                }
            }

            return trustaccesstype;
        }

        /// <summary>
        /// This is to create new user with pending approval
        /// </summary>
        /// <param name="newUser"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static ResponseCode NewUserSave(NewUserRegisteration newUser, string userId)
        {
            // Creates a registration request through UserRegistrationRequestCreate. A Success,
            // IncorrectCredentials or UserAccountLocked answer writes the new request id back into
            // newUser.
            Database database = DatabaseFactory.CreateDatabase();
            string storedProcName = "UserRegistrationRequestCreate";
            DbCommand storedProcCommand = database.GetStoredProcCommand(storedProcName);
            int timeoutDuration = 0;
            timeoutDuration = UtilityHelper.SetCommandTimeout;
            if (timeoutDuration != 0)
            {
                storedProcCommand.CommandTimeout = timeoutDuration;
            }

            // Every field is optional; an empty one is left out instead of being sent through
            // EncryptUserData.
            if (!String.IsNullOrEmpty(newUser.FirstName))
                database.AddInParameter(storedProcCommand, "@FirstName", DbType.String, EncryptUserData(newUser.FirstName));

            if (!String.IsNullOrEmpty(newUser.LastName))
                database.AddInParameter(storedProcCommand, "@LastName", DbType.String, EncryptUserData(newUser.LastName));

            if (!String.IsNullOrEmpty(newUser.JobTitle))
                database.AddInParameter(storedProcCommand, "@JobTitle", DbType.String, EncryptUserData(newUser.JobTitle));

            if (!String.IsNullOrEmpty(newUser.RoleDescription))
                database.AddInParameter(storedProcCommand, "@RoleDescription", DbType.String, EncryptUserData(newUser.RoleDescription));

            if (!String.IsNullOrEmpty(newUser.ColleagueName))
                database.AddInParameter(storedProcCommand, "@ColleagueName", DbType.String, EncryptUserData(newUser.ColleagueName));

            // EmailAddress, ServiceLeadEmailAddress, PatientType, Comments and
            // IndividualEmailAddress are lowercased before encryption. Names, job title, role,
            // colleague, contact number and requested trust keep the case the caller used.
            if (!String.IsNullOrEmpty(newUser.EmailAddress))
                database.AddInParameter(storedProcCommand, "@EmailAddress", DbType.String, EncryptUserData(newUser.EmailAddress.ToLower()));

            if (!String.IsNullOrEmpty(newUser.ContactNumber))
                database.AddInParameter(storedProcCommand, "@ContactNumber", DbType.String, EncryptUserData(newUser.ContactNumber));

            if (!String.IsNullOrEmpty(newUser.TrustRequestedAccess))
                database.AddInParameter(storedProcCommand, "@TrustRequestedAccess", DbType.String, EncryptUserData(newUser.TrustRequestedAccess));

            if (!String.IsNullOrEmpty(newUser.ServiceLeadEmailAddress))
                database.AddInParameter(storedProcCommand, "@ServiceLeadEmailAddress", DbType.String, EncryptUserData(newUser.ServiceLeadEmailAddress.ToLower()));

            if (!String.IsNullOrEmpty(newUser.PatientType))
                database.AddInParameter(storedProcCommand, "@PatientType", DbType.String, EncryptUserData(newUser.PatientType.ToLower()));

            if (!String.IsNullOrEmpty(newUser.Comments))
                database.AddInParameter(storedProcCommand, "@Comments", DbType.String, EncryptUserData(newUser.Comments.ToLower()));

            if (!String.IsNullOrEmpty(newUser.IndividualEmailAddress))
                database.AddInParameter(storedProcCommand, "@IndividualEmailAddress", DbType.String, EncryptUserData(newUser.IndividualEmailAddress.ToLower()));

            using (IDataReader reader = database.ExecuteReader(storedProcCommand))
            {
                if (reader.Read())
                {
                    // Success, IncorrectCredentials and UserAccountLocked all write the request id back to newUser. Any
                    // other code is turned into Unknown.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // The request id is read only for the three listed codes; for any other
                        // code the column is never read, and newUser keeps its previous id.
                        newUser.UserRegRequestID = reader["UserRegRequestID"].ToString();
                        return ResponseCode.Success;
                    }
                    else if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.IncorrectCredentials)
                    {
                        newUser.UserRegRequestID = reader["UserRegRequestID"].ToString();
                        return ResponseCode.IncorrectCredentials;
                    }
                    else if ((ResponseCode)Enum.Parse(typeof(ResponseCode), reader["ResponseCode"].ToString()) == ResponseCode.UserAccountLocked)
                    {
                        newUser.UserRegRequestID = reader["UserRegRequestID"].ToString();
                        return ResponseCode.UserAccountLocked;
                    }
                    else
                    {
                        return ResponseCode.Unknown;
                    }
                }
                else
                {
                    // A call that returns no row gives Unknown, the same value as an unlisted
                    // code.
                    return ResponseCode.Unknown;
                }
            }
        }
    }
}
