/*
 * Turns the tables of an inspection DataSet into request elements for a form. For each row of
 * BoringInfo1, CreateElementList_BoringInfo builds one GroupElement holding ten DataElement
 * sections. Each section's DataItems are created and filled from fixed column positions of that
 * row. Item ids either append the row's column 0 to a literal prefix, or come from the Create*Id
 * helpers called with column 0, "bor_borings_info", an empty string and the section title.
 * CreateElementList_Media ignores row contents and yields either no items or one picture item,
 * depending only on whether TreatmentFacility1 has rows.
 */
namespace SelroRo
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using Teltevik.entities.request;
    using System.IO;
    using System.Xml.Serialization;

    public partial class Database
    {
        /// <summary>
        /// Returns one GroupElement per BoringInfo1 row, in row order, typed as Element[] through
        /// array covariance. An empty table gives an empty array. Neither ref parameter is
        /// reassigned here. The same stdCommentsList array is handed to every standard-comment
        /// select in every section of every boring. geolocationEnabled reaches only the Picture
        /// items; every Audio item is created with false.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_BoringInfo(ref DataSet inspectionDataSet, bool geolocationEnabled, ref KeyValuePair[] stdCommentsList)
        {
            // A missing table makes this indexer return null, and reading Rows then throws. Each
            // row needs at least 38 columns (0 to 37), because every position up to 37 is read
            // below.
            DataTable boringTable = inspectionDataSet.Tables["BoringInfo1"];
            // When there are no boring rows the loop body never runs. In that case the two list
            // tables below are never looked up, so their absence cannot throw.
            int boringCount = boringTable.Rows.Count;
            // Every index is assigned inside the loop, so no slot of the returned array is left
            // null.
            GroupElement[] groupElements = new GroupElement[boringCount];
            for (int i = 0; i < boringCount; i++)
            {
                // This list is rebuilt on every iteration from the same table. Each boring
                // therefore gets its own structTypes array with the same contents. Hoisting it
                // above the loop would make all borings share one array instance. Every row of
                // this table needs at least two columns.
                DataTable structTypeTable = inspectionDataSet.Tables["BoringInfo1_StructType_List"];
                int structTypeCount = structTypeTable.Rows.Count;
                KeyValuePair[] structTypes = new KeyValuePair[structTypeCount];
                for (int j = 0; j < structTypeCount; j++)
                {
                    // DataRow stores database nulls as DBNull.Value, whose ToString() is an empty
                    // string, so a missing key or text arrives here as "".
                    object[] structTypeRow = structTypeTable.Rows[j].ItemArray;
                    structTypes[j] = new KeyValuePair();
                    // Passes columns 0 and 1 as text, with j + 1 as a 1-based position. The third
                    // list row therefore gets 3. The finished array feeds only the "Type" select
                    // in the structure section.
                    structTypes[j].Create(structTypeRow[0].ToString(), structTypeRow[1].ToString(), j + 1);
                }
                // Read in the same per-boring way as the struct types. It is only dereferenced
                // when at least one boring row exists.
                DataTable materialTypeTable = inspectionDataSet.Tables["BoringInfo1_MaterialType_List"];
                int materialTypeCount = materialTypeTable.Rows.Count;
                KeyValuePair[] materialTypes = new KeyValuePair[materialTypeCount];
                for (int k = 0; k < materialTypeCount; k++)
                {
                    // Each material row also needs at least two columns, because positions 0 and 1
                    // are read.
                    object[] materialTypeRow = materialTypeTable.Rows[k].ItemArray;
                    materialTypes[k] = new KeyValuePair();
                    // Same 1-based numbering as the struct types. The result is used only by the
                    // "Materiale" select in the pipeline section.
                    materialTypes[k].Create(materialTypeRow[0].ToString(), materialTypeRow[1].ToString(), k + 1);
                }
                // Column 0 keys every id built for this boring. For example, if it holds 17, the
                // first zone item's id becomes "bor_borings_info$preserv_zone$17", and 17 is also
                // the first argument of every Create*Id helper call. Column 1 appears only in the
                // group title. Two rows with the same column 0 would produce identical ids.
                object[] row = boringTable.Rows[i].ItemArray;
                // Item types must match the casts below position by position. Adding or moving an
                // entry without changing the matching cast throws InvalidCastException. Columns 2
                // to 17 are read in order. Number fields take "0" and "100000" as their
                // bounds and are passed 2 and a unit. Remark texts are passed 255, and
                // inspector comments 5000.
                DataItem[] zoneItems = new DataItem[] { new SingleSelect(), new Number(), new SingleSelect(), new Text(), new SingleSelect(), new SingleSelect(), new Text(), new SingleSelect(), new Number(), new Text(), new SingleSelect(), new Number(), new Text(), new SingleSelect(), new Number(), new Text(), new SingleSelect(), new Text(), new Picture(), new Audio() };
                ((SingleSelect)zoneItems[0]).Create("bor_borings_info$preserv_zone$" + row[0].ToString(), "Fredningsbælte udlagt", false, this.CreateAnswerKeyValuePairList(), row[2].ToString());
                ((Number)zoneItems[1]).Create("bor_borings_info$preserv_zone_radius$" + row[0].ToString(), "Radius (fredningsbælte)", false, false, "100000", "0", row[3].ToString(), 2, "m");
                ((SingleSelect)zoneItems[2]).Create("bor_borings_info$preserv_zone_enclosed$" + row[0].ToString(), "Indhegnet/afgrænset (fredningsbælte)", false, this.CreateAnswerKeyValuePairList(), row[4].ToString());
                ((Text)zoneItems[3]).Create("bor_borings_info$preserv_zone_comments$" + row[0].ToString(), "Bemærkning (fredningsbælte)", false, false, row[5].ToString(), 255);
                ((SingleSelect)zoneItems[4]).Create("bor_borings_info$protec_zone$" + row[0].ToString(), "25 m beskyttelseszone overholdt", false, this.CreateAnswerKeyValuePairList(), row[6].ToString());
                ((SingleSelect)zoneItems[5]).Create("bor_borings_info$protec_zone_enclosed$" + row[0].ToString(), "Indhegnet/afgrænset (25 m beskyttelseszone)", false, this.CreateAnswerKeyValuePairList(), row[7].ToString());
                ((Text)zoneItems[6]).Create("bor_borings_info$protec_zone_comments$" + row[0].ToString(), "Bemærkning (25 m beskyttelseszone)", false, false, row[8].ToString(), 255);
                ((SingleSelect)zoneItems[7]).Create("bor_borings_info$bnbo$" + row[0].ToString(), "BNBO udlagt", false, this.CreateAnswerKeyValuePairList(), row[9].ToString());
                ((Number)zoneItems[8]).Create("bor_borings_info$bnbo_radius$" + row[0].ToString(), "Radius (BNBO)", false, false, "100000", "0", row[10].ToString(), 2, "m");
                ((Text)zoneItems[9]).Create("bor_borings_info$bnbo_comments$" + row[0].ToString(), "Bemærkning (BNBO)", false, false, row[11].ToString(), 255);
                ((SingleSelect)zoneItems[10]).Create("bor_borings_info$second_protec_zone$" + row[0].ToString(), "Anden beskyttelseszone udlagt", false, this.CreateAnswerKeyValuePairList(), row[12].ToString());
                ((Number)zoneItems[11]).Create("bor_borings_info$second_protec_zone_radius$" + row[0].ToString(), "Radius (anden beskyttelseszone)", false, false, "100000", "0", row[13].ToString(), 2, "m");
                ((Text)zoneItems[12]).Create("bor_borings_info$second_protec_zone_comments$" + row[0].ToString(), "Bemærkning (anden beskyttelseszone)", false, false, row[14].ToString(), 255);
                ((SingleSelect)zoneItems[13]).Create("bor_borings_info$third_protec_zone$" + row[0].ToString(), "Tredje beskyttelseszone udlagt", false, this.CreateAnswerKeyValuePairList(), row[15].ToString());
                ((Number)zoneItems[14]).Create("bor_borings_info$third_protec_zone_radius$" + row[0].ToString(), "Radius (tredje beskyttelseszone)", false, false, "100000", "0", row[16].ToString(), 2, "m");
                ((Text)zoneItems[15]).Create("bor_borings_info$third_protec_zone_comments$" + row[0].ToString(), "Bemærkning (tredje beskyttelseszone)", false, false, row[17].ToString(), 255);
                ((SingleSelect)zoneItems[16]).Create(this.CreateStdCommentId(row[0].ToString(), "bor_borings_info", "", "Beskyttelseszoner"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Text)zoneItems[17]).Create(this.CreateCommentId(row[0].ToString(), "bor_borings_info", "", "Beskyttelseszoner"), "Tilsynskommentar", false, false, "", 5000);
                ((Picture)zoneItems[18]).Create(this.CreatePictureId(row[0].ToString(), "bor_borings_info", "", "Beskyttelseszoner"), "Billede", false, "", new byte[0], geolocationEnabled);
                ((Audio)zoneItems[19]).Create(this.CreateAudioId(row[0].ToString(), "bor_borings_info", "", "Beskyttelseszoner"), "Lyd", false, "", new byte[0], false);
                // Columns 18 to 25. Type picks from structTypes built above, not
                // from the yes/no answer list.
                DataItem[] structureItems = new DataItem[] { new SingleSelect(), new SingleSelect(), new SingleSelect(), new SingleSelect(), new SingleSelect(), new SingleSelect(), new SingleSelect(), new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio() };
                ((SingleSelect)structureItems[0]).Create("bor_borings_info$struct_type$" + row[0].ToString(), "Type", false, structTypes, row[18].ToString());
                ((SingleSelect)structureItems[1]).Create("bor_borings_info$struct_ventilation$" + row[0].ToString(), "Ventilation af overbygning", false, this.CreateAnswerKeyValuePairList(), row[19].ToString());
                ((SingleSelect)structureItems[2]).Create("bor_borings_info$struct_alarm_trespass$" + row[0].ToString(), "Alarm - uvedkommen indtrængen", false, this.CreateAnswerKeyValuePairList(), row[20].ToString());
                ((SingleSelect)structureItems[3]).Create("bor_borings_info$struct_non_skid_access$" + row[0].ToString(), "Skridsikker adgang", false, this.CreateAnswerKeyValuePairList(), row[21].ToString());
                ((SingleSelect)structureItems[4]).Create("bor_borings_info$struct_terrain_drop$" + row[0].ToString(), "Terrænfald fra bygværk", false, this.CreateAnswerKeyValuePairList(), row[22].ToString());
                ((SingleSelect)structureItems[5]).Create("bor_borings_info$bor_marking$" + row[0].ToString(), "Markering af boring (DGU nr.)", false, this.CreateAnswerKeyValuePairList(), row[23].ToString());
                ((SingleSelect)structureItems[6]).Create("bor_borings_info$bor_sounding_possible$" + row[0].ToString(), "Pejlemulighed", false, this.CreateAnswerKeyValuePairList(), row[24].ToString());
                ((SingleSelect)structureItems[7]).Create("bor_borings_info$bor_sampling_tab$" + row[0].ToString(), "Prøvetagningshane", false, this.CreateAnswerKeyValuePairList(), row[25].ToString());
                ((SingleSelect)structureItems[8]).Create(this.CreateStdCommentId(row[0].ToString(), "bor_borings_info", "", "Overbygning/Boring"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Text)structureItems[9]).Create(this.CreateCommentId(row[0].ToString(), "bor_borings_info", "", "Overbygning/Boring"), "Tilsynskommentar", false, false, "", 5000);
                ((Picture)structureItems[10]).Create(this.CreatePictureId(row[0].ToString(), "bor_borings_info", "", "Overbygning/Boring"), "Billede", false, "", new byte[0], geolocationEnabled);
                ((Audio)structureItems[11]).Create(this.CreateAudioId(row[0].ToString(), "bor_borings_info", "", "Overbygning/Boring"), "Lyd", false, "", new byte[0], false);
                // Five consecutive sections share this five-item shape: a yes/no answer select, a
                // standard-comment select, a comment text passed 5000, a picture, and an audio
                // item. None of them reads a column. The answer select is always given the initial
                // value "1" instead of a row value, and its id comes from CreateAnswerId rather
                // than a literal prefix. The title string must be identical in all five id calls
                // and in the matching CreateConditionId call below. Otherwise the item ids and the
                // section id are built from different inputs.
                DataItem[] lockedCoverItems = new DataItem[] { new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio() };
                ((SingleSelect)lockedCoverItems[0]).Create(this.CreateAnswerId(row[0].ToString(), "bor_borings_info", "", "Aflåst dæksel"), "Aflåst dæksel", false, this.CreateAnswerKeyValuePairList(), "1");
                ((SingleSelect)lockedCoverItems[1]).Create(this.CreateStdCommentId(row[0].ToString(), "bor_borings_info", "", "Aflåst dæksel"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Text)lockedCoverItems[2]).Create(this.CreateCommentId(row[0].ToString(), "bor_borings_info", "", "Aflåst dæksel"), "Tilsynskommentar", false, false, "", 5000);
                ((Picture)lockedCoverItems[3]).Create(this.CreatePictureId(row[0].ToString(), "bor_borings_info", "", "Aflåst dæksel"), "Billede", false, "", new byte[0], geolocationEnabled);
                ((Audio)lockedCoverItems[4]).Create(this.CreateAudioId(row[0].ToString(), "bor_borings_info", "", "Aflåst dæksel"), "Lyd", false, "", new byte[0], false);
                // Same fixed shape and fixed initial "1" as the locked-cover section. The title
                // string is repeated six times across these items and the matching DataElement,
                // and all six must be changed together.
                DataItem[] sealedItems = new DataItem[] { new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio() };
                ((SingleSelect)sealedItems[0]).Create(this.CreateAnswerId(row[0].ToString(), "bor_borings_info", "", "Tæt bund, sider og dæksel"), "Tæt bund, sider og dæksel", false, this.CreateAnswerKeyValuePairList(), "1");
                ((SingleSelect)sealedItems[1]).Create(this.CreateStdCommentId(row[0].ToString(), "bor_borings_info", "", "Tæt bund, sider og dæksel"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Text)sealedItems[2]).Create(this.CreateCommentId(row[0].ToString(), "bor_borings_info", "", "Tæt bund, sider og dæksel"), "Tilsynskommentar", false, false, "", 5000);
                ((Picture)sealedItems[3]).Create(this.CreatePictureId(row[0].ToString(), "bor_borings_info", "", "Tæt bund, sider og dæksel"), "Billede", false, "", new byte[0], geolocationEnabled);
                ((Audio)sealedItems[4]).Create(this.CreateAudioId(row[0].ToString(), "bor_borings_info", "", "Tæt bund, sider og dæksel"), "Lyd", false, "", new byte[0], false);
                // Same shape as the sections around it, with "Overbygning tør" as the shared
                // title. It reads nothing from the row.
                DataItem[] dryStructureItems = new DataItem[] { new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio() };
                ((SingleSelect)dryStructureItems[0]).Create(this.CreateAnswerId(row[0].ToString(), "bor_borings_info", "", "Overbygning tør"), "Overbygning tør", false, this.CreateAnswerKeyValuePairList(), "1");
                ((SingleSelect)dryStructureItems[1]).Create(this.CreateStdCommentId(row[0].ToString(), "bor_borings_info", "", "Overbygning tør"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Text)dryStructureItems[2]).Create(this.CreateCommentId(row[0].ToString(), "bor_borings_info", "", "Overbygning tør"), "Tilsynskommentar", false, false, "", 5000);
                ((Picture)dryStructureItems[3]).Create(this.CreatePictureId(row[0].ToString(), "bor_borings_info", "", "Overbygning tør"), "Billede", false, "", new byte[0], geolocationEnabled);
                ((Audio)dryStructureItems[4]).Create(this.CreateAudioId(row[0].ToString(), "bor_borings_info", "", "Overbygning tør"), "Lyd", false, "", new byte[0], false);
                // Same shape again. The title string contains no separator characters, unlike
                // "Overbygning/Boring". The helpers receive whatever title is passed without any
                // change made here.
                DataItem[] pipeEntryItems = new DataItem[] { new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio() };
                ((SingleSelect)pipeEntryItems[0]).Create(this.CreateAnswerId(row[0].ToString(), "bor_borings_info", "", "Tætte rørgennemføringer"), "Tætte rørgennemføringer", false, this.CreateAnswerKeyValuePairList(), "1");
                ((SingleSelect)pipeEntryItems[1]).Create(this.CreateStdCommentId(row[0].ToString(), "bor_borings_info", "", "Tætte rørgennemføringer"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Text)pipeEntryItems[2]).Create(this.CreateCommentId(row[0].ToString(), "bor_borings_info", "", "Tætte rørgennemføringer"), "Tilsynskommentar", false, false, "", 5000);
                ((Picture)pipeEntryItems[3]).Create(this.CreatePictureId(row[0].ToString(), "bor_borings_info", "", "Tætte rørgennemføringer"), "Billede", false, "", new byte[0], geolocationEnabled);
                ((Audio)pipeEntryItems[4]).Create(this.CreateAudioId(row[0].ToString(), "bor_borings_info", "", "Tætte rørgennemføringer"), "Lyd", false, "", new byte[0], false);
                // Last of the five row-independent sections. Its items go into the seventh
                // DataElement, at index 6.
                DataItem[] casingItems = new DataItem[] { new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio() };
                ((SingleSelect)casingItems[0]).Create(this.CreateAnswerId(row[0].ToString(), "bor_borings_info", "", "Tæt forerørsafslutning"), "Tæt forerørsafslutning", false, this.CreateAnswerKeyValuePairList(), "1");
                ((SingleSelect)casingItems[1]).Create(this.CreateStdCommentId(row[0].ToString(), "bor_borings_info", "", "Tæt forerørsafslutning"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Text)casingItems[2]).Create(this.CreateCommentId(row[0].ToString(), "bor_borings_info", "", "Tæt forerørsafslutning"), "Tilsynskommentar", false, false, "", 5000);
                ((Picture)casingItems[3]).Create(this.CreatePictureId(row[0].ToString(), "bor_borings_info", "", "Tæt forerørsafslutning"), "Billede", false, "", new byte[0], geolocationEnabled);
                ((Audio)casingItems[4]).Create(this.CreateAudioId(row[0].ToString(), "bor_borings_info", "", "Tæt forerørsafslutning"), "Lyd", false, "", new byte[0], false);
                // Columns 26 to 28 hold the three ventilation answers.
                DataItem[] ventilationItems = new DataItem[] { new SingleSelect(), new SingleSelect(), new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio() };
                ((SingleSelect)ventilationItems[0]).Create("bor_borings_info$bor_ventilation$" + row[0].ToString(), "Udluftning af boring", false, this.CreateAnswerKeyValuePairList(), row[26].ToString());
                ((SingleSelect)ventilationItems[1]).Create("bor_borings_info$bor_ventila_pipe_above_terrain$" + row[0].ToString(), "Udluftningsstuds afsluttet over terræn", false, this.CreateAnswerKeyValuePairList(), row[27].ToString());
                ((SingleSelect)ventilationItems[2]).Create("bor_borings_info$bor_ventila_downwards$" + row[0].ToString(), "Udluftning nedadvendt", false, this.CreateAnswerKeyValuePairList(), row[28].ToString());
                ((SingleSelect)ventilationItems[3]).Create(this.CreateStdCommentId(row[0].ToString(), "bor_borings_info", "", "Udluftning af boring"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Text)ventilationItems[4]).Create(this.CreateCommentId(row[0].ToString(), "bor_borings_info", "", "Udluftning af boring"), "Tilsynskommentar", false, false, "", 5000);
                ((Picture)ventilationItems[5]).Create(this.CreatePictureId(row[0].ToString(), "bor_borings_info", "", "Udluftning af boring"), "Billede", false, "", new byte[0], geolocationEnabled);
                ((Audio)ventilationItems[6]).Create(this.CreateAudioId(row[0].ToString(), "bor_borings_info", "", "Udluftning af boring"), "Lyd", false, "", new byte[0], false);
                // Columns 29 to 34. Date bounds are passed as the strings
                // "3000-01-01" and "1800-01-01". The pump type text is passed 100 instead of the
                // 255 used for remarks.
                DataItem[] pumpItems = new DataItem[] { new Date(), new Text(), new Number(), new Number(), new Number(), new Text(), new SingleSelect(), new Text(), new Picture(), new Audio() };
                ((Date)pumpItems[0]).Create("bor_borings_info$pump_established_date$" + row[0].ToString(), "Etableret", false, false, "3000-01-01", "1800-01-01", row[29].ToString());
                ((Text)pumpItems[1]).Create("bor_borings_info$pump_type$" + row[0].ToString(), "Type", false, false, row[30].ToString(), 100);
                ((Number)pumpItems[2]).Create("bor_borings_info$pump_yield$" + row[0].ToString(), "Ydelse", false, false, "100000", "0", row[31].ToString(), 2, "m³/t");
                ((Number)pumpItems[3]).Create("bor_borings_info$pump_applied_yield$" + row[0].ToString(), "Anvendt ydelse", false, false, "100000", "0", row[32].ToString(), 2, "m³/t");
                ((Number)pumpItems[4]).Create("bor_borings_info$pump_work_time$" + row[0].ToString(), "Driftstid", false, false, "100000", "0", row[33].ToString(), 2, "t/døgn");
                ((Text)pumpItems[5]).Create("bor_borings_info$pump_operation$" + row[0].ToString(), "Pumpedrift", false, false, row[34].ToString(), 255);
                ((SingleSelect)pumpItems[6]).Create(this.CreateStdCommentId(row[0].ToString(), "bor_borings_info", "", "Råvandspumpe"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Text)pumpItems[7]).Create(this.CreateCommentId(row[0].ToString(), "bor_borings_info", "", "Råvandspumpe"), "Tilsynskommentar", false, false, "", 5000);
                ((Picture)pumpItems[8]).Create(this.CreatePictureId(row[0].ToString(), "bor_borings_info", "", "Råvandspumpe"), "Billede", false, "", new byte[0], geolocationEnabled);
                ((Audio)pumpItems[9]).Create(this.CreateAudioId(row[0].ToString(), "bor_borings_info", "", "Råvandspumpe"), "Lyd", false, "", new byte[0], false);
                // Columns 35 to 37. The last one fills the material choice from
                // materialTypes.
                DataItem[] pipelineItems = new DataItem[] { new Date(), new Number(), new SingleSelect(), new SingleSelect(), new Text(), new Picture(), new Audio() };
                ((Date)pipelineItems[0]).Create("bor_borings_info$pipeline_established_date$" + row[0].ToString(), "Etableret", false, false, "3000-01-01", "1800-01-01", row[35].ToString());
                ((Number)pipelineItems[1]).Create("bor_borings_info$pipeline_total_length$" + row[0].ToString(), "Samlet længde", false, false, "100000", "0", row[36].ToString(), 2, "m");
                ((SingleSelect)pipelineItems[2]).Create("bor_borings_info$pipeline_material$" + row[0].ToString(), "Materiale", false, materialTypes, row[37].ToString());
                ((SingleSelect)pipelineItems[3]).Create(this.CreateStdCommentId(row[0].ToString(), "bor_borings_info", "", "Råvandsledning"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Text)pipelineItems[4]).Create(this.CreateCommentId(row[0].ToString(), "bor_borings_info", "", "Råvandsledning"), "Tilsynskommentar", false, false, "", 5000);
                ((Picture)pipelineItems[5]).Create(this.CreatePictureId(row[0].ToString(), "bor_borings_info", "", "Råvandsledning"), "Billede", false, "", new byte[0], geolocationEnabled);
                ((Audio)pipelineItems[6]).Create(this.CreateAudioId(row[0].ToString(), "bor_borings_info", "", "Råvandsledning"), "Lyd", false, "", new byte[0], false);
                // Array position and the order number passed to Create stay in step, from index 0
                // with order 1 to index 9 with order 10. Reordering entries without changing the
                // numbers makes the two disagree.
                DataElement[] dataElements = new DataElement[] { new DataElement(), new DataElement(), new DataElement(), new DataElement(), new DataElement(), new DataElement(), new DataElement(), new DataElement(), new DataElement(), new DataElement() };
                // Each condition id uses the same three leading arguments as the item ids, plus
                // the section title. A section is therefore tied to its items only through
                // matching title strings.
                dataElements[0].Create(this.CreateConditionId(row[0].ToString(), "bor_borings_info", "", "Beskyttelseszoner"), "Beskyttelseszoner", "", zoneItems, 1);
                dataElements[1].Create(this.CreateConditionId(row[0].ToString(), "bor_borings_info", "", "Overbygning/Boring"), "Overbygning/Boring", "", structureItems, 2);
                // Only the five fixed-answer sections get a label, built as CreateLabel("d")
                // followed by "Ja". The other five pass an empty string.
                dataElements[2].Create(this.CreateConditionId(row[0].ToString(), "bor_borings_info", "", "Aflåst dæksel"), "Aflåst dæksel", this.CreateLabel("d") + "Ja", lockedCoverItems, 3);
                dataElements[3].Create(this.CreateConditionId(row[0].ToString(), "bor_borings_info", "", "Tæt bund, sider og dæksel"), "Tæt bund, sider og dæksel", this.CreateLabel("d") + "Ja", sealedItems, 4);
                dataElements[4].Create(this.CreateConditionId(row[0].ToString(), "bor_borings_info", "", "Overbygning tør"), "Overbygning tør", this.CreateLabel("d") + "Ja", dryStructureItems, 5);
                dataElements[5].Create(this.CreateConditionId(row[0].ToString(), "bor_borings_info", "", "Tætte rørgennemføringer"), "Tætte rørgennemføringer", this.CreateLabel("d") + "Ja", pipeEntryItems, 6);
                dataElements[6].Create(this.CreateConditionId(row[0].ToString(), "bor_borings_info", "", "Tæt forerørsafslutning"), "Tæt forerørsafslutning", this.CreateLabel("d") + "Ja", casingItems, 7);
                // The ventilation section's title "Udluftning af boring" is reused as the label
                // text of its first select. That select's id, however, uses the literal prefix
                // form, not CreateAnswerId.
                dataElements[7].Create(this.CreateConditionId(row[0].ToString(), "bor_borings_info", "", "Udluftning af boring"), "Udluftning af boring", "", ventilationItems, 8);
                // The pump section combines a Date, two Texts with different length arguments,
                // three Numbers and the usual comment and media items. Its index 9 order is the
                // second to last.
                dataElements[8].Create(this.CreateConditionId(row[0].ToString(), "bor_borings_info", "", "Råvandspumpe"), "Råvandspumpe", "", pumpItems, 9);
                dataElements[9].Create(this.CreateConditionId(row[0].ToString(), "bor_borings_info", "", "Råvandsledning"), "Råvandsledning", "", pipelineItems, 10);
                // Every boring's group gets the same literal id "doNotUpdate", so groups cannot be
                // told apart by id. They differ only by title and order.
                groupElements[i] = new GroupElement();
                // The title is the fixed text plus column 1, and the order is i + 1. For example,
                // the second row with column 1 holding 42 gives "Boring DGU nr. 42" with order 2.
                groupElements[i].Create("doNotUpdate", "Boring DGU nr. " + row[1].ToString(), "", dataElements, i + 1);
            }
            // Array length equals boringCount exactly. The caller receives groups in the same
            // order as the DataTable rows.
            return groupElements;
        }

        /// <summary>
        /// Returns the media items for the inspection. Only the row count of TreatmentFacility1
        /// matters here: no column is read and no other table is touched. The ref DataSet is not
        /// reassigned.
        /// </summary>
        private DataItem[] CreateElementList_Media(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            // A missing TreatmentFacility1 table makes the indexer return null, and reading Rows
            // then throws. An empty table is the one case that yields no media item.
            if (inspectionDataSet.Tables["TreatmentFacility1"].Rows.Count == 0)
            {
                // Returns a zero-length array instead of null, so callers can iterate the result
                // without a null check.
                return new DataItem[0];
            }
            // Exactly one item is created, and it is always a Picture. No audio item is built
            // here, unlike in the boring sections.
            Teltevik.entities.request.DataItem[] mediaItems = new Teltevik.entities.request.DataItem[] { new Teltevik.entities.request.Picture() };
            ((Picture) mediaItems[0]).Create("wcat_media$Picture", "Billede", false, "", new byte[0], geolocationEnabled);
            // The array length is always one on this path.
            return mediaItems;
        }
    }


}
