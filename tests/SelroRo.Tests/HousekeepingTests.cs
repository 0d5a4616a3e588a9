using Xunit;

namespace SelroRo.Tests
{
    /// <summary>What every pass of Work() does after the jobs: status record, queue log, interval.</summary>
    public class HousekeepingTests
    {
        public HousekeepingTests()
        {
            TestDatabase.Reset();
            new Database(null).InsertSFC_QueueServerRecord();
        }

        static void Queue(int id, string action, int state)
        {
            TestDatabase.Execute("INSERT INTO sfc_queueitem (commandsequenceid, queueserverid, commandaction, commandobjectid, commandstate) VALUES (" + id + ", 'MICRO', '" + action + "', '42|7', " + state + ")");
        }

        [Fact]
        public void EmptyPass_WritesNoStatusRecord()
        {
            TestDatabase.Execute("UPDATE sfc_queueserver SET runintervalseconds = NULL");

            ServiceHost.Work();

            Assert.Equal("0", TestDatabase.Scalar("SELECT COUNT(*) FROM sfc_queuelog"));
        }

        [Fact]
        public void FinishedAndFailedItems_MoveToTheItemLog()
        {
            Queue(1, "Retrieved", 3);
            Queue(2, "Failed", 4);
            Queue(3, "Retrieve", 2);

            ServiceHost.Work();

            Assert.Equal("3", TestDatabase.Scalar("SELECT CONVERT(VARCHAR, commandsequenceid) FROM sfc_queueitem"));
            Assert.Equal("1,2", TestDatabase.Values("SELECT commandsequenceid FROM sfc_queueitemlog ORDER BY commandsequenceid"));
        }

        [Fact]
        public void IntervalBelowTen_IsRaisedToTenAndWrittenBack()
        {
            TestDatabase.Execute("UPDATE sfc_queueserver SET runintervalseconds = 5");

            ServiceHost.Work();

            Assert.Equal("10", TestDatabase.Scalar("SELECT runintervalseconds FROM sfc_queueserver"));
            Assert.Equal("1", TestDatabase.Scalar("SELECT COUNT(*) FROM sfc_queuelog WHERE messagetext = 'Kørselsinterval blev ændret til 10 sek.'"));
        }

        [Fact]
        public void ChangedInterval_IsLoggedOnceAndAdopted()
        {
            var service = new global::SelroRo.SelroRo();
            TestDatabase.Execute("UPDATE sfc_queueserver SET runintervalseconds = 30");

            ServiceHost.Work(service);
            ServiceHost.Work(service);

            Assert.Equal("1", TestDatabase.Scalar("SELECT COUNT(*) FROM sfc_queuelog WHERE messagetext = 'Kørselsinterval blev ændret til 30 sek.'"));
            Assert.Equal("30", TestDatabase.Scalar("SELECT runintervalseconds FROM sfc_queueserver"));
        }
    }
}
