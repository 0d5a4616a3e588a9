using Xunit;

namespace SelroRo.Tests
{
    /// <summary>SelroRo.DeleteInspections through Work(): queue items with commandaction 'Delete'.</summary>
    public class DeleteJobTests
    {
        public DeleteJobTests()
        {
            TestDatabase.ResetForJobs();
        }

        /// <summary>
        /// Each deletion needs a row checked out by JH at site 7, so that the check-in can be seen
        /// afterwards.
        /// </summary>
        static void QueueDelete(int id, int insp, string objectId)
        {
            TestDatabase.Execute("INSERT INTO ind_inspec_real (insp_seq_no, site_seq_no, checked_out_init) VALUES (" + insp + ", 7, 'JH')");
            TestDatabase.Queue(id, "Delete", objectId);
        }

        [Fact]
        public void QueuedDeletions_AreRemovedOnTheServerMarkedDeletedAndCheckedIn()
        {
            string extId = TeltevikStandIn.Upload();
            QueueDelete(1, 41, "41|7|" + extId);
            QueueDelete(2, 42, "42|7");
            QueueDelete(3, 43, "43|7|not-on-server");

            ServiceHost.Work();

            Assert.False(TeltevikStandIn.HasForm(extId));
            // Only item 3 logs a failed server delete. Item 2 has no ext_id and logs nothing.
            Assert.Equal("3", TestDatabase.Values("SELECT commandsequenceid FROM sfc_queuelog WHERE messagetext LIKE 'Tilsyn kunne ikke slettes på Teltevik server.%'"));
            // All three end as Deleted with state 3, including item 3 whose server delete failed.
            Assert.Equal("1 Deleted 3,2 Deleted 3,3 Deleted 3", TestDatabase.Values("SELECT CONVERT(VARCHAR, commandsequenceid) + ' ' + commandaction + ' ' + CONVERT(VARCHAR, commandstate) FROM sfc_queueitemlog ORDER BY commandsequenceid"));
            Assert.Equal("0", TestDatabase.Scalar("SELECT COUNT(*) FROM sfc_queueitem"));
            // Every row is checked in: JH is in act_init and checked_out_init is empty.
            Assert.Equal("JH|,JH|,JH|", TestDatabase.Values("SELECT act_init + '|' + COALESCE(checked_out_init, '') FROM ind_inspec_real ORDER BY insp_seq_no"));
        }
    }
}
