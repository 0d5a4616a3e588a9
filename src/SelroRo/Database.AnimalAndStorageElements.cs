/*
 * Turns named tables of an inspection DataSet into the element tree for three audit sections:
 * animal holdings, storage capacity and individual storage sites. Each builder reads rows, fills a
 * typed DataItem array per row or per table, wraps it in a DataElement, and gathers those under
 * GroupElements. Section entries go into a fixed-size scratch array while a running index counts
 * the filled slots. The index supplies the consecutive positions 1, 2, 3, and at the end the
 * filled prefix is copied into an exactly sized result. Control-point tables are handed to
 * CreateElementList_Control, and storage-site rows are matched to detail tables through
 * StripDataTable.
 */
using System;
using System.Data;
using Teltevik.entities.request;

namespace SelroRo
{
    public partial class Database
    {
        /// <summary>
        /// Audit animals section
        /// </summary>
        private Element[] CreateElementList_Animal(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            // Animal headers

            int index = 0;

            // Four slots cover the most sections this method can add: the Animal1 group, the
            // Animal2 group, the Animal3 total and the control group. Three of these are
            // conditional and one is always added, so index never passes 4.
            var topLevelElements = new Element[4];

            // The DataTableCollection string indexer returns null for an absent name, so the
            // "Animal1" table must be present or the row count below throws. The method only reads
            // the set through the ref parameter and never replaces it.
            var dataTable = inspectionDataSet.Tables["Animal1"];
            int noOfRows = dataTable.Rows.Count;

            // The DataElement[] array is held through the Element[] type by array covariance.
            // Storing any other Element subtype in it would throw ArrayTypeMismatchException, so
            // only DataElements go in here.
            Element[] elements = new DataElement[noOfRows];

            for (int x = 0; x < noOfRows; x++)
            {
                //Question_Set Header
                object[] inspection_header = (dataTable.Rows[x]).ItemArray;

                // Column 10 picks how many extra numeric fields the row gets. "none" keeps 8 slots
                // (7 fixed items plus the note), "parm1" or "parm2" gives 9, and "both" gives 10.
                // The "both" test runs after the single-parameter test, so the two checks never
                // conflict.
                var optxt = inspection_header[10].ToString();
                int itmno = 8;
                if (optxt == "parm1" || optxt == "parm2") itmno = 9;
                if (optxt == "both") itmno = 10;

                // The array length is the option-dependent count from above. For example, with
                // "parm2" it holds 9 items: slots 0–6 fixed, slot 7 a Number and slot 8 the note.
                DataItem[] QuestionList_Animal = new DataItem[itmno];

                // Each slot is created as its concrete type before the Create calls below, because
                // those calls cast the slot and would fail on null or on the wrong type. Slots 7
                // and 8 become Numbers only when the option sets aside room for them. The Comment
                // note is placed later, in whichever slot comes last.
                QuestionList_Animal[0] = new Text();
                QuestionList_Animal[1] = new Text();
                QuestionList_Animal[2] = new Number();
                QuestionList_Animal[3] = new Number();
                QuestionList_Animal[4] = new Number();
                QuestionList_Animal[5] = new Number();
                QuestionList_Animal[6] = new Number();
                // When itmno is 8 ("none"), slot 7 stays empty here and receives the Comment in
                // the "none" branch instead.
                if (itmno > 8) QuestionList_Animal[7] = new Number();
                if (itmno > 9) QuestionList_Animal[8] = new Number();


                ((Text)QuestionList_Animal[0]).Create("doNotUpdate", "Dyreart", true, false, inspection_header[1].ToString(), 60);
                ((Text)QuestionList_Animal[1]).Create("doNotUpdate", "Staldtype", true, false, inspection_header[2].ToString(), 40);

                ((Number)QuestionList_Animal[2]).Create("doNotUpdate", "Antal dyr", true, false, "1000000", "0", inspection_header[3].ToString(), 0, "");
                ((Number)QuestionList_Animal[3]).Create("doNotUpdate", "Tid på stald", true, false, "100", "0", inspection_header[4].ToString(), 0, "%");
                ((Number)QuestionList_Animal[4]).Create("doNotUpdate", "Antal DE", true, false, "1000000", "0", inspection_header[5].ToString(), 2, "");

                ((Number)QuestionList_Animal[5]).Create("doNotUpdate", "Flydende gødningsproduktion pr. år", true, false, "1000000", "0", inspection_header[6].ToString(), 2, inspection_header[7].ToString());
                ((Number)QuestionList_Animal[6]).Create("doNotUpdate", "Fast gødningsproduktion pr. år", true, false, "1000000", "0", inspection_header[8].ToString(), 2, inspection_header[9].ToString());

                // With no extra parameters, the note takes slot 7, the last slot of the 8-item
                // array.
                if (optxt == "none")
                {
                    QuestionList_Animal[7] = new Comment();
                    ((Comment)QuestionList_Animal[7]).Create("note$Dyrehold - Registreret produktion", "Notesblok", false, false, "");
                }
                // "parm1" uses column 11 as the field label and column 12 as its value. Colons are
                // removed from the label, so "Foo:" becomes "Foo". Slot 7 was already created as a
                // Number because itmno is 9, and the note takes the last slot, 8.
                if (optxt == "parm1")
                {
                    ((Number)QuestionList_Animal[7]).Create("doNotUpdate", inspection_header[11].ToString().Replace(":", ""), true, false, "1000000", "0", inspection_header[12].ToString(), 2, "");
                    QuestionList_Animal[8] = new Comment();
                    ((Comment)QuestionList_Animal[8]).Create("note$Dyrehold - Registreret produktion", "Notesblok", false, false, "");
                }
                // "parm2" draws on the second pair instead: column 13 for the label and column 14
                // for the value. The slot layout is the same as for parm1.
                if (optxt == "parm2")
                {
                    ((Number)QuestionList_Animal[7]).Create("doNotUpdate", inspection_header[13].ToString().Replace(":", ""), true, false, "1000000", "0", inspection_header[14].ToString(), 2, "");
                    QuestionList_Animal[8] = new Comment();
                    ((Comment)QuestionList_Animal[8]).Create("note$Dyrehold - Registreret produktion", "Notesblok", false, false, "");
                }
                // "both" fills slot 7 from columns 11/12 and slot 8 from columns 13/14, both
                // created as Numbers because itmno is 10. The note moves to slot 9.
                if (optxt == "both")
                {
                    ((Number)QuestionList_Animal[7]).Create("doNotUpdate", inspection_header[11].ToString().Replace(":", ""), true, false, "1000000", "0", inspection_header[12].ToString(), 2, "");
                    ((Number)QuestionList_Animal[8]).Create("doNotUpdate", inspection_header[13].ToString().Replace(":", ""), true, false, "1000000", "0", inspection_header[14].ToString(), 2, "");
                    QuestionList_Animal[9] = new Comment();
                    ((Comment)QuestionList_Animal[9]).Create("note$Dyrehold - Registreret produktion", "Notesblok", false, false, "");
                }


                // Question_Sets
                elements[x] = new DataElement();
                ((DataElement)elements[x]).Create("t01r" + GetRowNo(x) + " " + inspection_header[0].ToString(), "Dyreart: " + inspection_header[1].ToString(), "", QuestionList_Animal, x + 1);
            }

            // The group is added only when Animal1 has rows. If it is skipped, index stays 0 and
            // the next section takes slot 0, so the stored positions (index + 1) stay consecutive
            // with no gaps.
            if (noOfRows > 0)
            {
                // The group's children are the per-row DataElements built above. Each row element
                // has an id of "t01r", GetRowNo of the row index and column 0, and takes the
                // position x + 1 within the group.
                topLevelElements[index] = new GroupElement();
                ((GroupElement)topLevelElements[index]).Create("t01", "Dyrehold - Registreret produktion", "Dyreart, staldtype, antal dyr, antal DE, flydende og fast gødningsproduktion pr. år", elements, index + 1);
                // Advancing the index here gives the next section both its array slot and its
                // position.
                index++;
            }



            // Animal2 follows the same pattern as Animal1 with a shifted column layout. The option
            // text sits in column 8, the extra pairs are columns 9/10 and 11/12, and columns 6 and
            // 7 hold dates instead of manure figures.
            dataTable = inspectionDataSet.Tables["Animal2"];

            noOfRows = dataTable.Rows.Count;

            // A new array is assigned instead of the old one being reused. The Animal1 group
            // created above still holds the earlier array, so overwriting its entries would change
            // that group's children.
            elements = new DataElement[noOfRows];

            for (int x = 0; x < noOfRows; x++)
            {
                //Question_Set Header
                object[] inspection_header = (dataTable.Rows[x]).ItemArray;

                // Option values and slot counts match the Animal1 loop: "none" gives 8,
                // "parm1"/"parm2" give 9 and "both" gives 10.
                var optxt = inspection_header[8].ToString();
                int itmno = 8;
                if (optxt == "parm1" || optxt == "parm2") itmno = 9;
                if (optxt == "both") itmno = 10;

                DataItem[] QuestionList_Animal = new DataItem[itmno];

                QuestionList_Animal[0] = new Text();
                QuestionList_Animal[1] = new Text();
                QuestionList_Animal[2] = new Number();
                QuestionList_Animal[3] = new Number();
                QuestionList_Animal[4] = new Number();
                // Slots 5 and 6 are Dates here instead of Numbers, and the casts further down
                // depend on that.
                QuestionList_Animal[5] = new Date();
                QuestionList_Animal[6] = new Date();
                // As in the first loop, extra Number slots exist only when the option needs them,
                // and the note fills the last slot.
                if (itmno > 8) QuestionList_Animal[7] = new Number();
                if (itmno > 9) QuestionList_Animal[8] = new Number();


                ((Text)QuestionList_Animal[0]).Create("doNotUpdate", "Dyreart", true, false, inspection_header[1].ToString(), 60);
                ((Text)QuestionList_Animal[1]).Create("doNotUpdate", "Staldtype", true, false, inspection_header[2].ToString(), 40);

                ((Number)QuestionList_Animal[2]).Create("doNotUpdate", "Antal dyr", true, false, "1000000", "0", inspection_header[3].ToString(), 0, "");
                ((Number)QuestionList_Animal[3]).Create("doNotUpdate", "Tid på stald", true, false, "100", "0", inspection_header[4].ToString(), 0, "%");
                ((Number)QuestionList_Animal[4]).Create("doNotUpdate", "Antal DE", true, false, "1000000", "0", inspection_header[5].ToString(), 2, "");

                ((Date)QuestionList_Animal[5]).Create("doNotUpdate", "Tilladelsesdato", true, false, "3000-01-01", "1800-01-01", inspection_header[6].ToString());
                ((Date)QuestionList_Animal[6]).Create("doNotUpdate", "Udløbsdato", true, false, "3000-01-01", "1800-01-01", inspection_header[7].ToString());

                // For "none", the note takes slot 7.
                if (optxt == "none")
                {
                    QuestionList_Animal[7] = new Comment();
                    ((Comment)QuestionList_Animal[7]).Create("note$Dyrehold - Tilladt produktion", "Notesblok", false, false, "");
                }
                // "parm1" reads its label from column 9, with colons removed, and its value from
                // column 10.
                if (optxt == "parm1")
                {
                    ((Number)QuestionList_Animal[7]).Create("doNotUpdate", inspection_header[9].ToString().Replace(":", ""), true, false, "1000000", "0", inspection_header[10].ToString(), 2, "");
                    QuestionList_Animal[8] = new Comment();
                    ((Comment)QuestionList_Animal[8]).Create("note$Dyrehold - Tilladt produktion", "Notesblok", false, false, "");
                }
                // "parm2" reads its label from column 11 and its value from column 12.
                if (optxt == "parm2")
                {
                    ((Number)QuestionList_Animal[7]).Create("doNotUpdate", inspection_header[11].ToString().Replace(":", ""), true, false, "1000000", "0", inspection_header[12].ToString(), 2, "");
                    QuestionList_Animal[8] = new Comment();
                    ((Comment)QuestionList_Animal[8]).Create("note$Dyrehold - Tilladt produktion", "Notesblok", false, false, "");
                }
                // "both" uses both pairs, 9/10 into slot 7 and 11/12 into slot 8, with the note in
                // slot 9.
                if (optxt == "both")
                {
                    ((Number)QuestionList_Animal[7]).Create("doNotUpdate", inspection_header[9].ToString().Replace(":", ""), true, false, "1000000", "0", inspection_header[10].ToString(), 2, "");
                    ((Number)QuestionList_Animal[8]).Create("doNotUpdate", inspection_header[11].ToString().Replace(":", ""), true, false, "1000000", "0", inspection_header[12].ToString(), 2, "");
                    QuestionList_Animal[9] = new Comment();
                    ((Comment)QuestionList_Animal[9]).Create("note$Dyrehold - Tilladt produktion", "Notesblok", false, false, "");
                }


                // Question_Sets
                elements[x] = new DataElement();
                ((DataElement)elements[x]).Create("t02r" + GetRowNo(x) + " " + inspection_header[0].ToString(), "Dyreart: " + inspection_header[1].ToString(), "", QuestionList_Animal, x + 1);
            }

            // As with Animal1, the group is added only for a non-empty table. Its position is
            // whatever index has reached, so it becomes 1 when Animal1 was empty and 2 otherwise.
            if (noOfRows > 0)
            {
                topLevelElements[index] = new GroupElement();
                ((GroupElement)topLevelElements[index]).Create("t02", "Dyrehold - Tilladt produktion", "Dyreart, staldtype, antal dyr, tid på stald, antal DE, tilladelsesdato, udløbsdato", elements, index + 1);
                index++;
            }


            /////////////////////////////////////////////////// Total

            var QuestionList_Animal3 = new DataItem[4];

            // These four items are always allocated but filled and attached only when Animal3 has
            // a row. If the table is empty, the array is dropped unused.
            QuestionList_Animal3[0] = new Number();
            QuestionList_Animal3[1] = new Number();
            QuestionList_Animal3[2] = new Date();
            QuestionList_Animal3[3] = new Comment();

            dataTable = inspectionDataSet.Tables["Animal3"];


            // Only the first row of Animal3 is read, and columns 0–2 supply the totals and the
            // date. Any further rows are ignored.
            if (dataTable.Rows.Count > 0)
            {
                // Column 0 is the total, column 1 the permitted amount, and column 2 the last
                // permit date.
                var tm = dataTable.Rows[0].ItemArray;

                ((Number)QuestionList_Animal3[0]).Create("doNotUpdate", "Dyreenheder i alt", true, false, "1000000", "0", tm[0].ToString(), 2, "");
                ((Number)QuestionList_Animal3[1]).Create("doNotUpdate", "Tilladte dyreenheder", true, false, "1000000", "0", tm[1].ToString(), 2, "");
                ((Date)QuestionList_Animal3[2]).Create("doNotUpdate", "Sidste tilladelsesdato", true, false, "3000-01-01", "1800-01-01", tm[2].ToString());
                ((Comment)QuestionList_Animal3[3]).Create("note$Dyrehold - Dyrehold", "Notesblok", false, false, "");


                // The totals become a single DataElement holding items directly, not a group,
                // because there is one set of values and not one per row.
                topLevelElements[index] = new DataElement();
                ((DataElement)topLevelElements[index]).Create("t03", "Dyrehold - Dyrehold", "Dyreenheder i alt, tilladte dyreenheder, sidste tilladelsesdato", QuestionList_Animal3, index + 1);
                index++;
            }



            /////////////////////////////////////////////////// Control_Points

            dataTable = inspectionDataSet.Tables["Animal_Control"];

            // The control section is added whether or not Animal_Control has rows, unlike the
            // storage builders, which check first. This is the one unconditional entry counted in
            // the array size of 4.
            var elementControl = CreateElementList_Control(dataTable, geolocationEnabled); // data
            // A GroupElement is created here and always placed at the current index.
            topLevelElements[index] = new GroupElement();
            ((GroupElement)topLevelElements[index]).Create("t04", "Dyrehold - Kontrolpunkter", "", elementControl, index + 1);

            // After this increment, index equals the number of sections actually built, between 1
            // and 4.
            index++;



            /////////////////////////////////////////////////////////


            var topLevelElements2 = new Element[index];
            // The filled prefix is copied into an exactly sized array, so no null slots reach the
            // caller. For example, if Animal1 and Animal3 are empty but Animal2 has rows, index is
            // 2 and the result is [t02 at position 1, t04 at position 2].
            for (int x = 0; x < index; x++) topLevelElements2[x] = topLevelElements[x];

            return topLevelElements2;
        }

