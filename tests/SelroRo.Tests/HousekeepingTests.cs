using Xunit;

namespace SelroRo.Tests
{
    /// <summary>What every pass of Work() does after the jobs: status record, queue log, interval.</summary>
    public class HousekeepingTests
    {
        public HousekeepingTests()
        {
            TestDatabase.Reset();
            // A pass needs the queue server record to exist.
            new Database(null).InsertSFC_QueueServerRecord();
        }

        [Fact]
        public void EmptyPass_WritesNoStatusRecord()
        {
            // An empty queue and a NULL interval give a pass with nothing to report, so not even a
            // status line is logged.
            TestDatabase.Execute("UPDATE sfc_queueserver SET runintervalseconds = NULL");

            ServiceHost.Work();

            Assert.Equal("0", TestDatabase.Scalar("SELECT COUNT(*) FROM sfc_queuelog"));
        }

        [Fact]
        public void FinishedAndFailedItems_MoveToTheItemLog()
        {
            // Items in state 3 and 4 move to the item log. The item in state 2 stays queued.
            TestDatabase.Queue(1, "Retrieved", "42|7", 3);
            TestDatabase.Queue(2, "Failed", "42|7", 4);
            TestDatabase.Queue(3, "Retrieve", "42|7", 2);

            ServiceHost.Work();

            Assert.Equal("3", TestDatabase.Scalar("SELECT CONVERT(VARCHAR, commandsequenceid) FROM sfc_queueitem"));
            Assert.Equal("1,2", TestDatabase.Values("SELECT commandsequenceid FROM sfc_queueitemlog ORDER BY commandsequenceid"));
        }

        [Fact]
        public void IntervalBelowTen_IsRaisedToTenAndWrittenBack()
        {
            // Any interval below ten is raised to ten; the new value is written back and logged
            // once.
            TestDatabase.Execute("UPDATE sfc_queueserver SET runintervalseconds = 5");

            ServiceHost.Work();

            Assert.Equal("10", TestDatabase.Scalar("SELECT runintervalseconds FROM sfc_queueserver"));
            Assert.Equal("1", TestDatabase.Scalar("SELECT COUNT(*) FROM sfc_queuelog WHERE messagetext = 'Kørselsinterval blev ændret til 10 sek.'"));
        }

        [Fact]
        public void ChangedInterval_IsLoggedOnceAndAdopted()
        {
            // The same instance runs both passes, so the second sees 30 as already adopted and
            // logs nothing.
            var service = new global::SelroRo.SelroRo();
            TestDatabase.Execute("UPDATE sfc_queueserver SET runintervalseconds = 30");

            ServiceHost.Work(service);
            ServiceHost.Work(service);

            Assert.Equal("1", TestDatabase.Scalar("SELECT COUNT(*) FROM sfc_queuelog WHERE messagetext = 'Kørselsinterval blev ændret til 30 sek.'"));
            Assert.Equal("30", TestDatabase.Scalar("SELECT runintervalseconds FROM sfc_queueserver"));
        }
    }
}
