/*
 * Keeps per-request web state on the ASP.NET session and turns it into login, access and lookup
 * decisions for pages. A login stores the user and a fresh token in the session and the same token
 * in a cookie; IsLoggedIn holds only while all of these are present and the tokens match, and
 * logout clears the session and expires that cookie. Session counters track password and SMS-code
 * attempts and are reset on success. Product and favourite lookups read the shared ListManager
 * lists for the logged-in user, and email sending writes audit records and optional file log
 * lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Net.Mail;
using System.Configuration;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web
{
    public static class WebManager
    {
        public enum AuditType
        {
            Patient,
            User
        }

        public static User CurrentLoggedUser
        {
            get
            {                
                // Session keys compare without regard to case, so this reads the entry UserLogIn
                // stores as "User"; null when no one is logged in.
                if (HttpContext.Current.Session["user"] != null)
                {
                    return (User)HttpContext.Current.Session["user"];
                }
                else
                {
                    return null;
                }
            }
        }

        public static string CurrentLoggedUserId
        {
            get
            {
                // Returns an empty string rather than null when no user is stored, which SendEmail
                // tests with IsNullOrEmpty.
                if (CurrentLoggedUser == null)
                    return "";

                return CurrentLoggedUser.UserId;
            }
        }

        public static bool IsLoggedIn
        {
            get
            {
                // A request without session state counts as logged out.
                if (HttpContext.Current.Session == null)
                {
                    return false;
                }

                // All four must hold: a stored user, a stored token, an AuthToken cookie, and
                // equal cookie and session tokens. A request that carries the session id but not
                // the matching cookie, or a cookie from an earlier login, fails.
                if (HttpContext.Current.Session["User"] != null && HttpContext.Current.Session["AuthToken"] != null && HttpContext.Current.Request.Cookies["AuthToken"] != null && HttpContext.Current.Session["AuthToken"].ToString().Equals(HttpContext.Current.Request.Cookies["AuthToken"].Value))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public static string SessionIpAddress
        {
            get
            {
                return HttpContext.Current.Request.UserHostAddress;
            }
        }

        public static string SessionId
        {
            get
            {
                return HttpContext.Current.Session.SessionID;
            }
        }

        public static int CurrentSessionLoginAttempts
        {
            get
            {                
                int sessionAttempts = 0;

                // Missing or non-numeric values yield 0, since TryParse leaves sessionAttempts at
                // 0 on failure.
                if (HttpContext.Current.Session["UserLoginAttempt"] != null)
                {                    
                    int.TryParse(HttpContext.Current.Session["UserLoginAttempt"].ToString(), out sessionAttempts);
                    return sessionAttempts;
                }
                return sessionAttempts;
                
            }
        }

        public static int CurrentSessionInternetAccessAttempts
        {
            get
            {
                int sessionAttempts = 0;

                // Same rule as the login counter: missing or unparsable gives 0.
                if (HttpContext.Current.Session["UserLoginInternetAccessAttempt"] != null)
                {
                    int.TryParse(HttpContext.Current.Session["UserLoginInternetAccessAttempt"].ToString(), out sessionAttempts);
                    return sessionAttempts;
                }
                return sessionAttempts;

            }
        }
        

        /// <summary>
        /// Returns an empty string for a missing key, so callers can compare with values such as
        /// "1" without a null check.
        /// </summary>
        public static string GetConfigurationValue(string configurationKey)
        {
            if (ConfigurationManager.AppSettings[configurationKey] != null)
            {
                return ConfigurationManager.AppSettings[configurationKey].ToString();
            }
            else
            {
                return "";
            }
        }

        public static Image logo;

        public static bool IsAccessedFromPublicInternet
        {
            get
            {
                string externalAccessIPAddress = ConfigurationHelper.AppSettingExternalAccessIPAddress;

                // No configured address turns the check off, and every request counts as internal.
                if (string.IsNullOrEmpty(externalAccessIPAddress))
                {
                    return false;
                }

                HttpRequest request = HttpContext.Current.Request;

                if (AddressListContains(request.ServerVariables["REMOTE_ADDR"], externalAccessIPAddress) ||
                    AddressListContains(request.ServerVariables["HTTP_X_CLUSTER_CLIENT_IP"], externalAccessIPAddress) ||
                    AddressListContains(request.ServerVariables["HTTP_X_FORWARDED_FOR"], externalAccessIPAddress))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        private static bool AddressListContains(string addressList, string address)
        {
            if (string.IsNullOrWhiteSpace(addressList))
            {
                return false;
            }

            // Entries are trimmed and compared by exact string equality; the address argument is
            // neither trimmed nor split, so it must be a single address written as it appears in
            // the header.
            return addressList.Split(',').Any(a => a.Trim() == address);
        }


        public static void IncrementUserLoginAttempt()
        {
            // Seeds the counter at 0 so the parse below has a value; a first call leaves it at 1,
            // a third at 3, and a non-numeric stored value restarts it at 1.
            if (HttpContext.Current.Session["UserLoginAttempt"] == null)
            {
                HttpContext.Current.Session.Add("UserLoginAttempt", 0);                
            }

            int sessionAttempts;
            int.TryParse(HttpContext.Current.Session["UserLoginAttempt"].ToString(), out sessionAttempts);
            sessionAttempts = sessionAttempts + 1;
            HttpContext.Current.Session["UserLoginAttempt"] = sessionAttempts;
        }

        public static void IncrementUserInternetAccessAttempts()
        {
            // Same increment as the login counter, under its own key so SMS-code attempts are
            // counted apart.
            if (HttpContext.Current.Session["UserLoginInternetAccessAttempt"] == null)
            {
                HttpContext.Current.Session.Add("UserLoginInternetAccessAttempt", 0);
            }

            int sessionAttempts;
            int.TryParse(HttpContext.Current.Session["UserLoginInternetAccessAttempt"].ToString(), out sessionAttempts);
            sessionAttempts = sessionAttempts + 1;
            HttpContext.Current.Session["UserLoginInternetAccessAttempt"] = sessionAttempts;
        }

        public static bool UserLogIn(string username, string password)
        {
            
            // Counted before authentication so failed attempts add up; a successful match removes
            // the counter below.
            IncrementUserLoginAttempt();

            // Drops any user from an earlier login first, so a failed attempt leaves the session
            // logged out.
            if (HttpContext.Current.Session["User"] != null)
            {
                HttpContext.Current.Session.Remove("User");
            }

            User user = UserManagement.UserAuthenticate(username, password);

            if (user != null)
            {
                // The counter is removed before the lock check, so a locked account whose password
                // matches also resets the count.
                if (HttpContext.Current.Session["UserLoginAttempt"] != null)
                {
                    HttpContext.Current.Session.Remove("UserLoginAttempt");
                }

                if (user.IsAccountLocked)
                {
                    throw new UserException("Error: Your account is currently locked. This is probably due to multiple unscucessful log in attempts. You need to use the password reminder to reset your password.");
                }

                // A new token each login goes to both session and cookie, and the user is stored
                // only afterwards, so IsLoggedIn never sees a user without a token.
                Guid authenticationToken = Guid.NewGuid();
                String sAuthenticationToken = authenticationToken.ToString();

                HttpContext.Current.Session["AuthToken"] = sAuthenticationToken;
                HttpContext.Current.Response.Cookies.Add(new HttpCookie("AuthToken", sAuthenticationToken));
                
                HttpContext.Current.Session.Add("User", user);
                return true;
            }
            else
            {
                // On failure an already-expired ASP.NET_SessionId cookie is sent, so the browser
                // drops its session id and its next request starts a new session.
                HttpCookie cookieASPSession = new HttpCookie("ASP.NET_SessionId");
                cookieASPSession.Expires = DateTime.Now.AddDays(-1);
                HttpContext.Current.Response.Cookies.Add(cookieASPSession);

                return false;
            }
        }

        public static bool UserLogInInternetAccess(string userId, string smsTextCode)
        {
            // Counted before the code is checked, so failures add up; success removes the counter.
            IncrementUserInternetAccessAttempts();

            if (UserManagement.UserAuthenticateInternetAccess(userId, smsTextCode))
            {
                if (HttpContext.Current.Session["UserLoginInternetAccessAttempt"] != null)
                {
                    HttpContext.Current.Session.Remove("UserLoginInternetAccessAttempt");
                }


                if (HttpContext.Current.Session["IsCodeVerificationCompleted"] == null)
                {
                    HttpContext.Current.Session.Remove("IsCodeVerificationCompleted");
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        public static string GetExternalIPAddress()
        {
            var externalIP = HttpContext.Current.Request.ServerVariables["HTTP_X_CLUSTER_CLIENT_IP"];
            if (!string.IsNullOrWhiteSpace(externalIP))
            {
                return externalIP.Split(',')[0].Trim();
            }

            externalIP = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (!string.IsNullOrWhiteSpace(externalIP))
            {
                return externalIP.Split(',')[0].Trim();
            }

            return HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"].ToString().Trim();            
        }

        public static void UserLogOut()
        {
            // Clear removes the user and token for the rest of this request; Abandon ends the
            // session when the request finishes.
            HttpContext.Current.Session.Clear();
            HttpContext.Current.Session.Abandon();

            if (HttpContext.Current.Request.Cookies["ASP.NET_SessionId"] != null)
            {                
                
                // Sends a freshly generated id in the session cookie so the next request does not
                // reuse the abandoned session's id.
                string newSessionId = new System.Web.SessionState.SessionIDManager().CreateSessionID(HttpContext.Current);                
                HttpContext.Current.Response.Cookies.Add(new HttpCookie("ASP.NET_SessionId", newSessionId));
            }

            if (HttpContext.Current.Request.Cookies["AuthToken"] != null)
            {
                // Empties and back-dates the AuthToken cookie so the browser drops it and
                // IsLoggedIn finds no cookie.
                HttpContext.Current.Response.Cookies["AuthToken"].Value = string.Empty;
                HttpContext.Current.Response.Cookies["AuthToken"].Expires = DateTime.Now.AddDays(-1);
            }

        }

        public static void RefreshCurrentUserFavourites()
        {
            // Runs only for a logged-in user with a trust list; otherwise UserFavourites keeps its
            // current value, which may be null.
            if (IsLoggedIn && CurrentLoggedUser.UserTrusts != null)
            {
                // Starts from the favourites UserManagement returns for this user, then merges in
                // each trust's favourites below.
                CurrentLoggedUser.UserFavourites = UserManagement.UserFavouriteProductSearchCurrentOnly(CurrentLoggedUserId);

                foreach (UserTrustAccess trustaccess in CurrentLoggedUser.UserTrusts)
                {
                    // Trusts and products missing from the ListManager lists are skipped rather
                    // than failing.
                    if (ListManager.TrustList.ContainsKey(trustaccess.TrustId))
                    {
                        Trust trustTemp = ListManager.TrustList[trustaccess.TrustId];

                        if (trustTemp != null && trustTemp.ProductFavouriteIds != null && trustTemp.ProductFavouriteIds.Count > 0)
                        {
                            foreach (string productId in trustTemp.ProductFavouriteIds)
                            {
                                if (ListManager.ProductList.ContainsKey(productId))
                                {
                                    Product productTemp = ListManager.ProductList[productId];

                                    // Adds a trust favourite only if no entry has the same trust
                                    // and product, so a product the user already chose, or one
                                    // listed twice, appears once per trust.
                                    if (CurrentLoggedUser.UserFavourites.Where(p=> p.TrustId == trustTemp.TrustId && p.ProductId == productId).Count() == 0)
                                    {
                                        UserFavouriteProduct product = new UserFavouriteProduct();
                                        product.ProductId = productTemp.ProductId;
                                        product.TrustId = trustTemp.TrustId;
                                        product.ProductTypeId = productTemp.ProductTypeId;
                                        product.ProductTypeShortcode = productTemp.ProductTypeShortcode;

                                        CurrentLoggedUser.UserFavourites.Add(product);
                                    }
                                }
                            }
                        }
                    }
                }
            }            
        }

        public static List<UserFavouriteProduct> GetCurrentUserFavourites(ProductTypeEnum productType, string trustId, List<string> excludeProductIds)
        {
            if (IsLoggedIn)
            {
                // Loads favourites the first time they are needed in the session.
                if (CurrentLoggedUser.UserFavourites == null)
                {
                    RefreshCurrentUserFavourites();                    
                }
                
                // FEED returns only feed favourites for the trust; any other type returns every
                // non-feed favourite for it, matched by comparing ProductTypeShortcode with the
                // enum name "FEED".
                if (productType == ProductTypeEnum.FEED)
                {
                    return CurrentLoggedUser.UserFavourites.Where(p => p.ProductTypeShortcode == ProductTypeEnum.FEED.ToString() && p.TrustId == trustId).ToList();
                }
                else
                {
                    return CurrentLoggedUser.UserFavourites.Where(p => p.ProductTypeShortcode != ProductTypeEnum.FEED.ToString() && p.TrustId == trustId).ToList();
                }

            }
            else
            {
                return null;
            }
        }

        public static List<Product> GetUserProducts(string searchTerm, string productSubCategoryId, string productType, string trustId)
        {
            if (IsLoggedIn)
            {
                if (string.IsNullOrEmpty(trustId))
                {
                    throw new UserException("The specified trust is null or empty. Unable to search for products");
                }

                // The term is lowercased for an ordinal Contains against SearchText, so mixed-case
                // input matches only where SearchText holds lowercase text.
                searchTerm = searchTerm.ToLower();

                Trust trust = ListManager.TrustList[trustId];

                // Keeps products not excluded by this trust and not awaiting removal, then applies
                // the term and sub-category only when each is non-empty; an empty term and
                // sub-category keep every remaining product.
                List<Product> products = ListManager.ProductList.Values.Where(p =>
                    trust.ProductExcludedIds.Contains(p.ProductId) == false &&                    
                    p.IsAwaitingRemoval == false &&
                    (string.IsNullOrEmpty(searchTerm) ||
                    p.SearchText.Contains(searchTerm)) &&
                    (string.IsNullOrEmpty(productSubCategoryId) || p.ProductSubCategoryId == productSubCategoryId)
                ).ToList();

                if (!string.IsNullOrEmpty(productType) && productType == "FEED")
                {
                    // Reads the user record through UserManagement rather than the session copy,
                    // so a change to the feed restriction applies on the next search.
                    if (UserManagement.UserGet(CurrentLoggedUserId).IsRestrictCytebexFeedsOnly) // only get Cytebex product feeds
                    {
                        return products.Where(p => p.ProductTypeId == ListManager.ProductTypeIdFeed  && p.IsCytebexProduct).ToList();
                    }
                    else
                    {
                        return products.Where(p => p.ProductTypeId == ListManager.ProductTypeIdFeed).ToList();
                    }
                }

                // Any non-empty type other than "FEED" returns ancillary and plastic products; an
                // empty type returns the unfiltered list.
                if (!string.IsNullOrEmpty(productType) && productType != "FEED") // ancilary and medication/plastic
                {
                    return products.Where(p =>p.ProductTypeId == ListManager.ProductTypeIdAncillary  || p.ProductTypeId == ListManager.ProductTypeIdPlastic                    
                        ).ToList();
                }
                
                return products;
            }
            else
            {
                return null;
            }
        }

        public static bool SendEmail(EmailAudit emailAudit)
        {
            bool emailSuccessful = false;
            // Exceptions from sending are logged to file and rethrown; exceptions while writing
            // the audit go to ExceptionHandler and leave the result true.
            try
            {
                LogAPIMessagesToFile("WebManager page, before Send Email :");
                emailSuccessful = EmailHelper.SendEmail(emailAudit);
                LogAPIMessagesToFile("WebManager page, after Send Email :");
                if (emailSuccessful)
                {
                    // The audit runs only after a successful send, so a failed send leaves no
                    // audit record.
                    try// Save to EmailAudit if Email is successful
                    {
                        List <string> listTo = new List<string>();
                        List<string> listBCC = new List<string>();
                        List<string> listCC = new List<string>();
                        // Each recipient list may be null; the matching address list then stays
                        // empty before conversion below.
                        if (emailAudit.EmailCC != null)
                        {
                            foreach (MailAddress m in emailAudit.EmailCC)
                            {
                                listCC.Add(m.Address);
                            }
                        }
                        if (emailAudit.EmailTO != null)
                        {
                            foreach (MailAddress m in emailAudit.EmailTO)
                            {
                                listTo.Add(m.Address);
                            }
                        }
                        if (emailAudit.EmailBCC != null)
                        {
                            foreach (MailAddress m in emailAudit.EmailBCC)
                            {
                                listBCC.Add(m.Address);
                            }
                        }
                        string emailauditId = string.Empty;
                        // An EmailAudit row is created only when MailToUserId is set; its id is
                        // kept on emailAudit for the log entry below.
                        if (!string.IsNullOrEmpty(emailAudit.MailToUserId)) // Create the Email Audit for the user
                        {
                            // "NewUserAccessRequest" is a marker rather than a user id: the audit
                            // is filled the same way, but MailToUserId is cleared so the log entry
                            // below is filed under the current user.
                            if (emailAudit.MailToUserId == "NewUserAccessRequest")
                            {
                                emailAudit.MailBcc = UtilityHelper.ConvertListToCommaDelimited(listBCC, false);
                                emailAudit.MailCc = UtilityHelper.ConvertListToCommaDelimited(listCC, false);
                                emailAudit.MailFrom = ConfigurationHelper.AppSettingEmailFrom;
                                emailAudit.MailTo = UtilityHelper.ConvertListToCommaDelimited(listTo, false);
                                emailAudit.MailToUserId = string.Empty;
                            }
                            else {
                                emailAudit.MailBcc = UtilityHelper.ConvertListToCommaDelimited(listBCC, false);
                                emailAudit.MailCc = UtilityHelper.ConvertListToCommaDelimited(listCC, false);
                                emailAudit.MailFrom = ConfigurationHelper.AppSettingEmailFrom;
                                emailAudit.MailTo = UtilityHelper.ConvertListToCommaDelimited(listTo, false);
                            }
                            LogAPIMessagesToFile("WebManager page, before create Email audit:");
                            emailauditId = Management.LookupManagement.EmailAuditCreate(emailAudit);
                            emailAudit.EmailAuditId = emailauditId;
                            LogAPIMessagesToFile("WebManager page, after create Email audit:");
                        }
                        // A log entry is written only for non-"Error" audits while a session user
                        // is set. The subject id is the current user, replaced by MailToUserId if
                        // set, then by RecordId for a "Patient" audit that has one. Example:
                        // AuditType "Patient", MailToUserId "U2", RecordId "P1" gives "P1".
                        if (emailAudit.AuditType != "Error" && !string.IsNullOrEmpty(CurrentLoggedUserId))
                        {
                            string useridTemp = CurrentLoggedUserId;
                            if (!string.IsNullOrEmpty(emailAudit.MailToUserId))
                            {
                                useridTemp = emailAudit.MailToUserId;
                            }
                            if (emailAudit.AuditType== "Patient" && !string.IsNullOrEmpty(emailAudit.RecordId))
                            {
                                useridTemp = emailAudit.RecordId;
                            }
                            // The type passed is "User" for an empty or "User" audit type and
                            // "Patient" for anything else, so a value such as "Other" is filed as
                            // "Patient".
                            DataAccess.LookupDataProvider.EmailAuditLogCreate(useridTemp, emailAudit.MailSubject, CurrentLoggedUserId, (String.IsNullOrEmpty(emailAudit.AuditType) || emailAudit.AuditType == "User") ? "User":"Patient" , emailAudit.EmailAuditId);
                        }
                        
                    }
                    catch (ApplicationException aex)
                    {
                        ExceptionHandler.ProcessException(aex);
                    }
                    catch (Exception ex)
                    {
                        ExceptionHandler.ProcessException(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                LogAPIMessagesToFile("WebManager exception :" + ex.ToString());
                throw ex;
            }         
            return emailSuccessful;
        }
        

        public static byte[] CreateERegistration(Patient patient)
        {
            return null;
        }

        public static void LogAPIMessagesToFile(string Message)
        {
            // Logging is off unless EnableMessageLogging is exactly "1"; a missing key reads as an
            // empty string.
            if (GetConfigurationValue("EnableMessageLogging") == "1")
            {
                string pathToLogFile = GetConfigurationValue("WebAPILoggingFilePath");
                // The file name ends in yyyyMMddhh, where hh is the 12-hour clock, so entries
                // logged at 02:15 and 14:15 on one day go to the same file.
                string fileName = @"\APIMessages_";
                // Holding ExceptionHandler.LogFileLock serializes writes from every caller in this
                // process that takes the same lock.
                lock (ExceptionHandler.LogFileLock)
                using (FileStream fs = new FileStream(pathToLogFile + fileName + DateTime.Now.ToString("yyyyMMddhh") + ".txt", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    StreamWriter m_streamWriter = new StreamWriter(fs);
                    // OpenOrCreate does not truncate, so seeking to the end appends to an existing
                    // file instead of overwriting its start.
                    m_streamWriter.BaseStream.Seek(0, SeekOrigin.End);

                    // Write to the file system
                    m_streamWriter.WriteLine(DateTime.Now.ToString() + ": " + Message);

                    // Close the stream writer
                    m_streamWriter.Close();
                }
            }
        }
    }
}
