using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace SelroRo.Tests
{
    /// <summary>SelroRo.UploadInspections through Work(): queue items with commandaction 'Send'.</summary>
    public class UploadJobTests
    {
        static readonly XNamespace Form = "PrireVexTeltevik";

        public UploadJobTests()
        {
            TestDatabase.ResetForJobs();
            TeltevikStandIn.Clear();
        }

        /// <summary>The uploaded form of the queue item, after checking that it was marked uploaded with its ext_id.</summary>
        static XElement UploadedForm(int id, string objectId)
        {
            // The object id itself contains pipes, so for "42|7" an uploaded row
            // "Retrieve|42|7|ext|2" splits into item[0] Retrieve, item[1] 42, item[2] 7, item[3]
            // the ext_id and item[4] the state.
            string[] item = TestDatabase.Scalar("SELECT commandaction + '|' + commandobjectid + '|' + CONVERT(VARCHAR, commandstate) FROM sfc_queueitem WHERE commandsequenceid = " + id).Split('|');
            Assert.Equal("Retrieve|" + objectId, item[0] + "|" + item[1] + "|" + item[2]);
            Assert.Equal("2", item[4]);
            // The ext_id from the rewritten queue item selects which stored upload to return.
            return TeltevikStandIn.Form(item[3]).Root;
        }

        static string[] Labels(XElement parent, string type)
        {
            // Only direct children of the top ElementList are counted, never nested elements, and
            // their labels come back in document order.
            return parent.Element(Form + "ElementList").Elements(Form + "Element").Where(e => (string)e.Attribute("type") == type).Select(e => (string)e.Element(Form + "Label")).ToArray();
        }

        static XElement Element(XElement form, string label)
        {
            // Searches the whole tree and takes the first element with the label; First throws if
            // none matches.
            return form.Descendants(Form + "Element").First(e => (string)e.Element(Form + "Label") == label);
        }

        [Fact]
        public void StandardAggregateInspection_IsSentWithAGroupPerSystemTypeAndOnlyOnce()
        {
            TestDatabase.Execute(TestDatabase.Data("aggregate.sql"));
            // The queue id 1 is the commandsequenceid that UploadedForm later looks up.
            TestDatabase.Queue(1, "Send", "42|7");

            ServiceHost.Work();
            // The second run must not resend, because after the first the item is a Retrieve;
            // FormCount below checks that exactly one form arrived.
            ServiceHost.Work();

            XElement form = UploadedForm(1, "42|7");
            Assert.Equal(Form + "Main", form.Name);
            Assert.Equal("Tilsyn af Smedens Værksted - Basistilsyn (Basis) (Værksteder)", (string)form.Element(Form + "Label"));
            Assert.Equal(new[] { "Tilsyn" }, Labels(form, "DataElement"));
            Assert.Equal(new[] { "Basisoplysninger", "Olie- og kemikalietanke", "Støj" }, Labels(form, "GroupElement"));
            Assert.Contains(form.Descendants(Form + "Value"), v => v.Value == "Smedens Værksted");
            Assert.Contains(form.Descendants(Form + "Label"), l => l.Value == "Kontrolpunkt: Tankens tilstand");
            Assert.Equal(1, TeltevikStandIn.FormCount());
        }

        [Fact]
        public void AgricultureInspection_InsertsTheStorageAutoRecordsAndSendsEachEvaluationQuestionOnce()
        {
            TestDatabase.Execute(TestDatabase.Data("agriculture.sql"));
            TestDatabase.Queue(1, "Send", "44|9");

            ServiceHost.Work();

            // The job must have inserted the storage rows with 1000001 as their generated number.
            Assert.Equal("1000001", TestDatabase.Scalar("SELECT general_seq_no FROM agr_storage_tank_general WHERE storage_seq_no = 600"));
            Assert.Equal("1000001", TestDatabase.Scalar("SELECT lay_out_seq_no FROM agr_storage_site_lay_out WHERE storage_seq_no = 601"));
            XElement form = UploadedForm(1, "44|9");
            // Assert.Single with a predicate requires exactly one matching Id, so a duplicated
            // evaluation question fails.
            Assert.Single(Element(form, "Generelt - Samlet vurdering").Descendants(Form + "Id"), id => id.Value == "ind_evaluation$comments$9$L01$agr");
            Assert.Contains(Element(form, "Dyrehold - Registreret produktion").Descendants(Form + "Id"), id => id.Value == "note$Dyrehold - Registreret produktion");
            // Exactly one child element is allowed under this section, with this Id.
            Assert.Equal(new[] { "t02r01 710" }, Element(form, "Dyrehold - Tilladt produktion").Element(Form + "ElementList").Elements(Form + "Element").Select(e => (string)e.Element(Form + "Id")));

            // Sent again, the site's evaluation rows already exist.
            TestDatabase.Queue(2, "Send", "44|9");
            ServiceHost.Work();

            // Even with the evaluation rows already present, only one ind_evaluation Id may
            // appear.
            Assert.Single(Element(UploadedForm(2, "44|9"), "Generelt - Samlet vurdering").Descendants(Form + "Id"), id => id.Value.StartsWith("ind_evaluation$"));
        }

        [Fact]
        public void ControlOnlyInspection_HoldsOnlyTheControlElements()
        {
            TestDatabase.Execute(TestDatabase.Data("aggregate.sql"));
            // Every inspection row is switched to 'ctrl' mode, after which only data elements are
            // expected and no groups.
            TestDatabase.Execute("UPDATE ind_inspec_real SET terminal_inspec_mode = 'ctrl'");
            TestDatabase.Queue(1, "Send", "42|7");

            ServiceHost.Work();

            XElement form = UploadedForm(1, "42|7");
            Assert.Equal(new[] { "Tilsyn", "Kontrolpunkt: Tankens tilstand", "Kontrolpunkt: Støjkilder" }, Labels(form, "DataElement"));
            Assert.Empty(Labels(form, "GroupElement"));
        }

        [Fact]
        public void WaterInspection_InsertsTheAutoRecordsAndSendsTheWaterSections()
        {
            TestDatabase.Execute(TestDatabase.Data("water.sql"));
            TestDatabase.Queue(1, "Send", "43|8");

            ServiceHost.Work();

            Assert.Equal("1000001", TestDatabase.Scalar("SELECT tf_seq_no FROM wcat_treatment_facility WHERE site_seq_no = 8"));
            Assert.Equal("1000001", TestDatabase.Scalar("SELECT tf_seq_no FROM wcat_filter"));
            XElement form = UploadedForm(1, "43|8");
            // Group and data labels are pooled, so each section only has to exist at the top
            // level; neither order nor kind is checked.
            string[] sections = Labels(form, "GroupElement").Concat(Labels(form, "DataElement")).ToArray();
            foreach (string section in new[] { "Tilsyn", "Basisoplysninger", "Beredskab/Egenkontrol og prøvetagningssteder", "Bygning (behandlingsanlæg)", "Filtre og iltning/reaktion", "Skyllevand og skyllepumper", "Samlet vurdering" })
                Assert.Contains(section, sections);
        }

        [Fact]
        public void WaterInspection_NumbersOxygenationAfterTheFiltersAndShowsStoredValuesAsTheyAre()
        {
            TestDatabase.Execute(TestDatabase.Data("water.sql"));
            // The extra tower stores ventilation as '0', which the asserts below expect to appear
            // as "Default: Nej".
            TestDatabase.Execute("INSERT INTO wcat_water_tower (tower_seq_no, site_seq_no, element_no, ventilation, overflow) VALUES (501, 8, 'VT1', '0', '1')");
            TestDatabase.Queue(1, "Send", "43|8");

            ServiceHost.Work();

            XElement form = UploadedForm(1, "43|8");
            // The filter is expected as display order 1 and oxygenation as 2, after it.
            Assert.Equal("1", (string)Element(form, "Filter nr. auto").Element(Form + "DisplayOrder"));
            Assert.Equal("2", (string)Element(form, "Iltning/Reaktion nr. auto").Element(Form + "DisplayOrder"));
            XElement expiry = form.Descendants(Form + "DataItem").First(d => (string)d.Element(Form + "Label") == "Udløbsdato (indvindingstilladelse)");
            // Both flags are joined into one string so a single assert covers ReadOnly true and
            // Mandatory false.
            Assert.Equal("true|false", (string)expiry.Element(Form + "ReadOnly") + "|" + (string)expiry.Element(Form + "Mandatory"));
            XElement ventilation = form.Descendants(Form + "Element").First(e => ((string)e.Element(Form + "Id")).StartsWith("wcat_inspec_report$attr_condition$") && ((string)e.Element(Form + "Id")).Contains("$wcat_water_tower$ventilation$"));
            Assert.Equal("Default: Nej", (string)ventilation.Element(Form + "Description"));
        }

        [Fact]
        public void InspectionThatCannotBeBuilt_IsLoggedAndMarkedFailed()
        {
            TestDatabase.Execute(TestDatabase.Data("aggregate.sql"));
            // Without site rows the form cannot be built, so the job must log it, move the item to
            // the item log and send nothing.
            TestDatabase.Execute("DELETE FROM site");
            TestDatabase.Queue(1, "Send", "42|7");

            ServiceHost.Work();

            Assert.Equal("1", TestDatabase.Values("SELECT commandsequenceid FROM sfc_queuelog WHERE messagetext LIKE 'Tilsyn kunne ikke genereres.%'"));
            // The item must appear in sfc_queueitemlog as action Failed with state 4.
            Assert.Equal("Failed 4", TestDatabase.Scalar("SELECT commandaction + ' ' + CONVERT(VARCHAR, commandstate) FROM sfc_queueitemlog WHERE commandsequenceid = 1"));
            Assert.Equal(0, TeltevikStandIn.FormCount());
        }

        [Fact]
        public void ErrorAnswerFromTheServer_IsLoggedWithItsMessageAndTheItemStaysQueued()
        {
            TestDatabase.Execute(TestDatabase.Data("aggregate.sql"));
            TestDatabase.Execute("UPDATE app_settings SET app_value = 'wrong-token' WHERE app_key = 'token'");
            TestDatabase.Queue(1, "Send", "42|7");
            var events = new ServiceEvents();

            ServiceHost.Work();

            // ext_id is empty in the message because no upload succeeded.
            string expected = "Tilsyn kunne ikke afsendes. queue_id = 1, insp_seq_no = 42, site_id = 7, ext_id = . Teltevik fejlmeddelelse: Invalid or missing token";
            Assert.Equal(expected, TestDatabase.Scalar("SELECT messagetext FROM sfc_queuelog WHERE commandsequenceid = 1"));
            Assert.Contains(events.New(), e => e.EntryType == EventLogEntryType.Error && e.Message == expected);
            // The item must stay a 'Send' for the same object, still in state 1.
            Assert.Equal("Send|42|7|1", TestDatabase.Scalar("SELECT commandaction + '|' + commandobjectid + '|' + CONVERT(VARCHAR, commandstate) FROM sfc_queueitem"));
        }
    }
}
