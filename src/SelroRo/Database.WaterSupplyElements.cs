/*
 * Builds request elements and data items for the sections of a water-supply inspection form from a
 * prefilled inspection DataSet: supervision basics, catchment plant facts, preparedness checks
 * with sampling places, evaluation notes and treatment-facility building data. Each method looks
 * up a named DataTable, reads columns by position from a row's ItemArray, and fills typed items
 * (Text, Number, Date, SingleSelect, Picture, Audio) through their Create calls. Editable items
 * get ids made of a table prefix, a column name and the row's column-0 value joined by '$'. Other
 * ids come from the CreateCommentId, CreateStdCommentId, CreatePictureId, CreateAudioId and
 * CreateConditionId helpers, which receive that same row value, a table prefix and a section
 * title. Apart from the supervision builder, each method returns an empty array when its main
 * table has no rows. None of these methods reads or writes a field of Database directly.
 */
using System;
using System.Data;
using System.IO;
using Teltevik.entities;


namespace SelroRo
{
    public partial class Database
    {
		/// <summary>
		/// Builds up a soap element to be used in the creation of an WaterQuality Tilsyn - Tilsynsgrundlag. 
		/// </summary>
        private Teltevik.entities.request.Element[] CreateElementListWater_Supervision(
			ref DataSet inspectionDataSet,
			ref Teltevik.entities.request.KeyValuePair[] stdCommentsList	)
        {
            // Only row 0 of Supervision1 is read, and the table is expected to hold at least one
            // row. Column 0 is the row id appended to every item id below, and column 1 is the
            // participants text. For example, with column 0 equal to 7 the date item id becomes
            // ind_inspec_real$act_date$7.
            var supervisionRow = inspectionDataSet.Tables["Supervision1"].Rows[0].ItemArray;

            // These are the first element's two items. The date item is marked read-only and takes
            // today's local date from DateTime.Now, formatted as two-digit day, two-digit month
            // and four-digit year, rather than a database value. The Text is prefilled with the
            // stored participants and passes 1024 as its last argument, where the free comment
            // fields below pass 5000.
            Teltevik.entities.request.DataItem[] dataItemReadOnly1 = { new Teltevik.entities.request.Date(), new Teltevik.entities.request.Text()};
            ((Teltevik.entities.request.Date)dataItemReadOnly1[0]).Create(
                "ind_inspec_real$act_date$"	+ supervisionRow[0],
                "Dato",
                false,
                readOnly: true,
                dateAsXMLstring: DateTime.Now.ToString("dd-MM-yyyy"));
			((Teltevik.entities.request.Text)dataItemReadOnly1[1]).Create(
                "ind_inspec_real$participants$"	+ supervisionRow[0],
                "Deltagere",
                false,
                false,
                supervisionRow[1].ToString(),
                1024);

            // Each of the three sections pairs a SingleSelect over the caller's stdCommentsList,
            // with an empty preselected value, with an empty Text for the inspector's own comment.
            // Both ids take the same row id, table prefix, empty third argument and section title.
            // The same four arguments go to CreateConditionId for the enclosing element, so
            // editing the title in one call alone makes that id differ from its siblings.
            Teltevik.entities.request.DataItem[] dataItemRoot1 = { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text() };
            ((Teltevik.entities.request.SingleSelect)dataItemRoot1[0]).Create(
                CreateStdCommentId(supervisionRow[0].ToString(), "ind_inspec_real", "", "Tilsynets formål"),
                "Std. tilsynskommentar", 
                false,
                stdCommentsList,
                "");
            ((Teltevik.entities.request.Text)dataItemRoot1[1]).Create(
                CreateCommentId(supervisionRow[0].ToString(), "ind_inspec_real", "", "Tilsynets formål"),
                "Tilsynskommentar", 
                false,
                false,
                "",
                5000);

            // This section has the same layout as the previous one, keyed by the title Generel
            // vurdering.
            Teltevik.entities.request.DataItem[] dataItemRoot2 = { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text() };
            ((Teltevik.entities.request.SingleSelect)dataItemRoot2[0]).Create(
                CreateStdCommentId(supervisionRow[0].ToString(), "ind_inspec_real", "", "Generel vurdering"),
                "Std. tilsynskommentar", 
                false,
                stdCommentsList,
                "");
            ((Teltevik.entities.request.Text)dataItemRoot2[1]).Create(
                CreateCommentId(supervisionRow[0].ToString(), "ind_inspec_real", "", "Generel vurdering"),
                "Tilsynskommentar", 
                false,
                false,
                "",
                5000);

            // The layout repeats, keyed by Øvrige bemærkninger; all three sections receive the
            // same stdCommentsList array reference.
            Teltevik.entities.request.DataItem[] dataItemRoot3 = { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text()};
            ((Teltevik.entities.request.SingleSelect)dataItemRoot3[0]).Create(
                CreateStdCommentId(supervisionRow[0].ToString(), "ind_inspec_real", "", "Øvrige bemærkninger"),
                "Std. tilsynskommentar", 
                false,
                stdCommentsList,
                "");
            ((Teltevik.entities.request.Text)dataItemRoot3[1]).Create(
                CreateCommentId(supervisionRow[0].ToString(), "ind_inspec_real", "", "Øvrige bemærkninger"),
                "Tilsynskommentar", 
                false,
                false,
                "",
                5000);

			// create data elements
            Teltevik.entities.request.DataElement[] dataElementsSup = { new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement() };
            // The date/participants element uses the literal id doNotUpdate instead of a
            // CreateConditionId result, as the catchment plant's factual items do. The final
            // argument gives orders 1 to 4 across the four elements, equal to each element's array
            // index plus one.
            dataElementsSup[0].Create("doNotUpdate", "Dato og deltagere", "", dataItemReadOnly1, 1);
            // Each section element takes its id from CreateConditionId with the same arguments
            // used for its items' comment ids, and receives the two-item array built for it above.
            dataElementsSup[1].Create(CreateConditionId(supervisionRow[0].ToString(), "ind_inspec_real", "", "Tilsynets formål"), "Tilsynets formål", "", dataItemRoot1, 2);
            dataElementsSup[2].Create(CreateConditionId(supervisionRow[0].ToString(), "ind_inspec_real", "", "Generel vurdering"), "Generel vurdering", "", dataItemRoot2, 3);
            dataElementsSup[3].Create(CreateConditionId(supervisionRow[0].ToString(), "ind_inspec_real", "", "Øvrige bemærkninger"), "Øvrige bemærkninger", "", dataItemRoot3, 4);

            // A DataElement[] is returned as Element[] through array covariance, which compiles
            // because DataElement derives from Element. A caller storing any other Element subtype
            // into the returned array gets an ArrayTypeMismatchException at run time.
            return dataElementsSup;
            }

