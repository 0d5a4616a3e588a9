/*
 * Checks one full upload exchange against a local HTTP listener on a free loopback port. A
 * background task accepts a single request, stores its body and query string in locals and answers
 * with a fixed success response. The test meanwhile builds a small inspection form, a group
 * holding a data element with one text and one date item, and sends it through
 * TeltevikService.UploadInspection. It then checks the parsed response, the query string and the
 * XML that was posted.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using SelroRo;
using Teltevik.entities.request;
using Xunit;

namespace SelroRo.Tests
{
    public class UploadExchangeTests
    {
        [Fact]
        public async Task UploadInspection_PostsTheFormAndReturnsTheServersResponse()
        {
            int port = TestPorts.Free();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string received = null;
            string query = null;
            // The task serves exactly one request and writes into received and query, which the
            // asserts read only after the wait below.
            Task server = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    received = reader.ReadToEnd();
                }
                query = context.Request.Url.Query;
                byte[] answer = Encoding.UTF8.GetBytes("<Response><Value type=\"success\">x1</Value></Response>");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            });

            var text = new Text();
            // The date is given day first as 05-03-2024, and the asserts below expect 2024-03-05
            // in both Value and DisplayDate.
            text.Create("site$site_name$7", "Navn", false, false, "Smedens Værksted", 40);
            var date = new Date();
            date.Create("ind_inspec_real$act_date$42", "Dato", false, true, "05-03-2024");
            var data = new DataElement();
            data.Create("d1", "Basis", "", new DataItem[] { text, date }, 1);
            var group = new GroupElement();
            group.Create("g1", "Stamdata", "", new Element[] { data }, 1);
            var main = new Main();
            main.Create("42", "Tilsyn", "Beskrivelse", 1, "2024-03-05", "2024-04-04", "da", true, false, new Element[] { group });

            // The listener is reached only through teltevikServer, which points at the free port;
            // token and protocol come back in the asserted query.
            var conf = new TeltevikConfigurationRepository { baseUrl = "http://#/teltevik", teltevikServer = "127.0.0.1:" + port, token = "tok", protocol = "2" };
            // Of these ids only site_id is expected in the query string.
            var relation = new RelationId { queue_id = "1", insp_seq_no = "42", site_id = "7" };

            System.Exception error;
            Teltevik.entities.response.Response response = new TeltevikService(conf, null).UploadInspection(main, relation, out error);
            // The 10-second delay keeps a missing request from hanging the test; on timeout
            // received and query stay null and the asserts fail.
            await Task.WhenAny(server, Task.Delay(10000));
            listener.Stop();

            Assert.Null(error);
            Assert.Equal("success", response.Value.type);
            Assert.Equal("x1", response.Value.value);
            Assert.Equal("?token=tok&protocol=2&site_id=7", query);
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", received);
            Assert.Contains("<Main ", received);
            Assert.Contains("xmlns=\"PrireVexTeltevik\"", received);
            Assert.Contains("<Element type=\"GroupElement\">", received);
            Assert.Contains("<Element type=\"DataElement\">", received);
            Assert.Contains("<DataItem type=\"Text\">", received);
            // Text values are expected wrapped in CDATA, while dates are expected as plain text.
            Assert.Contains("<Value><![CDATA[Smedens Værksted]]></Value>", received);
            Assert.Contains("<DataItem type=\"Date\">", received);
            Assert.Contains("<Value>2024-03-05</Value>", received);
            Assert.Contains("<DisplayDate>2024-03-05</DisplayDate>", received);
            // The element kinds must appear as plain type attributes, never as xsi:type.
            Assert.DoesNotContain("xsi:type", received);
        }
    }
}
