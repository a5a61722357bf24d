/*
 * Runs the library as a console program, printing what each step gives back. StartWebHost first
 * builds an HttpContext with an in-process session and sets it as HttpContext.Current, so that it
 * exists before any library call. Then the reference lists are loaded and the fixed user logs in;
 * if the log-in is refused, the user is created and the log-in is tried again. Next, two address
 * types are saved, the user is searched for by username and then logged out.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using Role = GalteTec.Client.Cytebex.ERegistration.Common.Enumeration.Role;

namespace ERegistration.Example
{
    /// <summary>
    /// Does the web host's part (App.config, HttpContext.Current with a session), loads the reference
    /// lists, logs a user in and runs a few jobs of the library, printing what came back.
    /// </summary>
    public static class Program
    {
        private const string Username = "example.admin";
        private const string Password = "Example#1";

        public static int Main()
        {
            // Must run first: every later call runs with the context and session that StartWebHost
            // sets.
            StartWebHost();

            // Loaded here, before the counts below are printed and before CreateUser looks up a
            // role in RoleList.
            ListManager.RefreshAll();
            Console.WriteLine("Reference lists loaded: {0} roles, {1} trusts, {2} products",
                ListManager.RoleList.Count, ListManager.TrustList.Count, ListManager.ProductList.Count);

            try
            {
                WebManager.UserLogIn(Username, Password);
            }
            catch (UserException ex)
            {
                // A refused log-in leads to creating the user and one more try; a second refusal
                // is not caught, so it ends the program.
                Console.WriteLine("Log in refused: {0}", ex.Message);
                CreateUser();
                WebManager.UserLogIn(Username, Password);
            }
            User user = WebManager.CurrentLoggedUser;
            Console.WriteLine("Logged in: {0} {1} ({2}, role {3})", user.FirstName, user.LastName, user.Username, user.Role);

            // The time as HHmmss keeps each run's descriptions and shortcodes apart, e.g. 14:30:05
            // gives "Home 143005" and "HOME143005".
            string suffix = DateTime.Now.ToString("HHmmss");
            LookupManagement.AddressTypeSave(new AddressType { AddressTypeDescription = "Home " + suffix, AddressTypeShortcode = "HOME" + suffix, IsActive = true });
            LookupManagement.AddressTypeSave(new AddressType { AddressTypeDescription = "Work " + suffix, AddressTypeShortcode = "WORK" + suffix, IsActive = true });
            Console.WriteLine("Address types:");
            foreach (AddressType addressType in ListManager.AddressTypeList.Values)
            {
                Console.WriteLine("  {0} ({1}), created by {2} {3}", addressType.AddressTypeDescription,
                    addressType.AddressTypeShortcode, addressType.CreatedByFirstName, addressType.CreatedByLastName);
            }

            Console.WriteLine("Users with username {0}:", Username);
            foreach (User found in UserManagement.UserSearch(new UserSearch { Username = Username }))
            {
                Console.WriteLine("  {0}: {1} {2} <{3}>", found.Username, found.FirstName, found.LastName, found.EmailAddress);
            }

            WebManager.UserLogOut();
            // Prints True when IsLoggedIn is false after the log-out.
            Console.WriteLine("Logged out: {0}", !WebManager.IsLoggedIn);
            return 0;
        }

        /// <summary>Creates the example's administrator through the library's own calls.</summary>
        private static void CreateUser()
        {
            // The role is the first one in RoleList whose shortcode equals the name of
            // Role.ABBOTTADMIN; First throws if none matches.
            var user = new User
            {
                Username = Username, FirstName = "Example", LastName = "Administrator",
                EmailAddress = "example.admin@localhost", IndividualEmailAddress = "example.admin@localhost",
                RoleId = ListManager.RoleList.Values.First(r => r.RoleShortcode == Role.ABBOTTADMIN.ToString()).RoleId,
                SecurityToken = Guid.NewGuid().ToString()
            };
            UserManagement.UserCreate(user);
            // The password, registration flag and security answer are set only after UserCreate,
            // and are saved through UserSecurityDetailsUpdate with user.UserId as it stands after
            // the create.
            user.Password = Password;
            user.IsRegistrationComplete = true;
            user.UserSecurityAnswer1 = "example";
            UserManagement.UserSecurityDetailsUpdate(user, user.UserId);
            Console.WriteLine("Created user {0}", Username);
        }

        /// <summary>The web host's part outside a web server, under Mono.</summary>
        private static void StartWebHost()
        {
            // The first HttpContext installs System.Web's configuration system, which fails on every
            // read outside a web server: the program's own App.config reader is put back.
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object clientConfigSystem = configSystem.GetValue(null);
            var context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            configSystem.SetValue(null, clientConfigSystem);
            // System.Web's own reads (HttpCookie) need an application root.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);

            // A session with a random 32-character id, a 20-minute timeout, marked new, using
            // cookies, held in process and not read-only.
            var session = new HttpSessionStateContainer(Guid.NewGuid().ToString("N"), new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            // The session is attached before the context becomes HttpContext.Current.
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            HttpContext.Current = context;
        }
    }
}