		/// <summary>
		/// Builds up a soap element to be used in the creation of an WaterQuality Tilsyn - Vandforsyningsanlæg.
		/// Returns an array of DataItems, which may be empty. 
		/// </summary>
        private Teltevik.entities.request.DataItem[] CreateElementList_CatchmentPlant(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            // CatchmentPlant1 supplies the plant record; only row 0 is used and any further rows
            // are ignored.
            DataTable table = inspectionDataSet.Tables["CatchmentPlant1"];
	        DataRow row;
	        object [] value;

            // With no rows the method returns a zero-length array, so callers must accept an empty
            // section.
            if (table.Rows.Count == 0)
	            return new Teltevik.entities.request.DataItem[0];

	        row = table.Rows[0];
            // value holds the single plant record; value[0] is its id and feeds only the comment,
            // picture and audio ids.
            value = row.ItemArray;

            // The fifteen items are eight Text facts, then Number, Date, Number and Number facts,
            // then the inspector's comment Text, a Picture and an Audio. Positions in this array
            // are fixed by the casts below, so adding or reordering an item means changing both
            // the initializer and the matching cast, or the cast throws InvalidCastException.
            Teltevik.entities.request.DataItem[] dataItems = { new Teltevik.entities.request.Text(),  new Teltevik.entities.request.Text(),  new Teltevik.entities.request.Text(),
                  new Teltevik.entities.request.Text(),  new Teltevik.entities.request.Text(),  new Teltevik.entities.request.Text(),  new Teltevik.entities.request.Text(),  new Teltevik.entities.request.Text(),  new Teltevik.entities.request.Number(), new Teltevik.entities.request.Date(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio() };
            ((Teltevik.entities.request.Text)dataItems[0]).Create("doNotUpdate", "Vandforsyningens navn", true, false, value[1].ToString(), 50);
            ((Teltevik.entities.request.Text)dataItems[1]).Create("doNotUpdate", "Vandforsyningens CVR nr.", true, false, value[2].ToString(), 10);
           	((Teltevik.entities.request.Text)dataItems[2]).Create("doNotUpdate", "Vandforsyningens adresse", true, false, value[3].ToString(), 60);
            ((Teltevik.entities.request.Text)dataItems[3]).Create("doNotUpdate", "Kontaktperson", true, false, value[4].ToString(), 40);
            ((Teltevik.entities.request.Text)dataItems[4]).Create("doNotUpdate", "Telefonnr. (kontaktperson)", true, false, value[5].ToString(), 15);
            ((Teltevik.entities.request.Text)dataItems[5]).Create("doNotUpdate", "Formand", true, false, value[6].ToString(), 80);
			((Teltevik.entities.request.Text)dataItems[6]).Create("doNotUpdate", "Telefonnr. (formand)", true, false, value[7].ToString(), 15);
            ((Teltevik.entities.request.Text)dataItems[7]).Create("doNotUpdate", "Jupiter ID", true, false, value[8].ToString(), 8);
            ((Teltevik.entities.request.Number)dataItems[8]).Create("doNotUpdate", "Indvindingstilladelse", true, false, "10000000", "0", value[9].ToString(), 0, "m³/år");
            ((Teltevik.entities.request.Date)dataItems[9]).Create("doNotUpdate", "Udløbsdato (indvindingstilladelse)", false, true, dateAsXMLstring: value[10].ToString());
            ((Teltevik.entities.request.Number)dataItems[10]).Create("doNotUpdate", "Indvinding seneste år (" + value[11].ToString() + ")", true, false, "10000000", "0", value[12].ToString(), 0, "m³");
            ((Teltevik.entities.request.Number)dataItems[11]).Create("doNotUpdate", "Antal forbrugere (" + value[13].ToString() + ")", true, false, "10000000", "0", value[14].ToString(), 0, "");
            ((Teltevik.entities.request.Text)dataItems[12]).Create(
                CreateCommentId(value[0].ToString(), "wcat_catchment_plant", "", "Basisoplysninger"),
                "Tilsynskommentar", 
                false,
                false,
                "",
                5000);
            ((Teltevik.entities.request.Picture)dataItems[13]).Create(
                CreatePictureId(value[0].ToString(), "wcat_catchment_plant", "", "Basisoplysninger"),
                "Billede", 
                false, 
				"",
                new byte[0],
				geolocationEnabled);
            ((Teltevik.entities.request.Audio)dataItems[14]).Create(
                CreateAudioId(value[0].ToString(), "wcat_catchment_plant", "", "Basisoplysninger"),
                "Lyd", 
                false, 
				"",
                new byte[0], geolocationEnabled);

            // The twelve factual items all carry the id doNotUpdate and read columns 1 to 14 in
            // order. Columns 11 and 13 are not item values; their text goes in parentheses inside
            // the labels of the two Number items that follow them. Picture and Audio start with an
            // empty byte array and pass the caller's geolocationEnabled flag through.
            return dataItems;
        }


		/// <summary>
		/// Builds up a soap element to be used in the creation of an WaterQuality Tilsyn - Veludført beredskab/Egenkontrol.
		/// Returns an array of DataElements, which may be empty. 
		/// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Preparedness_SamplingPlace(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
			// retrieve the required data from the database
            DataTable tablePreparedness1 = inspectionDataSet.Tables["Preparedness1"];
	        // SamplingPlace1 holds zero or more sampling places, and each of its rows becomes its
	        // own element after the preparedness element.
	        DataTable tableSamplingPlace1 = inspectionDataSet.Tables["SamplingPlace1"];
	        int tableSamplingPlace1Count = tableSamplingPlace1.Rows.Count;

            // The sampling-place count is taken first, but an empty Preparedness1 returns before
            // any sampling place is used. Sampling places therefore appear only alongside a
            // preparedness row.
            if (tablePreparedness1.Rows.Count == 0)
	            return new Teltevik.entities.request.DataElement[0];
	        
			var tableRow = tablePreparedness1.Rows[0];
            // value holds Preparedness1 row 0. Each item id is wcat_preparedness$ + a column name
            // + $ + value[0], for example wcat_preparedness$waterquality$12 for a row id of 12.
            // Each SingleSelect in this section gets its options from its own
            // CreateAnswerKeyValuePairList() call rather than a shared array.
            var value = tableRow.ItemArray;

            // The 52 items follow a fixed layout: 13 triples of SingleSelect answer, remark Date
            // and remark Text at indices 0 to 38. Two Date/Text pairs sit at 39 to 42, three
            // SingleSelect/Text pairs at 43 to 48, and a closing comment Text, Picture and Audio
            // at 49 to 51. Item k, for k up to 48, reads column k+1, so item 3 (the second
            // question's answer) reads column 4 and item 48 reads column 49.
            Teltevik.entities.request.DataItem[] dataItemsPreparedness = {
			    new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.Date(),
				new Teltevik.entities.request.Text(),
		
                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.SingleSelect(),
				new Teltevik.entities.request.Text(),

                new Teltevik.entities.request.Text(),
				new Teltevik.entities.request.Picture(),
				new Teltevik.entities.request.Audio() 
			};
			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[0]).Create("wcat_preparedness$waterquality$" + value[0],
				"Er kvalitetskrav til drikkevand overholdt?",
				false,
				CreateAnswerKeyValuePairList(),
				value[1].ToString());
			((Teltevik.entities.request.Date)dataItemsPreparedness[1]).Create("wcat_preparedness$waterquality_dt$" + value[0],
				"Bemærkningsdato",
				false,
				false,
				dateAsXMLstring: value[2].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[2]).Create("wcat_preparedness$waterquality_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[3].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[3]).Create("wcat_preparedness$control_by_law$" + value[0],
				"Er lovpligtigt kontrolprogram gennemført og fulgt?",
				false,
				CreateAnswerKeyValuePairList(),
				value[4].ToString());
			((Teltevik.entities.request.Date)dataItemsPreparedness[4]).Create("wcat_preparedness$control_by_law_dt$" + value[0],
				"Bemærkningsdato",
				false,
				false,
				dateAsXMLstring: value[5].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[5]).Create("wcat_preparedness$control_by_law_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[6].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[6]).Create("wcat_preparedness$notification_obligations$" + value[0],
				"Er underretningsforpligtelserne til kommunen overholdt?",
				false,
				CreateAnswerKeyValuePairList(),
				value[7].ToString());
			((Teltevik.entities.request.Date)dataItemsPreparedness[7]).Create("wcat_preparedness$notification_obligations_dt$" + value[0],
				"Bemærkningsdato",
				false,
				false,
				dateAsXMLstring: value[8].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[8]).Create("wcat_preparedness$notification_obligations_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[9].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[9]).Create("wcat_preparedness$management_system$" + value[0],
				"Har vandforsyningen et ledelsessystem (indført kvalitetssikring)?",
				false,
				CreateAnswerKeyValuePairList(),
				value[10].ToString());
			((Teltevik.entities.request.Date)dataItemsPreparedness[10]).Create("wcat_preparedness$management_system_dt$" + value[0],
				"Bemærkningsdato",
				false,
				false,
				dateAsXMLstring: value[11].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[11]).Create("wcat_preparedness$management_system_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[12].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[12]).Create("wcat_preparedness$waterworks_operation$" + value[0],
				"Kursus i almindelig vandværksdrift?",
				false,
				CreateAnswerKeyValuePairList(),
				value[13].ToString());
			((Teltevik.entities.request.Date)dataItemsPreparedness[13]).Create("wcat_preparedness$waterworks_operation_dt$" + value[0],
				"Bemærkningsdato",
				false,
				false,
				dateAsXMLstring: value[14].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[14]).Create("wcat_preparedness$waterworks_operation_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[15].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[15]).Create("wcat_preparedness$waterworks_hygiene$" + value[0],
				"Kursus i elementær vandværkshygiejne?",
				false,
				CreateAnswerKeyValuePairList(),
				value[16].ToString());
			((Teltevik.entities.request.Date)dataItemsPreparedness[16]).Create("wcat_preparedness$waterworks_hygiene_dt$" + value[0],
				"Bemærkningsdato",
				false,
				false,
				dateAsXMLstring: value[17].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[17]).Create("wcat_preparedness$waterworks_hygiene_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[18].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[18]).Create("wcat_preparedness$condition_report_own$" + value[0],
				"Foreligger egen tilstandsrapport?",
				false,
				CreateAnswerKeyValuePairList(),
				value[19].ToString());
			((Teltevik.entities.request.Date)dataItemsPreparedness[19]).Create("wcat_preparedness$condition_report_own_dt$" + value[0],
				"Bemærkningsdato",
				false,
				false,
				dateAsXMLstring: value[20].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[20]).Create("wcat_preparedness$condition_report_own_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[21].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[21]).Create("wcat_preparedness$condition_report_other$" + value[0],
				"Foreligger tilstandsrapport fra ekstern rådgiver?",
				false,
				CreateAnswerKeyValuePairList(),
				value[22].ToString());
			((Teltevik.entities.request.Date)dataItemsPreparedness[22]).Create("wcat_preparedness$condition_report_other_dt$" + value[0],
				"Bemærkningsdato",
				false,
				false,
				dateAsXMLstring: value[23].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[23]).Create("wcat_preparedness$condition_report_other_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[24].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[24]).Create("wcat_preparedness$maintenance_schedule$" + value[0],
				"Foreligger vedligeholdelsesplan?",
				false,
				CreateAnswerKeyValuePairList(),
				value[25].ToString());
			((Teltevik.entities.request.Date)dataItemsPreparedness[25]).Create("wcat_preparedness$maintenance_schedule_dt$" + value[0],
				"Bemærkningsdato",
				false,
				false,
				dateAsXMLstring: value[26].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[26]).Create("wcat_preparedness$maintenance_schedule_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[27].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[27]).Create("wcat_preparedness$contingency_plan$" + value[0],
				"Har vandforsyningen en beredskabsplan?",
				false,
				CreateAnswerKeyValuePairList(),
				value[28].ToString());
			((Teltevik.entities.request.Date)dataItemsPreparedness[28]).Create("wcat_preparedness$contingency_plan_dt$" + value[0],
				"Bemærkningsdato",
				false,
				false,
				dateAsXMLstring: value[29].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[29]).Create("wcat_preparedness$contingency_plan_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[30].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[30]).Create("wcat_preparedness$emergency_water$" + value[0],
				"Nødforsyning med vand?",
				false,
				CreateAnswerKeyValuePairList(),
				value[31].ToString());
			((Teltevik.entities.request.Date)dataItemsPreparedness[31]).Create("wcat_preparedness$emergency_water_dt$" + value[0],
				"Bemærkningsdato",
				false,
				false,
				dateAsXMLstring: value[32].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[32]).Create("wcat_preparedness$emergency_water_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[33].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[33]).Create("wcat_preparedness$emergency_power$" + value[0],
				"Nødforsyning med strøm?",
				false,
				CreateAnswerKeyValuePairList(),
				value[34].ToString());
			((Teltevik.entities.request.Date)dataItemsPreparedness[34]).Create("wcat_preparedness$emergency_power_dt$" + value[0],
				"Bemærkningsdato",
				false,
				false,
				dateAsXMLstring: value[35].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[35]).Create("wcat_preparedness$emergency_power_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[36].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[36]).Create("wcat_preparedness$exeption$" + value[0],
				"Er anlæggets funktion i undtagelsessituation beskrevet?",
				false,
				CreateAnswerKeyValuePairList(),
				value[37].ToString());
			((Teltevik.entities.request.Date)dataItemsPreparedness[37]).Create("wcat_preparedness$exeption_dt$" + value[0],
				"Bemærkningsdato",
				false,
				false,
				dateAsXMLstring: value[38].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[38]).Create("wcat_preparedness$exeption_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[39].ToString(),
				5000);

