/*
 * Checks user accounts, log-in and access control through UserManagement and WebManager against
 * the shared database. Each test makes its own users with NewUser, which adds a random suffix to
 * the username and finishes registration with the shared Password. LogIn copies the AuthToken
 * cookie from the response into the request, as a browser would on the next request.
 * HttpContext.Current is replaced often: the constructor gives each test a new request and
 * session, OpenPage opens each page in another one, and the client-address test builds contexts
 * from ClientRequest. Mail is checked in the pickup folder through TestHost.MailWith, and a static
 * setting changed by reflection is put back in a finally block.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using GalteTec.Client.Cytebex.ERegistration.DataAccess.Search;
using Xunit;
using Role = GalteTec.Client.Cytebex.ERegistration.Common.Enumeration.Role;

namespace ERegistration.Tests
{
    /// <summary>Users and access through UserManagement and WebManager.</summary>
    public class UserTests
    {
        /// <summary>
        /// Every account made by NewUser gets this password, so tests can log in without keeping
        /// one per user.
        /// </summary>
        private const string Password = "Secret#1";

        public UserTests()
        {
            // A new request and an empty session for each test; unlike the trust tests, no user is
            // placed in it, so each test logs in as needed.
            TestHost.NewContext();
        }

        private static string RoleId(Role role)
        {
            // Finds the role row whose shortcode is the enum name, e.g. Role.HCP finds the row
            // with shortcode "HCP"; First throws if none is seeded.
            return ListManager.RoleList.Values.First(r => r.RoleShortcode == role.ToString()).RoleId;
        }

        /// <summary>Creates a user through UserCreate and completes the registration with a password.</summary>
        private static User NewUser(string tag, Role role = Role.HCP)
        {
            // The prefix plus ten hex characters: NewUser("login") gives a 15-character name
            // starting "login". The prefix lets tests search by it, and the random part keeps
            // names apart across runs.
            string name = tag + Guid.NewGuid().ToString("N").Substring(0, 10);
            var user = new User
            {
                Username = name, FirstName = "First" + name, LastName = "Last" + name, EmailAddress = name + "@test.local",
                IndividualEmailAddress = name + "@test.local", RoleId = RoleId(role), SecurityToken = Guid.NewGuid().ToString()
            };
            // UserCreate alone leaves the account unusable for log-in, as
            // UnfinishedRegistrationIsRefused shows, so registration is completed with the
            // password and a security answer next.
            UserManagement.UserCreate(user);
            user.Password = Password;
            user.IsRegistrationComplete = true;
            user.UserSecurityAnswer1 = "a1";
            UserManagement.UserSecurityDetailsUpdate(user, user.UserId);
            // Read back so the caller gets the stored state, including what the two saves set.
            return UserManagement.UserGet(user.UserId);
        }

        /// <summary>Logs in; the next request carries the AuthToken cookie back, as a browser does.</summary>
        private static bool LogIn(User user, string password = Password)
        {
            bool done = WebManager.UserLogIn(user.Username, password);
            // Puts the response's AuthToken cookie into the request's cookies, so calls after the
            // log-in in the same test see it.
            System.Web.HttpContext.Current.Request.Cookies.Set(System.Web.HttpContext.Current.Response.Cookies["AuthToken"]);
            return done;
        }

        private static string LogInError(string username, string password)
        {
            // Returns the message so callers can compare the text shown for each case.
            return Assert.Throws<UserException>(() => WebManager.UserLogIn(username, password)).Message;
        }

        /// <summary>A request from a client address, with the proxy headers given as name/value pairs.</summary>
        private class ClientRequest : SimpleWorkerRequest
        {
            /// <summary>
            /// Returned by GetRemoteAddress as the connection's own client address.
            /// </summary>
            private readonly string remoteAddress;
            /// <summary>
            /// Each inner array is a header name and its value, the shape GetUnknownRequestHeaders
            /// must return.
            /// </summary>
            private readonly string[][] headers;

            /// <summary>
            /// The page and query given to the base are empty; only the address and headers vary
            /// between requests.
            /// </summary>
            public ClientRequest(string remoteAddress, params string[][] headers) : base("", "", new StringWriter())
            {
                this.remoteAddress = remoteAddress;
                this.headers = headers;
            }

            public override string GetRemoteAddress() { return remoteAddress; }

            public override string[][] GetUnknownRequestHeaders() { return headers; }
        }

        /// <summary>A secure page allowing the given roles; the web server's part is ProcessRequest.</summary>
        private class SecurePage : SiteSecurePageBase
        {
            /// <summary>
            /// Set by SetMenu, so OpenPage can check that ProcessRequest reached it, whether or not
            /// the visitor was redirected.
            /// </summary>
            public bool IsMenuSet;

            /// <summary>
            /// Fills the page's allowed roles; OpenPage with no roles leaves the list empty.
            /// </summary>
            public SecurePage(Role[] roles) { RolesAllowed.AddRange(roles); }

            protected override void SetMenu() { IsMenuSet = true; }
        }

        /// <summary>Opens a secure page in a new request (logged in as the user, if given); returns the redirect, if any.</summary>
        private static string OpenPage(User user, params Role[] roles)
        {
            // Each page gets its own request and session, so a log-in from an earlier call does
            // not carry over.
            TestHost.NewContext();
            if (user != null)
            {
                LogIn(user);
            }
            var page = new SecurePage(roles);
            // Runs the page as the web server would, which is where the role and log-in checks
            // happen.
            page.ProcessRequest(HttpContext.Current);
            Assert.True(page.IsMenuSet);
            // Null when the page let the visitor stay, otherwise the address it redirected to.
            return HttpContext.Current.Response.RedirectLocation;
        }

        [Fact]
        public void LogInSetsTheSessionUserAndAuthToken()
        {
            // Two users, so the second log-in can be seen to replace the first in the same
            // session.
            var first = NewUser("login");
            var second = NewUser("login");

            Assert.True(LogIn(first));
            Assert.Equal(first.UserId, WebManager.CurrentLoggedUserId);
            Assert.Equal(WebManager.CurrentLoggedUser.Role, Role.HCP);
            Assert.True(WebManager.IsLoggedIn);
            // After a good log-in the session's failed attempt count is zero.
            Assert.Equal(0, WebManager.CurrentSessionLoginAttempts);

            // The upper-case username still logs in, so the username match ignores case.
            Assert.True(WebManager.UserLogIn(second.Username.ToUpper(), Password));
            Assert.Equal(second.UserId, WebManager.CurrentLoggedUserId);
            // A successful log-in records DateCurrentLoggedIn on the account.
            Assert.NotNull(UserManagement.UserGet(second.UserId).DateCurrentLoggedIn);
        }

        [Fact]
        public void LogOutEndsTheSession()
        {
            var user = NewUser("logout");
            LogIn(user);

            WebManager.UserLogOut();

            Assert.False(WebManager.IsLoggedIn);
            Assert.Null(WebManager.CurrentLoggedUser);
            // After log-out the current user id is an empty string, not null.
            Assert.Equal("", WebManager.CurrentLoggedUserId);
        }

        [Fact]
        public void WrongPasswordsCountAttemptsAndLockTheAccountAtTheFifth()
        {
            var user = NewUser("lockout");
            var other = NewUser("lockout");

            // The first three wrong passwords give only the plain message.
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal("Incorrect login details.", LogInError(user.Username, "wrong"));
            }
            // The fourth wrong password warns that it is the last try, and the fifth locks the
            // account.
            Assert.Contains("THIS IS YOUR LAST TRY", LogInError(user.Username, "wrong"));
            Assert.Contains("awaiting a password change", LogInError(user.Username, "wrong"));
            // Five failed attempts have been counted in this session.
            Assert.Equal(5, WebManager.CurrentSessionLoginAttempts);

            // Once locked, even the right password is refused.
            Assert.Contains("currently locked", LogInError(user.Username, Password));
            Assert.True(UserManagement.UserGet(user.UserId).IsAccountLocked);
            // The other account still logs in from the same session, so the lock is held on the
            // locked account, not on the session.
            Assert.True(LogIn(other));
            // An unknown username gets the same message as a wrong password.
            Assert.Equal("Incorrect login details.", LogInError("nobody" + Guid.NewGuid(), Password));
        }

        [Fact]
        public void UnfinishedRegistrationIsRefused()
        {
            // Made directly, without NewUser's second step, so no password is set and registration
            // stays unfinished.
            var user = new User
            {
                Username = "pending" + Guid.NewGuid().ToString("N"), FirstName = "P", LastName = "Q",
                EmailAddress = "p@test.local", RoleId = RoleId(Role.HCP), SecurityToken = "t"
            };
            UserManagement.UserCreate(user);

            // The shared password is offered, but log-in is refused and the message asks the user
            // to finish registering.
            Assert.Contains("yet to complete your registration", LogInError(user.Username, Password));
        }

        [Fact]
        public void InternetAccessCodeIsCheckedAndLocksAfterThreeWrongCodes()
        {
            var user = NewUser("sms");
            var other = NewUser("sms");
            // Each user gets a different code, so a code cannot be accepted for the wrong account.
            UserManagement.UserSMSTextCodeSave(user.UserId, "123456");
            UserManagement.UserSMSTextCodeSave(other.UserId, "654321");

            Assert.Equal("654321", UserManagement.UserSMSTextCodeGet(other.UserId));
            Assert.True(WebManager.UserLogInInternetAccess(other.UserId, "654321"));
            // A right code leaves the session's code attempt count at zero.
            Assert.Equal(0, WebManager.CurrentSessionInternetAccessAttempts);

            // Codes allow fewer tries than passwords: the first wrong code gives the plain
            // message, the second the last-try warning, and the third locks.
            Assert.Equal("Incorrect login details.", Assert.Throws<UserException>(() => WebManager.UserLogInInternetAccess(user.UserId, "1")).Message);
            Assert.Contains("LAST TRY", Assert.Throws<UserException>(() => WebManager.UserLogInInternetAccess(user.UserId, "2")).Message);
            Assert.Contains("currently locked", Assert.Throws<UserException>(() => WebManager.UserLogInInternetAccess(user.UserId, "3")).Message);
            // After the lock even the right code is refused.
            Assert.Contains("currently locked", Assert.Throws<UserException>(() => WebManager.UserLogInInternetAccess(user.UserId, "123456")).Message);
        }

        [Fact]
        public void IpadLogInAndValidateUser()
        {
            var user = NewUser("ipad");

            Assert.True(UserManagement.validateUser(user.UserId));
            // A random id belongs to no user, so validateUser gives false.
            Assert.False(UserManagement.validateUser(Guid.NewGuid().ToString()));
            // Status "1" means the iPad log-in failed and "0" that it succeeded.
            Assert.Equal("1", UserManagement.IpadUserAuthenticate(user.Username, "not-the-hash").status);

            // The iPad sends the stored hash.
            string hash = LookupManagement.ExecuteScalarQuery("SELECT Password FROM [User] WHERE UserId = '" + user.UserId + "'");
            // Sending the stored Password column value, read straight from the table, succeeds.
            var output = UserManagement.IpadUserAuthenticate(user.Username, hash);
            Assert.Equal("0", output.status);
            Assert.Equal(user.UserId, output.userid);
            Assert.Equal(user.FirstName, output.firstname);
            // The test expects the timeout as the string "15".
            Assert.Equal("15", output.AppInactivityTimeout);
            // Both change logs must be non-empty for a log-in that succeeds.
            Assert.False(string.IsNullOrEmpty(output.masterdatachangelog) || string.IsNullOrEmpty(output.userdatachangelog));
        }

        [Fact]
        public void PublicInternetAccessIsToldByTheClientAddress()
        {
            // With no proxy header, the reported address is the connection's own and access is not
            // counted as public.
            HttpContext.Current = new HttpContext(new ClientRequest("10.0.0.1"));
            Assert.Equal("10.0.0.1", WebManager.GetExternalIPAddress());
            Assert.False(WebManager.IsAccessedFromPublicInternet);

            // With X-Forwarded-For holding a list, the first entry is taken as the client's
            // address and access counts as public.
            HttpContext.Current = new HttpContext(new ClientRequest("10.0.0.1", new[] { "X-Forwarded-For", "127.0.0.2, 10.1.1.1" }));
            Assert.Equal("127.0.0.2", WebManager.GetExternalIPAddress());
            Assert.True(WebManager.IsAccessedFromPublicInternet);

            // X-Cluster-Client-Ip is preferred over the connection address, and with this header
            // present access also counts as public, even for an address in the same range as the
            // first case.
            HttpContext.Current = new HttpContext(new ClientRequest("127.0.0.2", new[] { "X-Cluster-Client-Ip", "10.2.2.2" }));
            Assert.Equal("10.2.2.2", WebManager.GetExternalIPAddress());
            Assert.True(WebManager.IsAccessedFromPublicInternet);
        }

        [Fact]
        public void SecurePagesSendVisitorsWithoutLogInOrRoleToTheLogInPage()
        {
            var hcp = NewUser("page");
            var ana = NewUser("page", Role.ANA);

            // An HCP on a page that allows HCP and ANA stays on the page, and the response is
            // marked no-cache.
            Assert.Null(OpenPage(hcp, Role.HCP, Role.ANA));
            Assert.Equal("no-cache", HttpContext.Current.Response.CacheControl);
            // A page with no roles listed lets a logged-in ANA through.
            Assert.Null(OpenPage(ana));
            // A logged-in user whose role is not allowed is sent to the log-in page, like a
            // visitor who is not logged in.
            Assert.Equal("/Access/Login.aspx", OpenPage(ana, Role.HCP));
            Assert.Equal("/Access/Login.aspx", OpenPage(null));
            // The redirect is sent as a 302.
            Assert.Equal(302, HttpContext.Current.Response.StatusCode);
            // Forces the private static appSettingUseSSL on, keeping the old value to put back.
            object ssl = TestHost.SetStatic(typeof(ConfigurationHelper), "appSettingUseSSL", true);
            try
            {
                // With SSL forced on, even an allowed user is redirected to the https form of the
                // request address.
                Assert.Equal("https://localhost/", OpenPage(hcp));
            }
            finally
            {
                // Put back in finally so later tests, which run one at a time, see the original
                // value even if the assertion fails.
                TestHost.SetStatic(typeof(ConfigurationHelper), "appSettingUseSSL", ssl);
            }
        }

        [Fact]
        public void PasswordsAndSecurityAnswersChange()
        {
            var user = NewUser("pwd");
            var other = NewUser("pwd");

            // The two methods change passwords differently: one by username and one by user id,
            // both passing user.UserId as the third argument.
            UserManagement.UserPasswordChange(user.Username, "NewSecret#2", user.UserId);
            UserManagement.ChangePassword(other.UserId, "Other#3", user.UserId);

            Assert.Equal(user.UserId, UserManagement.UserLoginPasswordAuthenticate(user.Username, "NewSecret#2").UserId);
            Assert.Equal(other.UserId, UserManagement.UserPasswordAuthenticate(other.Username, "Other#3").UserId);
            // The old password is refused once changed, with an "Incorrect old password" message.
            Assert.Contains("Incorrect old password", Assert.Throws<UserException>(() => UserManagement.UserPasswordAuthenticate(user.Username, Password)).Message);

            user.UserSecurityAnswer1 = "blue";
            // The changed security answer is saved and read back as stored.
            UserManagement.UserSecurityAnswersUpdate(user, user.UserId);
            Assert.Equal("blue", UserManagement.UserGet(user.UserId).UserSecurityAnswer1);
        }

        [Fact]
        public void SignaturePasswordIsSetVerifiedAndExpires()
        {
            var user = NewUser("sign");
            var other = NewUser("sign");

            // A signature password equal to the log-in password is refused.
            Assert.Contains("should not be the same", Assert.Throws<UserException>(() => UserManagement.UserVerifySignaturePassword(user.UserId, Password)).Message);
            // A different one passes the check; saving it is a separate call.
            Assert.True(UserManagement.UserVerifySignaturePassword(user.UserId, "Sign#1"));
            UserManagement.UserSignaturePasswordSave(user.UserId, "Sign#1");
            UserManagement.UserSignaturePasswordSave(other.UserId, "Sign#2");

            Assert.True(UserManagement.IsValidSignaturePassword(user.UserId, "Sign#1"));
            // Signature passwords are held per user, so one user's password fails for another.
            Assert.False(UserManagement.IsValidSignaturePassword(other.UserId, "Sign#1"));
            var saved = UserManagement.UserGet(user.UserId);
            Assert.False(UserManagement.IsSignaturePasswordExpired(saved));
            // The date is changed only on the object in memory; 91 days back is enough for the
            // test to expect the password to count as expired.
            saved.LasteSignSubmittedDate = DateTime.Today.AddDays(-91);
            Assert.True(UserManagement.IsSignaturePasswordExpired(saved));
            // No stamp image has been saved for this user.
            Assert.False(UserManagement.UserGetSiganture(user.UserId).HasSignatureStampImage);
        }

        [Fact]
        public void AccountsAreCreatedSavedRenamedDeletedAndReinstated()
        {
            var user = NewUser("acct");
            var other = NewUser("acct");
            LogIn(user);

            user.FirstName = "Renamed";
            // Saves the renamed user, passing the user's own id as the second argument.
            UserManagement.UserSave(user, user.UserId);
            Assert.Equal("Renamed", UserManagement.UserGet(user.UserId).FirstName);
            // The user's audit trail.
            var audit = UserManagement.UserAuditSearch(user.UserId, -1, 0).Tables[0].AsEnumerable().Select(r => r["AuditDescription"].ToString());
            Assert.Contains("User created", audit);
            Assert.Contains("User details saved", audit);
            // The general audit search by table name and username also finds rows for this user.
            Assert.NotEmpty(LookupManagement.AuditSearch("UserAudit", user.Username, -1, 0).Tables[0].Rows);
            Assert.Equal(other.EmailAddress, UserManagement.UserGetEmailAddress(other.UserId));

            other.MobileNumber = "07700900000";
            // Saving the verified details stores the new mobile number and sets LastVerifiedDate,
            // both checked below.
            UserManagement.UserDetailsVerifictionSave(other, other.UserId);
            UserManagement.UserVerificationDateUpdate(user.UserId);
            Assert.NotNull(UserManagement.UserGet(other.UserId).LastVerifiedDate);
            Assert.Equal("07700900000", UserManagement.UserGet(other.UserId).MobileNumber);

            // Adds "x" to the username and checks the stored name changed.
            UserManagement.UsernameChange(user.UserId, user.Username + "x");
            Assert.Equal(user.Username + "x", UserManagement.UserGet(user.UserId).Username);

            UserManagement.UserDelete(other.UserId);
            // The deleted user is found by the deleted-HCP search, both with and without a
            // last-name filter.
            Assert.Contains(UserManagement.UserSearchDeletedHCPs(new UserSearch { IsDeleted = true }), u => u.UserId == other.UserId);
            Assert.Contains(UserManagement.UserSearchDeletedHCPs(new UserSearch { IsDeleted = true, LastName = other.LastName }), u => u.UserId == other.UserId);
            UserManagement.UserHCPReinstate(other.UserId);
            // After reinstating, the user is no longer in the deleted list.
            Assert.DoesNotContain(UserManagement.UserSearchDeletedHCPs(new UserSearch { IsDeleted = true }), u => u.UserId == other.UserId);
        }

        [Fact]
        public void DuplicateUsernamesAreRefused()
        {
            var user = NewUser("dup");
            var other = NewUser("dup");
            LogIn(user);
            // A new user that only reuses an existing username.
            var copy = new User { Username = user.Username, FirstName = "C", LastName = "D", EmailAddress = "c@test.local", RoleId = user.RoleId };

            // Creating, creating through the CRM path and renaming are all refused when the
            // username is already taken.
            Assert.Contains("same username", Assert.Throws<UserException>(() => UserManagement.UserCreate(copy)).Message);
            Assert.Contains("same username", Assert.Throws<UserException>(() => UserManagement.UserCreateViaCrmService(copy, other.UserId)).Message);
            Assert.Contains("same username", Assert.Throws<UserException>(() => UserManagement.UsernameChange(other.UserId, user.Username)).Message);
        }

        [Fact]
        public void AccountsAreLockedAndUnlocked()
        {
            var user = NewUser("lock");
            var other = NewUser("lock");
            // The locking calls run with an ABBOTTADMIN user logged in.
            LogIn(NewUser("lock", Role.ABBOTTADMIN));

            UserManagement.UserLock(user.UserId);
            // The second user is locked with a reason, then unlocked below.
            UserManagement.UserLockWithReason(other.UserId, "Left the trust");
            Assert.True(UserManagement.UserGet(other.UserId).IsAccountLocked);

            UserManagement.UserUnLock(other.UserId);
            Assert.False(UserManagement.UserGet(other.UserId).IsAccountLocked);
            // The first user, still locked, is refused with the right password, while the unlocked
            // one logs in.
            Assert.Contains("currently locked", LogInError(user.Username, Password));
            Assert.True(LogIn(other));
        }

        [Fact]
        public void UsersAreSearchedInTheDatabase()
        {
            var user = NewUser("dbsearch");
            var other = NewUser("dbsearch");
            // A fresh id shared by both users and used nowhere else.
            string trustId = Guid.NewGuid().ToString();
            UserManagement.UserTrustAccessSave(new UserTrustAccess { UserId = user.UserId, TrustId = trustId }, user.UserId);
            UserManagement.UserTrustAccessSave(new UserTrustAccess { UserId = other.UserId, TrustId = trustId }, user.UserId);

            // The username is "dbsearch" plus ten random characters, so Substring(8, 10) takes the
            // random part and the term equals the user's full username; only that user matches.
            var found = UserManagement.UserSearch(new UserSearch { SearchTerm = "dbsearch" + user.Username.Substring(8, 10) });
            Assert.Single(found);
            // Both users are found through their shared trust access.
            Assert.Equal(2, UserManagement.UserSearch(new UserSearch { TrustId = trustId }).Count);
            // Gives the HCPs sharing the logged user's trusts, without the excluded user, so only
            // the other user remains.
            Assert.Equal(new[] { other.UserId }, UserManagement.UserTrustBasedHcpNamesGet(new UserSearch { LoggedUserId = user.UserId, ExcludeUserId = user.UserId }).Select(u => u.UserId));
        }

        [Fact]
        public void UserIndexIsFilledSearchedAndCleared()
        {
            var user = NewUser("lucene");
            var other = NewUser("lucene");

            // Fills the user index from the database before searching it.
            UserManagement.UserCacheFill(false);
            // The stored last names start "Lastlucene", but the lowercase "lastlucene" finds both
            // users, so the search ignores case; the count filters to these two because earlier
            // runs leave more matches.
            Assert.Equal(2, UserLuceneSearch.Search(new UserSearch { LastName = "lastlucene" }).Count(u => u.UserId == user.UserId || u.UserId == other.UserId));

            // Removes one user's entry and optimizes before searching again; only that entry must
            // be gone.
            UserLuceneSearch.ClearLuceneIndexRecord(user.UserId);
            UserLuceneSearch.Optimize();
            var left = UserLuceneSearch.Search(new UserSearch { LastName = "lastlucene" });
            Assert.DoesNotContain(left, u => u.UserId == user.UserId);
            Assert.Contains(left, u => u.UserId == other.UserId);
        }

        [Fact]
        public void IndexSearchKeepsAnasToHcpsOfTheirTrusts()
        {
            var ana = NewUser("cachesearch", Role.ANA);
            var hcp = NewUser("cachesearch");
            var admin = NewUser("cachesearch", Role.ABBOTTADMIN);
            string trustId = Guid.NewGuid().ToString();
            UserManagement.UserTrustAccessSave(new UserTrustAccess { UserId = ana.UserId, TrustId = trustId }, admin.UserId);
            UserManagement.UserTrustAccessSave(new UserTrustAccess { UserId = hcp.UserId, TrustId = trustId }, admin.UserId);
            foreach (var u in new[] { ana, hcp, admin })
            {
                // ContractId is set to the trust id before each user is saved into the index.
                u.ContractId = trustId;
                u.ContractName = "Contract";
                UserManagement.UserSaveInLuceneCache(u);
            }
            var search = new UserSearch { FirstName = "firstcachesearch" };

            LogIn(admin);
            // The admin's search finds at least these three, and more when earlier runs left
            // matching users.
            Assert.True(UserManagement.UserSearchCache(search).Count(u => u.FirstName.StartsWith("Firstcachesearch")) >= 3);
            // Filtering by the ANA role id finds exactly one entry for the ANA.
            Assert.Single(UserManagement.UserSearchApi(new UserSearch { FirstName = "firstcachesearch", RoleId = ana.RoleId }), u => u.UserId == ana.UserId);
            // The ANA-specific search includes the HCP who shares the ANA's trust.
            Assert.Contains(UserManagement.UserSearchCacheForANAs(search), u => u.UserId == hcp.UserId);

            LogIn(ana);
            // Logged in as the ANA, the same search returns only the HCP of the ANA's trust: not
            // the admin, not the ANA and no user from other runs.
            Assert.Equal(new[] { hcp.UserId }, UserManagement.UserSearchCache(search).Select(u => u.UserId));
        }

        [Fact]
        public void RegistrationIsSubmittedAcceptedOrRejectedAndAmended()
        {
            var user = NewUser("reg");
            var other = NewUser("reg");

            UserManagement.UserRegistrationSubmit(user.UserId, false, user.UserId);
            UserManagement.UserRegistrationSubmit(other.UserId, false, user.UserId);
            // A registration already in the "Submitted" status cannot be submitted again.
            Assert.Contains("'Submitted' status", Assert.Throws<UserException>(() => UserManagement.UserRegistrationSubmit(user.UserId, false, user.UserId)).Message);

            // Accepting with the reference "CRM-" plus the id stores "crm-" plus the id, so the
            // reference is kept in lower case.
            UserManagement.UserSubmissionAccept(user.UserId, "CRM-" + user.UserId, DateTime.Now);
            UserManagement.UserSubmissionReject(other.UserId, "Unknown trust", DateTime.Now);
            Assert.Equal("crm-" + user.UserId, UserManagement.UserGet(user.UserId).CrmReference);
            // Acceptance mails the user's individual email address.
            Assert.Contains("Cytebex eRegistration User Registration", TestHost.MailWith("To: " + user.IndividualEmailAddress));
            Assert.Equal("Rejected", UserManagement.UserGet(other.UserId).UserSubmissionStatusDescription);

            // true submits an amendment, and a second one is refused while it is pending.
            UserManagement.UserRegistrationSubmit(user.UserId, true, user.UserId);
            Assert.Contains("pending amendment", Assert.Throws<UserException>(() => UserManagement.UserRegistrationSubmit(user.UserId, true, user.UserId)).Message);
            var amended = UserManagement.UserGet(user.UserId);
            Assert.True(amended.IsHasPendingRegiment);
            // The first amendment is rejected, then a new one is submitted and accepted.
            UserManagement.UserRegimentSubmissionReject(user.UserId, amended.CurrentUserRegimentId, "No", DateTime.Now);
            UserManagement.UserRegistrationSubmit(user.UserId, true, user.UserId);
            UserManagement.UserRegimentSubmissionAccept(user.UserId, UserManagement.UserGet(user.UserId).CurrentUserRegimentId, DateTime.Now);

            // Three submissions in all: the first registration (accepted), the rejected amendment
            // and the accepted one, which sort to Accepted, Accepted, Rejected.
            Assert.Equal(new[] { "Accepted", "Accepted", "Rejected" }, UserManagement.UserRegimentSearch(user.UserId, -1, 0).Select(r => r.UserSubmissionStatusDescription).OrderBy(s => s));
        }

        [Fact]
        public void ContractsAndTrustAccessAreMaintained()
        {
            var user = NewUser("access");
            var admin = NewUser("access", Role.ABBOTTADMIN);
            string contractA = Guid.NewGuid().ToString(), contractB = Guid.NewGuid().ToString();
            string trustA = Guid.NewGuid().ToString(), trustB = Guid.NewGuid().ToString();

            UserManagement.UserContractSave(user.UserId, contractA, admin.UserId);
            UserManagement.UserContractSave(user.UserId, contractB, admin.UserId);
            // Contract B is added and then removed, leaving only contract A.
            UserManagement.UserContractDelete(user.UserId, contractB, admin.UserId);
            Assert.Equal(new[] { contractA }, UserManagement.UserContractGet(user.UserId).Select(c => c.ContractId));

            UserManagement.UserTrustAccessSave(new UserTrustAccess { UserId = user.UserId, TrustId = trustA, IsDefaultTrust = true }, admin.UserId);
            UserManagement.UserTrustAccessSave(new UserTrustAccess { UserId = user.UserId, TrustId = trustB }, admin.UserId);
            var rows = UserManagement.UserTrustAccessSearch(new UserTrustAccessSearch { UserId = user.UserId });
            // The access saved with IsDefaultTrust is the one default.
            Assert.Equal(trustA, rows.Single(r => r.IsDefaultTrust).TrustId);

            // Setting B as default leaves A no longer default, since Single finds exactly one
            // default row.
            UserManagement.UserTrustAccessSetDefault(rows.Single(r => r.TrustId == trustB).UserTrustAccessId, admin.UserId);
            Assert.Equal(trustB, UserManagement.UserTrustAccessSearch(new UserTrustAccessSearch { UserId = user.UserId }).Single(r => r.IsDefaultTrust).TrustId);

            UserManagement.UserTrustAccessDelete(rows.Single(r => r.TrustId == trustA).UserTrustAccessId, admin.UserId);
            // With A's row deleted and the excluded contracts cleared, only B's access remains.
            UserManagement.UserTrustAccessDeleteExcludedContracts(user.UserId, admin.UserId);
            Assert.Equal(new[] { trustB }, UserManagement.UserTrustAccessSearch(new UserTrustAccessSearch { UserId = user.UserId }).Select(r => r.TrustId));
        }

        [Fact]
        public void NurseFormReportFollowsLiveTrustAccess()
        {
            var hcp = NewUser("nfreport");
            var gone = NewUser("nfreport");
            string trustId = Guid.NewGuid().ToString();
            // The type's shortcode is the username so that it does not clash with other runs.
            var type = new NurseFormType { NurseFormTypeDescription = "Visit " + hcp.Username, NurseFormTypeShortcode = hcp.Username, IsActive = true };
            LookupDataProvider.NurseFormTypeSave(type, hcp.UserId);
            // For each user: access to the trust, a form for a new patient of that trust saved as
            // that user, a notification and an acknowledgement; ToList makes the lambda run here,
            // once per user.
            var forms = new[] { hcp, gone }.Select(u =>
            {
                UserManagement.UserTrustAccessSave(new UserTrustAccess { UserId = u.UserId, TrustId = trustId }, hcp.UserId);
                var form = NurseFormOrderTests.NewForm(NurseFormOrderTests.NewPatient(trustId), type.NurseFormTypeId, false);
                NurseFormDataProvider.NurseFormSave(form, u.UserId);
                NurseFormDataProvider.NurseFormNotificationCreate(new NurseFormNotification { NurseFormId = form.NurseFormId, HCPId = u.UserId, IsNotified = true }, u.UserId);
                NurseFormDataProvider.NurseFormAcknowledge(form.NurseFormId, u.UserId);
                return form.NurseFormId;
            }).ToList();
            // Both forms are reported for the trust while both users have access.
            Assert.Equal(2, NurseFormDataProvider.NurseFormSearchReport(new NurseFormSearch { TrustId = trustId }).Count);

            // Removes the only access row the second user has.
            UserManagement.UserTrustAccessDelete(UserManagement.UserTrustAccessSearch(new UserTrustAccessSearch { UserId = gone.UserId }).Single().UserTrustAccessId, hcp.UserId);
            // Searching by trust now gives only the first user's form, so the report follows the
            // current access.
            Assert.Equal(new[] { forms[0] }, NurseFormDataProvider.NurseFormSearchReport(new NurseFormSearch { TrustId = trustId }).Keys);
            // Searching by the first user's access still gives both forms, since that user still
            // has access to the trust.
            Assert.Equal(2, NurseFormDataProvider.NurseFormSearchReport(new NurseFormSearch { ByAccessUserId = hcp.UserId }).Count);
            // The user with no access left sees no forms.
            Assert.Empty(NurseFormDataProvider.NurseFormSearchReport(new NurseFormSearch { ByAccessUserId = gone.UserId }));
        }

        [Fact]
        public void FavouriteProductsAreSavedAndSearched()
        {
            var user = NewUser("fav");
            LogIn(user);
            // Random ids for the trust and products; the tests need no rows for them.
            string trustId = Guid.NewGuid().ToString(), first = Guid.NewGuid().ToString(), second = Guid.NewGuid().ToString();

            UserManagement.UserFavouriteProductSave(new UserFavouriteProduct { UserId = user.UserId, TrustId = trustId, ProductId = first });
            UserManagement.UserFavouriteProductSave(new UserFavouriteProduct { UserId = user.UserId, TrustId = trustId, ProductId = second });
            Assert.Equal(2, UserManagement.UserFavouriteProductSearch(new UserFavouriteProductSearch { UserId = user.UserId, TrustId = trustId }).Count);

            // Saving the first favourite again with IsDeleted set removes it from the current-only
            // search.
            UserManagement.UserFavouriteProductSave(new UserFavouriteProduct { UserId = user.UserId, TrustId = trustId, ProductId = first, IsDeleted = true });
            Assert.Equal(new[] { second }, UserManagement.UserFavouriteProductSearchCurrentOnly(user.UserId).Select(f => f.ProductId));
        }

        [Fact]
        public void CurrentUserFavouritesAreHeldInTheSessionByProductType()
        {
            var user = NewUser("webfav");
            string tag = user.Username, trustId = TestHost.NewTrust("Trust " + tag, isSetup: true), otherTrustId = TestHost.NewTrust("Other " + tag, isSetup: true);
            string feed = TestHost.NewProduct("Feed " + tag, ListManager.ProductTypeIdFeed), plastic = TestHost.NewProduct("Tube " + tag, ListManager.ProductTypeIdPlastic);
            // The trust's own favourite joins the user's, for that trust only.
            string trustFeed = TestHost.NewProduct("Trust feed " + tag, ListManager.ProductTypeIdFeed);
            foreach (string id in new[] { trustId, otherTrustId })
            {
                UserManagement.UserTrustAccessSave(new UserTrustAccess { UserId = user.UserId, TrustId = id }, user.UserId);
            }
            ListManager.TrustFavouriteProductSave(new TrustFavouriteProduct { TrustId = trustId, ProductId = trustFeed,
                FavouriteTypeId = ListManager.FavouriteTypeList.Values.Single(f => f.FavouriteTypeShortcode == "FAVOURITE").FavouriteTypeId });
            // Both caches are refreshed so the new products and the trust's favourite are in them
            // before the session lists are built.
            ListManager.RefreshProductList();
            ListManager.RefreshTrustsList();
            UserManagement.UserFavouriteProductSave(new UserFavouriteProduct { UserId = user.UserId, TrustId = trustId, ProductId = feed });
            UserManagement.UserFavouriteProductSave(new UserFavouriteProduct { UserId = user.UserId, TrustId = trustId, ProductId = plastic });
            // Before log-in there is no current user, so no favourites are returned.
            Assert.Null(WebManager.GetCurrentUserFavourites(ProductTypeEnum.FEED, trustId, null));
            LogIn(user);

            // The user's own feed comes first, then the trust's favourite feed.
            Assert.Equal(new[] { feed, trustFeed }, WebManager.GetCurrentUserFavourites(ProductTypeEnum.FEED, trustId, null).Select(f => f.ProductId));
            // The other trust has no favourites from the user or the trust.
            Assert.Empty(WebManager.GetCurrentUserFavourites(ProductTypeEnum.FEED, otherTrustId, null));
            // Favourites are split by product type, so the tube appears only in the PLASTIC list.
            Assert.Equal(new[] { plastic }, WebManager.GetCurrentUserFavourites(ProductTypeEnum.PLASTIC, trustId, null).Select(f => f.ProductId));
            UserManagement.UserFavouriteProductSave(new UserFavouriteProduct { UserId = user.UserId, TrustId = trustId, ProductId = feed, IsDeleted = true });
            // After the delete the session still holds both feeds, because the list is kept in the
            // session until refreshed.
            Assert.Equal(2, WebManager.GetCurrentUserFavourites(ProductTypeEnum.FEED, trustId, null).Count);
            WebManager.RefreshCurrentUserFavourites();
            // After the refresh only the trust's favourite remains.
            Assert.Equal(new[] { trustFeed }, WebManager.GetCurrentUserFavourites(ProductTypeEnum.FEED, trustId, null).Select(f => f.ProductId));
        }

        [Fact]
        public void UserProductsLeaveOutTheTrustsUnavailableAndOtherMakersFeeds()
        {
            var user = NewUser("products");
            string tag = user.Username;
            string trustId = TestHost.NewTrust("Trust " + tag, isSetup: true);
            // The second feed is saved with isCytebexProduct false, so the restriction below can
            // leave it out.
            string feed = TestHost.NewProduct("Feed " + tag, ListManager.ProductTypeIdFeed), other = TestHost.NewProduct("Other feed " + tag, ListManager.ProductTypeIdFeed, isCytebexProduct: false);
            string gone = TestHost.NewProduct("Gone feed " + tag, ListManager.ProductTypeIdFeed), plastic = TestHost.NewProduct("Tube " + tag, ListManager.ProductTypeIdPlastic);
            LogIn(user);
            // The third feed is marked UNAVAILABLE for this trust.
            ListManager.TrustFavouriteProductSave(new TrustFavouriteProduct { TrustId = trustId, ProductId = gone,
                FavouriteTypeId = ListManager.FavouriteTypeList.Values.Single(f => f.FavouriteTypeShortcode == "UNAVAILABLE").FavouriteTypeId });
            // Both caches are refreshed so the new products and the mark are seen.
            ListManager.RefreshProductList();
            ListManager.RefreshTrustsList();

            // Searching FEED by the tag gives the two feeds but not the one the trust marked
            // unavailable; both sides are sorted before comparing.
            Assert.Equal(new[] { feed, other }.OrderBy(p => p), WebManager.GetUserProducts(tag, null, "FEED", trustId).Select(p => p.ProductId).OrderBy(p => p));
            // The PLASTIC search finds only the tube.
            Assert.Equal(new[] { plastic }, WebManager.GetUserProducts("tube " + tag, null, "PLASTIC", trustId).Select(p => p.ProductId));
            user.IsRestrictCytebexFeedsOnly = true;
            // With IsRestrictCytebexFeedsOnly saved, only the product saved with isCytebexProduct
            // true is left.
            UserManagement.UserSave(user, user.UserId);
            Assert.Equal(new[] { feed }, WebManager.GetUserProducts(tag, null, "FEED", trustId).Select(p => p.ProductId));
            // An empty trust id is refused with a UserException.
            Assert.Contains("trust is null or empty", Assert.Throws<UserException>(() => WebManager.GetUserProducts(tag, null, "FEED", "")).Message);
            WebManager.UserLogOut();
            // With no one logged in the search gives null.
            Assert.Null(WebManager.GetUserProducts(tag, null, "FEED", trustId));
        }

        [Fact]
        public void NewUserAccessRequestIsStoredAndMailedToTheRegistrationMailbox()
        {
            // Two requests with different tags, so each row and mail can be found by its own tag.
            foreach (string tag in new[] { Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N") })
            {
                var request = new NewUserRegisteration
                {
                    FirstName = "Nia" + tag, LastName = "New", JobTitle = "Dietitian", ColleagueName = "Col", EmailAddress = tag + "@test.local",
                    ContactNumber = "0123", TrustRequestedAccess = "North", ServiceLeadEmailAddress = "lead@test.local", PatientType = "Adult",
                    Comments = "Please", IndividualEmailAddress = tag + "@test.local"
                };
                // The call must set UserRegRequestID, since the query below reads the row by it.
                Assert.Equal(ResponseCode.Success, UserManagement.NewUserRegistrationResponse(request, null));

                string stored = LookupManagement.ExecuteScalarQuery("SELECT FirstName FROM UserRegistrationRequest WHERE UserRegRequestID = '" + request.UserRegRequestID + "'");
                // The stored first name is not the plain text, and DecryptUserData gives back the
                // name that was sent.
                Assert.Equal("Nia" + tag, DataProviderBase.DecryptUserData(stored));
                string mail = TestHost.MailWith("Nia" + tag);
                // The mail goes to the address set in AppSettingNewUserRegistrationEmail.
                Assert.Contains("To: " + ConfigurationHelper.AppSettingNewUserRegistrationEmail, mail);
                Assert.Contains("New User Registration request submission", mail);
            }
        }

        [Fact]
        public void AutoCacheIsSavedForTheNextLogInAndCleared()
        {
            var user = NewUser("cache");
            var other = NewUser("cache");
            LogIn(user);
            // The draft is saved for whichever user is logged in.
            UserManagement.UserAutoCacheSave("<form>draft</form>");
            LogIn(other);
            UserManagement.UserAutoCacheSave("<form>other</form>");

            // Logging in as the first user again gives back that user's draft, not the other
            // user's.
            LogIn(user);
            Assert.Equal("<form>draft</form>", WebManager.CurrentLoggedUser.AutoCacheContents);
            UserManagement.UserAutoCacheClear();
            // After clearing, a new log-in finds no saved draft.
            LogIn(user);
            Assert.False(WebManager.CurrentLoggedUser.IsHasAnExistingAutoCache);
        }

        [Fact]
        public void AdminHomeReportsListUsers()
        {
            var hcp = NewUser("report");
            var ana = NewUser("report", Role.ANA);
            // Both users log in before the reports are read.
            LogIn(hcp);
            LogIn(ana);

            // The HCP is listed among trust users and the ANA in the other list.
            Assert.Contains(UserManagement.ReportHomeAdminTrustUsers().Rows.Cast<System.Data.DataRow>(), r => (string)r["UserId"] == hcp.UserId);
            Assert.Contains(UserManagement.ReportHomeAdminCytebexUsers().Rows.Cast<System.Data.DataRow>(), r => (string)r["UserId"] == ana.UserId);
            Assert.NotNull(UserManagement.ReportHomeAdminTrusts());
        }

        [Fact]
        public void ShareListHasOtherHcpsAndTrustAccessTypesAreListed()
        {
            var me = NewUser("share");
            var other = NewUser("share");
            LogIn(me);

            // The lowercase search matches the other user's first name, which starts "Firstshare".
            var found = UserManagement.UserShareList(new PatientShare { HCPSearchTerm = "firstshare" }).Select(p => p.HcpId).ToList();
            Assert.Contains(other.UserId, found);
            // The logged-in user is left out of their own share list.
            Assert.DoesNotContain(me.UserId, found);
            Assert.Contains(UserManagement.TrustAccessTypeList().Values, t => t.TrustAccessTypeShortcode == "PATIENTREADONLY");
            // Six access types are seeded, one of them with shortcode PATIENTREADONLY.
            Assert.Equal(6, UserManagement.TrustAccessTypeList().Count);
        }
    }
}
