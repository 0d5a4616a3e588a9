using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace SelroRo.Tests
{
    /// <summary>SelroRo.DownloadInspections through Work(): answers of uploaded forms saved into the database.</summary>
    public class DownloadJobTests
    {
        static readonly byte[] Jpeg = { 0xFF, 0xD8, 0xFF, 0xE0, 0x10, 0x4A, 0x46, 0x49, 0x46 };

        public DownloadJobTests()
        {
            TestDatabase.ResetForJobs();
            TeltevikStandIn.Clear();
        }

        /// <summary>Builds and uploads the inspection as the upload job does, and gives its ext_id.</summary>
        static string Uploaded(string dataFile, string objectId)
        {
            TestDatabase.Execute(TestDatabase.Data(dataFile));
            TestDatabase.Queue(1, "Send", objectId);
            ServiceHost.Work();
            // After the upload pass, commandobjectid reads "insp|site|ext_id", so the third field
            // is the ext_id.
            return TestDatabase.Scalar("SELECT commandobjectid FROM sfc_queueitem").Split('|')[2];
        }

        static string QueueItem()
        {
            // Uploaded queues only item 1, so this reads the state that item is in.
            return TestDatabase.Scalar("SELECT commandaction + '|' + CONVERT(VARCHAR, commandstate) FROM sfc_queueitem WHERE commandsequenceid = 1");
        }

        [Fact]
        public void AggregateAnswers_AreSavedDeletedOnTheServerAndTheItemClosed()
        {
            string extId = Uploaded("aggregate.sql", "42|7");
            TeltevikStandIn.SupplyAnswers(extId, TestDatabase.Data("aggregate-answers.xml"));
            TeltevikStandIn.SupplyFile("42-TANK01-1.jpg", Jpeg);

            ServiceHost.Work();

            Assert.Equal("NOISE01 03,TANK01 02", TestDatabase.Values("SELECT control_item_id + ' ' + status_code FROM ind_inspec_report ORDER BY control_item_id"));
            Assert.Equal("Spild ved påfyldningsstuds", TestDatabase.Scalar("SELECT control_comments FROM ind_inspec_report WHERE control_item_id = 'TANK01'"));
            Assert.Equal("1800.00", TestDatabase.Scalar("SELECT CONVERT(VARCHAR, volume) FROM tank WHERE tank_seq_no = 88"));
            // The apostrophe in the second name shows the value reaches SQL quoted.
            Assert.Equal("Jens Hansen, Ole O'Brien", TestDatabase.Scalar("SELECT participants FROM ind_inspec_real"));
            string note = TestDatabase.Scalar("SELECT control_note FROM ind_inspec_real");
            // The note starts with today's date in dd-MM-yyyy. A pass that crosses midnight would
            // fail this assert.
            Assert.StartsWith("Notesblok " + DateTime.Now.ToString("dd-MM-yyyy") + ":\r\n\r\nDeltagere:\r\nEjer ikke til stede", note);
            Assert.EndsWith("\r\n\r\nEjerens note: tank'en er ny", note);
            // Ordered by media_seq_no, the sound comes first and the picture fetched by URL
            // second.
            Assert.Equal(new[] { "Lyd.ogg", "BilledeFraUrl.jpg" }, TestDatabase.Values("SELECT filename FROM ind_inspec_report_media ORDER BY media_seq_no").Split(','));
            Assert.Equal(Jpeg, TestDatabase.Query("SELECT media FROM ind_inspec_report_media WHERE filename = 'BilledeFraUrl.jpg'").Rows[0][0]);
            Assert.Equal(Convert.FromBase64String("T2dnUwACAAAA"), TestDatabase.Query("SELECT media FROM ind_inspec_report_media WHERE filename = 'Lyd.ogg'").Rows[0][0]);
            // Coordinates are stored with six decimals.
            Assert.Equal("724351.928636|6175804.022255|55.676100|12.568300", TestDatabase.Scalar("SELECT CONVERT(VARCHAR, geo_x_coor) + '|' + CONVERT(VARCHAR, geo_y_coor) + '|' + CONVERT(VARCHAR, geo_latitude) + '|' + CONVERT(VARCHAR, geo_longitude) FROM ind_inspec_report_media WHERE filename = 'BilledeFraUrl.jpg'"));
            // Once the answers are saved, the form is deleted on the server, the item moves to the
            // log as Retrieved with state 3, and the inspection is checked in.
            Assert.False(TeltevikStandIn.HasForm(extId));
            Assert.Equal("Retrieved|3", TestDatabase.Scalar("SELECT commandaction + '|' + CONVERT(VARCHAR, commandstate) FROM sfc_queueitemlog"));
            Assert.Equal("JH|", TestDatabase.Scalar("SELECT act_init + '|' + COALESCE(checked_out_init, '') FROM ind_inspec_real"));
        }

        [Fact]
        public void WaterAnswers_AreSavedIntoTheWaterTables()
        {
            string extId = Uploaded("water.sql", "43|8");
            TeltevikStandIn.SupplyAnswers(extId, TestDatabase.Data("water-answers.xml"));
            TeltevikStandIn.SupplyFile("43-foto-1.jpg", Jpeg);

            ServiceHost.Work();

            Assert.Equal("wcat_filter|Filter|1|Filtrene skal returskylles oftere Returskyl ugentligt,wcat_oxygenation|Iltning/Reaktion|2|", TestDatabase.Values("SELECT table_name + '|' + attr_name + '|' + attr_condition + '|' + COALESCE(attr_comments, '') FROM wcat_inspec_report ORDER BY table_name"));
            // The apostrophe in the manufacturer again checks quoting.
            Assert.Equal("12.50|Dansk Filter's A/S", TestDatabase.Scalar("SELECT CONVERT(VARCHAR, capacity) + '|' + manufacture FROM wcat_filter"));
            Assert.Equal(Convert.FromBase64String("/9j/4AAQSkZJRgABAQA="), TestDatabase.Query("SELECT m.media FROM wcat_inspec_report_media m JOIN wcat_inspec_report r ON r.report_seq_no = m.report_seq_no WHERE r.table_name = 'wcat_filter'").Rows[0][0]);
            // 1000001 follows the key rule asserted in the picture test: SOURCE counter 1 times
            // 1000000, plus table counter 1.
            Assert.Equal(Jpeg, TestDatabase.Query("SELECT media FROM wcat_media WHERE tf_seq_no = 1000001").Rows[0][0]);
            Assert.Equal("724351.928636", TestDatabase.Scalar("SELECT CONVERT(VARCHAR, geo_x_coor) FROM wcat_media"));
            Assert.Equal("Samlet: tilfredsstillende", TestDatabase.Scalar("SELECT comments FROM ind_evaluation WHERE label_code = 'A01'"));
            Assert.Equal("Retrieved|3", TestDatabase.Scalar("SELECT commandaction + '|' + CONVERT(VARCHAR, commandstate) FROM sfc_queueitemlog"));
        }

        [Fact]
        public void AnswersNotThereYet_LeaveTheItemAndTheLogAlone()
        {
            Uploaded("aggregate.sql", "42|7");
            // The upload pass writes to sfc_queuelog. Clearing it lets the assert show that a
            // retrieve with no answers adds nothing.
            TestDatabase.Execute("DELETE FROM sfc_queuelog");

            ServiceHost.Work();

            Assert.Equal("Retrieve|2", QueueItem());
            Assert.Equal("0", TestDatabase.Scalar("SELECT COUNT(*) FROM sfc_queuelog"));
        }

        [Fact]
        public void FailedSave_IsLoggedAndTheItemStaysForTheNextPass()
        {
            string extId = Uploaded("aggregate.sql", "42|7");
            TeltevikStandIn.SupplyAnswers(extId, TestDatabase.Data("aggregate-answers.xml"));
            // With no sites the save fails. The form must then stay on the server so the next pass
            // can retry.
            TestDatabase.Execute("DELETE FROM site");

            ServiceHost.Work();

            Assert.Equal("1", TestDatabase.Values("SELECT commandsequenceid FROM sfc_queuelog WHERE messagetext LIKE 'Tilsyn kunne ikke gemmes i databasen.%'"));
            Assert.Equal("Retrieve|2", QueueItem());
            Assert.True(TeltevikStandIn.HasForm(extId));
        }

        [Fact]
        public void AnswerForAnotherExtId_IsRefused()
        {
            TestDatabase.Execute(TestDatabase.Data("aggregate.sql"));
            // The item is queued straight in state 2 for ext_id x-1, with no upload before it.
            TestDatabase.Queue(1, "Retrieve", "42|7|x-1", 2);
            int port = TestPorts.Free();
            TestDatabase.Execute("UPDATE app_settings SET app_value = '127.0.0.1:" + port + "' WHERE app_key = 'teltevikserver'");
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // GetContext blocks, so the task ends only after the service has made both requests.
            Task server = Task.Run(() =>
            {
                // A server that answers the status of x-1, and then its download with the answers of x-2.
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext context = listener.GetContext();
                    // A download request carries download=true; any other request is taken as the
                    // status query.
                    string value = context.Request.QueryString["download"] == "true" ? "x-2</Value><Checks />" : "true</Value>";
                    byte[] answer = Encoding.UTF8.GetBytes("<Response><Value type=\"success\">" + value + "</Response>");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            });

            ServiceHost.Work();
            listener.Stop();

            Assert.Equal("1", TestDatabase.Values("SELECT commandsequenceid FROM sfc_queuelog WHERE messagetext LIKE 'Tilsyn kunne ikke afhentes.%'"));
            // The answer names x-2, not x-1. It is refused: a failure is logged and the item stays
            // as Retrieve with state 2.
            Assert.Equal("Retrieve|2", QueueItem());
        }

        [Fact]
        public void ThreePicturesByUrl_AreFetchedInOnePassWithoutStalling()
        {
            string extId = Uploaded("aggregate.sql", "42|7");
            // {0} is filled with a file name, so each of the three items points at a different
            // file.
            string picture = "<DataItem type=\"Picture\"><Id>ind_inspec_report_media$Picture$42$TANK01</Id><Value/><URL>http://127.0.0.1:18080/files/{0}</URL></DataItem>";
            var items = new StringBuilder();
            for (int i = 1; i <= 3; i++)
            {
                TeltevikStandIn.SupplyFile("tank-" + i + ".jpg", Jpeg);
                items.Append(string.Format(picture, "tank-" + i + ".jpg"));
            }
            TeltevikStandIn.SupplyAnswers(extId, "<Checks><Check><ElementList><Id>42$TANK01$Checkpoint</Id><Status>approved</Status><DataItemList>" + items + "</DataItemList></ElementList></Check></Checks>");

            // The 60-second bound turns a stall into a failed assert instead of a hung run.
            Assert.True(Task.Run(() => ServiceHost.Work()).Wait(TimeSpan.FromSeconds(60)));

            Assert.Equal("3", TestDatabase.Scalar("SELECT COUNT(*) FROM ind_inspec_report_media WHERE filename = 'BilledeFraUrl.jpg'"));
            // Each key is the SOURCE counter (1) times 1000000 plus the table's counter.
            Assert.Equal("1000001,1000002,1000003", TestDatabase.Values("SELECT CONVERT(VARCHAR, media_seq_no) FROM ind_inspec_report_media ORDER BY media_seq_no"));
        }

        [Fact]
        public void Answers_AreSavedUnderACultureWhoseTimeSeparatorIsNotAColon()
        {
            string extId = Uploaded("aggregate.sql", "42|7");
            TeltevikStandIn.SupplyAnswers(extId, TestDatabase.Data("aggregate-answers.xml"));
            TeltevikStandIn.SupplyFile("42-TANK01-1.jpg", Jpeg);
            // GetCultureInfo returns a read-only culture, so it is cloned before TimeSeparator is
            // changed.
            var culture = (CultureInfo)CultureInfo.GetCultureInfo("da-DK").Clone();
            culture.DateTimeFormat.TimeSeparator = ".";
            CultureInfo before = CultureInfo.CurrentCulture;
            // CurrentCulture applies to this thread, where Work runs. The finally restores it for
            // later tests.
            CultureInfo.CurrentCulture = culture;
            try
            {
                ServiceHost.Work();
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }

            Assert.Equal("Spild ved påfyldningsstuds", TestDatabase.Scalar("SELECT control_comments FROM ind_inspec_report WHERE control_item_id = 'TANK01'"));
            // SQL Server style 105 gives dd-mm-yyyy, the same text as the .NET format.
            Assert.Equal(DateTime.Now.ToString("dd-MM-yyyy"), TestDatabase.Scalar("SELECT CONVERT(VARCHAR(10), changed, 105) FROM ind_inspec_report WHERE control_item_id = 'TANK01'"));
            Assert.Equal("1800.00", TestDatabase.Scalar("SELECT CONVERT(VARCHAR, volume) FROM tank WHERE tank_seq_no = 88"));
            Assert.Equal("Retrieved|3", TestDatabase.Scalar("SELECT commandaction + '|' + CONVERT(VARCHAR, commandstate) FROM sfc_queueitemlog"));
        }
    }
}
