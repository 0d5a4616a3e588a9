using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace SelroRo.Tests
{
    /// <summary>The checks every pass of SelroRo.Work() makes before it touches the queue.</summary>
    public class PassPreconditionsTests
    {
        public PassPreconditionsTests()
        {
            TestDatabase.Reset();
            new Database(null).InsertSFC_QueueServerRecord();
            // Interval 5 tells a full pass, which raises it to 10, from a pass that ended early
            // and left it at 5.
            TestDatabase.Execute("UPDATE sfc_queueserver SET runintervalseconds = 5");
        }

        /// <summary>Runs Work() in an app domain whose App.config points the service at a port where nothing listens.</summary>
        public class UnreachableDatabaseRunner : MarshalByRefObject
        {
            /// <summary>
            /// This runs in the other domain, so the service there reads the rewritten config.
            /// </summary>
            public void Work()
            {
                ServiceHost.Work();
            }
        }

        [Fact]
        public void UnreachableDatabase_IsReportedInTheEventLogAndEndsThePass()
        {
            string config = Path.Combine(Path.GetTempPath(), "selroro-unreachable.config");
            // The copied config replaces port 14330 with port 1 on the same host.
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("127.0.0.1,14330", "127.0.0.1,1"));
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            AppDomain domain = AppDomain.CreateDomain("unreachable", null, setup);
            // Created before the pass, so only entries written after this point count.
            var events = new ServiceEvents();
            try
            {
                // The runner is MarshalByRefObject, so this returns a proxy and Work runs in the
                // other domain.
                var runner = (UnreachableDatabaseRunner)domain.CreateInstanceAndUnwrap(typeof(UnreachableDatabaseRunner).Assembly.FullName, typeof(UnreachableDatabaseRunner).FullName);
                runner.Work();
            }
            finally
            {
                // Unloaded in finally, so a pass that throws does not leave the domain loaded.
                AppDomain.Unload(domain);
            }

            EventLogEntry entry = Assert.Single(events.New());
            Assert.Equal(EventLogEntryType.Error, entry.EntryType);
            Assert.Contains("Der kunne ikke oprettes forbindelse til databasen", entry.Message);
            // The message carries the server part of the connection string, ending at the
            // semicolon.
            Assert.Contains("127.0.0.1,1;", entry.Message);
        }

        [Fact]
        public void InactiveService_IsAWarningAndEndsThePass()
        {
            TestDatabase.Execute("UPDATE sfc_queueserver SET active = '0'");
            var events = new ServiceEvents();

            ServiceHost.Work();

            EventLogEntry entry = Assert.Single(events.New());
            Assert.Equal(EventLogEntryType.Warning, entry.EntryType);
            Assert.Contains("Teltevik servicen er ikke aktiv", entry.Message);
            Assert.Equal("5", TestDatabase.Scalar("SELECT runintervalseconds FROM sfc_queueserver"));
        }

        [Fact]
        public void DatabaseVersionOlderThanNeeded_IsAWarningAndEndsThePass()
        {
            // Versions compare part by part as numbers: 12.2.9 is too old, while 12.10.0 passes
            // although it sorts first as text.
            TestDatabase.Execute("UPDATE programsetup SET value = '12.2.9' WHERE parm = 'databasever'");
            var events = new ServiceEvents();

            ServiceHost.Work();

            EventLogEntry entry = Assert.Single(events.New());
            Assert.Equal(EventLogEntryType.Warning, entry.EntryType);
            Assert.Contains("Databaseversionen er forældet", entry.Message);
            Assert.Contains("12.2.9", entry.Message);
            Assert.Equal("5", TestDatabase.Scalar("SELECT runintervalseconds FROM sfc_queueserver"));
        }

        [Fact]
        public void NewerDatabaseVersion_LetsThePassRun()
        {
            TestDatabase.Execute("UPDATE programsetup SET value = '12.10.0' WHERE parm = 'databasever'");
            var events = new ServiceEvents();

            ServiceHost.Work();

            Assert.Empty(events.New());
            Assert.Equal("10", TestDatabase.Scalar("SELECT runintervalseconds FROM sfc_queueserver"));
        }

        [Fact]
        public void TeltevikSettings_AreReadWithTheEncryptedOneDecrypted()
        {
            // Stored encrypted with encrypted = '1'. The delete below must still succeed with no
            // logged failure.
            TestDatabase.Execute("UPDATE app_settings SET app_value = '" + Crypto.AesEncryptText("selroro-token") + "', encrypted = '1' WHERE app_key = 'token'");
            string extId = TeltevikStandIn.Upload();
            TestDatabase.Queue(1, "Delete", "42|7|" + extId);

            ServiceHost.Work();

            Assert.False(TeltevikStandIn.HasForm(extId));
            Assert.Equal("0", TestDatabase.Scalar("SELECT COUNT(*) FROM sfc_queuelog WHERE messagetext LIKE 'Tilsyn kunne ikke slettes%'"));
        }
    }
}