			((Teltevik.entities.request.Date)dataItemsPreparedness[39]).Create("wcat_preparedness$date_approved_tariff_sheet$" + value[0],
				"Dato for sidst godkendte takstblad",
				false,
				false,
				dateAsXMLstring: value[40].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[40]).Create("wcat_preparedness$approved_tariff_sheet_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[41].ToString(),
				5000);

			((Teltevik.entities.request.Date)dataItemsPreparedness[41]).Create("wcat_preparedness$date_last_information$" + value[0],
				"Dato for sidste information sendt til forbrugerne",
				false,
				false,
				dateAsXMLstring: value[42].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[42]).Create("wcat_preparedness$last_information_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[43].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[43]).Create("wcat_preparedness$sectioning_lines$" + value[0],
				"Mindst 2 seperate produktionslinier",
				false,
				CreateAnswerKeyValuePairList(),
				value[44].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[44]).Create("wcat_preparedness$sectioning_lines_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[45].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[45]).Create("wcat_preparedness$inspec_frequence_plant$" + value[0],
				"Opsynsfrekvens værk",
				false,
				CreateAnswerKeyValuePairList(),
				value[46].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[46]).Create("wcat_preparedness$inspec_frequence_plant_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[47].ToString(),
				5000);

			((Teltevik.entities.request.SingleSelect)dataItemsPreparedness[47]).Create("wcat_preparedness$inspec_frequence_boring$" + value[0],
				"Opsynsfrekvens boring",
				false,
				CreateAnswerKeyValuePairList(),
				value[48].ToString());
			((Teltevik.entities.request.Text)dataItemsPreparedness[48]).Create("wcat_preparedness$inspec_frequence_boring_comments$" + value[0],
				"Bemærkning",
				false,
				false,
				value[49].ToString(),
				5000);

