using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace SelroRo.Tests
{
    /// <summary>The entries the service writes to its event log (MONO_EVENTLOG_TYPE) after this point.</summary>
    internal sealed class ServiceEvents
    {
        /// <summary>
        /// The count at construction. New skips that many, which holds only while entries are
        /// appended and never removed.
        /// </summary>
        readonly int seen;

        public ServiceEvents()
        {
            seen = All().Count;
        }

        static List<EventLogEntry> All()
        {
            // A log that does not exist yet counts as empty, so its first entry still shows up as
            // new.
            if (!EventLog.Exists("CaltetixEventLog"))
                return new List<EventLogEntry>();
            using (var log = new EventLog("CaltetixEventLog"))
                return log.Entries.Cast<EventLogEntry>().ToList();
        }

        public List<EventLogEntry> New()
        {
            return All().Skip(seen).ToList();
        }
    }
}
