/*
 * Turns a message plus any mix of category, priority, event id, severity, title and extra
 * properties into an Enterprise Library LogEntry, filling each omitted field from the class
 * constants. Overloads come in two families: one takes a single category string and wraps it in a
 * new one-element array, and the other stores the reference to the caller's category collection.
 * Every overload builds the entry and hands it to the private Write, which is the only step after
 * construction. Write swaps ExtendedProperties for a fresh dictionary holding the user id, then
 * calls Logger.Write. The only shared state is the read-only empty categories list used by the
 * overloads that take no categories.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using System.Collections.Generic;
using System.Diagnostics;


namespace GalteTec.Client.Cytebex.ERegistration.Common.CustomException
{
    /// <summary>
    /// Thin overloads over Logger.Write. Any argument that is not supplied falls back to priority
    /// 1, event id 1, Information severity, an empty title and no categories.
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// One shared zero-capacity list is reused for every entry logged without categories.
        /// </summary>
        static readonly ICollection<string> emptyCategoriesList = new List<string>(0);
        /// <summary>
        /// Every overload without a LoggerPriorityLevel argument writes priority 1, so priority
        /// alone cannot separate entries from those overloads.
        /// </summary>
        private const int DefaultPriority = 1;
        /// <summary>
        /// Severity falls back to Information whenever no LoggerSeverityLevel is passed, including
        /// in the overloads that do set a custom event id.
        /// </summary>
        private const TraceEventType DefaultSeverity = TraceEventType.Information;
        /// <summary>
        /// Event id 1 is used whenever the caller gives no eventId, so event id alone does not tell
        /// which overload wrote an entry.
        /// </summary>
        private const int DefaultEventId = 1;
        /// <summary>
        /// The default title is an empty string rather than null, and only the two title-taking
        /// overloads in each family replace it.
        /// </summary>
        private const string DefaultTitle = "";

        /// <summary>
        /// message must not be null because ToString() is called on it. The user id is attached in
        /// Write.
        /// </summary>
        public static void Log(object message, string userid)
        {
            // Only the message and user id come from the caller; every other field takes a
            // default, and the category collection is the shared empty list.
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = emptyCategoriesList,
                Priority = LogManager.DefaultPriority,
                EventId = LogManager.DefaultEventId,
                Severity = LogManager.DefaultSeverity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = null
            };
            // Same private Write as the other overloads, written with the class name.
            // ExtendedProperties was set to null above, and Write reads it back and replaces it
            // with its own dictionary.
            LogManager.Write(logEntry, userid);
        }

        /// <summary>
        /// Wraps the single category in a one-element array.
        /// </summary>
        public static void Log(object message, string userid, string category)
        {
            // A new array is built on each call, so entries in this family never share category
            // storage; a null category still gives a one-element array holding null.
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = new string[] {category},
                Priority = LogManager.DefaultPriority,
                EventId = LogManager.DefaultEventId,
                Severity = LogManager.DefaultSeverity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = null
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// The enum value is cast directly to the framework's integer priority, so the enum numbers
        /// are the priorities.
        /// </summary>
        public static void Log(object message, string userid, string category, LoggerPriorityLevel priority)
        {
            // For example, a LoggerPriorityLevel member whose underlying value is 5 is written as
            // priority 5, while event id, severity and title still fall back to 1, Information and
            // empty.
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = new string[] {category},
                Priority = (int)priority,
                EventId = LogManager.DefaultEventId,
                Severity = LogManager.DefaultSeverity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = null
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// Adds an explicit event id on top of the category-and-priority overload; severity and
        /// title stay at their defaults.
        /// </summary>
        public static void Log(object message, string userid, string category, LoggerPriorityLevel priority, int eventId)
        {
            // Example: eventId 42 gives EventId 42 with Severity Information, because severity is
            // not a parameter here.
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = new string[] {category},
                Priority = (int)priority,
                EventId = eventId,
                Severity = LogManager.DefaultSeverity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = null
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// The severity enum is cast straight to TraceEventType, so its underlying values must
        /// match TraceEventType's.
        /// </summary>
        public static void Log(object message, string userid, string category, LoggerPriorityLevel priority, int eventId, LoggerSeverityLevel severity)
        {
            // An enum cast does no range check, so a LoggerSeverityLevel value with no matching
            // TraceEventType member is still passed through as that number.
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = new string[] {category},
                Priority = (int)priority,
                EventId = eventId,
                Severity = (TraceEventType)severity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = null
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// Same as the previous overload plus the title; a null title is assigned as null, unlike
        /// the empty-string default.
        /// </summary>
        public static void Log(object message, string userid, string category, LoggerPriorityLevel priority, int eventId, LoggerSeverityLevel severity, string title)
        {
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = new string[] {category},
                Priority = (int)priority,
                EventId = eventId,
                Severity = (TraceEventType)severity,
                Title = title,
                ExtendedProperties = null
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// The entry's ExtendedProperties are a copy of the caller's dictionary, to which Write
        /// adds the "User ID" key.
        /// </summary>
        public static void Log(object message, string userid, IDictionary<string, object> properties)
        {
            // Categories is the shared emptyCategoriesList, so this entry's category collection is
            // the same object as that of every other category-less entry.
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = LogManager.emptyCategoriesList,
                Priority = LogManager.DefaultPriority,
                EventId = LogManager.DefaultEventId,
                Severity = LogManager.DefaultSeverity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = properties
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// Single-category version of the properties overload; priority, event id, severity and
        /// title all take defaults.
        /// </summary>
        public static void Log(object message, string userid, string category, IDictionary<string, object> properties)
        {
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = new string[] {category},
                Priority = LogManager.DefaultPriority,
                EventId = LogManager.DefaultEventId,
                Severity = LogManager.DefaultSeverity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = properties
            };
            // Write copies the properties, not this method, so passing one dictionary to several
            // calls does not leave a user id from an earlier call in it.
            Write(logEntry, userid);
        }

        /// <summary>
        /// Besides category and properties, priority is the only field set from an argument here.
        /// </summary>
        public static void Log(object message, string userid, string category, LoggerPriorityLevel priority, IDictionary<string, object> properties)
        {
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = new string[] {category},
                Priority = (int)priority,
                EventId = LogManager.DefaultEventId,
                Severity = LogManager.DefaultSeverity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = properties
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// The fullest single-category overload: every LogEntry field set here comes from an
        /// argument, and only the user id is added later in Write.
        /// </summary>
        public static void Log(object message, string userid, string category, LoggerPriorityLevel priority, int eventId, LoggerSeverityLevel severity, string title, IDictionary<string, object> properties)
        {
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = new string[] {category},
                Priority = (int)priority,
                EventId = eventId,
                Severity = (TraceEventType)severity,
                Title = title,
                ExtendedProperties = properties
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// The caller's category collection is assigned as given, not copied.
        /// </summary>
        public static void Log(object message, string userid, ICollection<string> categories)
        {
            // The entry holds the caller's collection object, so both see the same contents; an
            // empty collection gives an entry with no categories, as the category-less overloads
            // do.
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = categories,
                Priority = LogManager.DefaultPriority,
                EventId = LogManager.DefaultEventId,
                Severity = LogManager.DefaultSeverity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = null
            };
            LogManager.Write(logEntry, userid);
        }

        /// <summary>
        /// Collection counterpart of the category-and-priority overload; the collection is stored
        /// as passed, not wrapped in a new array.
        /// </summary>
        public static void Log(object message, string userid, ICollection<string> categories, LoggerPriorityLevel priority)
        {
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = categories,
                Priority = (int)priority,
                EventId = LogManager.DefaultEventId,
                Severity = LogManager.DefaultSeverity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = null
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// Adds an event id; severity remains Information and the title remains empty.
        /// </summary>
        public static void Log(object message, string userid, ICollection<string> categories, LoggerPriorityLevel priority, int eventId)
        {
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = categories,
                Priority = (int)priority,
                EventId = eventId,
                Severity = LogManager.DefaultSeverity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = null
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// Severity goes through the same unchecked enum cast as in the single-category version.
        /// </summary>
        public static void Log(object message, string userid, ICollection<string> categories, LoggerPriorityLevel priority, int eventId, LoggerSeverityLevel severity)
        {
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = categories,
                Priority = (int)priority,
                EventId = eventId,
                Severity = (TraceEventType)severity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = null
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// Title overload of the collection family; no caller properties are passed, so the user id
        /// from Write is the only property this path supplies.
        /// </summary>
        public static void Log(object message, string userid, ICollection<string> categories, LoggerPriorityLevel priority, int eventId, LoggerSeverityLevel severity, string title)
        {
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = categories,
                Priority = (int)priority,
                EventId = eventId,
                Severity = (TraceEventType)severity,
                Title = title,
                ExtendedProperties = null
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// Combines a caller collection with caller properties; the entry refers to both objects
        /// until Write replaces the properties with a copy.
        /// </summary>
        public static void Log(object message, string userid, ICollection<string> categories, IDictionary<string, object> properties)
        {
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = categories,
                Priority = LogManager.DefaultPriority,
                EventId = LogManager.DefaultEventId,
                Severity = LogManager.DefaultSeverity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = properties
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// Collection counterpart of the category, priority and properties overload; event id,
        /// severity and title take defaults.
        /// </summary>
        public static void Log(object message, string userid, ICollection<string> categories, LoggerPriorityLevel priority, IDictionary<string, object> properties)
        {
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = categories,
                Priority = (int)priority,
                EventId = LogManager.DefaultEventId,
                Severity = LogManager.DefaultSeverity,
                Title = LogManager.DefaultTitle,
                ExtendedProperties = properties
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// The fullest overload of all: every field, including the category collection, comes from
        /// the caller.
        /// </summary>
        public static void Log(object message, string userid, ICollection<string> categories, LoggerPriorityLevel priority, int eventId, LoggerSeverityLevel severity, string title, IDictionary<string, object> properties)
        {
            LogEntry logEntry = new LogEntry()
            {
                Message = message.ToString(),
                Categories = categories,
                Priority = (int)priority,
                EventId = eventId,
                Severity = (TraceEventType)severity,
                Title = title,
                ExtendedProperties = properties
            };
            Write(logEntry, userid);
        }

        /// <summary>
        /// Every overload ends here so each entry carries the caller's user id under the "User ID"
        /// key before it is written.
        /// </summary>
        private static void Write(LogEntry log, string userid)
        {
            // A copy, so the caller's dictionary is left as given and a "User ID" it holds is replaced.
            log.ExtendedProperties = new Dictionary<string, object>(log.ExtendedProperties) { ["User ID"] = userid };
            // Example: properties {"Order": 7, "User ID": "old"} with userid "u1" reach
            // Logger.Write as a new dictionary {"Order": 7, "User ID": "u1"}, while the caller's
            // dictionary still says "old". The copy uses the default case-sensitive string
            // comparer, whatever comparer the caller's dictionary had, so a "user id" key stays
            // beside "User ID". Where the entry goes from here is decided by the logging
            // configuration that Logger uses, not by this class.
            Logger.Write(log);
        }
    }
}