			((Teltevik.entities.request.Text)dataItemsPreparedness[49]).Create(
				CreateCommentId(value[0].ToString(), "wcat_preparedness", "", "Beredskab/Egenkontrol"),
                "Tilsynskommentar", 
                false,
                false,
                "",
                5000);
            ((Teltevik.entities.request.Picture)dataItemsPreparedness[50]).Create(
				CreatePictureId(value[0].ToString(), "wcat_preparedness", "", "Beredskab/Egenkontrol"),
                "Billede", 
                false, 
				"",
                new byte[0],
				geolocationEnabled);
            ((Teltevik.entities.request.Audio)dataItemsPreparedness[51]).Create(
				CreateAudioId(value[0].ToString(), "wcat_preparedness", "", "Beredskab/Egenkontrol"),
                "Lyd", 
                false, 
				"",
                new byte[0], geolocationEnabled);
 
			// create the element from the dataItems
			int j = 1;
	        // j is the number of leading preparedness elements, fixed at 1, and sampling places
	        // fill the slots from j onward. For example, with three SamplingPlace1 rows the array
	        // has 4 slots. The preparedness element sits at index 0 with order 1, and the places
	        // at indices 1, 2 and 3 with orders 2, 3 and 4.
	        int dataElementCount = j + tableSamplingPlace1Count;
            // Slots start out null. The loop below fills index 0 and each sampling-place iteration
            // fills its own slot, so every slot is set before return.
            var xElements = new Teltevik.entities.request.DataElement[dataElementCount];
	        // Only the first j slots are created here; each sampling-place slot is created inside
	        // its own iteration.
	        for (int i = 0; i < j; ++i)
	            xElements[i] = (new Teltevik.entities.request.DataElement());
	        // All 52 preparedness items go into a single element whose order argument is j, that
	        // is 1.
	        xElements[0].Create(CreateConditionId(value[0].ToString(), "wcat_preparedness", "", "Beredskab/Egenkontrol"),
				"Beredskab/Egenkontrol",
				"",
				dataItemsPreparedness,
				j);

