/*
 * Records an exception in up to two text files and then through the Enterprise Library Logger. The
 * static constructor reads two app settings once: a fixed error file path and a name prefix for a
 * daily file under a Log folder. ProcessException builds the text through WriteErrorToFile before
 * it writes any LogEntry, so the file copies are attempted even if the Logger call fails. Failures
 * inside the file writes are discarded, and a failure in logging is rethrown only when the caller
 * asks for it.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Configuration;
using System.IO;

namespace GalteTec.Client.Cytebex.ERegistration.Common.CustomException
{
    public static class ExceptionHandler
    {
        /// <summary>
        /// Set only by the static constructor; while null or empty, WriteErrorToFile skips the
        /// fixed error file.
        /// </summary>
        private static String ErrorFilePath;
        /// <summary>
        /// Prefix of the daily log file name; when the setting is missing it stays null, and the
        /// file name is then just the date.
        /// </summary>
        private static String ErrorLogFileName;

        /// <summary>
        /// Held while an hourly API message or error file is written, so that two requests never
        /// open the same file at once.
        /// </summary>
        public static readonly object LogFileLock = new object();

        /// <summary>
        /// Each setting is read inside its own try block, so a failure on the path setting still
        /// lets the name setting load; any exception is discarded, leaving the field null.
        /// </summary>
        static ExceptionHandler()
        {
            try
            {
                if (ConfigurationManager.AppSettings["ErrorLogFilePath"] != null)
                {
                    if (File.Exists(ConfigurationManager.AppSettings["ErrorLogFilePath"]))
                    {
                        ErrorFilePath = ConfigurationManager.AppSettings["ErrorLogFilePath"];
                    }
                    else
                    {
                        File.Create(ConfigurationManager.AppSettings["ErrorLogFilePath"]);
                    }
                }
            }
            catch (Exception) { }

            try
            {
                if (ConfigurationManager.AppSettings["ErrorLogFileName"] != null)
                {
                    ErrorLogFileName = ConfigurationManager.AppSettings["ErrorLogFileName"];
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Same as the two-argument overload with isThrowError false, so a logging failure never
        /// reaches the caller.
        /// </summary>
        public static void ProcessException(Exception ex)
        {
            ProcessException(ex, false);
        }

        /// <summary>
        /// All three branches write one entry with Error severity and the "All Events" category;
        /// they differ only in priority, 3 for UserException and 1 for SecurityException and any
        /// other type.
        /// </summary>
        public static void ProcessException(Exception ex, bool isThrowError)
        {            
            try
            {
                // Runs first and never throws, since every file write inside it is wrapped in its
                // own catch.
                WriteErrorToFile(ex);

                LogEntry logEntry = new LogEntry();

                if (ex is SecurityException)
                {
                    logEntry.Severity = System.Diagnostics.TraceEventType.Error;
                    logEntry.Priority = 1;
                    logEntry.Message = ex.Message + Environment.NewLine + ex.StackTrace;
                    logEntry.Categories.Add("All Events");
                    Logger.Write(logEntry);
                    return;
                }
                if (ex is UserException)
                {
                    logEntry.Severity = System.Diagnostics.TraceEventType.Error;
                    logEntry.Priority = 3;
                    logEntry.Message = ex.Message + Environment.NewLine + ex.StackTrace;
                    logEntry.Categories.Add("All Events");
                    Logger.Write(logEntry);
                    return;
                }
                logEntry.Severity = System.Diagnostics.TraceEventType.Error;
                logEntry.Priority = 1;
                logEntry.Message = ex.Message + Environment.NewLine + ex.StackTrace;
                logEntry.Categories.Add("All Events");
                Logger.Write(logEntry);
            }
            catch (Exception)
            {
                // What is rethrown is the failure from logging, not the exception that was passed
                // in.
                if (isThrowError)
                {
                    throw;
                }
            }

        }

        /// <summary>
        /// Write errors to a text file 
        /// </summary>
        /// <param name="ex"></param>
        private static void WriteErrorToFile(Exception ex)
        {
            // Walks outward to inward along InnerException, appending each ToString with no
            // separator, and passes the combined text on as one string.
            string innerError = "";

            while (ex != null)
            {
                innerError += String.Format("{0}", ex.ToString());
                ex = ex.InnerException;
            }

            WriteErrorToFile(innerError);
        }

        /// <summary>
        /// Writes the same line, a local timestamp then the text, to both targets; each target has
        /// its own try block, so a failure on one still lets the other be written.
        /// </summary>
        public static void WriteErrorToFile(string errorStackTrace)
        {
            //write error to pre defined file
            if (!string.IsNullOrEmpty(ExceptionHandler.ErrorFilePath))
            {
                try
                {
                    // OpenOrCreate with the seek to the end below appends to an existing file
                    // instead of truncating it.
                    using (var fileStream = new FileStream(ExceptionHandler.ErrorFilePath, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        StreamWriter sw = new StreamWriter(fileStream);

                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        sw.WriteLine(DateTime.Now.ToString() + ": " + errorStackTrace);

                        sw.Close();
                    }
                }
                catch (Exception) { }
            }
            //write to the Log folder
            try
            {
                // The file name is the configured folder, then "Log\", the prefix, the date in
                // yyyyMMdd form and ".txt", so each calendar day gets its own file.
                using (var fileStream = new FileStream(ConfigurationHelper.AppSettingConfigurationFolderPath + "Log\\" + ExceptionHandler.ErrorLogFileName + DateTime.Today.ToString("yyyyMMdd") + ".txt", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    StreamWriter sw = new StreamWriter(fileStream);

                    sw.BaseStream.Seek(0, SeekOrigin.End);
                    sw.WriteLine(DateTime.Now.ToString() + ": " + errorStackTrace);

                    sw.Close();
                }
            }
            catch (Exception) { }
        }
    }
}
