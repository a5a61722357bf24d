using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using Microsoft.Practices.EnterpriseLibrary.Data;

// The tests share one database, the session statics and the stand-ins: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ERegistration.Tests
{
    /// <summary>
    /// The web host's part for the tests: the working folder at the checkout (App.config's folders
    /// are relative to it) and HttpContext.Current with a request, a response and a session.
    /// </summary>
    public static class TestHost
    {
        static TestHost()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "ERegistration.sln")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            Directory.SetCurrentDirectory(folder);

            // Under Mono the first HttpContext installs System.Web's configuration system, which
            // outside a web server fails on every read; the program's own App.config reader is put back.
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object clientConfigSystem = configSystem.GetValue(null);
            new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            configSystem.SetValue(null, clientConfigSystem);
            // System.Web's own reads (HttpCookie reads system.web/httpCookies) need an application root.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// Runs SQL with the values as @p0, @p1 …, for rows that come from the CRM or seed data (no
        /// call of the code writes them); returns @p0, the new row's id where there is one.
        /// </summary>
        public static string Sql(string sql, params object[] values)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetSqlStringCommand(sql);
            for (int i = 0; i < values.Length; i++)
            {
                db.AddInParameter(command, "@p" + i, DbType.String, values[i]);
            }
            db.ExecuteNonQuery(command);
            return values.Length > 0 ? values[0] as string : null;
        }

        /// <summary>A new request with a new, empty session.</summary>
        public static HttpContext NewContext()
        {
            var context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            var session = new HttpSessionStateContainer(Guid.NewGuid().ToString("N"), new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            HttpContext.Current = context;
            return context;
        }
    }
}