			// Now for the sampling places "Prøvested"
            for (int cnt = 0; cnt < tableSamplingPlace1Count; ++cnt)
            {
				// get Type
		        DataTable samplingPlace1Type = inspectionDataSet.Tables["SamplingPlace1_Type_List"];
		        // The type options are read from SamplingPlace1_Type_List again on every
		        // iteration, giving each place a separate KeyValuePair array with identical
		        // content. An empty type list yields a zero-length options array for the Type
		        // select.
		        int typeCount = samplingPlace1Type.Rows.Count;

                var typeKeyValuePairList = new Teltevik.entities.request.KeyValuePair[typeCount];
                for (int i = 0; i < typeCount; ++i)
                {
                    var row = samplingPlace1Type.Rows[i];
			        var values = row.ItemArray;
                    typeKeyValuePairList[i] = (new Teltevik.entities.request.KeyValuePair());
                    // Column 0 becomes the key and column 1 the label. The order is the row index
                    // plus one, so the third type row gets order 3.
                    typeKeyValuePairList[i].Create(values[0].ToString(), values[1].ToString(), i+1);
                }

                // get "prøvested"
                
                var tableRow_ = tableSamplingPlace1.Rows[cnt];
		        // In a sampling-place row, column 0 is the row id used in every id and column 1 is
		        // appended to the element title. Column 2 is the name, column 3 the preselected
		        // type key and column 4 the remark.
		        object [] value_ = tableRow_.ItemArray;

                // Each place gets six items: name, type and remark, then the inspector's comment
                // Text, a Picture and an Audio. The name and remark Texts pass 60 and 255 as their
                // last argument, where the comment field passes 5000.
                Teltevik.entities.request.DataItem[] dataItems_ = { new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(),
                   new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio()};

                ((Teltevik.entities.request.Text)dataItems_[0]).Create("sampling_place$place_name$" + value_[0].ToString(), "Navn", false, false, value_[2].ToString(), 60);
                ((Teltevik.entities.request.SingleSelect)dataItems_[1]).Create("sampling_place$place_type_id$" + value_[0].ToString(), "Type", false, typeKeyValuePairList, value_[3].ToString());
                ((Teltevik.entities.request.Text)dataItems_[2]).Create("sampling_place$comments$" + value_[0].ToString(), "Bemærkning", false, false, value_[4].ToString(), 255);
                ((Teltevik.entities.request.Text)dataItems_[3]).Create(
				    CreateCommentId(value_[0].ToString(), "sampling_place", "", "Prøvetagningssted"),
                    "Tilsynskommentar", 
                    false,
                    false,
                    "",
                    5000);
                ((Teltevik.entities.request.Picture)dataItems_[4]).Create(
				    CreatePictureId(value_[0].ToString(), "sampling_place", "", "Prøvetagningssted"),
                    "Billede", 
                    false, 
				    "",
                    new byte[0],
				    geolocationEnabled);
                ((Teltevik.entities.request.Audio)dataItems_[5]).Create(
				    CreateAudioId(value_[0].ToString(), "sampling_place", "", "Prøvetagningssted"),
                    "Lyd", 
                    false, 
				    "",
                    new byte[0], geolocationEnabled);

                // Index j + cnt places the sampling place after the preparedness element, and its
                // order j + cnt + 1 keeps each order equal to index plus one. The subtitle
                // concatenates CreateLabel("t") with GetSelectedValue applied to the options list
                // alone; the SingleSelect item itself is not passed to it.
                xElements[j + cnt] = new Teltevik.entities.request.DataElement();

			    // create the element from the dataItems
                xElements[j + cnt].Create(CreateConditionId(value_[0].ToString(), "sampling_place", "", "Prøvetagningssted"),
				    "Prøvested " + value_[1].ToString(),
				    CreateLabel("t") + GetSelectedValue(typeKeyValuePairList),
				    dataItems_,
				    j + cnt + 1);

            } // end for loop
        // Whenever Preparedness1 has a row, the length is 1 plus the SamplingPlace1 row count.
        return xElements;
            
            } // End of function CreateElementList_Preparedness_SamplingPlace



