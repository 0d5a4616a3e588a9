/*
 * Builds inspection form structures for two sections of the Database partial class from tables in
 * an inspection DataSet. The other-technique builder reads the first row of "OtherTechnique1" into
 * three fixed DataElement sections. It then appends one DataElement per "WaterGauge1" row, with
 * options taken from a literal list and from "WaterGauge1_MeasuringMethod_List". The
 * service-reservoir builder turns each "ServiceReservoir1" row into a GroupElement holding eleven
 * DataElement sections. Each section is a DataItem array filled through Create calls: row columns
 * become initial values, and field ids are either "table$column$" plus the row's first column or
 * come from the Create*Id helpers. Both methods number their entries from 1 in build order and
 * return them through an Element[] return type.
 */
using System;
using System.Data;
using Teltevik.entities.request;

namespace SelroRo
{
    public partial class Database
    {
        /// <summary>
        /// Builds three fixed sections from the first "OtherTechnique1" row, followed by one
        /// element per "WaterGauge1" row. Both tables must be present, because the DataSet's table
        /// indexer by name gives null for a missing table and the Rows access would then throw.
        /// Neither ref parameter is reassigned here. The single stdCommentsList array goes to every
        /// standard comment select, and geolocationEnabled is passed only to Picture items.
        /// </summary>
        private Element[] CreateElementList_OtherTechnique(ref DataSet inspectionDataSet, bool geolocationEnabled, ref KeyValuePair[] stdCommentsList)
        {
            DataTable dt1 = inspectionDataSet.Tables["OtherTechnique1"];
            // dt2 is read before the empty check, so "WaterGauge1" is required even when the
            // method then returns early.
            DataTable dt2 = inspectionDataSet.Tables["WaterGauge1"];
            Int32 dt2rows = dt2.Rows.Count;
            // With no other-technique row the method returns at once, so no water gauge elements
            // are produced either, whatever "WaterGauge1" holds. The empty DataElement[] fits the
            // Element[] return type through array covariance.
            if (dt1.Rows.Count == 0)
            {
                return new DataElement[0];
            }
            // Only the first row is read; any further rows are ignored. Column 0 is the key
            // appended to every field id, columns 1 to 4 are the initial values of the four
            // selects, and column 5 is the remark text. For a key of 42 the first select's id is
            // "wcat_other_technique$other_compressors$42".
            object[] rowValues = dt1.Rows[0].ItemArray;
            // The position of each item in this array fixes both its place in the section and the
            // cast used below. If an item is inserted without shifting the later indexes, an
            // as-cast yields null and its Create call throws NullReferenceException. Four selects
            // and a remark come from the row; the standard comment, comment, picture and audio
            // items that follow start empty.
            DataItem[] otherTechniqueGroup =
            {
                new SingleSelect(), new SingleSelect(), new SingleSelect(), new SingleSelect(),
                new Text(), new SingleSelect(), new Text(), new Picture(), new Audio()
            };
            (otherTechniqueGroup[0] as SingleSelect)
                .Create("wcat_other_technique$other_compressors$" + rowValues[0],
                    "Øvrige kompressore",
                    false, CreateAnswerKeyValuePairList(), rowValues[1].ToString());
            (otherTechniqueGroup[1] as SingleSelect)
                .Create("wcat_other_technique$sro_plants$" + rowValues[0],
                    "SRO-anlæg",
                    false, CreateAnswerKeyValuePairList(), rowValues[2].ToString());
            (otherTechniqueGroup[2] as SingleSelect)
                .Create("wcat_other_technique$dehumidifiers$" + rowValues[0],
                    "Affugtningsanlæg",
                    false, CreateAnswerKeyValuePairList(), rowValues[3].ToString());
            (otherTechniqueGroup[3] as SingleSelect)
                .Create("wcat_other_technique$other$" + rowValues[0],
                    "Andet (fx online måling)",
                    false, CreateAnswerKeyValuePairList(), rowValues[4].ToString());
            (otherTechniqueGroup[4] as Text)
                .Create("wcat_other_technique$comments$" + rowValues[0],
                    "Bemærkning",
                    false, false, rowValues[5].ToString(), 5000);
            (otherTechniqueGroup[5] as SingleSelect)
                .Create(CreateStdCommentId(rowValues[0].ToString(), "wcat_other_technique", "",
                    "Øvrig teknik"), "Std. tilsynskommentar", false, stdCommentsList, "");
            (otherTechniqueGroup[6] as Text)
                .Create(CreateCommentId(rowValues[0].ToString(), "wcat_other_technique", "",
                    "Øvrig teknik"), "Tilsynskommentar", false, false, "", 5000);
            (otherTechniqueGroup[7] as Picture)
                .Create(CreatePictureId(rowValues[0].ToString(), "wcat_other_technique", "",
                    "Øvrig teknik"), "Billede", false, "", new byte[0],
                    geolocationEnabled);
            (otherTechniqueGroup[8] as Audio)
                .Create(CreateAudioId(rowValues[0].ToString(), "wcat_other_technique", "", "Øvrig teknik"),
                    "Lyd", false, "", new byte[0], false);
            // This section and the next hold no row data: each is a standard comment select, a
            // free comment, a picture and an audio item. Their ids come from the Create*Id
            // helpers, called with the row key, the table tag, an empty sub-key and the section
            // title. Because the title is the only argument that differs between sections, it must
            // be spelled identically in every helper call and in the matching CreateConditionId
            // call.
            DataItem[] tilbagelobsGroup =
            {
                new SingleSelect(), new Text(), new Picture(), new Audio()
            };
            (tilbagelobsGroup[0] as SingleSelect)
                .Create(CreateStdCommentId(rowValues[0].ToString(), "wcat_other_technique", "",
                    "Tilbageløbsventiler og styreorganer"), "Std. tilsynskommentar", false,
                    stdCommentsList, "");
            (tilbagelobsGroup[1] as Text)
                .Create(CreateCommentId(rowValues[0].ToString(), "wcat_other_technique", "",
                    "Tilbageløbsventiler og styreorganer"), "Tilsynskommentar", false, false, "", 5000);
            (tilbagelobsGroup[2] as Picture)
                .Create(
                    CreatePictureId(rowValues[0].ToString(), "wcat_other_technique", "",
                        "Tilbageløbsventiler og styreorganer"), "Billede", false, "",
                    new byte[0],
                    geolocationEnabled);
            (tilbagelobsGroup[3] as Audio)
                .Create(
                    CreateAudioId(rowValues[0].ToString(), "wcat_other_technique", "",
                        "Tilbageløbsventiler og styreorganer"),
                    "Lyd", false, "", new byte[0], false);
            // Same four-item layout as the previous section, told apart only by the title "Synlige
            // rør" passed to each helper.
            DataItem[] synligeGroup =
            {
                new SingleSelect(), new Text(), new Picture(), new Audio()
            };
            (synligeGroup[0] as SingleSelect)
                .Create(CreateStdCommentId(rowValues[0].ToString(), "wcat_other_technique", "",
                    "Synlige rør"), "Std. tilsynskommentar", false, stdCommentsList, "");
            (synligeGroup[1] as Text)
                .Create(
                    CreateCommentId(rowValues[0].ToString(), "wcat_other_technique", "",
                        "Synlige rør"),
                    "Tilsynskommentar",
                    false, false, "", 5000);
            (synligeGroup[2] as Picture)
                .Create(
                    CreatePictureId(rowValues[0].ToString(), "wcat_other_technique", "",
                        "Synlige rør"), "Billede", false, "", new byte[0],
                    geolocationEnabled);
            (synligeGroup[3] as Audio)
                .Create(
                    CreateAudioId(rowValues[0].ToString(), "wcat_other_technique", "", "Synlige rør"),
                    "Lyd", false, "", new byte[0], false);
            // objectCount is the number of fixed sections. Water gauge elements are stored after
            // them, so this value is both their array offset and the base of their order numbers.
            int objectCount = 3;
            // Sized for the fixed sections plus one slot per gauge row, e.g. 3 + 2 = 5 for two
            // gauges. Only the first three slots are filled here; the loop below fills the rest.
            DataElement[] elements = new DataElement[objectCount + dt2rows];
            for (int i = 0; i < objectCount; i++)
            {
                // The fixed slots are instantiated before Create is called on them; the gauge
                // slots are instantiated inside the loop instead.
                elements[i] = new DataElement();
            }
            // The last argument is the order number: 1 to 3 for the fixed sections, continued by
            // the gauges as objectCount + i + 1. The third argument is empty for these sections,
            // whereas gauge elements put a label there.
            elements[0].Create(
                CreateConditionId(rowValues[0].ToString(), "wcat_other_technique", "", "Øvrig teknik"),
                "Øvrig teknik", "", otherTechniqueGroup, 1);
            elements[1].Create(
                CreateConditionId(rowValues[0].ToString(), "wcat_other_technique", "",
                    "Tilbageløbsventiler og styreorganer"), "Tilbageløbsventiler og styreorganer", "",
                tilbagelobsGroup, 2);
            elements[2].Create(
                CreateConditionId(rowValues[0].ToString(), "wcat_other_technique", "", "Synlige rør"),
                "Synlige rør", "", synligeGroup, 3);
            // Runs once per "WaterGauge1" row, in table order. Everything inside is rebuilt on
            // each pass, including both option lists, so no two gauges share a list or item
            // instance.
            for (int i = 0; i < dt2rows; i++)
            {
                // Six water type options, each with a one-letter key, a display text and a 1-based
                // rank from 1 to 6.
                KeyValuePair[] waterTypeList = new KeyValuePair[]
                {
                    new KeyValuePair(), new KeyValuePair(), new KeyValuePair(), new KeyValuePair(),
                    new KeyValuePair(), new KeyValuePair()
                };
                (waterTypeList[0]).Create("r", "Råvand", 1);
                (waterTypeList[1]).Create("f", "Skyllevand", 2);
                (waterTypeList[2]).Create("d", "Afgang vandværk", 3);
                (waterTypeList[3]).Create("i", "Import", 4);
                (waterTypeList[4]).Create("k", "Eksport", 5);
                (waterTypeList[5]).Create("p", "Andet", 6);
                // Measuring method options come from a lookup table rather than from literals. The
                // table is read again for every gauge row and gives the same contents each time.
                // It must exist, and if it has no rows the method select receives an empty list.
                DataTable dt3 = inspectionDataSet.Tables["WaterGauge1_MeasuringMethod_List"];
                Int32 dt3rows = dt3.Rows.Count;
                // Column 0 of each lookup row becomes the option key and column 1 its text. The
                // rank is the row position plus one, so the third lookup row gets rank 3.
                KeyValuePair[] measuringMethodList = new KeyValuePair[dt3rows];
                for (int j = 0; j < dt3rows; j++)
                {
                    object[] measureRowValues = dt3.Rows[j].ItemArray;
                    measuringMethodList[j] = new KeyValuePair();
                    measuringMethodList[j].Create(measureRowValues[0].ToString(), measureRowValues[1].ToString(),
                        j + 1);
                }

                // From here on rowValues holds the gauge row, not the other-technique row. The
                // fixed sections were completed before this point, so their ids are unaffected.
                // Gauge columns: 0 key, 1 gauge number for the title, 2 water type, 3 measuring
                // method, 4 remark.
                rowValues = dt2.Rows[i].ItemArray;
                // Three row-backed fields (type, method, remark) come first. They are followed by
                // the standard comment, comment, picture and audio items, whose id helpers get the
                // "wcat_water_gauge" tag and the title "Vandmåler".
                DataItem[] waterGaugeGroup = {new SingleSelect(), new SingleSelect(), new Text(), new SingleSelect(), new Text(), new Picture(), new Audio()};
                (waterGaugeGroup[0] as SingleSelect)
                    .Create("wcat_water_gauge$water_type$" + rowValues[0],
                        "Type",
                        false, waterTypeList, rowValues[2].ToString());
                (waterGaugeGroup[1] as SingleSelect)
                    .Create("wcat_water_gauge$measuring_method$" + rowValues[0],
                        "Målemetode",
                        false, measuringMethodList, rowValues[3].ToString());
                (waterGaugeGroup[2] as Text)
                    .Create("wcat_water_gauge$comments$" + rowValues[0],
                        "Bemærkning",
                        false, false, rowValues[4].ToString(), 5000);
                (waterGaugeGroup[3] as SingleSelect)
                    .Create(CreateStdCommentId(rowValues[0].ToString(), "wcat_water_gauge", "",
                        "Vandmåler"), "Std. tilsynskommentar", false, stdCommentsList, "");
                (waterGaugeGroup[4] as Text)
                    .Create(
                        CreateCommentId(rowValues[0].ToString(), "wcat_water_gauge", "",
                            "Vandmåler"),
                        "Tilsynskommentar",
                        false, false, "", 5000);
                (waterGaugeGroup[5] as Picture)
                    .Create(CreatePictureId(rowValues[0].ToString(), "wcat_water_gauge", "", "Vandmåler"),
                        "Billede", false, "", new byte[0], geolocationEnabled);
                (waterGaugeGroup[6] as Audio)
                    .Create(
                        CreateAudioId(rowValues[0].ToString(), "wcat_water_gauge", "", "Vandmåler"),
                        "Lyd",
                        false, "", new byte[0], false);
                // Gauge elements land after the fixed ones: with i = 0 the element goes to index 3
                // and gets order 4; with i = 1 it goes to index 4 with order 5.
                elements[objectCount + i] = new DataElement();
                // The title joins "Vandmåler nr. " with column 1, e.g. "Vandmåler nr. 7". The
                // label is CreateLabel("t") followed by what GetSelectedValue reads from
                // waterTypeList after the Type select has been created with that same list.
                elements[objectCount + i].Create(
                    CreateConditionId(rowValues[0].ToString(), "wcat_water_gauge", "", "Vandmåler"),
                    "Vandmåler nr. " +
                    rowValues[1],
                    CreateLabel("t") + GetSelectedValue(waterTypeList), waterGaugeGroup,
                    objectCount + i + 1);
            }

            // Once a first row exists, the result holds 3 + the number of gauge rows, with order
            // numbers running from 1 upward.
            return elements;
        }

