using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Xml.Serialization;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Helper
{
    /// <summary>
    /// Small helpers shared by all layers: joining lists for display and SQL, HTML encoding,
    /// transactions, the command timeout and the tracking log.
    /// </summary>
    public static class UtilityHelper
    {
        /// <summary>
        /// The command timeout in seconds from appSettings "CommandTimeout"; 0 when it is missing or
        /// not a number, and callers then keep the provider's default.
        /// </summary>
        public static int SetCommandTimeout
        {
            get
            {
                int timeout;
                return int.TryParse(ConfigurationManager.AppSettings["CommandTimeout"], out timeout) ? timeout : 0;
            }
        }

        /// <summary>
        /// Joins the items with ", ". With isRemoveEmpty true, null or blank items are left out, so
        /// an address without line 2 gives "1 High St, Leeds" and not "1 High St, , Leeds".
        /// </summary>
        public static string ConvertListToCommaDelimited(this List<string> list, bool isRemoveEmpty)
        {
            return string.Join(", ", isRemoveEmpty ? list.Where(p => !string.IsNullOrWhiteSpace(p)) : list);
        }

        /// <summary>
        /// Joins the non-blank items with the given delimiter, e.g. "\n" for one part per line.
        /// </summary>
        public static string ConvertListToGenericDelimited(this List<string> list, string delimiter)
        {
            return string.Join(delimiter, list.Where(p => !string.IsNullOrWhiteSpace(p)));
        }

        /// <summary>
        /// Quotes each value as an SQL string literal, doubling any quote inside it, and joins them
        /// with commas for an "in (...)" list: a and b'c give 'a','b''c'.
        /// </summary>
        public static string ConvertListToQueryParameters(List<string> list)
        {
            return string.Join(",", list.Select(p => "'" + (p ?? "").Replace("'", "''") + "'"));
        }

        /// <summary>
        /// True when any value of the first comma-delimited list is also in the second, ignoring
        /// case and spaces around the values.
        /// </summary>
        public static bool CheckCommaDelimitedHasAnyValue(string values, string delimitedList)
        {
            if (string.IsNullOrEmpty(values) || string.IsNullOrEmpty(delimitedList))
                return false;
            return values.Split(',').Select(p => p.Trim()).Intersect(delimitedList.Split(',').Select(p => p.Trim()), StringComparer.OrdinalIgnoreCase).Any();
        }

        public static string HtmlEncodeOutput(string value)
        {
            return HttpUtility.HtmlEncode(value);
        }

        public static string HtmlDecodeOutput(string value)
        {
            return HttpUtility.HtmlDecode(value);
        }

        /// <summary>
        /// A transaction scope that joins an ambient transaction or starts one, with read committed
        /// isolation instead of the serializable default.
        /// </summary>
        public static TransactionScope CreateTransactionScope()
        {
            return new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = IsolationLevel.ReadCommitted, Timeout = TransactionManager.DefaultTimeout });
        }

        /// <summary>
        /// Whole days from the second date to the first, ignoring the time of day: negative when the
        /// first date is earlier.
        /// </summary>
        public static int GetDaysDifference(DateTime date1, DateTime date2)
        {
            return (date1.Date - date2.Date).Days;
        }

        /// <summary>
        /// The value cut to at most length characters; null stays null.
        /// </summary>
        public static string GetSubString(string value, int length)
        {
            return value != null && value.Length > length ? value.Substring(0, length) : value;
        }

        /// <summary>
        /// The object as XML through XmlSerializer, for log files.
        /// </summary>
        public static string SerializeObjectToXML(object value)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(value.GetType()).Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Appends a time-stamped line to the day's tracking log, Log/Tracking yyyyMMdd.txt in the
        /// configuration folder. Like the error log, a failed write is ignored.
        /// </summary>
        public static void LoggerForTracking(string message)
        {
            try
            {
                File.AppendAllText(Path.Combine(ConfigurationHelper.AppSettingConfigurationFolderPath, "Log", "Tracking" + DateTime.Today.ToString("yyyyMMdd") + ".txt"), DateTime.Now.ToString() + ": " + message + Environment.NewLine);
            }
            catch (Exception) { }
        }
    }
}