		/// <summary>
		/// Builds up a soap element to be used in the creation of an WaterQuality Tilsyn - Stikprøveundersøgelser.
		/// Returns an array of DataItems, which may be empty. 
		/// </summary>
        private Teltevik.entities.request.DataItem[] CreateElementList_Evaluation(ref DataSet inspectionDataSet, bool geolocationEnabled, ref Teltevik.entities.request.KeyValuePair[] stdCommentsList)
        {

			// retrieve the required data from the database
            DataTable tableEvaluation1 = inspectionDataSet.Tables["Evaluation1"];
	        DataRow tableRow;
	        // Each Evaluation1 row becomes one Text item, so the result length equals the row
	        // count.
	        int tableEvaluation1Count = tableEvaluation1.Rows.Count;

            if (tableEvaluation1.Rows.Count == 0)
	            return new Teltevik.entities.request.DataItem[0];
	       
		    // The array is sized to the row count, and the loop fills every slot in row order, so
		    // no slot stays null.
		    Teltevik.entities.request.DataItem[] dataItemsEvaluation = new Teltevik.entities.request.DataItem[tableEvaluation1Count];
        	int rowCounter;
		    object [] tableRowItems;

         	if (tableEvaluation1Count>0)
            {
             	for(rowCounter = 0; rowCounter< tableEvaluation1Count; ++rowCounter)
                {
                    tableRow = tableEvaluation1.Rows[rowCounter];
                    // Column 0 is the id suffix, column 1 becomes the label and column 3 the
                    // prefilled text; column 2 is not read. For example, a row whose column 0 is 5
                    // gives the id ind_evaluation$comments$5, labelled with column 1 and holding
                    // column 3.
                    tableRowItems = tableRow.ItemArray;

				    dataItemsEvaluation[rowCounter] = new Teltevik.entities.request.Text();
				    ((Teltevik.entities.request.Text)dataItemsEvaluation[rowCounter]).Create("ind_evaluation$comments$" + tableRowItems[0],
					    tableRowItems[1].ToString(),
					    false,
                        false,
					    tableRowItems[3].ToString(),
                        5000);
					}
			}
        // Unlike the other builders, this one adds no comment, picture or audio item and wraps its
        // items in no DataElement; the caller receives only the per-row Text items.
        return dataItemsEvaluation;
            
            } // End of function CreateElementList_Evaluation



