/*
 * Builds the inspection form sections for localisation, environmental approval, air emissions, VOC
 * and wastewater, reading each from a named table in the supplied DataSet. Each method fills a
 * fixed-size scratch array of Element objects, then copies the used slots into an array of exactly
 * the right length. A section backed by a single row becomes a DataElement holding a list of
 * DataItems. A section backed by many rows becomes a GroupElement with one child DataElement per
 * row. Each item is keyed either with the literal "doNotUpdate" or with a '$'-joined key ending in
 * values from the row's leading columns. Control-point sections come from
 * CreateElementList_Control.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;

using Teltevik.entities.request;

namespace SelroRo
{
    public partial class Database
    {
        /// <summary>
        /// Builds up to five localisation sections, in the order t01 to t05. Each section is added
        /// only when its table has rows, so the result can be empty. Every table named here must
        /// exist in the DataSet: the DataTableCollection indexer returns null for an unknown name,
        /// and reading Rows on that null throws a NullReferenceException.
        /// </summary>
        private Element[] CreateElementList_Localisation(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            // Five slots, one for each possible section, so numberOfElements can never run past
            // the end of this array.
            Element[] outputElementList = new Element[5];
            // Serves both as the next free slot and, plus one, as the 1-based position handed to
            // each section's Create call.
            int numberOfElements = 0;

            // Zone, plantype, plannr., vandforsyning, afstand til nærmeste forureningsfølsomme område
            DataItem[] itemList_Localisation1 = new DataItem[] { 
                   new Text(),
                   new Text(),
                   new Text(),
                   new Text(),
                   new Number(),
                   new Comment()
                };

            // Only the first row of this table is used. Its columns are read by position: column 0
            // is the id that ends the distance key, columns 1 to 4 are the four text values, and
            // columns 5 and 6 feed the Number item.
            DataTable dataTable_Localisation1 = inspectionDataSet.Tables["Localisation1"];
            // If the table has no rows, the six items above stay uncreated and are dropped, and
            // every later section moves up one slot.
            if (dataTable_Localisation1.Rows.Count > 0)
            {
                // ItemArray holds the row's values in column order. A database NULL arrives as
                // DBNull, whose ToString() returns an empty string, so empty columns become ""
                // rather than throwing.
                object[] valueArray = dataTable_Localisation1.Rows[0].ItemArray;

                ((Text)itemList_Localisation1[0]).Create("doNotUpdate", "Zone", true, false, valueArray[1].ToString(), 40);
                ((Text)itemList_Localisation1[1]).Create("doNotUpdate", "Plantype", true, false, valueArray[2].ToString(), 40);
                ((Text)itemList_Localisation1[2]).Create("doNotUpdate", "Plannr.", true, false, valueArray[3].ToString(), 12);
                ((Text)itemList_Localisation1[3]).Create("doNotUpdate", "Vandforsyning", true, false, valueArray[4].ToString(), 40);
                ((Number)itemList_Localisation1[4]).Create("ind_surroundings$dist_other_area$" + valueArray[0].ToString(), "Afstand til nærmeste forureningsfølsomme område", false, false, "1000000", "0", valueArray[5].ToString(), 0, valueArray[6].ToString());
                ((Comment)itemList_Localisation1[5]).Create("note$Lokalisering - Plantype", "Notesblok", false, false, "");

                // The position given here depends on what came before. For example, if this is the
                // first section added, it sits in slot 0 and gets position 1. If it is skipped,
                // t02 takes slot 0 and position 1 instead.
                outputElementList[numberOfElements] = new DataElement();
                ((DataElement)outputElementList[numberOfElements]).Create("t01", "Lokalisering - Plantype", "Zone, plantype, plannr., vandforsyning, afstand til nærmeste forureningsfølsomme område", itemList_Localisation1, numberOfElements + 1);
                numberOfElements++;
            }

            // Virksomhedens lokalisering, potentiel miljøbelastning
            DataTable dataTable_Localisation2_VulnerabilityCode_List = inspectionDataSet.Tables["Localisation2_VulnerabilityCode_List"];
            // The option list for the first select is built whether or not Localisation2 has rows.
            // An empty code table yields a zero-length options array, which is still passed to the
            // SingleSelect.
            int codeList_Localisation2_VulnerabilityCode_List_COUNT = dataTable_Localisation2_VulnerabilityCode_List.Rows.Count;
            // Each option uses column 0 as its key, column 1 as its label, and j + 1 as its
            // 1-based order. So a table with three rows gives options at positions 1, 2 and 3.
            KeyValuePair[] codeList_Localisation2_VulnerabilityCode_List = new KeyValuePair[codeList_Localisation2_VulnerabilityCode_List_COUNT];
            for (int j = 0; j < codeList_Localisation2_VulnerabilityCode_List_COUNT; j++)
            {
                object[] valueArray = dataTable_Localisation2_VulnerabilityCode_List.Rows[j].ItemArray;
                codeList_Localisation2_VulnerabilityCode_List[j] = new KeyValuePair();
                codeList_Localisation2_VulnerabilityCode_List[j].Create(valueArray[0].ToString(), valueArray[1].ToString(), j + 1);
            }

            // Built the same way as the vulnerability list above, but from its own table, and
            // handed to the second select.
            DataTable dataTable_Localisation2_PollutionCode_List = inspectionDataSet.Tables["Localisation2_PollutionCode_List"];
            int codeList_Localisation2_PollutionCode_List_COUNT = dataTable_Localisation2_PollutionCode_List.Rows.Count;
            KeyValuePair[] codeList_Localisation2_PollutionCode_List = new KeyValuePair[codeList_Localisation2_PollutionCode_List_COUNT];
            for (int j = 0; j < codeList_Localisation2_PollutionCode_List_COUNT; j++)
            {
                object[] valueArray = dataTable_Localisation2_PollutionCode_List.Rows[j].ItemArray;
                codeList_Localisation2_PollutionCode_List[j] = new KeyValuePair();
                codeList_Localisation2_PollutionCode_List[j].Create(valueArray[0].ToString(), valueArray[1].ToString(), j + 1);
            }

            // Two selects plus a note. Both selects use keys ending in column 0 of the first
            // Localisation2 row, and take their current values from columns 1 and 2.
            DataItem[] itemList_Localisation2 = new DataItem[]{
                   new SingleSelect(),
                   new SingleSelect(),
                   new Comment()
                };

            DataTable dataTable_Localisation2 = inspectionDataSet.Tables["Localisation2"];
            if (dataTable_Localisation2.Rows.Count > 0)
            {
                // Only the first row is read. Any further rows in Localisation2 are ignored.
                object[] valueArray = dataTable_Localisation2.Rows[0].ItemArray;
                ((SingleSelect)itemList_Localisation2[0]).Create("ind_surroundings$vulnerability_code$" + valueArray[0].ToString(), "Virksomhedens lokalisering", false, codeList_Localisation2_VulnerabilityCode_List, valueArray[1].ToString());
                ((SingleSelect)itemList_Localisation2[1]).Create("ind_surroundings$pollution_code$" + valueArray[0].ToString(), "Potentiel miljøbelastning", false, codeList_Localisation2_PollutionCode_List, valueArray[2].ToString());
                ((Comment)itemList_Localisation2[2]).Create("note$Lokalisering - Miljøbelastning", "Notesblok", false, false, "");

                // Takes whatever slot is next. That is slot 1 only when t01 was added; otherwise
                // it is slot 0.
                outputElementList[numberOfElements] = new DataElement();
                ((DataElement)outputElementList[numberOfElements]).Create("t02", "Lokalisering - Miljøbelastning", "Lokalisering, potentiel miljøbelastning", itemList_Localisation2, numberOfElements + 1);
                numberOfElements++;
            }


            // Matr.nr, status(V1/V2), kortlægningsnr, bemærkninger, datoer
            DataTable dataTable_Localisation3 = inspectionDataSet.Tables["Localisation3"];
            // The row count sets both the number of child elements and whether the t03 group is
            // added at all.
            int dataTable_Localisation3_ROWS = dataTable_Localisation3.Rows.Count;

            // The array is allocated as DataElement[] but held as Element[]. Because of array
            // covariance, only DataElement instances can be stored in it; storing any other
            // Element subtype would throw an ArrayTypeMismatchException.
            Element[] elementList_Localisation3 = new DataElement[dataTable_Localisation3_ROWS];

            // Produces one child element per registered parcel row. All seven items in each child
            // are created fresh inside the loop, so no two rows share item objects.
            for (int i = 0; i < dataTable_Localisation3_ROWS; i++)
            {
                object[] valueArray = dataTable_Localisation3.Rows[i].ItemArray;

                // The "Registreret" and "Afmeldt" date items take their values from columns 4 and
                // 7. They are passed the same pair of date strings that the approval dates in
                // CreateElementList_Envapr use.
                DataItem[] itemList_Localisation3 = new DataItem[] { new Text(), new Text(), new Date(), new Text(), new Text(), new Date(), new Comment() };
                ((Text)itemList_Localisation3[0]).Create("doNotUpdate", "Matr. nr.", true, false, valueArray[2].ToString(), 20);
                ((Text)itemList_Localisation3[1]).Create("doNotUpdate", "V1/V2", true, false, valueArray[3].ToString(), 2);
                ((Date)itemList_Localisation3[2]).Create("doNotUpdate", "Registreret", true, false, "3000-01-01", "1800-01-01", valueArray[4].ToString());
                ((Text)itemList_Localisation3[3]).Create("doNotUpdate", "Bemærkninger", true, false, valueArray[5].ToString(), 255);
                ((Text)itemList_Localisation3[4]).Create("doNotUpdate", "Kortlægningsnr.", true, false, valueArray[6].ToString(), 20);
                ((Date)itemList_Localisation3[5]).Create("doNotUpdate", "Afmeldt", true, false, "3000-01-01", "1800-01-01", valueArray[7].ToString());
                ((Comment)itemList_Localisation3[6]).Create("note$Lokalisering - Kortlægning af jordforurening", "Notesblok", false, false, "");

                // The child id joins "t01r", the result of GetRowNo for the zero-based index, a
                // space, and column 0. The child's caption is built from the parcel number in
                // column 2.
                elementList_Localisation3[i] = new DataElement();
                ((DataElement)elementList_Localisation3[i]).Create("t01r" + GetRowNo(i) + " " + valueArray[0].ToString(), "Matrikel " + valueArray[2].ToString(), "", itemList_Localisation3, i + 1);
            }
            // The group is added only when there is at least one child. A zero-length child array
            // is built but never used.
            if (dataTable_Localisation3_ROWS > 0)
            {
                outputElementList[numberOfElements] = new GroupElement();
                ((GroupElement)outputElementList[numberOfElements]).Create("t03", "Lokalisering - Kortlægning af jordforurening", "Matr.nr, status(V1/V2), kortlægningsnr, bemærkninger, datoer", elementList_Localisation3, numberOfElements + 1);
                numberOfElements++;
            }


            // Vandværk, indvindingsområde, spildevand/rensningsanlæg, overfladevand/recipient
            DataItem[] itemList_Localisation4 = new DataItem[] { 
                   new Text(),
                   new Text(),
                   new Text(),
                   new Text(),
                   new Comment()
                };

            DataTable dataTable_Localisation4 = inspectionDataSet.Tables["Localisation4"];
            if (dataTable_Localisation4.Rows.Count > 0)
            {
                // Only the first row is read. The Text Create calls get 50, 60, 40 and 40 as their
                // last argument, one value per column 1 to 4.
                object[] valueArray = dataTable_Localisation4.Rows[0].ItemArray;
                ((Text)itemList_Localisation4[0]).Create("doNotUpdate", "Vandværk", true, false, valueArray[1].ToString(), 50);
                ((Text)itemList_Localisation4[1]).Create("doNotUpdate", "Indvindingsområde", true, false, valueArray[2].ToString(), 60);
                ((Text)itemList_Localisation4[2]).Create("doNotUpdate", "Spildevand/rensningsanlæg", true, false, valueArray[3].ToString(), 40);
                ((Text)itemList_Localisation4[3]).Create("doNotUpdate", "Overfladevand/recipient", true, false, valueArray[4].ToString(), 40);
                ((Comment)itemList_Localisation4[4]).Create("note$Lokalisering - Vand", "Notesblok", false, false, "");

                // The slot index is 0 to 3 here, depending on how many of t01 to t03 were added.
                outputElementList[numberOfElements] = new DataElement();
                ((DataElement)outputElementList[numberOfElements]).Create("t04", "Lokalisering - Vand", "Vandværk, indvindingsområde, spildevand/rensningsanlæg, overfladevand/recipient", itemList_Localisation4, numberOfElements + 1);
                numberOfElements++;
            }

            // Here the control-point group appears only when its table has rows. The other
            // builders in this class add their control group unconditionally.
            DataTable dataTable_Plan_Control = inspectionDataSet.Tables["Plan_Control"];
            if (dataTable_Plan_Control.Rows.Count > 0)
            {
                // The whole DataTable is handed to CreateElementList_Control, along with the
                // geolocation flag passed in by the caller.
                Element[] elementList_Plan = CreateElementList_Control(dataTable_Plan_Control, geolocationEnabled);

                outputElementList[numberOfElements] = new GroupElement();
                ((GroupElement)outputElementList[numberOfElements]).Create("t05", "Lokalisering - Kontrolpunkter", "", elementList_Plan, numberOfElements + 1);
                numberOfElements++;
            }

            // Trims the result to the sections actually built. For example, if only t01, t03 and
            // t05 were added, numberOfElements is 3 and the caller gets a 3-element array with no
            // null slots.
            Element[] returnElementList = new Element[numberOfElements];
            for (int i = 0; i < numberOfElements; i++)
            {
                returnElementList[i] = outputElementList[i];
            }


            return returnElementList;
        }


        /// <summary>
        /// Builds the environmental approval sections. The optional t01 comes from the first
        /// Envapr1 row. The t02 control group is always added, so the result has length 1 or 2.
        /// </summary>
        private Element[] CreateElementList_Envapr(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            // Two slots: one for the optional approval section and one for the control group.
            Element[] outputElementList = new Element[2];
            int numberOfElements = 0;

            // Godkendelsesdato, godkendelsestype, dato
            KeyValuePair[] codeList = new KeyValuePair[]{
                   new KeyValuePair(),
                   new KeyValuePair(),
                   new KeyValuePair(),
                   new KeyValuePair(),
                   new KeyValuePair(),
                   new KeyValuePair(),
                   new KeyValuePair(),
                   new KeyValuePair(),
                   new KeyValuePair(),
                   new KeyValuePair(),
                   new KeyValuePair(),
                   new KeyValuePair(),                   
                   new KeyValuePair(),
                   new KeyValuePair(),
                   new KeyValuePair(),
                };
            // A fixed option list for the approval-type select, given in display order. Each
            // entry's third argument is its 1-based position, running from 1 to 15.
            codeList[0].Create("godk_12_2", "Godkendelse §12", 1);
            codeList[1].Create("godk_11", "Godkendelse §11", 2);
            codeList[2].Create("husdyr_til", "Husdyrbrugtilladelse §10", 3);
            codeList[3].Create("godk_16", "Godkendelse §16", 4);
            codeList[4].Create("til_11_3", "Tillæg §11, 3", 5);
            codeList[5].Create("til_12_3", "Tillæg §12, 3", 6);
            codeList[6].Create("godkend", "Godkendelse §33", 7);
            codeList[7].Create("lk_godkend", "Lokaliseringsgodkendelse", 8);

            codeList[8].Create("anmeld_17", "Anmeldelse §17 (§15 bkg)", 9);
            codeList[9].Create("revurd", "Revurdering", 10);
            codeList[10].Create("anmeld_19", "Anmeldelse §17 (§19 bkg)", 11);
            codeList[11].Create("anmeld_315", "Anmeldelse 3-15 DE", 12);
            codeList[12].Create("revurd_ajf", "Revurdering ajourført", 13);

            codeList[13].Create("ej_godk", "Uden godkendelse", 14);
            // The last option has an empty display label. Its key is used exactly as written.
            codeList[14].Create("MULLE", "", 15);


            DataItem[] itemList_Envapr1 = new DataItem[]{
                   new Date(),
                   new SingleSelect(),
                   new Date(),
                   new Comment()
                };

            // Only the first row is read. Column 0 ends all three item keys, and columns 1, 2 and
            // 3 supply the two dates and the selected approval type.
            DataTable dataTable_Envapr1 = inspectionDataSet.Tables["Envapr1"];
            if (dataTable_Envapr1.Rows.Count > 0)
            {
                // Every keyed item in this section uses the "ind_industry$" prefix followed by a
                // column name, so the same row id in column 0 ties all three values to one record.
                object[] valueArray = dataTable_Envapr1.Rows[0].ItemArray;
                ((Date)itemList_Envapr1[0]).Create("ind_industry$approval$" + valueArray[0].ToString(), "Godkendelsesdato §33", false, false, "3000-01-01", "1800-01-01", valueArray[1].ToString());
                ((SingleSelect)itemList_Envapr1[1]).Create("ind_industry$appr_type$" + valueArray[0].ToString(), "Godkendelsestype", false, codeList, valueArray[2].ToString());
                ((Date)itemList_Envapr1[2]).Create("ind_industry$appr_date$" + valueArray[0].ToString(), "Godkendelsesdato", false, false, "3000-01-01", "1800-01-01", valueArray[3].ToString());
                ((Comment)itemList_Envapr1[3]).Create("note$Miljøgodkendelse/-tilladelse", "Notesblok", false, false, "");

                // When Envapr1 has rows, this section always lands in slot 0.
                outputElementList[numberOfElements] = new DataElement();
                ((DataElement)outputElementList[numberOfElements]).Create("t01", "Miljøgodkendelse/-tilladelse - Godkendelsesdato og type", "Godkendelsesdato §33, godkendelsestype, godkendelsesdato", itemList_Envapr1, numberOfElements + 1);
                numberOfElements++;
            }

            // Controlpoints
            DataTable dataTable_Envapr_Control = inspectionDataSet.Tables["Envapr_Control"];
            // This call is made even when Envapr_Control has no rows. The group below is then
            // created with whatever CreateElementList_Control returns for an empty table.
            Element[] elementList_Envapr = CreateElementList_Control(dataTable_Envapr_Control, geolocationEnabled);

            // The slot is 1 when the approval section was added and 0 otherwise.
            outputElementList[numberOfElements] = new GroupElement();
            ((GroupElement)outputElementList[numberOfElements]).Create("t02", "Miljøgodkendelse/-tilladelse - Kontrolpunkter", "", elementList_Envapr, numberOfElements + 1);
            numberOfElements++;
            

            // Copies the one or two used slots into the exact-length result array.
            Element[] returnElementList = new Element[numberOfElements];
            for (int i = 0; i < numberOfElements; i++)
            {
                returnElementList[i] = outputElementList[i];
            }

            return returnElementList;
        }



        /// <summary>
        /// Builds up to four air-emission sections: discharge sources (t01), processes (t02), space
        /// heating (t03) and the control-point group (t04), which is always added. siteSysType
        /// chooses between two layouts for the discharge-source rows.
        /// </summary>
        private Element[] CreateElementList_Air(ref DataSet inspectionDataSet, String siteSysType, bool geolocationEnabled)
        {
            // Four slots match the most sections this method can add, since each branch below adds
            // at most one t01.
            Element[] outputElementList = new Element[4];
            int numberOfElements = 0;

            DataTable dataTable_Air1 = inspectionDataSet.Tables["Air1"];
            int dataTable_Air1_ROWS = dataTable_Air1.Rows.Count;
            // This array variable is reused for the t01, t02 and t03 children. It is given a new
            // array before each later section, so each group keeps the array it was created with.
            Element[] elementList_Air = new DataElement[dataTable_Air1_ROWS];

            // Kilde Id, afkasthøjde over terræn/tag, afkastdiameter indvendig/udvendig, volumenstrøm, lufthastighed, røggastemp., bemærkning
            if (siteSysType == "virk")
            {
                // For "virk" sites each source row gets a Kilde Id, seven numeric measurements and
                // a remark. Each measurement reads a pair of adjacent columns, from 2/3 through
                // 14/15, and the remark reads column 16.
                for (int i = 0; i < dataTable_Air1_ROWS; i++)
                {
                    // Column 0 is the source's id and ends every keyed item. Column 1 is the
                    // displayed source id.
                    object[] valueArray = dataTable_Air1.Rows[i].ItemArray;

                    DataItem[] itemList_Air1 = new DataItem[] { new Text(), new Number(), new Number(), new Number(), new Number(), new Number(), new Number(), new Number(), new Text(), new Comment() };
                    ((Text)itemList_Air1[0]).Create("doNotUpdate", "Kilde Id", true, false, valueArray[1].ToString(), 20);
                    ((Number)itemList_Air1[1]).Create("ind_air_emis_source$discharge_height_gnd$" + valueArray[0].ToString(), "Afkasthøjde over terræn", false, false, "1000000", "0", valueArray[2].ToString(), 1, valueArray[3].ToString());
                    ((Number)itemList_Air1[2]).Create("ind_air_emis_source$discharge_height_roof$" + valueArray[0].ToString(), "Afkasthøjde over tag", false, false, "1000000", "0", valueArray[4].ToString(), 1, valueArray[5].ToString());
                    ((Number)itemList_Air1[3]).Create("ind_air_emis_source$inside_diam$" + valueArray[0].ToString(), "Afkastdiameter indvendig", false, false, "1000000", "0", valueArray[6].ToString(), 2, valueArray[7].ToString());
                    ((Number)itemList_Air1[4]).Create("ind_air_emis_source$outside_diam$" + valueArray[0].ToString(), "Afkastdiameter udvendig", false, false, "1000000", "0", valueArray[8].ToString(), 2, valueArray[9].ToString());
                    ((Number)itemList_Air1[5]).Create("ind_air_emis_source$vol_stream$" + valueArray[0].ToString(), "Volumenstrøm", false, false, "1000000", "0", valueArray[10].ToString(), 2, valueArray[11].ToString());
                    ((Number)itemList_Air1[6]).Create("ind_air_emis_source$air_flow$" + valueArray[0].ToString(), "Lufthastighed", false, false, "1000000", "0", valueArray[12].ToString(), 2, valueArray[13].ToString());
                    ((Number)itemList_Air1[7]).Create("ind_air_emis_source$temperature$" + valueArray[0].ToString(), "Røggastemp", false, false, "1000000", "0", valueArray[14].ToString(), 1, valueArray[15].ToString());
                    ((Text)itemList_Air1[8]).Create("ind_air_emis_source$comments$" + valueArray[0].ToString(), "Bemærkning", false, false, valueArray[16].ToString(), 120);
                    ((Comment)itemList_Air1[9]).Create("note$Luftemissioner - Afkast", "Notesblok", false, false, "");

                    // The child id joins "t01r", GetRowNo(i), a space and column 0. The caption
                    // shows column 1 after "Kilde Id: ".
                    elementList_Air[i] = new DataElement();
                    ((DataElement)elementList_Air[i]).Create("t01r" + GetRowNo(i) + " " + valueArray[0].ToString(), "Kilde Id: " + valueArray[1].ToString(), "", itemList_Air1, i + 1);
                }
                // The group is added only when Air1 has rows, in either branch.
                if (dataTable_Air1_ROWS > 0)
                {
                    outputElementList[numberOfElements] = new GroupElement();
                    ((GroupElement)outputElementList[numberOfElements]).Create("t01", "Luftemissioner - Afkast", "Kilde id, afkasthøjde over terræn/tag, afkastdiameter indvendig/udvendig, volumenstrøm, lufthastighed, røggastemp., bemærkning", elementList_Air, numberOfElements + 1);
                    numberOfElements++;
                }
            }
            else
            {
                // For any other siteSysType, each source row gets only the source id and a
                // description. The description reads column 16 under the same comments key as the
                // remark in the "virk" layout, so Air1 needs at least 17 columns in both cases.
                for (int i = 0; i < dataTable_Air1_ROWS; i++)
                {
                    object[] valueArray = dataTable_Air1.Rows[i].ItemArray;

                    // Three items in place of the ten used in the "virk" layout.
                    DataItem[] itemList_Air1 = new DataItem[] { new Text(), new Text(), new Comment() };
                    ((Text)itemList_Air1[0]).Create("doNotUpdate", "Kilde Id", true, false, valueArray[1].ToString(), 20);
                    ((Text)itemList_Air1[1]).Create("ind_air_emis_source$comments$" + valueArray[0].ToString(), "Beskrivelse", false, false, valueArray[16].ToString(), 120);
                    ((Comment)itemList_Air1[2]).Create("note$Luftemissioner - Afkast", "Notesblok", false, false, "");

                    elementList_Air[i] = new DataElement();
                    ((DataElement)elementList_Air[i]).Create("t01r" + GetRowNo(i) + " " + valueArray[0].ToString(), "Kilde Id: " + valueArray[1].ToString(), "", itemList_Air1, i + 1);
                }
                if (dataTable_Air1_ROWS > 0)
                {
                    // This group's description lists only source id and description, matching the
                    // shorter item set.
                    outputElementList[numberOfElements] = new GroupElement();
                    ((GroupElement)outputElementList[numberOfElements]).Create("t01", "Luftemissioner - Afkast", "Kilde id, beskrivelse", elementList_Air, numberOfElements + 1);
                    numberOfElements++;
                }
            }

            // Kilde Id, Aktivitet/proces, stof, Emi.konc., Rensning
            DataTable dataTable_Air2 = inspectionDataSet.Tables["Air2"];
            int dataTable_Air2_ROWS = dataTable_Air2.Rows.Count;
            // A new array, so the t01 group created above keeps its own children.
            elementList_Air = new DataElement[dataTable_Air2_ROWS];
            for (int i = 0; i < dataTable_Air2_ROWS; i++)
            {
                // Both option lists are rebuilt for every Air2 row. Each row's selects therefore
                // get their own KeyValuePair arrays, built from the same tables.
                DataTable dataTable_ProcessType = inspectionDataSet.Tables["Air2_ProcessType_List"];
                int dataTable_ProcessType_ROWS = dataTable_ProcessType.Rows.Count;
                KeyValuePair[] optionsList_ProcessType = new KeyValuePair[dataTable_ProcessType_ROWS];
                for (int j = 0; j < dataTable_ProcessType_ROWS; j++)
                {
                    object[] valueArray = dataTable_ProcessType.Rows[j].ItemArray;
                    optionsList_ProcessType[j] = new KeyValuePair();
                    optionsList_ProcessType[j].Create(valueArray[0].ToString(), valueArray[1].ToString(), j + 1);
                }

                // The decontamination options come from a separate table with the same layout:
                // column 0 is the key and column 1 is the label.
                DataTable dataTable_DecontamType = inspectionDataSet.Tables["Air2_DecontamType_List"];
                int dataTable_DecontamType_ROWS = dataTable_DecontamType.Rows.Count;
                KeyValuePair[] optionsList_DecontamType = new KeyValuePair[dataTable_DecontamType_ROWS];
                for (int j = 0; j < dataTable_DecontamType_ROWS; j++)
                {
                    object[] valueArray = dataTable_DecontamType.Rows[j].ItemArray;
                    optionsList_DecontamType[j] = new KeyValuePair();
                    optionsList_DecontamType[j].Create(valueArray[0].ToString(), valueArray[1].ToString(), j + 1);
                }

                // Named valueArray2 because C# forbids reusing the name valueArray here: the
                // nested loops above in the same enclosing block already declare a local with that
                // name.
                object[] valueArray2 = dataTable_Air2.Rows[i].ItemArray;
                DataItem[] itemList_Air2 = new DataItem[] { new Text(), new SingleSelect(), new Text(), new Number(), new SingleSelect(), new Comment() };
                ((Text)itemList_Air2[0]).Create("doNotUpdate", "Kilde Id", true, false, valueArray2[1].ToString(), 20);
                ((SingleSelect)itemList_Air2[1]).Create("ind_air_emis_process$process_type$" + valueArray2[0].ToString(), "Aktivitet/proces", false, optionsList_ProcessType, valueArray2[2].ToString());
                ((Text)itemList_Air2[2]).Create("doNotUpdate", "Stof", true, false, valueArray2[3].ToString(), 120);
                ((Number)itemList_Air2[3]).Create("ind_air_emis_process$emission_rate$" + valueArray2[0].ToString(), "Emi.konc.", false, false, "1000000", "0", valueArray2[4].ToString(), 1, valueArray2[5].ToString());
                ((SingleSelect)itemList_Air2[4]).Create("ind_air_emis_process$decontam_type$" + valueArray2[0].ToString(), "Rensning", false, optionsList_DecontamType, valueArray2[6].ToString());
                ((Comment)itemList_Air2[5]).Create("note$Luftemissioner - Aktiviteter/processer", "Notesblok", false, false, "");

                // The caption uses the process type code from column 2, not its label from the
                // options list.
                elementList_Air[i] = new DataElement();
                ((DataElement)elementList_Air[i]).Create("t02r" + GetRowNo(i) + " " + valueArray2[0].ToString(), "Aktivitet/proces: " + valueArray2[2].ToString(), "", itemList_Air2, i + 1);
            }

            // The t02 group is added only when Air2 has rows. If t01 was skipped, it takes slot 0.
            if (dataTable_Air2_ROWS > 0)
            {
                outputElementList[numberOfElements] = new GroupElement();
                ((GroupElement)outputElementList[numberOfElements]).Create("t02", "Luftemissioner - Aktiviteter/processer", "Kilde id, Aktivitet/proces, stof, Emi.konc., Rensning", elementList_Air, numberOfElements + 1);
                numberOfElements++;
            }

            // Type, mængde, beskrivelse, år
            DataTable dataTable_Air3 = inspectionDataSet.Tables["Air3"];
            int dataTable_Air3_ROWS = dataTable_Air3.Rows.Count;
            // Another fresh array, so the t02 group keeps its own children.
            elementList_Air = new DataElement[dataTable_Air3_ROWS];
            for (int i = 0; i < dataTable_Air3_ROWS; i++)
            {
                object[] valueArray = dataTable_Air3.Rows[i].ItemArray;
                // Each heating row gets a type, an amount (columns 2 and 3), remarks (column 4)
                // and a year (column 5). The year item uses "3000" and "1800" as its range
                // strings, where the amount uses "1000000" and "0".
                DataItem[] itemList_Air3 = new DataItem[] { new Text(), new Number(), new Text(), new Number(), new Comment() };
                ((Text)itemList_Air3[0]).Create("doNotUpdate", "Rumopvarmning", true, false, valueArray[1].ToString(), 40);
                ((Number)itemList_Air3[1]).Create("ind_heating$amount_year$" + valueArray[0].ToString(), "Mængde", false, false, "1000000", "0", valueArray[2].ToString(), 0, valueArray[3].ToString());
                ((Text)itemList_Air3[2]).Create("ind_heating$comments$" + valueArray[0].ToString(), "Bemærkninger", false, false, valueArray[4].ToString(), 120);
                ((Number)itemList_Air3[3]).Create("doNotUpdate", "År", true, false, "3000", "1800", valueArray[5].ToString(), 0, "");
                ((Comment)itemList_Air3[4]).Create("note$Luftemissioner - Rumopvarmning", "Notesblok", false, false, "");

                // The caption shows the heating type from column 1 after "Rumopvarmning: ".
                elementList_Air[i] = new DataElement();
                ((DataElement)elementList_Air[i]).Create("t01r" + GetRowNo(i) + " " + valueArray[0].ToString(), "Rumopvarmning: " + valueArray[1].ToString(), "", itemList_Air3, i + 1);
            }

            // This group is added only when Air3 has rows.
            if (dataTable_Air3_ROWS > 0)
            {
                outputElementList[numberOfElements] = new GroupElement();
                ((GroupElement)outputElementList[numberOfElements]).Create("t03", "Luftemissioner - Rumopvarmning", "Type, mængde, beskrivelse, år", elementList_Air, numberOfElements + 1);
                numberOfElements++;
            }


            // Controlpoints
            DataTable dataTable_Air_Control = inspectionDataSet.Tables["Air_Control"];
            // Called even when Air_Control is empty, because the t04 group is added
            // unconditionally.
            Element[] elementList_Air_Control = CreateElementList_Control(dataTable_Air_Control, geolocationEnabled);

            // The slot is 0 to 3, depending on how many of the three optional sections were added
            // before it.
            outputElementList[numberOfElements] = new GroupElement();
            ((GroupElement)outputElementList[numberOfElements]).Create("t04", "Luftemissioner - Kontrolpunkter", "", elementList_Air_Control, numberOfElements + 1);
            numberOfElements++;


            // The result length runs from 1 (only the control group) to 4.
            Element[] returnElementList = new Element[numberOfElements];
            for (int i = 0; i < numberOfElements; i++)
            {
                returnElementList[i] = outputElementList[i];
            }

            return returnElementList;
        }

        /// <summary>
        /// Builds the VOC sections: an optional select from the first Voc1 row (t01), followed by
        /// the control-point group (t02), which is always added. The result has length 1 or 2.
        /// </summary>
        private Element[] CreateElementList_Voc(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            Element[] outputElementList = new Element[2];
            int numberOfElements = 0;

            // VOC-bekendtørelsen ja/nej/vet ikke
            KeyValuePair[] codeList = new KeyValuePair[]{
                   new KeyValuePair(),
                   new KeyValuePair(),
                   new KeyValuePair()
                };
            // A three-way option list. The keys "1", "0" and "9" are labelled Ja, Nej and ?, in
            // that display order.
            codeList[0].Create("1", "Ja", 1);
            codeList[1].Create("0", "Nej", 2);
            codeList[2].Create("9", "?", 3);


            DataItem[] itemList_Voc1 = new DataItem[]{
                   new SingleSelect(),
                   new Comment()
                };

            // Only the first row is read. Column 0 ends the key and column 1 is the current
            // selection.
            DataTable dataTable_Voc1 = inspectionDataSet.Tables["Voc1"];
            if (dataTable_Voc1.Rows.Count > 0)
            {
                object[] valueArray = dataTable_Voc1.Rows[0].ItemArray;
                ((SingleSelect)itemList_Voc1[0]).Create("ind_industry$voc_included$" + valueArray[0].ToString(), "Omfattet af VOC-bekendtgørelsen", false, codeList, valueArray[1].ToString());
                ((Comment)itemList_Voc1[1]).Create("note$VOC - VOC", "Notesblok", false, false, "");

                // When Voc1 has rows, this section always sits in slot 0.
                outputElementList[numberOfElements] = new DataElement();
                ((DataElement)outputElementList[numberOfElements]).Create("t01", "VOC - VOC", "Omfattet af VOC-bekendtgørelsen", itemList_Voc1, numberOfElements + 1);
                numberOfElements++;
            }

            // Controlpoints
            DataTable dataTable_Voc_Control = inspectionDataSet.Tables["Voc_Control"];
            // Called even when Voc_Control is empty, so the t02 group is always present.
            Element[] elementList_Voc = CreateElementList_Control(dataTable_Voc_Control, geolocationEnabled);

            // The slot is 1 when the VOC section was added and 0 otherwise.
            outputElementList[numberOfElements] = new GroupElement();
            ((GroupElement)outputElementList[numberOfElements]).Create("t02", "VOC - Kontrolpunkter", "", elementList_Voc, numberOfElements + 1);
            numberOfElements++;

            // Copies the one or two used slots into the exact-length result array.
            Element[] returnElementList = new Element[numberOfElements];
            for (int i = 0; i < numberOfElements; i++)
            {
                returnElementList[i] = outputElementList[i];
            }

            return returnElementList;
        }

        /// <summary>
        /// Builds the wastewater sections: activities and processes (t01), substances (t02) and the
        /// control-point group (t03), which is always added. The first two are optional and appear
        /// only when their tables have rows.
        /// </summary>
        private Element[] CreateElementList_Wwater(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            // Three slots, one for each section this method can add.
            Element[] outputElementList = new Element[3];
            int numberOfElements = 0;


            DataTable dataTable_Wwater1 = inspectionDataSet.Tables["Wwater1"];
            int dataTable_Wwater1_ROWS = dataTable_Wwater1.Rows.Count;
            Element[] dataElementList_Wwater = new DataElement[dataTable_Wwater1_ROWS];

            // Krav Id, Id, Aktivitet/proces, Udledt spildevand, Rensning
            for (int i = 0; i < dataTable_Wwater1_ROWS; i++)
            {
                // The decontamination options are rebuilt for every Wwater1 row, from columns 0
                // and 1 of Wwater1_DecontamType_List, with 1-based positions.
                DataTable dataTable_DecontamType = inspectionDataSet.Tables["Wwater1_DecontamType_List"];
                int dataTable_DecontamType_ROWS = dataTable_DecontamType.Rows.Count;
                KeyValuePair[] optionsList_DecontamType = new KeyValuePair[dataTable_DecontamType_ROWS];
                for (int j = 0; j < dataTable_DecontamType_ROWS; j++)
                {
                    object[] valueArray = dataTable_DecontamType.Rows[j].ItemArray;
                    optionsList_DecontamType[j] = new KeyValuePair();
                    optionsList_DecontamType[j].Create(valueArray[0].ToString(), valueArray[1].ToString(), j + 1);
                }

                // Columns 0, 1 and 2 are joined with '$' to form the tail of each keyed item. For
                // example, values 7, "K1" and "3" give "ind_w_water_amount$amount_lsec$7$K1$3".
                object[] valueArray2 = dataTable_Wwater1.Rows[i].ItemArray;
                // The two Number items read column pairs 4/5 and 6/7, and the select reads column
                // 8.
                DataItem[] itemList_Wwater1 = new DataItem[] { new Text(), new Text(), new Text(), new Number(), new Number(), new SingleSelect(), new Comment() };
                ((Text)itemList_Wwater1[0]).Create("doNotUpdate", "Krav Id", true, false, valueArray2[1].ToString(), 20);
                ((Text)itemList_Wwater1[1]).Create("doNotUpdate", "Id", true, false, valueArray2[2].ToString(), 20);
                ((Text)itemList_Wwater1[2]).Create("doNotUpdate", "Aktivitet/proces", true, false, valueArray2[3].ToString(), 255);
                ((Number)itemList_Wwater1[3]).Create("ind_w_water_amount$amount_lsec$" + valueArray2[0].ToString() + "$" + valueArray2[1].ToString() + "$" + valueArray2[2].ToString(), "Udledt spildevand (l/s) max", false, false, "1000000", "0", valueArray2[4].ToString(), 2, valueArray2[5].ToString());
                ((Number)itemList_Wwater1[4]).Create("ind_w_water_amount$amount_year$" + valueArray2[0].ToString() + "$" + valueArray2[1].ToString() + "$" + valueArray2[2].ToString(), "Udledt spildevand pr. år", false, false, "1000000", "0", valueArray2[6].ToString(), 0, valueArray2[7].ToString());
                ((SingleSelect)itemList_Wwater1[5]).Create("ind_w_water_amount$decontam_type$" + valueArray2[0].ToString() + "$" + valueArray2[1].ToString() + "$" + valueArray2[2].ToString(), "Rensning", false, optionsList_DecontamType, valueArray2[8].ToString());
                ((Comment)itemList_Wwater1[6]).Create("note$Spildevand - Aktiviteter/processer", "Notesblok", false, false, "");

                // The child id uses only column 0 after GetRowNo(i), while the item keys carry all
                // three leading columns. The caption shows the activity from column 3.
                dataElementList_Wwater[i] = new DataElement();
                ((DataElement)dataElementList_Wwater[i]).Create("t01r" + GetRowNo(i) + " " + valueArray2[0].ToString(), "Aktivitet/proces: " + valueArray2[3].ToString(), "", itemList_Wwater1, i + 1);
            }

            // The t01 group is added only when Wwater1 has rows.
            if (dataTable_Wwater1_ROWS > 0)
            {
                outputElementList[numberOfElements] = new GroupElement();
                ((GroupElement)outputElementList[numberOfElements]).Create("t01", "Spildevand - Aktiviteter/processer", "Krav id, id, aktivitet/proces, Udledt spildevand, Rensning", dataElementList_Wwater, numberOfElements + 1);
                numberOfElements++;
            }

            // Navn, nedre og øvre kravværdi
            DataTable dataTable_Wwater2 = inspectionDataSet.Tables["Wwater2"];
            int dataTable_Wwater2_ROWS = dataTable_Wwater2.Rows.Count;
            // A fresh array, so the t01 group keeps its own children.
            dataElementList_Wwater = new DataElement[dataTable_Wwater2_ROWS];
            for (int i = 0; i < dataTable_Wwater2_ROWS; i++)
            {
                // For each substance row: column 0 ends the keys, column 1 is the substance name,
                // and column pairs 2/3 and 4/5 feed the lower and upper limit values.
                object[] valueArray = dataTable_Wwater2.Rows[i].ItemArray;
                DataItem[] itemList_Wwater2 = new DataItem[] { new Text(), new Number(), new Number(), new Comment() };
                ((Text)itemList_Wwater2[0]).Create("doNotUpdate", "Stof", true, false, valueArray[1].ToString(), 255);
                ((Number)itemList_Wwater2[1]).Create("ind_w_water_subst$permission_value_low$" + valueArray[0].ToString(), "Nedre kravværdi", false, false, "1000000", "0", valueArray[2].ToString(), 3, valueArray[3].ToString());
                ((Number)itemList_Wwater2[2]).Create("ind_w_water_subst$permission_value_high$" + valueArray[0].ToString(), "Øvre kravværdi", false, false, "1000000", "0", valueArray[4].ToString(), 3, valueArray[5].ToString());
                ((Comment)itemList_Wwater2[3]).Create("note$Spildevand - Stoffer", "Notesblok", false, false, "");

                // The child id joins "t02r", GetRowNo(i), a space and column 0. The caption shows
                // the substance name after "Stof: ".
                dataElementList_Wwater[i] = new DataElement();
                ((DataElement)dataElementList_Wwater[i]).Create("t02r" + GetRowNo(i) + " " + valueArray[0].ToString(), "Stof: " + valueArray[1].ToString(), "", itemList_Wwater2, i + 1);
            }

            // The t02 group is added only when Wwater2 has rows. It takes slot 0 if t01 was
            // skipped.
            if (dataTable_Wwater2_ROWS > 0)
            {
                outputElementList[numberOfElements] = new GroupElement();
                ((GroupElement)outputElementList[numberOfElements]).Create("t02", "Spildevand - Stoffer", "Navn, nedre og øvre kravværdi", dataElementList_Wwater, numberOfElements + 1);
                numberOfElements++;
            }

            
            // Controlpoints
            DataTable dataTable_Wwater_Control = inspectionDataSet.Tables["Wwater_Control"];
            // Called even when Wwater_Control is empty, because the t03 group is always added.
            Element[] elementList_Wwater_Control = CreateElementList_Control(dataTable_Wwater_Control, geolocationEnabled);

            // The slot is 0, 1 or 2, depending on which of t01 and t02 were added.
            outputElementList[numberOfElements] = new GroupElement();
            ((GroupElement)outputElementList[numberOfElements]).Create("t03", "Spildevand - Kontrolpunkter", "", elementList_Wwater_Control, numberOfElements + 1);
            numberOfElements++;
            
            // The result length runs from 1 (only the control group) to 3.
            Element[] returnElementList = new Element[numberOfElements];
            for (int i = 0; i < numberOfElements; i++)
            {
                returnElementList[i] = outputElementList[i];
            }

            return returnElementList;
        }
    }
}