        /// <summary>
        /// Audit storage sections
        /// </summary>
        private Element[] CreateElementList_Storag(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {

            // Storag headers

            int index = 0;

            // Two slots are enough because this method adds at most the capacity element and the
            // control group, both conditionally. The result can therefore have 0, 1 or 2 entries.
            var topLevelElements = new Element[2];


            // Six items: one text, four capacity figures and a note. They are created up front so
            // that the casts in the Create calls succeed.
            var QuestionList_Storag3 = new DataItem[6];
            QuestionList_Storag3[0] = new Text();
            QuestionList_Storag3[1] = new Number();
            QuestionList_Storag3[2] = new Number();
            QuestionList_Storag3[3] = new Number();
            QuestionList_Storag3[4] = new Number();
            QuestionList_Storag3[5] = new Comment();

            // Like the animal tables, "Storag3" must exist in the set. A missing name would give
            // null, and the row count below would throw.
            var dataTable = inspectionDataSet.Tables["Storag3"];


            // Only the first row is used. Column 1 feeds the text field, and columns 2–9 come in
            // value/unit pairs: 2/3 and 4/5 for capacity, 6/7 and 8/9 for current capacity.
            if (dataTable.Rows.Count > 0)
            {
                // tm holds the raw column values, and each value is passed on as ToString() text.
                var tm = dataTable.Rows[0].ItemArray;

                ((Text)QuestionList_Storag3[0]).Create("doNotUpdate", "Sidste beregningstidspunkt", true, false, tm[1].ToString(), 16);
                ((Number)QuestionList_Storag3[1]).Create("doNotUpdate", "Opbevaringskapacitet, flydende gødning", true, false, "1000000", "0", tm[2].ToString(), 2, tm[3].ToString());
                ((Number)QuestionList_Storag3[2]).Create("doNotUpdate", "Opbevaringskapacitet, fast gødning", true, false, "1000000", "0", tm[4].ToString(), 2, tm[5].ToString());
                ((Number)QuestionList_Storag3[3]).Create("doNotUpdate", "Aktuel opbevaringskapacitet, flydende gødning", true, false, "1000000", "0", tm[6].ToString(), 2, tm[7].ToString());
                ((Number)QuestionList_Storag3[4]).Create("doNotUpdate", "Aktuel opbevaringskapacitet, fast gødning", true, false, "1000000", "0", tm[8].ToString(), 2, tm[9].ToString());
                ((Comment)QuestionList_Storag3[5]).Create("note$Opbevaringsanlæg - Opbevaringskapacitet", "Notesblok", false, false, "");


                // The capacity values form a single DataElement at the current index, which is 0
                // here because it is the first candidate section.
                topLevelElements[index] = new DataElement();
                ((DataElement)topLevelElements[index]).Create("t01", "Opbevaringsanlæg - Opbevaringskapacitet", "Opbevaringskapacitet for flydende og fast gødning", QuestionList_Storag3, index + 1);
                index++;
            }


            /////////////////////////////////////////////////// Control_Points


            dataTable = inspectionDataSet.Tables["Storag_Control"];

            // The control group is added only when Storag_Control has rows. With an empty table,
            // CreateElementList_Control is not called at all.
            if (dataTable.Rows.Count > 0)
            {
                // The control elements returned here become the group's children.
                var elementControl = CreateElementList_Control(dataTable, geolocationEnabled); // data
                // The group goes to position 1 or 2, depending on whether the capacity element was
                // added.
                topLevelElements[index] = new GroupElement();
                ((GroupElement)topLevelElements[index]).Create("t02", "Opbevaringsanlæg - Kontrolpunkter", "", elementControl, index + 1);
                index++;
            }

            // Trimming to index matches the Animal builder. An empty Storag3 and an empty
            // Storag_Control give a zero-length array.
            var topLevelElements2 = new Element[index];

            // Copies the filled slots in order, so positions and array order agree.
            for (int x = 0; x < index; x++) topLevelElements2[x] = topLevelElements[x];

            return topLevelElements2;
        }

        /// <summary>
        /// Audit storages sections
        /// </summary>
        private Element[] CreateElementList_Stofld(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            // Stofld headers

            int index = 0;

            // Two slots: the sites group and the control group, each added only when its table has
            // rows.
            var topLevelElements = new Element[2];


            /////////////////////////////////////////////////// layout 1 (Overview)

            var dataTable = inspectionDataSet.Tables["Storag1"];

            // Each Storag1 row is one site. Column 0 is the key used in ids and passed to
            // StripDataTable, column 1 the site number shown in labels, and column 2 the site
            // type.
            var noOfRows = dataTable.Rows.Count;

            // The GroupElement[] array is held as Element[], so only GroupElements may be stored
            // in it. Each site becomes a group of five detail elements.
            Element[] siteGroupElements = new GroupElement[noOfRows];

            // Every site is built the same way: a basis list from its own row, then four detail
            // lists from separate tables matched by the site key.
            for (var x = 0; x < noOfRows; x++)
            {
                //Question_Set Header
                var inspectionHeader = (dataTable.Rows[x]).ItemArray;

                // The basis items take their values from the site row. Apart from the type field,
                // their ids follow a "table$column$" prefix plus the site key, which ties each
                // answer to a column and a row.
                var QuestionList_Stofld1 = new DataItem[7];
                QuestionList_Stofld1[0] = new Text();
                QuestionList_Stofld1[1] = new Date();
                QuestionList_Stofld1[2] = new Number();
                QuestionList_Stofld1[3] = new Number();
                QuestionList_Stofld1[4] = new Number();
                QuestionList_Stofld1[5] = new Text();
                QuestionList_Stofld1[6] = new Comment();

                ((Text)QuestionList_Stofld1[0]).Create("doNotUpdate", "Type", true, false, inspectionHeader[2].ToString(), 40);
                ((Date)QuestionList_Stofld1[1]).Create("agr_storage_tank$building_date$" + inspectionHeader[0].ToString(), "Byggedato", false, false, "3000-01-01", "1800-01-01", inspectionHeader[3].ToString());
                ((Number)QuestionList_Stofld1[2]).Create("agr_storage_tank$total_area$" + inspectionHeader[0].ToString(), "Areal", false, false, "1000000", "0", inspectionHeader[4].ToString(), 0, inspectionHeader[5].ToString());
                ((Number)QuestionList_Stofld1[3]).Create("agr_storage_tank$covered_area$" + inspectionHeader[0].ToString(), "Overdækket areal", false, false, "1000000", "0", inspectionHeader[6].ToString(), 0, inspectionHeader[7].ToString());
                ((Number)QuestionList_Stofld1[4]).Create("agr_storage_tank$volume$" + inspectionHeader[0].ToString(), "Volumen", false, false, "1000000", "0", inspectionHeader[8].ToString(), 0, inspectionHeader[9].ToString());
                ((Text)QuestionList_Stofld1[5]).Create("agr_storage_tank$comments$" + inspectionHeader[0].ToString(), "Bemærkning", false, false, inspectionHeader[10].ToString(), 500);
                ((Comment)QuestionList_Stofld1[6]).Create("note$Plads nr. " + inspectionHeader[1].ToString() + " - Basis", "Notesblok", false, false, "");



                /////////////////////////////////////////////////// layout 2 

                var dataTable2 = StripDataTable(inspectionDataSet.Tables["Storag1_LayOut"], inspectionHeader[0].ToString());
                // StripDataTable is called with the "Storag1_LayOut" table and the site key. Only
                // the first row of its result is used, and that row's column 1 is appended to each
                // item id.
                var QuestionList_Stofld2 = new DataItem[12];
                QuestionList_Stofld2[0] = new Text();
                QuestionList_Stofld2[1] = new SingleSelect();
                QuestionList_Stofld2[2] = new SingleSelect();
                QuestionList_Stofld2[3] = new SingleSelect();
                QuestionList_Stofld2[4] = new SingleSelect();
                QuestionList_Stofld2[5] = new Text();
                QuestionList_Stofld2[6] = new Text();
                QuestionList_Stofld2[7] = new SingleSelect();
                QuestionList_Stofld2[8] = new SingleSelect();
                QuestionList_Stofld2[9] = new SingleSelect();
                QuestionList_Stofld2[10] = new Text();
                QuestionList_Stofld2[11] = new Comment();

                // Columns 2 and 4–13 feed the twelve layout items in order. The select items each
                // get their own list from CreateAnswerKeyValuePairList.
                if (dataTable2.Rows.Count > 0)
                {
                    var tm = dataTable2.Rows[0].ItemArray;

                    ((Text)QuestionList_Stofld2[0]).Create("agr_storage_site_lay_out$location$" + tm[1].ToString(), "Placering/benyttelse", false, false, tm[2].ToString(), 4000);
                    ((SingleSelect)QuestionList_Stofld2[1]).Create("agr_storage_site_lay_out$dung_heap_side_limit_ok$" + tm[1].ToString(), "Mødding - sidebegrænsning (2 m bred el. 1 m høj)", false, CreateAnswerKeyValuePairList(), tm[4].ToString());
                    ((SingleSelect)QuestionList_Stofld2[2]).Create("agr_storage_site_lay_out$ensilage_side_limit_ok$" + tm[1].ToString(), "Ensilage - sidebegrænsning etableret korrekt", false, CreateAnswerKeyValuePairList(), tm[5].ToString());
                    ((SingleSelect)QuestionList_Stofld2[3]).Create("agr_storage_site_lay_out$significant_cracks$" + tm[1].ToString(), "Væsentlige revner i bund/sider (m/u revner)", false, CreateAnswerKeyValuePairList(), tm[6].ToString());
                    ((SingleSelect)QuestionList_Stofld2[4]).Create("agr_storage_site_lay_out$influx_of_surface_water$" + tm[1].ToString(), "Tag- og overfladevand kan løbe ind på pladsen", false, CreateAnswerKeyValuePairList(), tm[7].ToString());
                    ((Text)QuestionList_Stofld2[5]).Create("agr_storage_site_lay_out$outlet_lay_out$" + tm[1].ToString(), "Indretning af afløb", false, false, tm[8].ToString(), 4000);
                    ((Text)QuestionList_Stofld2[6]).Create("agr_storage_site_lay_out$outlet_to$" + tm[1].ToString(), "Afløb til", false, false, tm[9].ToString(), 4000);
                    ((SingleSelect)QuestionList_Stofld2[7]).Create("agr_storage_site_lay_out$outlet_pipeline_tight$" + tm[1].ToString(), "Afløb via tætte lukkede ledninger", false, CreateAnswerKeyValuePairList(), tm[10].ToString());
                    ((SingleSelect)QuestionList_Stofld2[8]).Create("agr_storage_site_lay_out$outlet_fall$" + tm[1].ToString(), "Fald mod afløb", false, CreateAnswerKeyValuePairList(), tm[11].ToString());
                    ((SingleSelect)QuestionList_Stofld2[9]).Create("agr_storage_site_lay_out$outlet_blocked$" + tm[1].ToString(), "Afløb tilstoppet", false, CreateAnswerKeyValuePairList(), tm[12].ToString());
                    ((Text)QuestionList_Stofld2[10]).Create("agr_storage_site_lay_out$comments$" + tm[1].ToString(), "Bemærkning", false, false, tm[13].ToString(), 4000);
                    ((Comment)QuestionList_Stofld2[11]).Create("note$Plads nr. " + inspectionHeader[1].ToString() + " - Indretning", "Notesblok", false, false, "");
                }
                else
                {
                    // With no matching layout row, the list becomes empty instead of holding
                    // unfilled items. The "Indretning" leaf is still created, just with no items.
                    QuestionList_Stofld2 = new DataItem[0];
                }



                /////////////////////////////////////////////////// layout 3

                var dataTable3 = StripDataTable(inspectionDataSet.Tables["Storag1_DistReq"], inspectionHeader[0].ToString());
                // The distance-requirement list uses the same first-row pattern: columns 2–7 go to
                // the six selects, column 8 to the remark, and column 1 to the id suffix.
                var QuestionList_Stofld3 = new DataItem[8];
                QuestionList_Stofld3[0] = new SingleSelect();
                QuestionList_Stofld3[1] = new SingleSelect();
                QuestionList_Stofld3[2] = new SingleSelect();
                QuestionList_Stofld3[3] = new SingleSelect();
                QuestionList_Stofld3[4] = new SingleSelect();
                QuestionList_Stofld3[5] = new SingleSelect();
                QuestionList_Stofld3[6] = new Text();
                QuestionList_Stofld3[7] = new Comment();

                // Items are filled only if the filtered "Storag1_DistReq" table has a row.
                // Otherwise the branch below empties the list.
                if (dataTable3.Rows.Count > 0)
                {
                    var tm = dataTable3.Rows[0].ItemArray;

                    ((SingleSelect)QuestionList_Stofld3[0]).Create("agr_storage_site_dist_req$dist_commen_water_catch_ok$" + tm[1].ToString(), "Almene vandindvindingsanlæg (50 m)", false, CreateAnswerKeyValuePairList(), tm[2].ToString());
                    ((SingleSelect)QuestionList_Stofld3[1]).Create("agr_storage_site_dist_req$dist_other_water_catch_ok$" + tm[1].ToString(), "Andre vandindvindingsanlæg (25 m)", false, CreateAnswerKeyValuePairList(), tm[3].ToString());
                    ((SingleSelect)QuestionList_Stofld3[2]).Create("agr_storage_site_dist_req$dist_streams_ok$" + tm[1].ToString(), "Vandløb, dræn, søer (> 100 m³)(15 m)", false, CreateAnswerKeyValuePairList(), tm[4].ToString());
                    ((SingleSelect)QuestionList_Stofld3[3]).Create("agr_storage_site_dist_req$dist_roads_ok$" + tm[1].ToString(), "Offentlig vej og privat fællesvej (15 m)", false, CreateAnswerKeyValuePairList(), tm[5].ToString());
                    ((SingleSelect)QuestionList_Stofld3[4]).Create("agr_storage_site_dist_req$dist_food_manufacturers_ok$" + tm[1].ToString(), "Levnedsmiddelvirksomhed (25 m)", false, CreateAnswerKeyValuePairList(), tm[6].ToString());
                    ((SingleSelect)QuestionList_Stofld3[5]).Create("agr_storage_site_dist_req$dist_neighbors_ok$" + tm[1].ToString(), "Naboskel (30 m)", false, CreateAnswerKeyValuePairList(), tm[7].ToString());
                    ((Text)QuestionList_Stofld3[6]).Create("agr_storage_site_dist_req$comments$" + tm[1].ToString(), "Bemærkning", false, false, tm[8].ToString(), 4000);
                    ((Comment)QuestionList_Stofld3[7]).Create("note$Plads nr. " + inspectionHeader[1].ToString() + " - Afstandskrav", "Notesblok", false, false, "");
                }
                else
                {
                    // An empty list keeps the "Afstandskrav" leaf present but without items.
                    QuestionList_Stofld3 = new DataItem[0];
                }


                /////////////////////////////////////////////////// layout 4

                var dataTable4 = StripDataTable(inspectionDataSet.Tables["Storag1_Cover"], inspectionHeader[0].ToString());
                // The cover list mixes types: slot 3 is a Number for the dry-matter percentage,
                // limited to "100"/"0" with a "%" unit, while the others are selects, a remark and
                // a note.
                var QuestionList_Stofld4 = new DataItem[8];
                QuestionList_Stofld4[0] = new SingleSelect();
                QuestionList_Stofld4[1] = new SingleSelect();
                QuestionList_Stofld4[2] = new SingleSelect();
                QuestionList_Stofld4[3] = new Number();
                QuestionList_Stofld4[4] = new SingleSelect();
                QuestionList_Stofld4[5] = new SingleSelect();
                QuestionList_Stofld4[6] = new Text();
                QuestionList_Stofld4[7] = new Comment();

                // Columns 2–8 of the first filtered "Storag1_Cover" row are mapped onto slots 0–6.
                if (dataTable4.Rows.Count > 0)
                {
                    var tm = dataTable4.Rows[0].ItemArray;

                    ((SingleSelect)QuestionList_Stofld4[0]).Create("agr_storage_site_cover$dung_heap_covered$" + tm[1].ToString(), "Mødding overdækket (krav)", false, CreateAnswerKeyValuePairList(), tm[2].ToString());
                    ((SingleSelect)QuestionList_Stofld4[1]).Create("agr_storage_site_cover$juice_outlet$" + tm[1].ToString(), "Saftafløb", false, CreateAnswerKeyValuePairList(), tm[3].ToString());
                    ((SingleSelect)QuestionList_Stofld4[2]).Create("agr_storage_site_cover$ensilage_deep_bedding$" + tm[1].ToString(), "Ensilagetypen er dybstrøelse", false, CreateAnswerKeyValuePairList(), tm[4].ToString());
                    ((Number)QuestionList_Stofld4[3]).Create("agr_storage_site_cover$solids_procent$" + tm[1].ToString(), "Tørstofprocent (dybstrøelse)", false, false, "100", "0", tm[5].ToString(), 0, "%");
                    ((SingleSelect)QuestionList_Stofld4[4]).Create("agr_storage_site_cover$all_waterproof_covered$" + tm[1].ToString(), "Alt overdækket med vandtæt materiale", false, CreateAnswerKeyValuePairList(), tm[6].ToString());
                    ((SingleSelect)QuestionList_Stofld4[5]).Create("agr_storage_site_cover$remains_not_covered$" + tm[1].ToString(), "Der er rester el. lignende der ikke er fuldt overdækket", false, CreateAnswerKeyValuePairList(), tm[7].ToString());
                    ((Text)QuestionList_Stofld4[6]).Create("agr_storage_site_cover$comments$" + tm[1].ToString(), "Bemærkning", false, false, tm[8].ToString(), 4000);
                    ((Comment)QuestionList_Stofld4[7]).Create("note$Plads nr. " + inspectionHeader[1].ToString() + " - Overdækning", "Notesblok", false, false, "");
                }
                else
                {
                    // With no cover row, the "Overdækning" leaf gets an empty item list.
                    QuestionList_Stofld4 = new DataItem[0];
                }


                /////////////////////////////////////////////////// layout 5

                var dataTable5 = StripDataTable(inspectionDataSet.Tables["Storag1_Risk"], inspectionHeader[0].ToString());
                // The risk list has five selects from columns 2–6, a remark from column 7 and a
                // note.
                var QuestionList_Stofld5 = new DataItem[7];
                QuestionList_Stofld5[0] = new SingleSelect();
                QuestionList_Stofld5[1] = new SingleSelect();
                QuestionList_Stofld5[2] = new SingleSelect();
                QuestionList_Stofld5[3] = new SingleSelect();
                QuestionList_Stofld5[4] = new SingleSelect();
                QuestionList_Stofld5[5] = new Text();
                QuestionList_Stofld5[6] = new Comment();

                // Only the first row of the filtered "Storag1_Risk" table is read.
                if (dataTable5.Rows.Count > 0)
                {
                    var tm = dataTable5.Rows[0].ItemArray;

                    ((SingleSelect)QuestionList_Stofld5[0]).Create("agr_storage_site_risk$risk_of_water_pollution$" + tm[1].ToString(), "Risiko for forurening af grund- el. overfladevand", false, CreateAnswerKeyValuePairList(), tm[2].ToString());
                    ((SingleSelect)QuestionList_Stofld5[1]).Create("agr_storage_site_risk$heaps_covered_immediately$" + tm[1].ToString(), "Stakke overdækket straks efter udlægning", false, CreateAnswerKeyValuePairList(), tm[3].ToString());
                    ((SingleSelect)QuestionList_Stofld5[2]).Create("agr_storage_site_risk$heaps_on_sloping_terrain$" + tm[1].ToString(), "Stakke lokaliseret på skrånende terræn mod vandløb el. søer", false, CreateAnswerKeyValuePairList(), tm[4].ToString());
                    ((SingleSelect)QuestionList_Stofld5[3]).Create("agr_storage_site_risk$heaps_on_lowland_area$" + tm[1].ToString(), "Stakke lokaliseret på åbenlyst lavbundsareal", false, CreateAnswerKeyValuePairList(), tm[5].ToString());
                    ((SingleSelect)QuestionList_Stofld5[4]).Create("agr_storage_site_risk$manure_ensilage_on_rim$" + tm[1].ToString(), "Gødning/ensilage på randbelægningen", false, CreateAnswerKeyValuePairList(), tm[6].ToString());
                    ((Text)QuestionList_Stofld5[5]).Create("agr_storage_site_risk$comments$" + tm[1].ToString(), "Bemærkning", false, false, tm[7].ToString(), 4000);
                    ((Comment)QuestionList_Stofld5[6]).Create("note$Plads nr. " + inspectionHeader[1].ToString() + " - Risikoområde", "Notesblok", false, false, "");
                }
                else
                {
                    // With no risk row, the "Risikoområde" leaf gets an empty item list.
                    QuestionList_Stofld5 = new DataItem[0];
                }

                // Each site always gets exactly five leaves in a fixed order with positions 1–5,
                // whether or not their detail tables had rows. Leaf ids combine "t011r" to
                // "t015r", GetRowNo of the site index and the site key.
                var leafElements = new Element[5];
                leafElements[0] = new DataElement();
                leafElements[1] = new DataElement();
                leafElements[2] = new DataElement();
                leafElements[3] = new DataElement();
                leafElements[4] = new DataElement();

                ((DataElement)leafElements[0]).Create("t011r" + GetRowNo(x) + " " + inspectionHeader[0].ToString(), inspectionHeader[2].ToString() + " - Basis", "", QuestionList_Stofld1, 1);
                ((DataElement)leafElements[1]).Create("t012r" + GetRowNo(x) + " " + inspectionHeader[0].ToString(), inspectionHeader[2].ToString() + " - Indretning", "", QuestionList_Stofld2, 2);
                ((DataElement)leafElements[2]).Create("t013r" + GetRowNo(x) + " " + inspectionHeader[0].ToString(), inspectionHeader[2].ToString() + " - Afstandskrav", "", QuestionList_Stofld3, 3);
                ((DataElement)leafElements[3]).Create("t014r" + GetRowNo(x) + " " + inspectionHeader[0].ToString(), inspectionHeader[2].ToString() + " - Overdækning", "", QuestionList_Stofld4, 4);
                ((DataElement)leafElements[4]).Create("t015r" + GetRowNo(x) + " " + inspectionHeader[0].ToString(), inspectionHeader[2].ToString() + " - Risikoområde", "", QuestionList_Stofld5, 5);

                // Question_Sets
                siteGroupElements[x] = new GroupElement();
                ((GroupElement)siteGroupElements[x]).Create("t01r" + GetRowNo(x) + " " + inspectionHeader[0].ToString(), "Plads nr. " + inspectionHeader[1].ToString(), "Type: " + inspectionHeader[2].ToString(), leafElements, x + 1);
            }

            // The sites group is added only when Storag1 has rows. Its children are the per-site
            // groups at positions x + 1.
            if (noOfRows > 0)
            {
                // The group sits at slot 0 and position 1 because it is always the first
                // candidate.
                topLevelElements[index] = new GroupElement();
                ((GroupElement)topLevelElements[index]).Create("t01", "Pladser", "Basis, Indretning, Afstandskrav, Overdækning, Risikoområde", siteGroupElements, index + 1);
                index++;
            }



            /////////////////////////////////////////////////// Control_Points

            dataTable = inspectionDataSet.Tables["Stofld_Control"];

            // As in the storage-capacity builder, the control group is added only for a non-empty
            // "Stofld_Control" table.
            if (dataTable.Rows.Count > 0)
            {
                // The control elements are built from the whole table and attached as the group's
                // children.
                var elementControl = CreateElementList_Control(dataTable, geolocationEnabled); // data
                topLevelElements[index] = new GroupElement();
                ((GroupElement)topLevelElements[index]).Create("t02", "Pladser - Kontrolpunkter", "", elementControl, index + 1);
                index++;
            }

            /////////////////////////////////////////////////////////

            var topLevelElements3 = new Element[index];
            // The filled prefix is copied out. The result has two entries when both sites and
            // control rows exist, one when only one of them does, and none otherwise.
            for (int x = 0; x < index; x++) topLevelElements3[x] = topLevelElements[x];

            return topLevelElements3;

        }
    }
}