		/// <summary>
		/// Builds up a soap element to be used in the creation of an WaterQuality Tilsyn - Vandbehandlingsanlæg.
		/// Returns an array of DataItems, which may be empty. 
		/// </summary>
        private Teltevik.entities.request.DataItem[] CreateElementList_TreatmentFacility(ref DataSet inspectionDataSet, bool geolocationEnabled, ref Teltevik.entities.request.KeyValuePair[] stdCommentsList)
        {
            // get basic parameters for the inspection
            DataTable tableTF1 = inspectionDataSet.Tables["TreatmentFacility1"];
            // An empty TreatmentFacility1 returns a zero-length array; otherwise only row 0 is
            // used.
            if (tableTF1.Rows.Count == 0)
				// no data available
	            return new Teltevik.entities.request.DataItem[0];
			// setup radio items
            Teltevik.entities.request.KeyValuePair[] keyValuePairAcceptability = new Teltevik.entities.request.KeyValuePair[3];
            // Three option lists share the same content: string keys 0, 1 and 2, labels God,
            // Acceptabel and Uacceptabel, and orders 1 to 3, each order being the key plus one.
            // Each list is built as a separate array of separate objects, one for each of the
            // three selects that use them. This one goes to the select with id rat_barrier.
            keyValuePairAcceptability[0] = new Teltevik.entities.request.KeyValuePair();
            keyValuePairAcceptability[0].Create("0", "God", 1);
            keyValuePairAcceptability[1] = new Teltevik.entities.request.KeyValuePair();
            keyValuePairAcceptability[1].Create("1", "Acceptabel", 2);
            keyValuePairAcceptability[2]= new Teltevik.entities.request.KeyValuePair();
            keyValuePairAcceptability[2].Create("2", "Uacceptabel", 3);
            // outerMaintenance repeats the same three options in its own array, for the outer
            // maintenance select.
            var outerMaintenance = new Teltevik.entities.request.KeyValuePair[3];
            outerMaintenance[0] = new Teltevik.entities.request.KeyValuePair();
            outerMaintenance[0].Create("0", "God", 1);
            outerMaintenance[1] = new Teltevik.entities.request.KeyValuePair();
            outerMaintenance[1].Create("1", "Acceptabel", 2);
            outerMaintenance[2]= new Teltevik.entities.request.KeyValuePair();
            outerMaintenance[2].Create("2", "Uacceptabel", 3);
            // innerMaintenance repeats the same three options once more, for the inner maintenance
            // select.
            var innerMaintenance = new Teltevik.entities.request.KeyValuePair[3];
            innerMaintenance[0] = new Teltevik.entities.request.KeyValuePair();
            innerMaintenance[0].Create("0", "God", 1);
            innerMaintenance[1] = new Teltevik.entities.request.KeyValuePair();
            innerMaintenance[1].Create("1", "Acceptabel", 2);
            innerMaintenance[2]= new Teltevik.entities.request.KeyValuePair();
            innerMaintenance[2].Create("2", "Uacceptabel", 3);
	
			// add the contents to the soap element
			var value = tableTF1.Rows[0].ItemArray;
            // The fifteen items are two Number years, eight SingleSelect answers, a remark Text, a
            // standard-comment SingleSelect, the inspector's comment Text, a Picture and an Audio.
            // Item k, for k up to 10, reads column k+1, and column 0 is the row id in every id.
            // The year Numbers pass the strings 3000 and 1000 together with the unit år.
            Teltevik.entities.request.DataItem[] dataItems = { new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), 
                new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect() ,  new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(),
                new Teltevik.entities.request.Picture(),  new Teltevik.entities.request.Audio() };
                
