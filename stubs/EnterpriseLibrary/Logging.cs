// Stand-in for Microsoft.Practices.EnterpriseLibrary.Logging (not served by NuGet here):
// only the members that the project calls. Logger.Write appends each entry to a log file.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        private IDictionary<string, object> extendedProperties;

        public LogEntry()
        {
            Categories = new List<string>();
            Severity = TraceEventType.Information;
        }

        public string Message { get; set; }
        public ICollection<string> Categories { get; set; }
        public int Priority { get; set; }
        public int EventId { get; set; }
        public TraceEventType Severity { get; set; }
        public string Title { get; set; }

        /// <summary>Created on first read, so a caller may set null and then add to it.</summary>
        public IDictionary<string, object> ExtendedProperties
        {
            get { return extendedProperties ?? (extendedProperties = new Dictionary<string, object>()); }
            set { extendedProperties = value; }
        }
    }

    public static class Logger
    {
        private static readonly object sync = new object();

        /// <summary>The file named by appSetting "EnterpriseLibraryLogFile", else entlib.log in the temp folder.</summary>
        public static string LogFilePath
        {
            get
            {
                return ConfigurationManager.AppSettings["EnterpriseLibraryLogFile"]
                    ?? Path.Combine(Path.GetTempPath(), "entlib.log");
            }
        }

        public static void Write(LogEntry log)
        {
            string categories = log.Categories == null ? "" : string.Join(",", log.Categories);
            string properties = string.Join(";", log.ExtendedProperties.Select(p => p.Key + "=" + p.Value));
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\tP{2}\tE{3}\t[{4}]\t{5}\t{6}\t{7}{8}",
                DateTime.Now, log.Severity, log.Priority, log.EventId, categories, log.Title, properties,
                log.Message, Environment.NewLine);
            lock (sync)
            {
                string folder = Path.GetDirectoryName(LogFilePath);
                if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
                File.AppendAllText(LogFilePath, line);
            }
        }
    }
}
