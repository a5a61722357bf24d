using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net.Configuration;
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
            db.ExecuteNonQuery(Command(db, sql, values));
            return values.Length > 0 ? values[0] as string : null;
        }

        /// <summary>The first column of the first row a query with the values as @p0, @p1 … reads.</summary>
        public static string Scalar(string sql, params object[] values)
        {
            Database db = DatabaseFactory.CreateDatabase();
            return db.ExecuteScalar(Command(db, sql, values)).ToString();
        }

        private static DbCommand Command(Database db, string sql, object[] values)
        {
            DbCommand command = db.GetSqlStringCommand(sql);
            for (int i = 0; i < values.Length; i++)
            {
                db.AddInParameter(command, "@p" + i, DbType.String, values[i]);
            }
            return command;
        }

        /// <summary>The id of a seeded type row (ProductType, PatientType …) by its shortcode.</summary>
        public static string TypeId(string table, string shortcode)
        {
            return Scalar("SELECT " + table + "Id FROM " + table + " WHERE " + table + "Shortcode = @p0", shortcode);
        }

        /// <summary>A contract as the CRM feeds them; returns its id.</summary>
        public static string NewContract(string name)
        {
            return Sql("INSERT INTO Contract (ContractId, ContractName) VALUES (@p0, @p1)", Guid.NewGuid().ToString(), name);
        }

        /// <summary>A trust as the CRM feeds them; returns its id.</summary>
        public static string NewTrust(string name, string contractId = null, bool isSetup = false, string postcode = null)
        {
            return Sql("INSERT INTO Trust (TrustId, TrustName, ContractId, AddressPostcode, IsSetup, DateCreated, DateModified) VALUES (@p0, @p1, @p2, @p3, " +
                (isSetup ? "TRUE" : "FALSE") + ", NOW(), NOW())", Guid.NewGuid().ToString(), name, contractId, postcode);
        }

        /// <summary>A product as the CRM feeds them; returns its id.</summary>
        public static string NewProduct(string name, string productTypeId = null, int? caseQuantity = null, decimal? sizeOfContainer = null,
            string listNumber = null, string crmReference = null, bool isCytebexProduct = true)
        {
            return Sql("INSERT INTO Product (ProductId, ProductDescription, ProductTypeId, CaseQuantity, SizeOfContainer, ListNumber, CrmReference, IsCytebexProduct) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, " + (isCytebexProduct ? "TRUE" : "FALSE") + ")",
                Guid.NewGuid().ToString(), name, productTypeId, caseQuantity, sizeOfContainer, listNumber, crmReference);
        }

        /// <summary>A tag no other test uses, after the name when one is given.</summary>
        public static string Unique(string name = null)
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 10);
            return name == null ? tag : name + " " + tag;
        }

        /// <summary>The first mail in the pickup folder that contains the text, or null.</summary>
        public static string MailWith(string text)
        {
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            return Directory.GetFiles(smtp.SpecifiedPickupDirectory.PickupDirectoryLocation, "*.eml")
                .Select(File.ReadAllText).FirstOrDefault(m => m.Contains(text));
        }

        /// <summary>Sets a private static field; returns the value it had, for the test to put back.</summary>
        public static object SetStatic(Type type, string field, object value)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic);
            object saved = info.GetValue(null);
            info.SetValue(null, value);
            return saved;
        }

        /// <summary>Sets an appSetting in the configuration Mono's ConfigurationManager keeps (it builds AppSettings from it on each read).</summary>
        public static void SetAppSetting(string key, string value)
        {
            object configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var config = (Configuration)configSystem.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(configSystem);
            config.AppSettings.Settings[key].Value = value;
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