            ((Teltevik.entities.request.Number)dataItems[0]).Create("wcat_treatment_facility$established_year$" + value[0], "Opført", false, false, "3000", "1000", value[1].ToString(), 0, "år");
            ((Teltevik.entities.request.Number)dataItems[1]).Create("wcat_treatment_facility$changed_year$" + value[0], "Senest renoveret", false, false, "3000", "1000", value[2].ToString(), 0, "år");
            ((Teltevik.entities.request.SingleSelect)dataItems[2]).Create("wcat_treatment_facility$locked$" + value[0], "Aflåst", false, CreateAnswerKeyValuePairList(), value[3].ToString());
            ((Teltevik.entities.request.SingleSelect)dataItems[3]).Create("wcat_treatment_facility$enclosed$" + value[0], "Indhegnet", false, CreateAnswerKeyValuePairList(), value[4].ToString());
            ((Teltevik.entities.request.SingleSelect)dataItems[4]).Create("wcat_treatment_facility$alarm_security$" + value[0], "Alarmsikret", false, CreateAnswerKeyValuePairList(), value[5].ToString());
            ((Teltevik.entities.request.SingleSelect)dataItems[5]).Create("wcat_treatment_facility$ventilation$" + value[0], "Luftindtag/ventilation", false, CreateAnswerKeyValuePairList(), value[6].ToString());
            ((Teltevik.entities.request.SingleSelect)dataItems[6]).Create("wcat_treatment_facility$rat_barrier$" + value[0], "Afløbsforhold", false, keyValuePairAcceptability, value[7].ToString());
            ((Teltevik.entities.request.SingleSelect)dataItems[7]).Create("wcat_treatment_facility$outer_maintenance$" + value[0], "Udvendig vedligehold", false, outerMaintenance, value[8].ToString());
            ((Teltevik.entities.request.SingleSelect)dataItems[8]).Create("wcat_treatment_facility$inner_maintenance$" + value[0], "Indvendig vedligehold", false, innerMaintenance, value[9].ToString());
            ((Teltevik.entities.request.SingleSelect)dataItems[9]).Create("wcat_treatment_facility$fire_fighting_water_collect$" + value[0], "Brandbil kan hente vand", false, CreateAnswerKeyValuePairList(), value[10].ToString());
            ((Teltevik.entities.request.Text)dataItems[10]).Create("wcat_treatment_facility$comments$" + value[0], "Bemærkning", false, false, value[11].ToString(), 5000);
            ((Teltevik.entities.request.SingleSelect)dataItems[11]).Create(
                CreateStdCommentId(value[0].ToString(), "wcat_treatment_facility", "", "Bygning"),
                "Std. tilsynskommentar", 
                false,
                stdCommentsList,
                "");
            ((Teltevik.entities.request.Text)dataItems[12]).Create(
                CreateCommentId(value[0].ToString(), "wcat_treatment_facility", "", "Bygning"),
                "Tilsynskommentar", 
                false,
                false,
                "",
                5000);
            ((Teltevik.entities.request.Picture)dataItems[13]).Create(
                CreatePictureId(value[0].ToString(), "wcat_treatment_facility", "", "Bygning"),
                "Billede", 
                false, 
				"",
                new byte[0],
				geolocationEnabled);
            ((Teltevik.entities.request.Audio)dataItems[14]).Create(
                CreateAudioId(value[0].ToString(), "wcat_treatment_facility", "", "Bygning"),
                "Lyd", 
                false, 
				"",
                new byte[0], geolocationEnabled);

            // Items 2 to 5 and 9 take options from CreateAnswerKeyValuePairList(), and items 6 to
            // 8 from the three local lists. Item 11 uses the caller's stdCommentsList with nothing
            // preselected. Its id shares the section title Bygning with the comment, picture and
            // audio ids.
            return dataItems;
		} // end CreateElementList_TreatmentFacility()

	}
}
