using System.Diagnostics;
using System.Linq;
using Xunit;

namespace SelroRo.Tests
{
    /// <summary>The service started as users start it: its start, first tick and stop.</summary>
    public class ServiceStartTests
    {
        public ServiceStartTests()
        {
            TestDatabase.Reset();
            // The version table is emptied, so the start must write 2.0.0 itself.
            TestDatabase.Execute("DELETE FROM geokon.geo_ext_appl_version_current");
        }

        static bool Logged(string text)
        {
            // The text is pasted into the SQL as it is, so it must not contain a quote.
            return TestDatabase.Scalar("SELECT COUNT(*) FROM sfc_queuelog WHERE messagetext = '" + text + "'") != "0";
        }

        [Fact]
        public void StartFirstTickAndStop()
        {
            var events = new ServiceEvents();
            using (new ServiceHost())
            {
                // The first tick shows as the interval changing to 60. It is allowed up to 40
                // seconds.
                Assert.True(ServiceHost.WaitFor(() => Logged("Kørselsinterval blev ændret til 60 sek."), 40));

                // The first entry after start is the start message, also copied to sfc_queuelog.
                EventLogEntry started = events.New().First();
                Assert.Equal(EventLogEntryType.Information, started.EntryType);
                Assert.StartsWith("SelroRo version 2.0.0 blev startet", started.Message);
                Assert.True(Logged("SelroRo version 2.0.0 blev startet"));
                // Starting creates the server record MICRO with 60 seconds and active set to 1.
                Assert.Equal("MICRO|60|1", TestDatabase.Scalar("SELECT queueserverid + '|' + CONVERT(VARCHAR, runintervalseconds) + '|' + active FROM sfc_queueserver"));
                Assert.Equal("1", TestDatabase.Scalar("SELECT COUNT(*) FROM sfc_queueserver WHERE latestexecutionstamp IS NOT NULL"));
                Assert.Equal("2.0.0", TestDatabase.Scalar("SELECT version_number FROM geokon.geo_ext_appl_version_current WHERE appl_id = 'srv_Teltevik'"));
            }

            // After Dispose, the last entry is the stop warning that OnStop writes.
            EventLogEntry stopped = events.New().Last();
            Assert.Equal(EventLogEntryType.Warning, stopped.EntryType);
            Assert.Equal("SelroRo version 2.0.0 blev stoppet", stopped.Message);
            Assert.True(Logged("SelroRo version 2.0.0 blev stoppet"));
        }

        [Fact]
        public void ExpiredVersion_IsLoggedAndStopsTheService()
        {
            // With 2.0.0 marked expired, the service logs the deprecation and stops before its
            // first tick, so no interval change is logged.
            TestDatabase.Execute("INSERT INTO geo_ext_appl_version_expired (appl_id, version_number) VALUES ('srv_Teltevik', '2.0.0')");
            string deprecation = "SelroRo version 2.0.0 stoppes idet versionen er forældet og skal opgraderes!";
            var events = new ServiceEvents();
            using (new ServiceHost())
            {
                Assert.True(ServiceHost.WaitFor(() => Logged("SelroRo version 2.0.0 blev stoppet"), 40));

                Assert.Contains(events.New(), e => e.EntryType == EventLogEntryType.Warning && e.Message == deprecation);
                Assert.True(Logged(deprecation));
                Assert.False(Logged("Kørselsinterval blev ændret til 60 sek."));
            }
        }
    }
}