        /// <summary>
        /// Builds one GroupElement per "ServiceReservoir1" row, each wrapping eleven DataElement
        /// sections in a fixed order; an empty table gives an empty array. Every row needs at least
        /// 19 columns, because indexes up to 18 are read and ItemArray indexing throws
        /// IndexOutOfRangeException beyond its length.
        /// </summary>
        private Element[] CreateElementList_ServiceReservoir(ref DataSet inspectionDataSet, bool geolocationEnabled,
            ref KeyValuePair[] stdCommentsList)
        {
            // Used as the id of every Inspektion section and every reservoir group instead of an
            // id built from the row key, so all of these carry the same id in the result.
            const string NOT_UPDATE = "doNotUpdate";
            DataTable dt1 = inspectionDataSet.Tables["ServiceReservoir1"];
            Int32 dt1rows = dt1.Rows.Count;
            // One slot per reservoir row, filled at the end of each loop pass.
            GroupElement[] groups = new GroupElement[dt1rows];
            for (int i = 0; i < dt1rows; i++)
            {
                // Columns: 0 key in every id, 1 reservoir number for the group title, 2 and 3
                // established and changed dates, 4 volume, 5 material, 6 ventilation, 7 overflow,
                // 8 remark, 9 and 10 high and low level alarms, 11 terrain placement, 12 enclosed,
                // 13 nearby planting, 14 fire hydrant, 15 and 16 last inspection date and
                // inspector, 17 trespass alarm, 18 last inspection remark.
                object[] rowValues = dt1.Rows[i].ItemArray;
                // Five terrain placement options with one-letter keys and ranks 1 to 5, rebuilt
                // for each row.
                KeyValuePair[] locationList = new KeyValuePair[]
                {
                    new KeyValuePair(), new KeyValuePair(), new KeyValuePair(), new KeyValuePair(),
                    new KeyValuePair()
                };
                (locationList[0]).Create("a", "Over terræn", 1);
                (locationList[1]).Create("b", "Under terræn", 2);
                (locationList[2]).Create("p", "Delvis under terræn", 3);
                (locationList[3]).Create("u", "Under vandværksbygning", 4);
                (locationList[4]).Create("w", "Delvis under vandværksbygning", 5);
                // The general section holds the reservoir's own data: two dates, a volume, a
                // material text, two selects and a remark, followed by the comment and media items
                // titled "Generelt". Each date gets the literal strings "3000-01-01" and
                // "1800-01-01" before its row value, and the volume gets "100000" and "0". Item
                // order does not follow column order; for example, the terrain select reads column
                // 11 and the fire hydrant select reads column 14.
                DataItem[] serviceReservoirGroup = new DataItem[]
                {
                    new Date(), new Date(), new Number(), new Text(),
                    new SingleSelect(), new SingleSelect(), new Text(),
                    new SingleSelect(), new Text(), new Picture(), new Audio()
                };
                (serviceReservoirGroup[0] as Date)
                    .Create("wcat_service_reservoir$established_date$" + rowValues[0],
                        "Etableret",
                        false, false, "3000-01-01", "1800-01-01", rowValues[2].ToString());
                (serviceReservoirGroup[1] as Date)
                    .Create("wcat_service_reservoir$changed_date$" + rowValues[0],
                        "Ændret",
                        false, false, "3000-01-01", "1800-01-01", rowValues[3].ToString());
                (serviceReservoirGroup[2] as Number)
                    .Create("wcat_service_reservoir$volume$" + rowValues[0],
                        "Volumen",
                        false, false, "100000", "0", rowValues[4].ToString(), 2, "m³");
                (serviceReservoirGroup[3] as Text)
                    .Create("wcat_service_reservoir$type$" + rowValues[0],
                        "Materiale/opbygning",
                        false, false, rowValues[5].ToString(), 100);
                (serviceReservoirGroup[4] as SingleSelect)
                    .Create("wcat_service_reservoir$terrain_level$" + rowValues[0],
                        "Placering i forhold til terræn",
                        false, locationList, rowValues[11].ToString());
                (serviceReservoirGroup[5] as SingleSelect)
                    .Create("wcat_service_reservoir$fire_hydrant$" + rowValues[0],
                        "Brandhane",
                        false, CreateAnswerKeyValuePairList(), rowValues[14].ToString());
                (serviceReservoirGroup[6] as Text)
                    .Create("wcat_service_reservoir$comments$" + rowValues[0],
                        "Bemærkning",
                        false, false, rowValues[8].ToString(), 5000);
                (serviceReservoirGroup[7] as SingleSelect)
                    .Create(
                        CreateStdCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Generelt"),
                        "Std. tilsynskommentar", false, stdCommentsList, "");
                (serviceReservoirGroup[8] as Text)
                    .Create(CreateCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Generelt"),
                        "Tilsynskommentar",
                        false, false, "", 5000);
                (serviceReservoirGroup[9] as Picture)
                    .Create(CreatePictureId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Generelt"),
                        "Billede", false, "", new byte[0], geolocationEnabled);
                (serviceReservoirGroup[10] as Audio)
                    .Create(
                        CreateAudioId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Generelt"),
                        "Lyd",
                        false, "", new byte[0], false);
                // The surroundings section has two selects, each given its own
                // CreateAnswerKeyValuePairList result, with initial values from columns 12 and 13.
                // They are followed by the comment and media items titled "Udenomsareal".
                DataItem[] udenomsGroup =
                    {new SingleSelect(), new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio()};
                (udenomsGroup[0] as SingleSelect)
                    .Create("wcat_service_reservoir$enclosed$" + rowValues[0],
                        "Indhegnet",
                        false, CreateAnswerKeyValuePairList(), rowValues[12].ToString());
                (udenomsGroup[1] as SingleSelect)
                    .Create("wcat_service_reservoir$planting_nearby$" + rowValues[0],
                        "Tætliggende beplantning",
                        false, CreateAnswerKeyValuePairList(), rowValues[13].ToString());
                (udenomsGroup[2] as SingleSelect)
                    .Create(CreateStdCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                        "Udenomsareal"), "Std. tilsynskommentar", false, stdCommentsList, "");
                (udenomsGroup[3] as Text)
                    .Create(
                        CreateCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Udenomsareal"),
                        "Tilsynskommentar",
                        false, false, "", 5000);
                (udenomsGroup[4] as Picture)
                    .Create(
                        CreatePictureId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Udenomsareal"),
                        "Billede", false, "", new byte[0], geolocationEnabled);
                (udenomsGroup[5] as Audio)
                    .Create(
                        CreateAudioId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Udenomsareal"),
                        "Lyd",
                        false, "", new byte[0], false);
                // Here the answer select's id comes from CreateAnswerId rather than a
                // "table$column$" string, and its initial value is the literal "1", not a row
                // column. The lock, lid and leak checks further down follow the same pattern.
                DataItem[] renholdtGroup =
                    {new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio()};
                (renholdtGroup[0] as SingleSelect)
                    .Create(CreateAnswerId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Renholdt og ryddeligt"),
                        "Renholdt og ryddeligt",
                        false, CreateAnswerKeyValuePairList(), "1");
                (renholdtGroup[1] as SingleSelect)
                    .Create(
                        CreateStdCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Renholdt og ryddeligt"),
                        "Std. tilsynskommentar", false, stdCommentsList, "");
                (renholdtGroup[2] as Text)
                    .Create(
                        CreateCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Renholdt og ryddeligt"),
                        "Tilsynskommentar",
                        false, false, "", 5000);
                (renholdtGroup[3] as Picture)
                    .Create(CreatePictureId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Renholdt og ryddeligt"),
                        "Billede", false, "", new byte[0], geolocationEnabled);
                (renholdtGroup[4] as Audio)
                    .Create(CreateAudioId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Renholdt og ryddeligt"),
                        "Lyd",
                        false, "", new byte[0], false);
                // High and low water level alarms read columns 9 and 10, while the trespass alarm
                // reads column 17, out of sequence with the other two.
                DataItem[] alarmerGroup = new DataItem[]
                {
                    new SingleSelect(), new SingleSelect(), new SingleSelect(), new SingleSelect(),
                    new Text(), new Picture(), new Audio()
                };
                (alarmerGroup[0] as SingleSelect)
                    .Create("wcat_service_reservoir$alarm_w_level_high$" + rowValues[0],
                        "Alarm - høj vandstand",
                        false, CreateAnswerKeyValuePairList(), rowValues[9].ToString());
                (alarmerGroup[1] as SingleSelect)
                    .Create("wcat_service_reservoir$alarm_w_level_low$" + rowValues[0],
                        "Alarm - lav vandstand",
                        false, CreateAnswerKeyValuePairList(), rowValues[10].ToString());
                (alarmerGroup[2] as SingleSelect)
                    .Create("wcat_service_reservoir$alarm_trespass$" + rowValues[0],
                        "Alarm - indbrud",
                        false, CreateAnswerKeyValuePairList(), rowValues[17].ToString());
                (alarmerGroup[3] as SingleSelect)
                    .Create(CreateStdCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Alarmer"),
                        "Std. tilsynskommentar", false, stdCommentsList, "");
                (alarmerGroup[4] as Text)
                    .Create(
                        CreateCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Alarmer"),
                        "Tilsynskommentar",
                        false, false, "", 5000);
                (alarmerGroup[5] as Picture)
                    .Create(CreatePictureId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Alarmer"),
                        "Billede", false, "", new byte[0], geolocationEnabled);
                (alarmerGroup[6] as Audio)
                    .Create(
                        CreateAudioId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Alarmer"),
                        "Lyd",
                        false, "", new byte[0], false);
                // Ventilation and the overflow section after it are the only sections whose id
                // helpers get a non-empty sub-key ("ventilation" and "overflow"). The same sub-key
                // is passed to their CreateConditionId calls below, and the two must be changed
                // together.
                DataItem[] ventilationGroup = new DataItem[]
                {
                    new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio()
                };
                (ventilationGroup[0] as SingleSelect)
                    .Create("wcat_service_reservoir$ventilation$" + rowValues[0],
                        "Ventilation",
                        false, CreateAnswerKeyValuePairList(), rowValues[6].ToString());
                (ventilationGroup[1] as SingleSelect)
                    .Create(CreateStdCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "ventilation",
                        "Ventilation"), "Std. tilsynskommentar", false, stdCommentsList, "");
                (ventilationGroup[2] as Text)
                    .Create(
                        CreateCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "ventilation",
                            "Ventilation"),
                        "Tilsynskommentar",
                        false, false, "", 5000);
                (ventilationGroup[3] as Picture)
                    .Create(
                        CreatePictureId(rowValues[0].ToString(), "wcat_service_reservoir", "ventilation",
                            "Ventilation"),
                        "Billede", false, "", new byte[0], geolocationEnabled);
                (ventilationGroup[4] as Audio)
                    .Create(
                        CreateAudioId(rowValues[0].ToString(), "wcat_service_reservoir", "ventilation",
                            "Ventilation"),
                        "Lyd",
                        false, "", new byte[0], false);
                // Overflow reads column 7, and its element label below reads the same column again
                // through GetAnswer.
                DataItem[] overloebGroup =
                    {new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio()};
                (overloebGroup[0] as SingleSelect)
                    .Create(
                        "wcat_service_reservoir$overflow$" + rowValues[0],
                        "Overløb",
                        false, CreateAnswerKeyValuePairList(), rowValues[7].ToString());
                (overloebGroup[1] as SingleSelect)
                    .Create(CreateStdCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "overflow",
                        "Overløb"), "Std. tilsynskommentar", false, stdCommentsList, "");
                (overloebGroup[2] as Text)
                    .Create(
                        CreateCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "overflow",
                            "Overløb"),
                        "Tilsynskommentar",
                        false, false, "", 5000);
                (overloebGroup[3] as Picture)
                    .Create(
                        CreatePictureId(rowValues[0].ToString(), "wcat_service_reservoir", "overflow",
                            "Overløb"),
                        "Billede", false, "", new byte[0], geolocationEnabled);
                (overloebGroup[4] as Audio)
                    .Create(
                        CreateAudioId(rowValues[0].ToString(), "wcat_service_reservoir", "overflow",
                            "Overløb"),
                        "Lyd",
                        false, "", new byte[0], false);
                // Lock check built like the cleanliness check: a CreateAnswerId select starting at
                // the literal "1", then the comment and media items.
                DataItem[] laasGroup =
                    {new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio()};
                (laasGroup[0] as SingleSelect)
                    .Create(CreateAnswerId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Aflåst låge eller lem"), "Aflåst låge eller lem",
                        false, CreateAnswerKeyValuePairList(), "1");
                (laasGroup[1] as SingleSelect)
                    .Create(CreateStdCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Aflåst låge eller lem"),
                        "Std. tilsynskommentar", false, stdCommentsList, "");
                (laasGroup[2] as Text)
                    .Create(CreateCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Aflåst låge eller lem"),
                        "Tilsynskommentar",
                        false, false, "", 5000);
                (laasGroup[3] as Picture)
                    .Create(
                        CreatePictureId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Aflåst låge eller lem"),
                        "Billede", false, "", new byte[0], geolocationEnabled);
                (laasGroup[4] as Audio)
                    .Create(CreateAudioId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Aflåst låge eller lem"),
                        "Lyd", false, "", new byte[0], false);
                // Lid check with the same CreateAnswerId layout and literal "1" initial value.
                DataItem[] taetsluttendeGroup =
                    {new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio()};
                (taetsluttendeGroup[0] as SingleSelect)
                    .Create(CreateAnswerId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Tætsluttende låg"), "Tætsluttende låg",
                        false, CreateAnswerKeyValuePairList(), "1");
                (taetsluttendeGroup[1] as SingleSelect)
                    .Create(CreateStdCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Tætsluttende låg"),
                        "Std. tilsynskommentar", false, stdCommentsList, "");
                (taetsluttendeGroup[2] as Text)
                    .Create(CreateCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Tætsluttende låg"),
                        "Tilsynskommentar",
                        false, false, "", 5000);
                (taetsluttendeGroup[3] as Picture)
                    .Create(
                        CreatePictureId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Tætsluttende låg"),
                        "Billede", false, "", new byte[0], geolocationEnabled);
                (taetsluttendeGroup[4] as Audio)
                    .Create(CreateAudioId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Tætsluttende låg"),
                        "Lyd", false, "", new byte[0], false);
                // The Inspektion section holds only the last inspection date, inspector and remark
                // from columns 15, 16 and 18. It has no standard comment, picture or audio items,
                // and its element uses NOT_UPDATE as its id.
                DataItem[] inspektionGroup = new DataItem[]
                {
                    new Date(), new Text(), new Text()
                };
                (inspektionGroup[0] as Date)
                    .Create("wcat_service_reservoir$last_inspec_date$" + rowValues[0],
                        "Seneste inspektion",
                        false, false, "3000-01-01", "1800-01-01", rowValues[15].ToString());
                (inspektionGroup[1] as Text)
                    .Create("wcat_service_reservoir$last_inspec_by$" + rowValues[0],
                        "Seneste inspektion udført af",
                        false, false, rowValues[16].ToString(), 30);
                (inspektionGroup[2] as Text)
                    .Create(
                        "wcat_service_reservoir$last_inspec_comments$" + rowValues[0],
                        "Seneste inspektion bemærkning",
                        false, false, rowValues[18].ToString(), 5000);
                // The maintenance section has no data or answer item, only the standard comment,
                // comment, picture and audio items.
                DataItem[] indudVedligeholdGroup =
                    {new SingleSelect(), new Text(), new Picture(), new Audio()};
                (indudVedligeholdGroup[0] as SingleSelect)
                    .Create(CreateStdCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Ind- og udvendig vedligeholdelse"), "Std. tilsynskommentar",
                        false, stdCommentsList, "");
                (indudVedligeholdGroup[1] as Text)
                    .Create(
                        CreateCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Ind- og udvendig vedligeholdelse"),
                        "Tilsynskommentar", false, false, "", 5000);
                (indudVedligeholdGroup[2] as Picture)
                    .Create(
                        CreatePictureId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Ind- og udvendig vedligeholdelse"),
                        "Billede", false, "", new byte[0], geolocationEnabled);
                (indudVedligeholdGroup[3] as Audio)
                    .Create(
                        CreateAudioId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Ind- og udvendig vedligeholdelse"),
                        "Lyd",
                        false, "", new byte[0], false);
                // Leak check, built like the other checks that start at the literal "1".
                DataItem[] fristforGroup =
                    {new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio()};
                (fristforGroup[0] as SingleSelect)
                    .Create(
                        CreateAnswerId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Fri for utætheder"),
                        "Fri for utætheder", false, CreateAnswerKeyValuePairList(), "1");
                (fristforGroup[1] as SingleSelect)
                    .Create(CreateStdCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Fri for utætheder"),
                        "Std. tilsynskommentar", false, stdCommentsList, "");
                (fristforGroup[2] as Text)
                    .Create(CreateCommentId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Fri for utætheder"),
                        "Tilsynskommentar",
                        false, false, "", 5000);
                (fristforGroup[3] as Picture)
                    .Create(CreatePictureId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Fri for utætheder"),
                        "Billede", false, "", new byte[0], geolocationEnabled);
                (fristforGroup[4] as Audio)
                    .Create(CreateAudioId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                            "Fri for utætheder"),
                        "Lyd",
                        false, "", new byte[0], false);
                // Eleven slots, one per section built above. Each Create below passes its index
                // plus one as the order, so the order runs from 1 to 11.
                DataElement[] elements = new DataElement[]
                {
                    new DataElement(), new DataElement(), new DataElement(), new DataElement(), new DataElement(),
                    new DataElement(), new DataElement(), new DataElement(), new DataElement(), new DataElement(),
                    new DataElement()
                };
                elements[0].Create(
                    CreateConditionId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Generelt"),
                    "Generelt", "", serviceReservoirGroup, 1);
                elements[1].Create(
                    CreateConditionId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Udenomsareal"),
                    "Udenomsareal", "", udenomsGroup, 2);
                // For the fixed-answer checks the label is CreateLabel("d") plus the literal "Ja",
                // independent of the row, just as their selects start at the literal "1".
                elements[2].Create(
                    CreateConditionId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Renholdt og ryddeligt"),
                    "Renholdt og ryddeligt",
                    CreateLabel("d") + "Ja", renholdtGroup, 3);
                elements[3].Create(
                    CreateConditionId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Alarmer"),
                    "Alarmer", "", alarmerGroup, 4);
                // Ventilation and overflow instead pass columns 6 and 7 through GetAnswer, so
                // their labels follow the stored data.
                elements[4].Create(
                    CreateConditionId(rowValues[0].ToString(), "wcat_service_reservoir", "ventilation", "Ventilation"),
                    "Ventilation",
                    CreateLabel("d") + GetAnswer(rowValues[6].ToString()), ventilationGroup, 5);
                elements[5].Create(
                    CreateConditionId(rowValues[0].ToString(), "wcat_service_reservoir", "overflow", "Overløb"),
                    "Overløb", CreateLabel("d") + GetAnswer(rowValues[7].ToString()),
                    overloebGroup, 6);
                elements[6].Create(
                    CreateConditionId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                        "Aflåst låge eller lem"), "Aflåst låge eller lem",
                    CreateLabel("d") + "Ja", laasGroup, 7);
                elements[7].Create(
                    CreateConditionId(rowValues[0].ToString(), "wcat_service_reservoir", "", "Tætsluttende låg"),
                    "Tætsluttende låg",
                    CreateLabel("d") + "Ja", taetsluttendeGroup, 8);
                // The Inspektion element takes the NOT_UPDATE constant as its id instead of a
                // CreateConditionId result.
                elements[8].Create(NOT_UPDATE, "Inspektion", "", inspektionGroup, 9);
                elements[9].Create(
                    CreateConditionId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                        "Ind- og udvendig vedligeholdelse"),
                    "Ind- og udvendig vedligeholdelse",
                    "", indudVedligeholdGroup, 10);
                elements[10].Create(
                    CreateConditionId(rowValues[0].ToString(), "wcat_service_reservoir", "",
                        "Fri for utætheder"),
                    "Fri for utætheder", CreateLabel("d") + "Ja",
                    fristforGroup, 11);
                groups[i] = new GroupElement();
                // The title joins "Rentvandsbeholder nr. " with column 1. The label is
                // CreateLabel("v") plus column 4 and " m³", so a volume of 250 gives a label
                // ending in "250 m³"; a DBNull volume adds an empty string, leaving just " m³".
                // The group's order is the row position plus one.
                groups[i].Create(
                    NOT_UPDATE,
                    "Rentvandsbeholder nr. " + rowValues[1],
                    CreateLabel("v") + rowValues[4] + " m³",
                    elements,
                    i + 1);
            }

            // The GroupElement[] is returned through the Element[] return type, and its length
            // equals the number of reservoir rows.
            return groups;
        }
    }
}
