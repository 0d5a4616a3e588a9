/*
 * Turns rows of an inspection DataSet into request elements for three asset kinds. Hydrophores and
 * service pumps share one flat list, while each water tower becomes a group of twelve sections.
 * Both methods read their tables by fixed names and walk the rows in table order. Field items get
 * a row cell as their value and an id of the form table$column$key, where the key is column 0.
 * Each inspectable section ends with the same four items: a standard comment, a free comment, a
 * picture and an audio item. Their ids come from the class's CreateStdCommentId, CreateCommentId,
 * CreatePictureId and CreateAudioId helpers, and they are fed by the shared standard comment list
 * and the geolocation flag.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Teltevik.entities.request;
using System.IO.Compression;

namespace SelroRo
{
    public partial class Database
    {
        /// <summary>
        /// Builds one DataElement per Hydrophore1 row, followed by one per ServicePump1 row, and
        /// returns them as a single array. The array is sized to the sum of both row counts, so two
        /// empty tables yield an empty array. A missing table makes Tables[...] return null, and
        /// the Rows access then throws. The ref parameters are only read here. The returned array
        /// is a DataElement[] seen through array covariance, so a caller storing any other Element
        /// subtype in it gets an ArrayTypeMismatchException.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_PumpingOut(ref DataSet inspectionDataSet, bool geolocationEnabled, ref Teltevik.entities.request.KeyValuePair[] stdCommentsList)
        {
            // Hydrophore rows are read by position. Column 0 is the key used in every id, column 1
            // is the displayed number, and columns 2 to 5 hold the established date, manufacturer,
            // volume and remark, so the table needs at least six columns.
            DataTable dataTable1 = inspectionDataSet.Tables["Hydrophore1"];
            int rowCount1 = dataTable1.Rows.Count;
            // Service pump rows use columns 0 to 8: key, number, established date, type, yield,
            // outlet pressure, frequency steering answer, pressure zone and remark, so the table
            // needs at least nine columns.
            DataTable dataTable2 = inspectionDataSet.Tables["ServicePump1"];
            int rowCount2 = dataTable2.Rows.Count;
            Teltevik.entities.request.DataElement[] dataElements;

            // Hydrophores take slots 0 to rowCount1 - 1 and pumps follow at an offset of
            // rowCount1. With 2 hydrophores and 3 pumps the array has 5 slots and the pumps land
            // in slots 2, 3 and 4.
            dataElements = new Teltevik.entities.request.DataElement[rowCount1 + rowCount2];

            for (int i = 0; i < rowCount1; i++)
            {
                // A DBNull cell becomes an empty string through ToString, so null database values
                // reach the items as empty text instead of throwing.
                object[] itemArray = dataTable1.Rows[i].ItemArray;
                // Each hydrophore gets eight items: four fields filled from columns 2 to 5, then
                // the four inspection items. Those four are identified by the key, the table name,
                // an empty third argument and the section name Hydrofor. Field ids join table,
                // column and key with dollar signs, so key 17 gives wcat_hydrophore$volume$17.
                // Only the picture item receives geolocationEnabled; audio always gets false. The
                // casts below rely on this initializer's order, so adding or moving an item means
                // changing the initializer and the index together.
                Teltevik.entities.request.DataItem[] dataItems = new Teltevik.entities.request.DataItem[8] { new Teltevik.entities.request.Date(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio() };

                ((Teltevik.entities.request.Date)dataItems[0]).Create("wcat_hydrophore$established_date$" + itemArray[0].ToString(), "Etableret", false, false, "3000-01-01", "1800-01-01", itemArray[2].ToString());
                ((Teltevik.entities.request.Text)dataItems[1]).Create("wcat_hydrophore$manufacture$" + itemArray[0].ToString(), "Fabrikat", false, false, itemArray[3].ToString(), 40);
                ((Teltevik.entities.request.Number)dataItems[2]).Create("wcat_hydrophore$volume$" + itemArray[0].ToString(), "Volumen", false, false, "100000", "0", itemArray[4].ToString(), 2, "l");
                ((Teltevik.entities.request.Text)dataItems[3]).Create("wcat_hydrophore$comments$" + itemArray[0].ToString(), "Bemærkning", false, false, itemArray[5].ToString(), 5000);

                ((Teltevik.entities.request.SingleSelect)dataItems[4]).Create(CreateStdCommentId(itemArray[0].ToString(), "wcat_hydrophore", "", "Hydrofor"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)dataItems[5]).Create(CreateCommentId(itemArray[0].ToString(), "wcat_hydrophore", "", "Hydrofor"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)dataItems[6]).Create(CreatePictureId(itemArray[0].ToString(), "wcat_hydrophore", "", "Hydrofor"), "Billede", false, "", new byte[] { }, geolocationEnabled);
                ((Teltevik.entities.request.Audio)dataItems[7]).Create(CreateAudioId(itemArray[0].ToString(), "wcat_hydrophore", "", "Hydrofor"), "Lyd", false, "", new byte[] { }, false);

                // Each slot starts out null, so the element must be allocated before Create is
                // called on it.
                dataElements[i] = new Teltevik.entities.request.DataElement();
                // The element id comes from CreateConditionId with the same arguments as this
                // section's comment ids. The title is Hydrofor nr. plus column 1, and the summary
                // is CreateLabel("f") followed by the manufacturer in column 3. Position i + 1
                // numbers hydrophores from 1.
                dataElements[i].Create(CreateConditionId(itemArray[0].ToString(), "wcat_hydrophore", "", "Hydrofor"), "Hydrofor nr. " + itemArray[1].ToString(), CreateLabel("f") + itemArray[3].ToString(), dataItems, i + 1);
            }

            // The second pass writes the pumps after all the hydrophores.
            for (int i = 0; i < rowCount2; i++)
            {
                object[] itemArray = dataTable2.Rows[i].ItemArray;
                // Each pump gets eleven items: seven fields from columns 2 to 8, then the four
                // inspection items under section name Rentvandspumpe. Frequency steering is a
                // single select whose options come from CreateAnswerKeyValuePairList and whose
                // current value is column 6. Yield and outlet pressure are numbers with the same
                // 100000 and 0 string pair as the hydrophore volume, but with their own trailing
                // integers and the units m³/t and bar.
                Teltevik.entities.request.DataItem[] dataItems = new Teltevik.entities.request.DataItem[11] { new Teltevik.entities.request.Date(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio() };

                ((Teltevik.entities.request.Date)dataItems[0]).Create("wcat_service_pump$established_date$" + itemArray[0].ToString(), "Etableret", false, false, "3000-01-01", "1800-01-01", itemArray[2].ToString());
                ((Teltevik.entities.request.Text)dataItems[1]).Create("wcat_service_pump$type$" + itemArray[0].ToString(), "Type", false, false, itemArray[3].ToString(), 100);
                ((Teltevik.entities.request.Number)dataItems[2]).Create("wcat_service_pump$yield$" + itemArray[0].ToString(), "Ydelse", false, false, "100000", "0", itemArray[4].ToString(), 1, "m³/t");
                ((Teltevik.entities.request.Number)dataItems[3]).Create("wcat_service_pump$outlet_pressure$" + itemArray[0].ToString(), "Afg. tryk", false, false, "100000", "0", itemArray[5].ToString(), 2, "bar");
                ((Teltevik.entities.request.SingleSelect)dataItems[4]).Create("wcat_service_pump$freq_steering$" + itemArray[0].ToString(), "Frekvensstyret", false, CreateAnswerKeyValuePairList(), itemArray[6].ToString());
                ((Teltevik.entities.request.Text)dataItems[5]).Create("wcat_service_pump$pressure_zone$" + itemArray[0].ToString(), "Trykzone", false, false, itemArray[7].ToString(), 100);
                ((Teltevik.entities.request.Text)dataItems[6]).Create("wcat_service_pump$comments$" + itemArray[0].ToString(), "Bemærkning", false, false, itemArray[8].ToString(), 5000);

                ((Teltevik.entities.request.SingleSelect)dataItems[7]).Create(CreateStdCommentId(itemArray[0].ToString(), "wcat_service_pump", "", "Rentvandspumpe"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)dataItems[8]).Create(CreateCommentId(itemArray[0].ToString(), "wcat_service_pump", "", "Rentvandspumpe"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)dataItems[9]).Create(CreatePictureId(itemArray[0].ToString(), "wcat_service_pump", "", "Rentvandspumpe"), "Billede", false, "", new byte[] { }, geolocationEnabled);
                ((Teltevik.entities.request.Audio)dataItems[10]).Create(CreateAudioId(itemArray[0].ToString(), "wcat_service_pump", "", "Rentvandspumpe"), "Lyd", false, "", new byte[] { }, false);

                // The rowCount1 offset keeps the hydrophore slots untouched.
                dataElements[i + rowCount1] = new Teltevik.entities.request.DataElement();
                // Positions continue from the hydrophores: with 2 hydrophores the first pump gets
                // position 3, so positions run from 1 to rowCount1 + rowCount2 without gaps. The
                // summary uses CreateLabel("t") with the pump type from column 3.
                dataElements[i + rowCount1].Create(CreateConditionId(itemArray[0].ToString(), "wcat_service_pump", "", "Rentvandspumpe"), "Rentvandspumpe nr. " + itemArray[1].ToString(), CreateLabel("t") + itemArray[3].ToString(), dataItems, i + rowCount1 + 1);
            }

            // The array holds all hydrophores first, then all pumps, each in table order.
            return dataElements;
        }

        /// <summary>
        /// Builds one GroupElement per WaterTower1 row, each holding twelve DataElements that split
        /// the tower's data into sections numbered 1 to 12. Groups are numbered from i + 1, so
        /// positions start at 1 on every call and do not continue from the pumping list. An empty
        /// table yields an empty array. The ref parameters are only read.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_WaterTower(ref DataSet inspectionDataSet, bool geolocationEnabled, ref Teltevik.entities.request.KeyValuePair[] stdCommentsList)
        {
            // Columns are read by position up to index 23, so the table needs at least 24 columns.
            // They are: 0 key, 1 number, 2 and 3 established and changed dates, 4 volume, 5
            // construction, 6 ventilation, 7 overflow, 8 remark, 9 and 10 water level alarms, 11
            // terrain placement, 12 enclosure, 13 nearby planting, 14 fire hydrant, 15 and 16 last
            // inspection date and inspector, 17 trespass alarm, 18 land registry number, 19 to 22
            // Ejerlav, Kortblad and the X and Y coordinates, and 23 the last inspection remark.
            DataTable dataTable = inspectionDataSet.Tables["WaterTower1"];
            int rowCount = dataTable.Rows.Count;
            // This array holds one group per row; the twelve sections live inside each group.
            Teltevik.entities.request.GroupElement[] groupElements = new Teltevik.entities.request.GroupElement[rowCount];

            for (int i = 0; i < rowCount; i++)
            {
                object[] itemArray = dataTable.Rows[i].ItemArray;
                // The terrain placement options are rebuilt for every row, so each tower's select
                // holds its own KeyValuePair instances.
                Teltevik.entities.request.KeyValuePair[] answerList = new Teltevik.entities.request.KeyValuePair[3] { new Teltevik.entities.request.KeyValuePair(), new Teltevik.entities.request.KeyValuePair(), new Teltevik.entities.request.KeyValuePair() };
                
                // The keys are a, b and p, with orders 1 to 3. The current value passed in from
                // column 11 is not checked against these keys here.
                answerList[0].Create("a", "Over", 1);
                answerList[1].Create("b", "Under", 2);
                answerList[2].Create("p", "Delvis", 3);

                // Section 1, Generelt, has seven fields and the four inspection items. Columns are
                // not read in order: the terrain select reads column 11, the fire hydrant column
                // 14 and the remark column 8. So the index in each call, not the item's place in
                // this array, decides which value the item shows.
                Teltevik.entities.request.DataItem[] dataItems = new Teltevik.entities.request.DataItem[11] { new Teltevik.entities.request.Date(), new Teltevik.entities.request.Date(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio() };

                ((Teltevik.entities.request.Date)dataItems[0]).Create("wcat_water_tower$established_date$" + itemArray[0].ToString(), "Etableret", false, false, "3000-01-01", "1800-01-01", itemArray[2].ToString());
                ((Teltevik.entities.request.Date)dataItems[1]).Create("wcat_water_tower$changed_date$" + itemArray[0].ToString(), "Ændret", false, false, "3000-01-01", "1800-01-01", itemArray[3].ToString());
                ((Teltevik.entities.request.Number)dataItems[2]).Create("wcat_water_tower$volume$" + itemArray[0].ToString(), "Volumen", false, false, "100000", "0", itemArray[4].ToString(), 2, "m³");
                ((Teltevik.entities.request.Text)dataItems[3]).Create("wcat_water_tower$type$" + itemArray[0].ToString(), "Materiale/opbygning", false, false, itemArray[5].ToString(), 100);
                ((Teltevik.entities.request.SingleSelect)dataItems[4]).Create("wcat_water_tower$terrain_level$" + itemArray[0].ToString(), "Placering i forhold til terræn", false, answerList, itemArray[11].ToString());
                ((Teltevik.entities.request.SingleSelect)dataItems[5]).Create("wcat_water_tower$fire_hydrant$" + itemArray[0].ToString(), "Brandhane", false, CreateAnswerKeyValuePairList(), itemArray[14].ToString());
                ((Teltevik.entities.request.Text)dataItems[6]).Create("wcat_water_tower$comments$" + itemArray[0].ToString(), "Bemærkning", false, false, itemArray[8].ToString(), 5000);

                ((Teltevik.entities.request.SingleSelect)dataItems[7]).Create(CreateStdCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Generelt"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)dataItems[8]).Create(CreateCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Generelt"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)dataItems[9]).Create(CreatePictureId(itemArray[0].ToString(), "wcat_water_tower", "", "Generelt"), "Billede", false, "", new byte[] { }, geolocationEnabled);
                ((Teltevik.entities.request.Audio)dataItems[10]).Create(CreateAudioId(itemArray[0].ToString(), "wcat_water_tower", "", "Generelt"), "Lyd", false, "", new byte[] { }, false);

                // Section 2, Udenomsareal, holds the enclosure and nearby planting answers from
                // columns 12 and 13, then its inspection items. Its helper-built ids differ from
                // section 1's only through the section name passed to the helpers.
                Teltevik.entities.request.DataItem[] dataItems2 = new Teltevik.entities.request.DataItem[6] { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio() };

                ((Teltevik.entities.request.SingleSelect)dataItems2[0]).Create("wcat_water_tower$enclosed$" + itemArray[0].ToString(), "Indhegnet", false, CreateAnswerKeyValuePairList(), itemArray[12].ToString());
                ((Teltevik.entities.request.SingleSelect)dataItems2[1]).Create("wcat_water_tower$planting_nearby$" + itemArray[0].ToString(), "Tætliggende beplantning", false, CreateAnswerKeyValuePairList(), itemArray[13].ToString());

                ((Teltevik.entities.request.SingleSelect)dataItems2[2]).Create(CreateStdCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Udenomsareal"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)dataItems2[3]).Create(CreateCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Udenomsareal"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)dataItems2[4]).Create(CreatePictureId(itemArray[0].ToString(), "wcat_water_tower", "", "Udenomsareal"), "Billede", false, "", new byte[] { }, geolocationEnabled);
                ((Teltevik.entities.request.Audio)dataItems2[5]).Create(CreateAudioId(itemArray[0].ToString(), "wcat_water_tower", "", "Udenomsareal"), "Lyd", false, "", new byte[] { }, false);

                // Section 3 is a fixed checkpoint. Its answer item gets an id from CreateAnswerId
                // and the hard-coded value 1 instead of a row cell, and its element summary is the
                // literal Ja. Sections 7, 8 and 11 repeat this pattern. The preset value and the
                // summary text are set in separate places, so changing one leaves the other
                // unchanged.
                Teltevik.entities.request.DataItem[] dataItems3 = new Teltevik.entities.request.DataItem[5] { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio() };
		
                ((Teltevik.entities.request.SingleSelect)dataItems3[0]).Create(CreateAnswerId(itemArray[0].ToString(), "wcat_water_tower", "", "Renholdt og ryddeligt"), "Renholdt og ryddeligt", false, CreateAnswerKeyValuePairList(), "1");

                ((Teltevik.entities.request.SingleSelect)dataItems3[1]).Create(CreateStdCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Renholdt og ryddeligt"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)dataItems3[2]).Create(CreateCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Renholdt og ryddeligt"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)dataItems3[3]).Create(CreatePictureId(itemArray[0].ToString(), "wcat_water_tower", "", "Renholdt og ryddeligt"), "Billede", false, "", new byte[] { }, geolocationEnabled);
                ((Teltevik.entities.request.Audio)dataItems3[4]).Create(CreateAudioId(itemArray[0].ToString(), "wcat_water_tower", "", "Renholdt og ryddeligt"), "Lyd", false, "", new byte[] { }, false);

                // Section 4, Alarmer, holds the high and low water level alarms from columns 9 and
                // 10 and the trespass alarm from column 17. Each one uses a fresh list from
                // CreateAnswerKeyValuePairList.
                Teltevik.entities.request.DataItem[] dataItems4 = new Teltevik.entities.request.DataItem[7] { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio() };
		
                ((Teltevik.entities.request.SingleSelect)dataItems4[0]).Create("wcat_water_tower$alarm_w_level_high$" + itemArray[0].ToString(), "Alarm - høj vandstand", false, CreateAnswerKeyValuePairList(), itemArray[9].ToString());
                ((Teltevik.entities.request.SingleSelect)dataItems4[1]).Create("wcat_water_tower$alarm_w_level_low$" + itemArray[0].ToString(), "Alarm - lav vandstand", false, CreateAnswerKeyValuePairList(), itemArray[10].ToString());
                ((Teltevik.entities.request.SingleSelect)dataItems4[2]).Create("wcat_water_tower$alarm_trespass$" + itemArray[0].ToString(), "Alarm - uvedkommen indtrængen", false, CreateAnswerKeyValuePairList(), itemArray[17].ToString());

                ((Teltevik.entities.request.SingleSelect)dataItems4[3]).Create(CreateStdCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Alarmer"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)dataItems4[4]).Create(CreateCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Alarmer"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)dataItems4[5]).Create(CreatePictureId(itemArray[0].ToString(), "wcat_water_tower", "", "Alarmer"), "Billede", false, "", new byte[] { }, geolocationEnabled);
                ((Teltevik.entities.request.Audio)dataItems4[6]).Create(CreateAudioId(itemArray[0].ToString(), "wcat_water_tower", "", "Alarmer"), "Lyd", false, "", new byte[] { }, false);

                // Section 5, Ventilation, passes ventilation as the helpers' third argument where
                // most sections pass an empty string. Its comment, picture, audio and condition
                // ids are therefore built from different inputs than those of the other sections.
                Teltevik.entities.request.DataItem[] dataItems5 = new Teltevik.entities.request.DataItem[5] { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio() };

                ((Teltevik.entities.request.SingleSelect)dataItems5[0]).Create("wcat_water_tower$ventilation$" + itemArray[0].ToString(), "Ventilation", false, CreateAnswerKeyValuePairList(), itemArray[6].ToString());

                ((Teltevik.entities.request.SingleSelect)dataItems5[1]).Create(CreateStdCommentId(itemArray[0].ToString(), "wcat_water_tower", "ventilation", "Ventilation"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)dataItems5[2]).Create(CreateCommentId(itemArray[0].ToString(), "wcat_water_tower", "ventilation", "Ventilation"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)dataItems5[3]).Create(CreatePictureId(itemArray[0].ToString(), "wcat_water_tower", "ventilation", "Ventilation"), "Billede", false, "", new byte[] { }, geolocationEnabled);
                ((Teltevik.entities.request.Audio)dataItems5[4]).Create(CreateAudioId(itemArray[0].ToString(), "wcat_water_tower", "ventilation", "Ventilation"), "Lyd", false, "", new byte[] { }, false);

                // Section 6, Overløb, follows the ventilation pattern, with overflow as the third
                // helper argument and its answer taken from column 7.
                Teltevik.entities.request.DataItem[] dataItems6 = new Teltevik.entities.request.DataItem[5] { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio() };

                ((Teltevik.entities.request.SingleSelect)dataItems6[0]).Create("wcat_water_tower$overflow$" + itemArray[0].ToString(), "Overløb", false, CreateAnswerKeyValuePairList(), itemArray[7].ToString());

                ((Teltevik.entities.request.SingleSelect)dataItems6[1]).Create(CreateStdCommentId(itemArray[0].ToString(), "wcat_water_tower", "overflow", "Overløb"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)dataItems6[2]).Create(CreateCommentId(itemArray[0].ToString(), "wcat_water_tower", "overflow", "Overløb"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)dataItems6[3]).Create(CreatePictureId(itemArray[0].ToString(), "wcat_water_tower", "overflow", "Overløb"), "Billede", false, "", new byte[] { }, geolocationEnabled);
                ((Teltevik.entities.request.Audio)dataItems6[4]).Create(CreateAudioId(itemArray[0].ToString(), "wcat_water_tower", "overflow", "Overløb"), "Lyd", false, "", new byte[] { }, false);

                // Section 7 is a fixed checkpoint built like section 3, with preset value 1.
                Teltevik.entities.request.DataItem[] dataItems7 = new Teltevik.entities.request.DataItem[5] { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio() };
		
                ((Teltevik.entities.request.SingleSelect)dataItems7[0]).Create(CreateAnswerId(itemArray[0].ToString(), "wcat_water_tower", "", "Aflåst låge eller lem"), "Aflåst låge eller lem", false, CreateAnswerKeyValuePairList(), "1");

                ((Teltevik.entities.request.SingleSelect)dataItems7[1]).Create(CreateStdCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Aflåst låge eller lem"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)dataItems7[2]).Create(CreateCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Aflåst låge eller lem"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)dataItems7[3]).Create(CreatePictureId(itemArray[0].ToString(), "wcat_water_tower", "", "Aflåst låge eller lem"), "Billede", false, "", new byte[] { }, geolocationEnabled);
                ((Teltevik.entities.request.Audio)dataItems7[4]).Create(CreateAudioId(itemArray[0].ToString(), "wcat_water_tower", "", "Aflåst låge eller lem"), "Lyd", false, "", new byte[] { }, false);

                // Section 8 is another fixed checkpoint built like section 3.
                Teltevik.entities.request.DataItem[] dataItems8 = new Teltevik.entities.request.DataItem[5] { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio() };
		
                ((Teltevik.entities.request.SingleSelect)dataItems8[0]).Create(CreateAnswerId(itemArray[0].ToString(), "wcat_water_tower", "", "Tætsluttende låg"), "Tætsluttende låg", false, CreateAnswerKeyValuePairList(), "1");

                ((Teltevik.entities.request.SingleSelect)dataItems8[1]).Create(CreateStdCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Tætsluttende låg"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)dataItems8[2]).Create(CreateCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Tætsluttende låg"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)dataItems8[3]).Create(CreatePictureId(itemArray[0].ToString(), "wcat_water_tower", "", "Tætsluttende låg"), "Billede", false, "", new byte[] { }, geolocationEnabled);
                ((Teltevik.entities.request.Audio)dataItems8[4]).Create(CreateAudioId(itemArray[0].ToString(), "wcat_water_tower", "", "Tætsluttende låg"), "Lyd", false, "", new byte[] { }, false);

                // Section 9 carries only the previous inspection's date, inspector and remark,
                // from columns 15, 16 and 23. It has no comment, picture or audio items.
                Teltevik.entities.request.DataItem[] dataItems9 = new Teltevik.entities.request.DataItem[3] { new Teltevik.entities.request.Date(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text() };

                ((Teltevik.entities.request.Date)dataItems9[0]).Create("wcat_water_tower$last_inspec_date$" + itemArray[0].ToString(), "Seneste inspektion", false, false, "3000-01-01", "1800-01-01", itemArray[15].ToString());
                ((Teltevik.entities.request.Text)dataItems9[1]).Create("wcat_water_tower$last_inspec_by$" + itemArray[0].ToString(), "Seneste inspektion udført af", false, false, itemArray[16].ToString(), 30);
                ((Teltevik.entities.request.Text)dataItems9[2]).Create("wcat_water_tower$last_inspec_comments$" + itemArray[0].ToString(), "Seneste inspektion bemærkning", false, false, itemArray[23].ToString(), 5000);

                // Section 10 has no field of its own, only the four inspection items.
                Teltevik.entities.request.DataItem[] dataItems10 = new Teltevik.entities.request.DataItem[4] { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio() };
		
                ((Teltevik.entities.request.SingleSelect)dataItems10[0]).Create(CreateStdCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Ind- og udvendig vedligeholdelse"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)dataItems10[1]).Create(CreateCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Ind- og udvendig vedligeholdelse"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)dataItems10[2]).Create(CreatePictureId(itemArray[0].ToString(), "wcat_water_tower", "", "Ind- og udvendig vedligeholdelse"), "Billede", false, "", new byte[] { }, geolocationEnabled);
                ((Teltevik.entities.request.Audio)dataItems10[3]).Create(CreateAudioId(itemArray[0].ToString(), "wcat_water_tower", "", "Ind- og udvendig vedligeholdelse"), "Lyd", false, "", new byte[] { }, false);

                // Section 11 is the last fixed checkpoint, built like section 3.
                Teltevik.entities.request.DataItem[] dataItems11 = new Teltevik.entities.request.DataItem[5] { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio() };
		
                ((Teltevik.entities.request.SingleSelect)dataItems11[0]).Create(CreateAnswerId(itemArray[0].ToString(), "wcat_water_tower", "", "Fri for utætheder"), "Fri for utætheder", false, CreateAnswerKeyValuePairList(), "1");

                ((Teltevik.entities.request.SingleSelect)dataItems11[1]).Create(CreateStdCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Fri for utætheder"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)dataItems11[2]).Create(CreateCommentId(itemArray[0].ToString(), "wcat_water_tower", "", "Fri for utætheder"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)dataItems11[3]).Create(CreatePictureId(itemArray[0].ToString(), "wcat_water_tower", "", "Fri for utætheder"), "Billede", false, "", new byte[] { }, geolocationEnabled);
                ((Teltevik.entities.request.Audio)dataItems11[4]).Create(CreateAudioId(itemArray[0].ToString(), "wcat_water_tower", "", "Fri for utætheder"), "Lyd", false, "", new byte[] { }, false);

                // Section 12 gives the land registry number a normal column id. Ejerlav, Kortblad
                // and both coordinates share the id doNotUpdate and pass true as the third
                // argument where the other items pass false. The coordinates use the string pair
                // 100000000 and -100000000 and an empty unit.
                Teltevik.entities.request.DataItem[] dataItems12 = new Teltevik.entities.request.DataItem[5] { new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number() };
		
                ((Teltevik.entities.request.Text)dataItems12[0]).Create("wcat_water_tower$land_reg_no$" + itemArray[0].ToString(), "Matrikelnr.", false, false, itemArray[18].ToString(), 20);
                ((Teltevik.entities.request.Text)dataItems12[1]).Create("doNotUpdate", "Ejerlav", true, false, itemArray[19].ToString(), 12);
                ((Teltevik.entities.request.Text)dataItems12[2]).Create("doNotUpdate", "Kortblad", true, false, itemArray[20].ToString(), 30);
                ((Teltevik.entities.request.Number)dataItems12[3]).Create("doNotUpdate", "X - koordinat", true, false, "100000000", "-100000000", itemArray[21].ToString(), 8, "");
                ((Teltevik.entities.request.Number)dataItems12[4]).Create("doNotUpdate", "Y - koordinat", true, false, "100000000", "-100000000", itemArray[22].ToString(), 8, "");

                // Twelve elements are allocated up front and filled by position. Each Create below
                // pairs one item array with its section number from 1 to 12.
                Teltevik.entities.request.DataElement[] dataElements = new Teltevik.entities.request.DataElement[12] { new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement(), new Teltevik.entities.request.DataElement() };
                // Sections without a summary pass an empty string as the third argument.
                dataElements[0].Create(CreateConditionId(itemArray[0].ToString(), "wcat_water_tower", "", "Generelt"), "Generelt", "", dataItems, 1);
                dataElements[1].Create(CreateConditionId(itemArray[0].ToString(), "wcat_water_tower", "", "Udenomsareal"), "Udenomsareal", "", dataItems2, 2);
                // A fixed checkpoint's summary is CreateLabel("d") plus the literal Ja, whatever
                // the row holds.
                dataElements[2].Create(CreateConditionId(itemArray[0].ToString(), "wcat_water_tower", "", "Renholdt og ryddeligt"), "Renholdt og ryddeligt", CreateLabel("d") + "Ja", dataItems3, 3);
                dataElements[3].Create(CreateConditionId(itemArray[0].ToString(), "wcat_water_tower", "", "Alarmer"), "Alarmer", "", dataItems4, 4);
                // The ventilation and overflow summaries come from GetAnswer on the same columns 6
                // and 7 that feed their answer items, so summary and answer follow the row
                // together.
                dataElements[4].Create(CreateConditionId(itemArray[0].ToString(), "wcat_water_tower", "ventilation", "Ventilation"), "Ventilation", CreateLabel("d") + GetAnswer(itemArray[6].ToString()), dataItems5, 5);
                dataElements[5].Create(CreateConditionId(itemArray[0].ToString(), "wcat_water_tower", "overflow", "Overløb"), "Overløb", CreateLabel("d") + GetAnswer(itemArray[7].ToString()), dataItems6, 6);
                dataElements[6].Create(CreateConditionId(itemArray[0].ToString(), "wcat_water_tower", "", "Aflåst låge eller lem"), "Aflåst låge eller lem", CreateLabel("d") + "Ja", dataItems7, 7);
                dataElements[7].Create(CreateConditionId(itemArray[0].ToString(), "wcat_water_tower", "", "Tætsluttende låg"), "Tætsluttende låg", CreateLabel("d") + "Ja", dataItems8, 8);
                // Inspektion and Placering use doNotUpdate instead of a condition id, and neither
                // section has inspection items.
                dataElements[8].Create("doNotUpdate", "Inspektion", "", dataItems9, 9);
                dataElements[9].Create(CreateConditionId(itemArray[0].ToString(), "wcat_water_tower", "", "Ind- og udvendig vedligeholdelse"), "Ind- og udvendig vedligeholdelse", "", dataItems10, 10);
                dataElements[10].Create(CreateConditionId(itemArray[0].ToString(), "wcat_water_tower", "", "Fri for utætheder"), "Fri for utætheder", CreateLabel("d") + "Ja", dataItems11, 11);
                dataElements[11].Create("doNotUpdate", "Placering", "", dataItems12, 12);

                // The group itself also uses the id doNotUpdate, while its sections carry the
                // condition ids.
                groupElements[i] = new Teltevik.entities.request.GroupElement();
                // The group summary is CreateLabel("v") followed by the volume in column 4 and the
                // unit, written as m plus the superscript three. For a volume of 250 the text ends
                // in 250 m³.
                groupElements[i].Create("doNotUpdate", "Højdebeholder nr. " + itemArray[1].ToString(), CreateLabel("v") + itemArray[4].ToString() + " m" + "³", dataElements, i + 1);
            }

            // This is returned through array covariance like the pumping list, so only
            // GroupElement instances may later be stored in it.
            return groupElements;
        }
    }
}
