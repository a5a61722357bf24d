/*
 * Exposes user operations for the web and API layers by passing calls to UserDataProvider and
 * keeping the Lucene user index in UserLuceneSearch in step with it. Writes that succeed re-read
 * the user with UserGet and hand it to UserSaveInLuceneCache, which fills in trusts and names from
 * ListManager before indexing. The Search methods read back from that index and filter by role,
 * excluded trusts, or the logged user's trusts taken from WebManager. Most login and password
 * methods hash the password with EncryptPassword before it reaches the provider, so the provider
 * compares Base64 SHA-512 strings. The usual error pattern lets UserException pass up untouched,
 * logs any other exception through ExceptionHandler.ProcessException and rethrows it, while the
 * cache-fill and email methods log and swallow instead.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Search;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using GalteTec.Client.Cytebex.ERegistration.DataAccess.Search;
using System;
using System.Collections.Generic;
using System.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Domain;
using System.Configuration;
using Role = GalteTec.Client.Cytebex.ERegistration.Common.Enumeration.Role;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management
{
    /// <summary>
    /// Holds no state other than EncryptKey. The acting user for audit arguments comes either from
    /// WebManager.CurrentLoggedUserId or from an explicit loggedUserId or userId parameter,
    /// depending on the method, so check which one a method uses before calling it outside a
    /// logged-in request.
    /// </summary>
    public static class UserManagement
    {
        /// <summary>
        /// Rebuilds index entries from the database: loads users, attaches included trusts to those
        /// with a contract, and adds or updates each one in the Lucene index.
        /// </summary>
        public static void UserCacheFill(bool isCompleteRefresh)
        {
            try
            {
                var search = new UserSearch();
                // A partial refresh sets DateLastUpdatedInSeconds to 300 on the search so the
                // provider filters by last update; a complete refresh leaves the search unfiltered
                // and reindexes every user the provider returns.
                if (!isCompleteRefresh)
                {
                    search.DateLastUpdatedInSeconds = 300;
                }
                var users = UserDataProvider.UserSearch(search);

                    // One trust search object serves all users; only UserId changes on each pass,
                    // and IsIncluded stays true throughout.
                    var trustSearch = new UserTrustAccessSearch();
                    trustSearch.IsIncluded = true;
                    foreach (var user in users.Values)
                    {
                        // Trusts are looked up only for users with a contract; other users are
                        // indexed with whatever UserTrusts the provider already put on them.
                        if (!string.IsNullOrEmpty(user.ContractId))
                        {
                            trustSearch.UserId = user.UserId;
                            user.UserTrusts = UserDataProvider.UserTrustAccessSearch(trustSearch);
                        }
                        // Unlike UserSaveInLuceneCache, this path does not fill RoleDescription,
                        // HospitalName or ContractName before indexing. Each user is indexed on
                        // its own, so an exception part way through leaves earlier users updated
                        // and later ones untouched.
                        UserLuceneSearch.AddUpdateLuceneIndex(user);
                    }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed; callers get no sign that the refresh
                // stopped early.
                ExceptionHandler.ProcessException(ex);
            }
        }

        /// <summary>
        /// Passes an empty contractId to the two-argument overload; the reindex paths in this class
        /// read users through this overload.
        /// </summary>
        public static User UserGet(string userId)
        {
            return UserGet(userId, "");
        }

        /// <summary>
        /// Signature data comes from a separate provider call and is not read through UserGet.
        /// </summary>
        public static User UserGetSiganture(string userId)
        {
           
                return UserDataProvider.UserGetSiganture(userId);          
        }

        public static User UserGet(string userId, string contractId)
        {
            return UserDataProvider.UserGet(userId, contractId);
        }

        public static string UserGetEmailAddress(string userId)
        {
            return UserDataProvider.UserGetEmailAddress(userId);
        }

        public static List<UserContract> UserContractGet(string userId)
        {
            return UserDataProvider.UserContractGet(userId);
        }

        public static void UserContractSave(string userId, string contractId, string loggedUserId)
        {
            UserDataProvider.UserContractSave(userId, contractId, loggedUserId);
        }

        public static void UserContractDelete(string userId, string contractId, string loggedUserId)
        {
            UserDataProvider.UserContractDelete(userId, contractId, loggedUserId);
        }

        public static void UserVerificationDateUpdate(string userId)
        {
            UserDataProvider.UserVerificationDateUpdate(userId);
        }

        //Delete users excluded countracts
        public static void UserTrustAccessDeleteExcludedContracts(string userId, string loggedUserId)
        {
            UserDataProvider.UserTrustAccessDeleteExcludedContracts(userId, loggedUserId);
        }


        /// <summary>
        /// Searches the Lucene index and applies the same role and excluded-trust filter as
        /// UserSearchCacheForANAs, with no check of the logged user's role.
        /// </summary>
        public static IList<User> UserSearchApi(UserSearch userSearch)
        {
            var searchresult = UserLuceneSearch.Search(userSearch);
            if (searchresult != null)
            {
                // Keeps a hit when no RoleId filter is set or its RoleId matches, and when
                // ExcludeTrustIds is null or CheckCommaDelimitedHasAnyValue reports no match
                // between the excluded ids, joined into one comma-delimited string, and the user's
                // UserTrustsAsString. Matches are ordered by Name.
                var result =
                    searchresult.Where(p => ((string.IsNullOrEmpty(userSearch.RoleId)) ||
                                            (p.RoleId == userSearch.RoleId)) &&
                                            (userSearch.ExcludeTrustIds == null || (!UtilityHelper.CheckCommaDelimitedHasAnyValue(UtilityHelper.ConvertListToCommaDelimited(userSearch.ExcludeTrustIds, false), p.UserTrustsAsString))
                        )).OrderBy(p => p.Name).ToList();
                return result;
            }
            // A null index result comes back as null rather than an empty list, so callers have to
            // test for null.
            return null;
        }

        /// <summary>
        /// Index search whose filter depends on the logged user's role, read from
        /// WebManager.CurrentLoggedUser on every call.
        /// </summary>
        public static IList<User> UserSearchCache(UserSearch userSearch)
        {
            var searchresult = UserLuceneSearch.Search(userSearch);
            if (searchresult != null)
            {
                // ANA users, and HCP users whose search does not set IsAllowHcpSearchAll, only see
                // HCPs who share a trust with them. The search's RoleId and ExcludeTrustIds are
                // ignored in this branch and the results are not sorted.
                if (WebManager.CurrentLoggedUser.Role == Role.ANA || (WebManager.CurrentLoggedUser.Role == Role.HCP && !userSearch.IsAllowHcpSearchAll))
                {
                    // RoleDescription is compared with the literal "HCP", so a user indexed with
                    // an empty RoleDescription never appears here; UserSaveInLuceneCache fills
                    // that field before indexing.
                    var result = searchresult.Where(p => UtilityHelper.CheckCommaDelimitedHasAnyValue(WebManager.CurrentLoggedUser.UserTrustsAsString, p.UserTrustsAsString)
                        && p.RoleDescription == "HCP").ToList();
                    return result;
                }
                else
                {
                    // Every other role gets the same role and excluded-trust filter as
                    // UserSearchApi, ordered by Name.
                    var result =
                        searchresult.Where(p => ((string.IsNullOrEmpty(userSearch.RoleId)) ||
                                                (p.RoleId == userSearch.RoleId)) &&
                                                (userSearch.ExcludeTrustIds == null || (!UtilityHelper.CheckCommaDelimitedHasAnyValue(UtilityHelper.ConvertListToCommaDelimited(userSearch.ExcludeTrustIds, false), p.UserTrustsAsString))
                            )).OrderBy(p => p.Name).ToList();
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Same filter and ordering as UserSearchApi and the unrestricted branch of
        /// UserSearchCache, whatever the logged user's role.
        /// </summary>
        public static IList<User> UserSearchCacheForANAs(UserSearch userSearch)
        {
            var searchresult = UserLuceneSearch.Search(userSearch);
            if (searchresult != null)
            {
                var result =
                    searchresult.Where(p => ((string.IsNullOrEmpty(userSearch.RoleId)) ||
                                            (p.RoleId == userSearch.RoleId)) &&
                                            (userSearch.ExcludeTrustIds == null || (!UtilityHelper.CheckCommaDelimitedHasAnyValue(UtilityHelper.ConvertListToCommaDelimited(userSearch.ExcludeTrustIds, false), p.UserTrustsAsString))
                        )).OrderBy(p => p.Name).ToList();
                return result;
            }
            return null;
        }


        /// <summary>
        /// Completes a user with trusts and lookup names, then adds or updates it in the Lucene
        /// index. Create, save, reinstate and submission methods call it with a fresh UserGet
        /// result.
        /// </summary>
        public static void UserSaveInLuceneCache(User user)
        {
            try
            {
                // Included trust access rows are loaded only when the user has a ContractId;
                // otherwise UserTrusts is left as passed in.
                if (!string.IsNullOrEmpty(user.ContractId))
                {
                    var search = new UserTrustAccessSearch();
                    search.IsIncluded = true;
                    search.UserId = user.UserId;
                    user.UserTrusts = UserDataProvider.UserTrustAccessSearch(search);
                }
                if (string.IsNullOrEmpty(user.RoleDescription))
                {
                    // RoleList is indexed with no ContainsKey check, unlike the hospital and
                    // contract lookups below. Anything it throws is caught below, logged, and
                    // leaves the user unindexed.
                    user.RoleDescription = ListManager.RoleList[user.RoleId].RoleDescription;
                }
                // Hospital and contract names are filled only when the name is empty, the id is
                // set and the id exists in the lookup list; otherwise the field keeps its value.
                if (string.IsNullOrEmpty(user.HospitalName) && !string.IsNullOrEmpty(user.HospitalId) && ListManager.HospitalList.ContainsKey(user.HospitalId))
                {
                    user.HospitalName = ListManager.HospitalList[user.HospitalId].HospitalName;
                }
                if (string.IsNullOrEmpty(user.ContractName) && !string.IsNullOrEmpty(user.ContractId) && ListManager.ContractList.ContainsKey(user.ContractId))
                {
                    user.ContractName = ListManager.ContractList[user.ContractId].ContractName;
                }

                UserLuceneSearch.AddUpdateLuceneIndex(user);
            }
            catch (Exception ex)
            {
                // Failures are swallowed, so callers such as UserCreate and UserSave return
                // normally even when the index was not updated.
                ExceptionHandler.ProcessException(ex);
            }
        }

        /// <summary>
        /// Database search, not an index search, narrowed in memory by a case-insensitive substring
        /// match on SearchText.
        /// </summary>
        public static List<User> UserSearch(UserSearch userSearch)
        {
            if (!string.IsNullOrEmpty(userSearch.SearchTerm))
            {
                // The term is lowercased in place on the caller's search object, so the provider
                // and the caller both see the lowercase value afterwards.
                userSearch.SearchTerm = userSearch.SearchTerm.ToLower();
            }
            // An empty term keeps every row. For example "SMI" becomes "smi" and matches
            // SearchText "John Smith", because both sides are lowercased. Results are ordered by
            // Name.
            var result =
                UserDataProvider.UserSearch(userSearch).Values.Where(p => (string.IsNullOrEmpty(userSearch.SearchTerm) || p.SearchText.ToLower().Contains(userSearch.SearchTerm))).OrderBy(p => p.Name).ToList();
            return result;
        }

        // Trust based HCP search
        public static List<User> UserTrustBasedHcpNamesGet(UserSearch userSearch)
        {
            // Same lowercase-then-contains filter and Name ordering as UserSearch, applied to the
            // provider's trust-based HCP list.
            if (!string.IsNullOrEmpty(userSearch.SearchTerm))
            {
                userSearch.SearchTerm = userSearch.SearchTerm.ToLower();
            }
            var result =
                UserDataProvider.UserTrustBasedHcpNamesGet(userSearch).Values.Where(p => (string.IsNullOrEmpty(userSearch.SearchTerm) || p.SearchText.ToLower().Contains(userSearch.SearchTerm))).OrderBy(p => p.Name).ToList();
            return result;
        }
      
        public static IEnumerable<User> UserSearchDeletedHCPs(UserSearch userSearch)
        {
            // The provider is queried immediately, but Where is deferred, so the name filters run
            // when the caller enumerates the result. Each filter is a case-insensitive substring
            // match skipped when its search value is empty, and the result is not sorted.
            var result =
                UserDataProvider.UserSearchDeletedHCPs(userSearch).Values.Where(p => (string.IsNullOrEmpty(userSearch.FirstName) || p.FirstName.ToLower().Contains(userSearch.FirstName.ToLower())) && (string.IsNullOrEmpty(userSearch.LastName) || p.LastName.ToLower().Contains(userSearch.LastName.ToLower())));
            
            return result;
        }

        /// <summary>
        /// Creates a user with the logged user recorded as creator and indexes the stored record;
        /// UserCreateViaCrmService does the same with an explicit actor id.
        /// </summary>
        public static void UserCreate(User user)
        {
            try
            {
                var responseCode = UserDataProvider.UserCreate(user, WebManager.CurrentLoggedUserId);
                if (responseCode == ResponseCode.Success)
                {
                    // Re-reads the stored user by user.UserId so the index receives the provider's
                    // record rather than the caller's object.
                    UserSaveInLuceneCache(UserGet(user.UserId));
                }
                else if (responseCode == ResponseCode.DuplicateRecord)
                {
                    // DuplicateRecord becomes a UserException, which the first catch passes up
                    // without logging.
                    throw new UserException("Unable to save. A user already exists on the system with the same username");
                }
                else
                {
                    // Any other code throws ApplicationException, which the general catch logs and
                    // rethrows.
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
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        /// <summary>
        /// Emails a registration completion link to the user's own address. The link carries the
        /// user id and SecurityToken, and every failure is logged and swallowed.
        /// </summary>
        public static void UserSendRegistrationEmail(string userId)
        {
            try
            {
                var user = UserGet(userId, "");
                // A user with no individual email address gets no email and causes no error.
                if (!string.IsNullOrEmpty(user.IndividualEmailAddress))
                {
                    var subject = "Cytebex eRegistration User Registration";
                    // Admin and SystemAdmin get the internal site URL and all other roles the
                    // external one. The relative page path is appended directly, so the configured
                    // base has to end with a slash. userId and token are added as query values
                    // without URL encoding.
                    var completeUrl = (user.Role == Role.Admin || user.Role == Role.SystemAdmin ? ConfigurationHelper.AppSettingSiteUrlInternal : ConfigurationHelper.AppSettingSiteUrlExternal) + "Access/RegisterCompletion.aspx?userId=" + user.UserId + "&token=" + user.SecurityToken;
                    // The configured body is a format string whose {0} receives the completion
                    // URL.
                    var body = string.Format(ConfigurationHelper.AppSettingUserRegistrationEmailBody, completeUrl);

                    // MailAddress throws FormatException for a malformed address; like any other
                    // failure here, the catch below logs it and swallows it.
                    System.Net.Mail.MailAddress EmailTo = new System.Net.Mail.MailAddress(user.IndividualEmailAddress);

                    // Prepare email
                    var email = new EmailAudit();
                    email.EmailPriority = System.Net.Mail.MailPriority.Normal;
                    email.EmailTO = new[] { EmailTo };
                    email.MailSubject = subject;
                    email.MailContent = body;
                    email.MailToUserId = user.UserId;
                    // IsInternalUrl is set for every role except HCP, a wider set than the Admin
                    // and SystemAdmin roles that got the internal URL above.
                    if (user.Role != Role.HCP)
                    {
                        email.IsInternalUrl = true;
                    }

                    WebManager.SendEmail(email);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
            }

        }

        /// <summary>
        /// The userId argument goes to the provider with the user and is also the id re-read and
        /// reindexed after a successful save.
        /// </summary>
        public static void UserSave(User user, string userId)
        {
            try
            {
                var result = UserDataProvider.UserSave(user, userId);
                if (result == ResponseCode.Success)
                {
                    UserSaveInLuceneCache((UserGet(userId)));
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
        /// Stores the SMS code as given, with no hashing and no index update. A non-success code
        /// becomes an ApplicationException that is logged and rethrown.
        /// </summary>
        public static void UserSMSTextCodeSave(string userId, string SmsTextCode)
        {
            try
            {
                var result = UserDataProvider.UserSMSTextCodeSave(userId, SmsTextCode);
                if (result != ResponseCode.Success)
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
        /// The signature password is hashed with EncryptPassword like login passwords, which lets
        /// IsValidSignaturePassword compare hashes.
        /// </summary>
        public static void UserSignaturePasswordSave(string userId, string password)
        {
            try
            {
                var result = UserDataProvider.UserSignaturePasswordSave(userId, EncryptPassword(password));
                if (result != ResponseCode.Success)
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
        /// Returns whatever the provider returns; exceptions other than UserException are logged
        /// and rethrown.
        /// </summary>
        public static string UserSMSTextCodeGet(string userId)
        {
            try
            {
                return UserDataProvider.UserSMSTextCodeGet(userId);                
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
        /// Same flow as UserSave: on Success the user is re-read by userId and reindexed, and any
        /// other code becomes a logged ApplicationException.
        /// </summary>
        public static void UserDetailsVerifictionSave(User user, string userId)
        {
            try
            {
                var result = UserDataProvider.UserDetailsVerifictionSave(user, userId);
                if (result == ResponseCode.Success)
                {
                    UserSaveInLuceneCache((UserGet(userId)));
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
        /// Decides expiry from the last e-signature submission date and the configured day limit.
        /// </summary>
        public static bool IsSignaturePasswordExpired(User user)
        {
            // A user who has never submitted an e-signature is treated as not expired.
            if (!user.LasteSignSubmittedDate.HasValue)
            {
                return false;
            }
            else
            {
                int daysLimit = 0;
                // Non-numeric configuration text makes Convert.ToInt32 throw, and nothing in this
                // method catches it.
                daysLimit = Convert.ToInt32(ConfigurationHelper.AppSettingNoOfDaysSignaturePasswordExpiry);

                // The day difference is negated before the comparison, and only a result strictly
                // greater than the limit counts as expired. With a limit of 90, a negated
                // difference of 91 returns true and 90 returns false.
                if (UtilityHelper.GetDaysDifference(user.LasteSignSubmittedDate.Value, DateTime.Today) * -1 > daysLimit)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsValidSignaturePassword(string userId, string password)
        {

            // The stored hash comes from UserGet; a missing user makes this line throw
            // NullReferenceException, which this method does not catch.
            var signPassword = UserGet(userId).EsignaturePassword;

            // Hashes the candidate and compares strings, because stored values are one-way hashes.
            if (signPassword == EncryptPassword(password))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Web login: returns the user with Role set on success and throws a UserException carrying
        /// a user-facing message for each known failure code.
        /// </summary>
        public static User UserAuthenticate(string username, string password)
        {
            try
            {
                User user;
                // The provider receives the hashed password and returns the user through the out
                // parameter.
                var result = UserDataProvider.UserAuthenticate(username, EncryptPassword(password), out user);
                if (result == ResponseCode.Success)
                {
                    if (user == null)
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                    // The Role enum is parsed by name from the RoleList shortcode. Enum.Parse
                    // throws ArgumentException for a shortcode that is not a Role member, and the
                    // general catch logs and rethrows it.
                    user.Role = (Role)Enum.Parse(typeof(Role), ListManager.RoleList[user.RoleId].RoleShortcode);
                    return user;
                }
                else if (result == ResponseCode.Invalid)
                {
                    // Each failure code maps to its own UserException message; these messages
                    // reach the caller without going through ExceptionHandler.
                    throw new UserException("Incorrect login details.");
                }
                else if (result == ResponseCode.DBError)
                {
                    throw new UserException("Unable to log you in with the information you have provided.");
                }
                else if (result == ResponseCode.ExceedLockedAttempts)
                {
                    throw new UserException("Your account is currently awaiting a password change. You must change your password before you can log in. ");
                }
                else if (result == ResponseCode.Locked)
                {
                    throw new UserException("Your account is currently locked. Please use the password reminder service to reset your password or contact support.");
                }
                else if (result == ResponseCode.Pending)
                {
                    throw new UserException("You are yet to complete your registration. Please follow the registration request that was originally sent to your email.");
                }
                else if (result == ResponseCode.LastLockAttempt)
                {
                    throw new UserException("Incorrect login details. THIS IS YOUR LAST TRY. Your account will be locked if you provide wrong details again.");
                }
                else if (result == ResponseCode.ContractNotActive)
                {
                    throw new UserException("The trust associated with your log in account is not currently active.");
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
        /// Second-factor check of an SMS code for internet access. It returns true on Success and
        /// throws for every other outcome.
        /// </summary>
        public static bool UserAuthenticateInternetAccess(string userId, string smsTextCode)
        {
            try
            {
                var result = UserDataProvider.UserAuthenticateInternetAccess(userId, smsTextCode);
                if (result == ResponseCode.Success)
                {
                    return true;
                }
                else if (result == ResponseCode.Invalid)
                {
                    // Please note config value will be -1 less to cater for this logic, we need to show message in case "1" iteration remaining
                    int maxAttempts = 0;
                    // Example following the note above: a configured 3 gives maxAttempts 3, so the
                    // last-try warning appears only when the session count is exactly 2, and every
                    // other count gets the plain message. Int32.Parse throws on non-numeric
                    // configuration, which is logged and rethrown.
                    maxAttempts = Int32.Parse(ConfigurationHelper.AppSettingNoOfMaxInternetAccessAttempts);

                    if (WebManager.CurrentSessionInternetAccessAttempts == maxAttempts - 1)
                    {
                        throw new UserException("Incorrect login details. THIS IS YOUR LAST TRY. Your account will be locked if you provide wrong details again.");
                    }
                    throw new UserException("Incorrect login details.");

                }              

                else if (result == ResponseCode.DBError)
                {
                    throw new UserException("Unable to log you in with the information you have provided.");
                }               
                else if (result == ResponseCode.Locked)
                {
                    // Locked has its own message here that points to support, rather than to the
                    // password reminder mentioned by UserAuthenticate.
                    throw new UserException("Your account is currently locked. Please contact eRegistration support team.");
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
        /// Checks a proposed signature password against the login password by hash. Same means the
        /// two match and is raised as a UserException; only Success returns true.
        /// </summary>
        public static bool UserVerifySignaturePassword(string userId, string eSignPassword)
        {
            try
            {
                var result = UserDataProvider.UserVerifySignaturePassword(userId, EncryptPassword(eSignPassword));
                if (result == ResponseCode.Success)
                {
                    return true;
                }
                else if (result == ResponseCode.Same)
                {
                    throw new UserException("Login password and signature password should not be the same. Please enter different password for signature"); 
                }
                else if (result == ResponseCode.DBError)
                {
                    throw new UserException("Unable to log you in with the information you have provided.");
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
        /// Mobile login that reports every outcome inside a LoginOutput instead of throwing. status
        /// is "0" on success and "1" otherwise.
        /// </summary>
        public static LoginOutput IpadUserAuthenticate(string username, string password)
        {
            LoginOutput objloginoutput = new LoginOutput();
            string timeout = string.Empty;
            // The timeout defaults to empty and is copied to the output only on a successful
            // login.
            if (ConfigurationManager.AppSettings["AppInactivityTimeout"] != null)
            {
                timeout = ConfigurationManager.AppSettings["AppInactivityTimeout"].ToString();
            }

            try
            {
                User user;

                // Change-log ids come from the "id" column of the first row of the first two
                // tables. They are read before authentication, so failure outputs carry them too,
                // and a missing table or empty first table throws into the general catch.
                DataSet ds = APIManagement.GetMasterDataChangeLog();
                objloginoutput.masterdatachangelog = ds.Tables[0].Rows[0]["id"].ToString();
                objloginoutput.userdatachangelog = ds.Tables[1].Rows[0]["id"].ToString();

                // The password reaches the provider as received, without EncryptPassword, unlike
                // UserAuthenticate.
                var result = UserDataProvider.UserAuthenticate(username, password, out user);
                if (result == ResponseCode.Success)
                {
                    // Success without a user object is reported as a generic failure instead of
                    // throwing, as the web login does.
                    if (user == null)
                    {
                        objloginoutput.status = "1";
                        objloginoutput.message = "The system was unable to process your last request";
                        objloginoutput.firstname = string.Empty;
                        objloginoutput.lastname = string.Empty;
                        objloginoutput.middlename = string.Empty;
                        objloginoutput.roledescription = string.Empty;
                        objloginoutput.userid = string.Empty;
                        return objloginoutput;                        
                    }
                    // Role is parsed the same way as in UserAuthenticate; a bad shortcode throws
                    // into the general catch and produces a status "1" output.
                    user.Role = (Role)Enum.Parse(typeof(Role), ListManager.RoleList[user.RoleId].RoleShortcode);
                    objloginoutput.status = "0";
                    objloginoutput.message = "success";
                    objloginoutput.firstname = user.FirstName;
                    objloginoutput.lastname = user.LastName;
                    // MiddleName is turned from null into empty; the other fields are copied as
                    // they are.
                    objloginoutput.middlename = user.MiddleName == null ? string.Empty : user.MiddleName;
                    objloginoutput.roledescription = user.RoleDescription;
                    objloginoutput.userid = user.UserId;
                    objloginoutput.AppInactivityTimeout = timeout;
                    return objloginoutput;                 
                }
                else if (result == ResponseCode.Invalid)
                {
                    // Each failure branch sets status "1", the same message text UserAuthenticate
                    // uses for that code, and empty name, role and user id fields.
                    objloginoutput.message = "Incorrect login details.";
                    objloginoutput.status = "1";
                    objloginoutput.firstname = string.Empty;
                    objloginoutput.lastname = string.Empty;
                    objloginoutput.middlename = string.Empty;
                    objloginoutput.roledescription = string.Empty;
                    objloginoutput.userid = string.Empty;
                    return objloginoutput;
                }
                else if (result == ResponseCode.DBError)
                {
                    objloginoutput.message = "Unable to log you in with the information you have provided.";
                    objloginoutput.status = "1";
                    objloginoutput.firstname = string.Empty;
                    objloginoutput.lastname = string.Empty;
                    objloginoutput.middlename = string.Empty;
                    objloginoutput.roledescription = string.Empty;
                    objloginoutput.userid = string.Empty;
                    return objloginoutput;                    
                }
                else if (result == ResponseCode.ExceedLockedAttempts)
                {
                    objloginoutput.message = "Your account is currently awaiting a password change. You must change your password before you can log in.";
                    objloginoutput.status = "1";
                    objloginoutput.firstname = string.Empty;
                    objloginoutput.lastname = string.Empty;
                    objloginoutput.middlename = string.Empty;
                    objloginoutput.roledescription = string.Empty;
                    objloginoutput.userid = string.Empty;
                    return objloginoutput;                    
                }
                else if (result == ResponseCode.Locked)
                {
                    objloginoutput.message = "Your account is currently locked. Please use the password reminder service to reset your password or contact support.";
                    objloginoutput.status = "1";
                    objloginoutput.firstname = string.Empty;
                    objloginoutput.lastname = string.Empty;
                    objloginoutput.middlename = string.Empty;
                    objloginoutput.roledescription = string.Empty;
                    objloginoutput.userid = string.Empty;
                    return objloginoutput;                    
                }
                else if (result == ResponseCode.Pending)
                {
                    objloginoutput.message = "You are yet to complete your registration. Please follow the registration request that was originally sent to your email.";
                    objloginoutput.status = "1";
                    objloginoutput.firstname = string.Empty;
                    objloginoutput.lastname = string.Empty;
                    objloginoutput.middlename = string.Empty;
                    objloginoutput.roledescription = string.Empty;
                    objloginoutput.userid = string.Empty;
                    return objloginoutput;                    
                }
                else if (result == ResponseCode.LastLockAttempt)
                {
                    objloginoutput.message = "Incorrect login details. THIS IS YOUR LAST TRY. Your account will be locked if you provide wrong details again.";
                    objloginoutput.status = "1";
                    objloginoutput.firstname = string.Empty;
                    objloginoutput.lastname = string.Empty;
                    objloginoutput.middlename = string.Empty;
                    objloginoutput.roledescription = string.Empty;
                    objloginoutput.userid = string.Empty;
                    return objloginoutput;                    
                }
                else if (result == ResponseCode.ContractNotActive)
                {
                    objloginoutput.message = "The trust associated with your log in account is not currently active.";
                    objloginoutput.status = "1";
                    objloginoutput.firstname = string.Empty;
                    objloginoutput.lastname = string.Empty;
                    objloginoutput.middlename = string.Empty;
                    objloginoutput.roledescription = string.Empty;
                    objloginoutput.userid = string.Empty;
                    return objloginoutput;                    
                }
                else
                {
                    objloginoutput.message = "The system was unable to process your last request.";
                    objloginoutput.status = "1";
                    objloginoutput.firstname = string.Empty;
                    objloginoutput.lastname = string.Empty;
                    objloginoutput.middlename = string.Empty;
                    objloginoutput.roledescription = string.Empty;
                    objloginoutput.userid = string.Empty;
                    return objloginoutput;                    
                }
            }
            catch (UserException)
            {
                // Both catches turn any exception from inside the try into a status "1" output
                // with a generic message. Nothing is logged or rethrown.
                objloginoutput.message = "The system was unable to process your last request.";
                objloginoutput.status = "1";
                objloginoutput.firstname = string.Empty;
                objloginoutput.lastname = string.Empty;
                objloginoutput.middlename = string.Empty;
                objloginoutput.roledescription = string.Empty;
                objloginoutput.userid = string.Empty;
                return objloginoutput;
            }
            catch (Exception)
            {
                objloginoutput.message = "The system was unable to process your last request.";
                objloginoutput.status = "1";
                objloginoutput.firstname = string.Empty;
                objloginoutput.lastname = string.Empty;
                objloginoutput.middlename = string.Empty;
                objloginoutput.roledescription = string.Empty;
                objloginoutput.userid = string.Empty;
                return objloginoutput;
            }
        }

        /// <summary>
        /// True when UserGet finds the user under an empty contract id.
        /// </summary>
        public static bool validateUser(string userid)
        {
            if (UserGet(userid) != null)
                return true;
            else
            {
                return false;
            }
        }



    /// <summary>
    /// Nested response shape with string status, message and token plus the whole User object,
    /// unlike LoginOutput, which carries single fields.
    /// </summary>
    public class IpadLogin
        {
            public string status { get; set; }
            public string message { get; set; }
            public string token { get; set; }
            public User userData { get; set; }
        }        


        /// <summary>
        /// Deletes in the provider first and then clears the index record, so a provider failure
        /// leaves the index unchanged.
        /// </summary>
        public static void UserDelete(string userId)
        {
            UserDataProvider.UserDelete(userId, WebManager.CurrentLoggedUserId);
            UserLuceneSearch.ClearLuceneIndexRecord(userId);
        }

        /// <summary>
        /// Reinstates with the logged user as actor, then reindexes the re-read user so searches
        /// show it again.
        /// </summary>
        public static void UserHCPReinstate(string userId)
        {
            UserDataProvider.UserHCPReinstate(userId, WebManager.CurrentLoggedUserId);
            UserSaveInLuceneCache(UserGet(userId));
            
        }

        /// <summary>
        /// Changes the username with the logged user as actor.
        /// </summary>
        public static void UsernameChange(string userId, string username)
        {
            try
            {
                var result = UserDataProvider.UsernameChange(userId, username, WebManager.CurrentLoggedUserId);

                if (result != ResponseCode.Success)
                {
                    // DuplicateRecord gives the same username message as UserCreate; other
                    // non-success codes become a logged ApplicationException.
                    if (result == ResponseCode.DuplicateRecord)
                    {
                        throw new UserException("Unable to save. A user already exists on the system with the same username");
                    }
                    else
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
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
        /// Lock, lock with reason and unlock all record WebManager.CurrentLoggedUserId as the actor
        /// and pass straight to the provider.
        /// </summary>
        public static void UserLock(string userId)
        {
            UserDataProvider.UserLock(userId, WebManager.CurrentLoggedUserId);

        }   

        public static void UserLockWithReason(string userId, string reason)
        {
            UserDataProvider.UserLockWithReason(userId, WebManager.CurrentLoggedUserId, reason);

        }

        public static void UserUnLock(string userId)
        {
            UserDataProvider.UserUnLock(userId, WebManager.CurrentLoggedUserId);

        }

        /// <summary>
        /// Hashes the new password before the provider stores it under userId.
        /// </summary>
        public static void UserPasswordChange(string username, string newPassword, string userId)
        {
            newPassword = EncryptPassword(newPassword);
            UserDataProvider.UserPasswordChange(newPassword, userId);
        }

        public static void UserSecurityDetailsUpdate(User user, string userId)
        {
            // Replaces Password on the caller's object with its hash, so the object must hold
            // plain text and must not go through this method twice.
            user.Password = EncryptPassword(user.Password);
            UserDataProvider.UserSecurityDetailsUpdate(user, userId);
        }
        public static void ChangePassword(string userId, string password, string loggedUserId)
        {
            // Same hashing as the other password paths, with the acting user id passed in
            // explicitly.
            password = EncryptPassword(password);
            UserDataProvider.ChangePassword(userId, password, loggedUserId);
        }

        public static void UserSecurityAnswersUpdate(User user, string loggedUserId)
        {
            UserDataProvider.UserSecurityAnswersUpdate(user, loggedUserId);
        }

        /// <summary>
        /// Old-password check before a change: every non-success code, including Locked or Pending,
        /// becomes the same incorrect-old-password UserException.
        /// </summary>
        public static User UserPasswordAuthenticate(string username, string password)
        {
            try
            {
                User user;
                var result = UserDataProvider.UserAuthenticate(username, EncryptPassword(password), out user);
                if (result == ResponseCode.Success)
                {
                    if (user == null)
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                    user.Role = (Role)Enum.Parse(typeof(Role), ListManager.RoleList[user.RoleId].RoleShortcode);
                    return user;
                }
                else
                {
                    throw new UserException("Incorrect old password. Please enter correct old password");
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
         /// Same check as UserPasswordAuthenticate with a login-password message; the user is
         /// returned with Role set on success.
         /// </summary>
         public static User UserLoginPasswordAuthenticate(string username, string password)
        {
            try
            {
                User user;
                var result = UserDataProvider.UserAuthenticate(username, EncryptPassword(password), out user);
                if (result == ResponseCode.Success)
                {
                    if (user == null)
                    {
                        throw new ApplicationException("The system was unable to process your last request.");
                    }
                    user.Role = (Role)Enum.Parse(typeof(Role), ListManager.RoleList[user.RoleId].RoleShortcode);
                    return user;
                }
                else
                {
                    throw new UserException("Incorrect login password. Please enter correct login password");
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
        /// Report data is returned as the provider builds it, with no shaping here.
        /// </summary>
        public static DataSet ReportHomeAdminTrusts()
        {
            return UserDataProvider.ReportHomeAdminTrusts();
        }

        public static DataTable ReportHomeAdminCytebexUsers()
        {
            return UserDataProvider.ReportHomeAdminCytebexUsers();
        }
        public static DataTable ReportHomeAdminTrustUsers()
        {
            return UserDataProvider.ReportHomeAdminTrustUsers();
        }

        public static List<UserFavouriteProduct> UserFavouriteProductSearch(UserFavouriteProductSearch search)
        {
            return UserDataProvider.UserFavouriteProductSearch(search);
        }
        public static List<UserFavouriteProduct> UserFavouriteProductSearchCurrentOnly(string userId)
        {
            return UserDataProvider.UserFavouriteProductSearchCurrentOnly(userId);
        }


        /// <summary>
        /// Saves the favourite product with the logged user recorded as actor.
        /// </summary>
        public static void UserFavouriteProductSave(UserFavouriteProduct UserFavouriteProduct)
        {
            UserDataProvider.UserFavouriteProductSave(UserFavouriteProduct, WebManager.CurrentLoggedUserId);
        }

        /// <summary>
        /// Submits a registration or an amendment for review.
        /// </summary>
        public static void UserRegistrationSubmit(string userId, bool isAmendment, string loggedUserId)
        {
            try
            {

                var result = UserDataProvider.UserRegistrationSubmit(userId, isAmendment, loggedUserId);
                // The two pending states give specific UserExceptions, any other non-success code
                // becomes a logged ApplicationException, and Success returns normally.
                if (result == ResponseCode.PendingAccountStatus)
                {
                    throw new UserException("The User is currently in 'Submitted' status, therefore, further submissions cannot be made until the pending submission has been processed by Cytebex.");
                }
                else if (result == ResponseCode.PendingAmendment)
                {
                    throw new UserException("The User has pending amendment, therefore, no further amendments can be submitted until the pending submission has been processed by Cytebex.");
                }
                else if (result != ResponseCode.Success)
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
        /// Accepts a submission in two phases: record and reindex, then send the registration
        /// email.
        /// </summary>
        public static void UserSubmissionAccept(string userId, string crmReference, DateTime dateTimeAccepted)
        {
            var isUserSaved = false;
            try
            {
                // Phase one records the acceptance and reindexes; a failure here rethrows and no
                // email is sent.
                UserDataProvider.UserSubmissionAccept(userId, crmReference, dateTimeAccepted);
                UserSaveInLuceneCache((UserGet(userId)));
                isUserSaved = true;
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

            // Email errors are logged and swallowed, so an accepted submission is never reported
            // as failed because of the email. UserSendRegistrationEmail also swallows its own
            // errors.
            try
            {
                if (isUserSaved)
                {
                    var user = UserGet(userId);
                    UserSendRegistrationEmail(userId);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
            }
        }

        /// <summary>
        /// Records the rejection and reindexes the user; unlike acceptance, no email is sent.
        /// </summary>
        public static void UserSubmissionReject(string userId, string rejectionReason, DateTime dateTimeRejected)
        {
            try
            {
                UserDataProvider.UserSubmissionReject(userId, rejectionReason, dateTimeRejected);
                UserSaveInLuceneCache((UserGet(userId)));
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
        /// Regiment decisions follow the same record-then-reindex flow as the submission methods,
        /// with the same catch pattern.
        /// </summary>
        public static void UserRegimentSubmissionAccept(string userId, string regimentId, DateTime dateTimeAccepted)
        {
            try
            {
                UserDataProvider.UserRegimentSubmissionAccept(userId, regimentId, dateTimeAccepted);
                UserSaveInLuceneCache((UserGet(userId)));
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

        public static void UserRegimentSubmissionReject(string userId, string regimentId, string rejectionReason, DateTime dateTimeRejected)
        {
            try
            {
                UserDataProvider.UserRegimentSubmissionReject(userId, regimentId, rejectionReason, dateTimeRejected);
                UserSaveInLuceneCache((UserGet(userId)));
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

        public static List<User> UserRegimentSearch(string userId, int? dateAuditFromDaysAdd, int? dateAuditToDaysAdd)
        {
            return UserDataProvider.UserRegimentSearch(userId, dateAuditFromDaysAdd, dateAuditToDaysAdd);
        }

        /// <summary>
        /// Same flow as UserCreate, but the caller supplies the creator id instead of it being
        /// taken from WebManager.
        /// </summary>
        public static void UserCreateViaCrmService(User user, string userId)
        {
            try
            {
                var responseCode = UserDataProvider.UserCreate(user, userId);
                if (responseCode == ResponseCode.Success)
                {
                    UserSaveInLuceneCache(UserGet(user.UserId));
                }
                else if (responseCode == ResponseCode.DuplicateRecord)
                {
                    throw new UserException("Unable to save. A user already exists on the system with the same username");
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
        /// The auto-cache is keyed by WebManager.CurrentLoggedUserId for both clear and save.
        /// </summary>
        public static void UserAutoCacheClear()
        {
            UserDataProvider.UserAutoCacheClear(WebManager.CurrentLoggedUserId);
        }

        public static void UserAutoCacheSave(string autoCacheContents)
        {
            UserDataProvider.UserAutoCacheSave(WebManager.CurrentLoggedUserId, autoCacheContents);
        }

        public static List<UserTrustAccess> UserTrustAccessSearch(UserTrustAccessSearch search)
        {
            return UserDataProvider.UserTrustAccessSearch(search);
        }

        public static void UserTrustAccessSave(UserTrustAccess userTrustAccess, string loggedUserId)
        {
            UserDataProvider.UserTrustAccessSave(userTrustAccess, loggedUserId);
        }

        public static void UserTrustAccessDelete(string userTrustAccessId, string loggedUserId)
        {
            UserDataProvider.UserTrustAccessDelete(userTrustAccessId, loggedUserId);
        }

        public static void UserTrustAccessSetDefault(string userTrustAccessId, string loggedUserId)
        {
            UserDataProvider.UserTrustAccessSetDefault(userTrustAccessId, loggedUserId);
        }

        public static DataSet UserAuditSearch(string userId, int? dateAuditFromDaysAdd, int? dateAuditToDaysAdd)
        {
            return UserDataProvider.UserAuditSearch(userId, dateAuditFromDaysAdd, dateAuditToDaysAdd);
        }



        /// <summary>
        /// Appended to every input in EncryptPassword before hashing, so changing it stops every
        /// stored password and signature hash from matching.
        /// </summary>
        private static string EncryptKey = "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// Hashes the UTF-16 bytes of the input followed by EncryptKey with SHA-512 and returns the
        /// 64-byte digest as an 88-character Base64 string. The hash is one-way, so callers check a
        /// password by hashing the candidate and comparing strings.
        /// </summary>
        private static string EncryptPassword(string input)
        {
            var hash = new SHA512Managed();
            var bytes = System.Text.Encoding.Unicode.GetBytes(input + EncryptKey);            
            return Convert.ToBase64String(hash.ComputeHash(bytes)).Trim();           
        }

       
       
        /// <summary>
        /// Finds HCPs to share patients with, matching the search term against first name, last
        /// name or core trust name.
        /// </summary>
        public static List<PatientShare> UserShareList(PatientShare HCPSearch)
        {
           
            var PatientShareSearch = new PatientShare();

            if(!string.IsNullOrEmpty(HCPSearch.HCPSearchTerm))
            {
                // The term is lowercased in place on the caller's object before matching.
                HCPSearch.HCPSearchTerm = HCPSearch.HCPSearchTerm.ToLower();
            }
            // Finds the HCP role id by matching RoleShortcode to "HCP". FirstOrDefault gives null
            // when no role matches, and reading RoleId then throws NullReferenceException.
            var HcpRoleId = ListManager.RoleList.Values.Where(p => p.RoleShortcode == Role.HCP.ToString()).FirstOrDefault().RoleId;
            // A row is kept only when the term is non-empty and appears in the lowercased first
            // name, last name or CoreTrustName, the row has the HCP role, and HcpId is not the
            // logged user. An empty term returns an empty list. For example "Ann" becomes "ann"
            // and matches first name "Annabel".
            var UserShareSearch = UserDataProvider.UserShareList(HCPSearch).Values.Where(p => (
                            (!string.IsNullOrEmpty(HCPSearch.HCPSearchTerm) && (p.FirstName.ToLower().Contains(HCPSearch.HCPSearchTerm)) ||
                            (!string.IsNullOrEmpty(HCPSearch.HCPSearchTerm) && (p.LastName.ToLower().Contains(HCPSearch.HCPSearchTerm))) ||
                            (!string.IsNullOrEmpty(HCPSearch.HCPSearchTerm) && (p.CoreTrustName.ToLower().Contains(HCPSearch.HCPSearchTerm)) )   ) 
                            && p.RoleId == HcpRoleId && p.HcpId != WebManager.CurrentLoggedUserId)).ToList();
            return UserShareSearch;

        }

        //Added New method for trust name for Patient sharing
        public static Dictionary<string,PatientShare> TrustAccessTypeList()
        {
            return UserDataProvider.TrustAccessTypeSearch();
        }

        /// <summary>
        /// Saves a new-user access request and, on Success only, emails its details to the
        /// configured registration address. The provider's response code is returned either way.
        /// </summary>
        public static ResponseCode NewUserRegistrationResponse(NewUserRegisteration newUser, string userId)
        {
            try
            {
                var responseCode = UserDataProvider.NewUserSave(newUser, userId);

                if (responseCode == ResponseCode.Success)
                {                    

                    // Eleven values fill placeholders {0} to {10} of the configured body in this
                    // order; a body that uses a higher index makes String.Format throw
                    // FormatException.
                    string body = String.Format(ConfigurationHelper.AppSettingNewUserRegistrationEmailBody, 
                        newUser.FirstName,
                        newUser.LastName,
                        newUser.JobTitle,
                        newUser.ColleagueName,
                        newUser.EmailAddress,
                        newUser.ContactNumber,
                        newUser.TrustRequestedAccess,
                        newUser.ServiceLeadEmailAddress,
                        newUser.PatientType,
                        newUser.Comments,
                        newUser.IndividualEmailAddress
                        );

                    // Sent to one configured address; MailToUserId is a fixed label rather than a
                    // user id.
                    System.Net.Mail.MailAddress EmailTo = new System.Net.Mail.MailAddress(ConfigurationHelper.AppSettingNewUserRegistrationEmail);
                    var email = new EmailAudit();
                    email.EmailPriority = System.Net.Mail.MailPriority.Normal;
                    email.EmailTO = new[] { EmailTo };

                    // Only the exact string "1" adds the demo prefix to the subject.
                    if (ConfigurationHelper.AppSettingIsDevUAT == "1")
                    {
                        email.MailSubject = "[DEMO] Cytebex eRegistration- New User Registration request submission ";
                    }
                    else
                    {
                        email.MailSubject = "Cytebex eRegistration- New User Registration request submission ";
                    }

                    email.MailContent = body;
                    email.MailToUserId = "NewUserAccessRequest";                  
                    email.IsInternalUrl = true;
                    WebManager.SendEmail(email);

                    return responseCode;
                }
                else
                {
                    // Non-success codes go back to the caller with no email and no exception.
                    return responseCode;
                }
            }
            catch (UserException)
            {
                throw;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ProcessException(ex);
                // An email failure after a successful save is logged and rethrown, so the caller
                // sees an exception even though the request was stored.
                throw;
            }
        }

       
    }
}
