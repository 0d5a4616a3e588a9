/*
 * Turns the rows of an inspection DataSet into lists of inspection elements for the filtration,
 * special water treatment and flush water parts of a form. Each method reads named tables and
 * builds one DataElement per source row, or per fixed group for flush water. It fills each element
 * with typed DataItems whose ids join a table name, a column name and the row id taken from column
 * 0. Pick lists come either from fixed code and text pairs written here or from companion "_List"
 * tables, and most elements end with the same standard comment choice, free comment, picture and
 * audio items. The stdCommentsList array is handed to every standard comment item, so they all
 * share one array instance, and the methods only read the DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Teltevik.entities.request;


namespace SelroRo
{
    public partial class Database
    {
        /// <summary>
        /// Builds one element per row of "Filter1" followed by one per row of "Oxygenation1", in a
        /// single array sized for both. Both tables must exist, because a missing name makes the
        /// DataSet Tables indexer return null and the Rows access throw. With 3 filter rows and 2
        /// oxygenation rows the result has 5 slots: filters at indices 0 to 2 numbered 1 to 3, and
        /// oxygenation rows at 3 and 4 numbered 4 and 5. Neither ref parameter is reassigned here.
        /// </summary>
        private Element[] CreateElementList_Filtration(ref System.Data.DataSet inspectionDataSet, bool geolocationEnabled, ref KeyValuePair[] stdCommentsList)
        {
            System.Data.DataTable filterDataTable = inspectionDataSet.Tables["Filter1"];
            int filterRows = filterDataTable.Rows.Count;

            // Read together with Filter1 before any element is built, so both row counts are known
            // when the array is sized.
            System.Data.DataTable oxygenationDataTable = inspectionDataSet.Tables["Oxygenation1"];
            int oxygenationRows = oxygenationDataTable.Rows.Count;

            // The two loops together assign every slot, so the returned array holds no null
            // entries.
            DataElement[] elementListFiltration = new DataElement[filterRows + oxygenationRows];

            // Element i comes from Filter1 row i in the table's own row order, with no sorting
            // applied.
            for (int i = 0; i < filterRows; i++)
            {
                // The filter type choices are fixed in code and rebuilt on every pass, so each
                // filter's type item gets its own array. KeyValuePair here is the program's own
                // non-generic type, created with a one-letter code, a Danish display text and a
                // 1-based position.
                KeyValuePair[] typeList =
                {
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair()
                };
                // The codes run k to p while the positions run 1 to 6. Column 3 of the row is
                // handed to the type item below as its selected value, without conversion.
                typeList[0].Create("k", "Åbent - forfilter", 1);
                typeList[1].Create("l", "Åbent - efterfilter", 2);
                typeList[2].Create("m", "Tryk - forfilter", 3);
                typeList[3].Create("n", "Tryk - efterfilter", 4);
                typeList[4].Create("o", "Åbent filter", 5);
                typeList[5].Create("p", "Trykfilter", 6);

                // Columns are read by position: 0 is the row id used in every item key, 1 is the
                // filter number shown in the title, then 2 is the established date, 3 the type, 4
                // the make, 5 the capacity and 6 the remark. ToString on a DBNull column yields an
                // empty string, so empty database values reach the items as "" rather than null.
                // For a row with id 17, the capacity key becomes wcat_filter$capacity$17.
                object[] filterItemArray = filterDataTable.Rows[i].ItemArray;

                // Nine items in fixed order. The first five are bound to stored columns under keys
                // of the form wcat_filter$column$id. The last four are the standard comment,
                // comment, picture and audio items, whose ids come from the Create...Id helpers
                // with the section name "Filter". The date item gets the bounds 3000-01-01 and
                // 1800-01-01, and the number item gets 100000 and 0, each pair passed before the
                // current value. The four trailing items start empty, with an empty text or
                // selection and a zero-length byte array. Only the picture item receives
                // geolocationEnabled; the audio item always gets false in that position.
                DataItem[] filterDataItems =
                {
                    new Date(),
                    new SingleSelect(),
                    new Text(),
                    new Number(),
                    new Text(),
                    new SingleSelect(),
                    new Text(),
                    new Picture(),
                    new Audio()
                };
                ((Date)filterDataItems[0]).Create(
                    "wcat_filter$established_date$" + filterItemArray[0].ToString(),
                    "Etableret",
                    false,
                    false,
                    "3000-01-01",
                    "1800-01-01",
                    filterItemArray[2].ToString()
                );
                ((SingleSelect)filterDataItems[1]).Create(
                    "wcat_filter$type$" + filterItemArray[0].ToString(),
                    "Type",
                    false,
                    typeList,
                    filterItemArray[3].ToString()
                );
                ((Text)filterDataItems[2]).Create(
                    "wcat_filter$manufacture$" + filterItemArray[0].ToString(),
                    "Fabrikat",
                    false,
                    false,
                    filterItemArray[4].ToString(),
                    40
                );
                ((Number)filterDataItems[3]).Create(
                    "wcat_filter$capacity$" + filterItemArray[0].ToString(),
                    "Kapacitet",
                    false,
                    false,
                    "100000",
                    "0",
                    filterItemArray[5].ToString(),
                    1,
                    "m³/t"
                );
                ((Text)filterDataItems[4]).Create(
                    "wcat_filter$comments$" + filterItemArray[0].ToString(),
                    "Bemærkning",
                    false,
                    false,
                    filterItemArray[6].ToString(),
                    5000
                );
                ((SingleSelect)filterDataItems[5]).Create(
                    CreateStdCommentId(filterItemArray[0].ToString(), "wcat_filter", "", "Filter"),
                    "Std. tilsynskommentar",
                    false,
                    stdCommentsList,
                    ""
                );
                ((Text)filterDataItems[6]).Create(
                    CreateCommentId(filterItemArray[0].ToString(), "wcat_filter", "", "Filter"),
                    "Tilsynskommentar",
                    false,
                    false,
                    "",
                    5000
                );
                ((Picture)filterDataItems[7]).Create(
                    CreatePictureId(filterItemArray[0].ToString(), "wcat_filter", "", "Filter"),
                    "Billede",
                    false,
                    "",
					new byte[0],
                    geolocationEnabled
                );
                ((Audio)filterDataItems[8]).Create(
                    CreateAudioId(filterItemArray[0].ToString(), "wcat_filter", "", "Filter"),
                    "Lyd",
                    false,
                    "",
                    new byte[0],
                    false
                );

                // Index i and display number i + 1 keep the filters first and numbered from 1.
                elementListFiltration[i] = new DataElement();
                // The title uses column 1, not the id from column 0. The subtitle joins the label
                // built from code "t" with whatever GetSelectedValue yields for this row's type
                // list. The condition id is built from the same id and section arguments as the
                // comment, picture and audio helpers above.
                elementListFiltration[i].Create(
                    CreateConditionId(filterItemArray[0].ToString(),"wcat_filter", "", "Filter"),
                    "Filter nr. " + filterItemArray[1].ToString(),
                    CreateLabel("t") + GetSelectedValue(typeList),
                    filterDataItems,
                    i + 1
                );
            }

            // Runs after the filter loop, so its slots come after the filters. With zero
            // oxygenation rows the body never runs, and "Oxygenation1_Type_List" is then never
            // looked up.
            for (int j = 0; j < oxygenationRows; j++)
            {
                // The type list table is read again on every pass, so each oxygenation row gets a
                // freshly built array with the same content. The first column supplies the code,
                // the second the display text, and positions are 1-based in row order.
                System.Data.DataTable oxygenationTypeDataTable = inspectionDataSet.Tables["Oxygenation1_Type_List"];
                int oxygenationTypeRows = oxygenationTypeDataTable.Rows.Count;
                KeyValuePair[] typeList = new KeyValuePair[oxygenationTypeRows];
                for (int i = 0; i < oxygenationTypeRows; i++)
                {
                    object[] oxygenationTypeItemArray = oxygenationTypeDataTable.Rows[i].ItemArray;
                    typeList[i] = new KeyValuePair();
                    typeList[i].Create(
                        oxygenationTypeItemArray[0].ToString(),
                        oxygenationTypeItemArray[1].ToString(),
                        i + 1
                    );
                }

                // Columns: 0 is the row id, 1 the number shown in the title, 2 the aeration
                // method, 3 the air intake or ventilation answer, 4 its remark, 5 the reaction
                // basin answer, 6 the basin volume and 7 the reaction remark.
                object[] itemArray = oxygenationDataTable.Rows[j].ItemArray;

                // Ten items. The first six are bound to stored columns under wcat_oxygenation
                // keys, and two of them use the list returned by CreateAnswerKeyValuePairList,
                // which is called separately for each. The last four are the empty standard
                // comment, comment, picture and audio items under the section name
                // "Iltning/Reaktion". The volume item allows 0 to 100000000 and passes 0 after its
                // value, where the filter capacity passes 1.
                DataItem[] dataItems =
                {
                    new SingleSelect(),
                    new SingleSelect(),
                    new Text(),
                    new SingleSelect(),
                    new Number(),
                    new Text(),
                    new SingleSelect(),
                    new Text(),
                    new Picture(),
                    new Audio()
                };
                ((SingleSelect)dataItems[0]).Create(
                    "wcat_oxygenation$type$" + itemArray[0].ToString(),
                    "Beluftningsmetode",
                    false,
                    typeList,
                    itemArray[2].ToString()
                );
                ((SingleSelect)dataItems[1]).Create(
                    "wcat_oxygenation$air_ventilation$" + itemArray[0].ToString(),
                    "Luftindtag/Ventilation",
                    false,
                    CreateAnswerKeyValuePairList(),
                    itemArray[3].ToString()
                );
                ((Text)dataItems[2]).Create(
                    "wcat_oxygenation$comments$" + itemArray[0].ToString(),
                    "Bemærkning (iltning)",
                    false,
                    false,
                    itemArray[4].ToString(),
                    5000
                );
                ((SingleSelect)dataItems[3]).Create(
                    "wcat_oxygenation$reaction_basin$" + itemArray[0].ToString(),
                    "Reaktionsbassin",
                    false,
                    CreateAnswerKeyValuePairList(),
                    itemArray[5].ToString()
                );
                ((Number)dataItems[4]).Create(
                    "wcat_oxygenation$reaction_basin_volume$" + itemArray[0].ToString(),
                    "Volumen",
                    false,
                    false,
                    "100000000",
                    "0",
                    itemArray[6].ToString(),
                    0,
                    "m³"
                );
                ((Text)dataItems[5]).Create(
                    "wcat_oxygenation$reaction_basin_comments$" + itemArray[0].ToString(),
                    "Bemærkning (reaktion)",
                    false,
                    false,
                    itemArray[7].ToString(),
                    5000
                );
                    ((SingleSelect)dataItems[6]).Create(
                        CreateStdCommentId(itemArray[0].ToString(), "wcat_oxygenation", "", "Iltning/Reaktion"),
                        "Std. tilsynskommentar",
                        false,
                        stdCommentsList,
                        ""
                    );
                    ((Text)dataItems[7]).Create(
                        CreateCommentId(itemArray[0].ToString(), "wcat_oxygenation", "", "Iltning/Reaktion"),
                        "Tilsynskommentar",
                        false,
                        false,
                        "",
                        5000
                    );
                    ((Picture)dataItems[8]).Create(
                        CreatePictureId(itemArray[0].ToString(), "wcat_oxygenation", "", "Iltning/Reaktion"),
                        "Billede",
                        false,
						"",
                        new byte[0],
                        geolocationEnabled
                    );
                    ((Audio)dataItems[9]).Create(
                        CreateAudioId(itemArray[0].ToString(), "wcat_oxygenation", "", "Iltning/Reaktion"),
                        "Lyd",
                        false,
                        "",
                        new byte[0],
                        false
                    );

                    // The slot is offset by filterRows so oxygenation elements never overwrite
                    // filter elements, and they are numbered on after the filters.
                    elementListFiltration[j + filterRows] = new DataElement();
                    // The subtitle uses label code "b" here, instead of the "t" used for filters,
                    // followed by GetSelectedValue over this row's type list built from the table.
                    elementListFiltration[j + filterRows].Create(
                        CreateConditionId(itemArray[0].ToString(), "wcat_oxygenation", "", "Iltning/Reaktion"),
                        "Iltning/Reaktion nr. " + itemArray[1].ToString(),
                        CreateLabel("b") + GetSelectedValue(typeList),
                        dataItems,
                        j + filterRows + 1
                    );
                }

            // Returned as Element[] through array covariance, so storing a different Element
            // subtype into the returned array would throw ArrayTypeMismatchException.
            return elementListFiltration;
        }

        /// <summary>
        /// Builds one element per row of "SpecialWaterTreatment1", each with a type choice from
        /// "SpecialWaterTreatment1_Type_List" and a fixed status choice. The result has exactly as
        /// many slots as source rows, with element i numbered i + 1. An empty table gives an empty
        /// array without ever reading the type list table. Column 0 of each row is the id in every
        /// key, and column 1 is the number in the title.
        /// </summary>
        private Element[] CreateElementList_SpecialWaterTreatment(ref System.Data.DataSet inspectionDataSet, bool geolocationEnabled, ref KeyValuePair[] stdCommentsList)
        {
            System.Data.DataTable specialWaterTreatmentDataTable = inspectionDataSet.Tables["SpecialWaterTreatment1"];
            int specialWaterTreatmentRows = specialWaterTreatmentDataTable.Rows.Count;

            DataElement[] elementListSpecialWaterTreatment = new DataElement[specialWaterTreatmentRows];

            for (int i = 0; i < specialWaterTreatmentRows; i++)
            {
                // Looked up inside the loop, so the list is rebuilt for each row and each type
                // item gets its own array. The code comes from column 0, the text from column 1,
                // and the position is j + 1.
                System.Data.DataTable typeDataTable = inspectionDataSet.Tables["SpecialWaterTreatment1_Type_List"];
                int typeRows = typeDataTable.Rows.Count;
                KeyValuePair[] typeList = new KeyValuePair[typeRows];
                for (int j = 0; j < typeRows; j++)
                {
                    object[] typeItemArray = typeDataTable.Rows[j].ItemArray;
                    typeList[j] = new KeyValuePair();
                    typeList[j].Create(
                        typeItemArray[0].ToString(),
                        typeItemArray[1].ToString(),
                        j + 1
                    );
                }

                // Six fixed status choices, also rebuilt per row. The codes are single characters
                // and include the digit 9. Column 3 of the row is handed to the status item as its
                // selected value, unchanged.
                KeyValuePair[] statusList =
{
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair()
                };
                statusList[0].Create("a", "Aktiv", 1);
                statusList[1].Create("e", "Udløbet", 2);
                statusList[2].Create("t", "Midlertidig", 3);
                statusList[3].Create("o", "Andet", 4);
                statusList[4].Create("i", "Ikke påkrævet", 5);
                statusList[5].Create("9", "Ej oplyst", 6);

                // Columns: 0 is the id, 1 the number for the title, 2 the type, 3 the status, 4
                // the permission date, 5 the expiry date, 6 the case number and 7 the remark.
                object[] itemArray = specialWaterTreatmentDataTable.Rows[i].ItemArray;

                // Ten items: six bound under wcat_special_water_treatment keys, then the standard
                // comment, comment, picture and audio items under the section name "Særlig
                // vandbehandling". Both date items use the same 3000-01-01 and 1800-01-01 bounds,
                // and nothing here compares the permission date with the expiry date. The case
                // number text takes 25 as its last argument and the remark takes 5000.
                DataItem[] dataItems =
                {
                    new SingleSelect(),
                    new SingleSelect(),
                    new Date(),
                    new Date(),
                    new Text(),
                    new Text(),
                    new SingleSelect(),
                    new Text(),
                    new Picture(),
                    new Audio()
                };
                ((SingleSelect)dataItems[0]).Create(
                    "wcat_special_water_treatment$type$" + itemArray[0].ToString(),
                    "Type",
                    false,
                    typeList,
                    itemArray[2].ToString()
                );
                ((SingleSelect)dataItems[1]).Create(
                    "wcat_special_water_treatment$status$" + itemArray[0].ToString(),
                    "Status",
                    false,
                    statusList,
                    itemArray[3].ToString()
                );
                ((Date)dataItems[2]).Create(
                    "wcat_special_water_treatment$permission_date$" + itemArray[0].ToString(),
                    "Tilladelsesdato",
                    false,
                    false,
                    "3000-01-01",
                    "1800-01-01",
                    itemArray[4].ToString()
                );
                ((Date)dataItems[3]).Create(
                    "wcat_special_water_treatment$expire_date$" + itemArray[0].ToString(),
                    "Udløbsdato",
                    false,
                    false,
                    "3000-01-01",
                    "1800-01-01",
                    itemArray[5].ToString()
                );
                ((Text)dataItems[4]).Create(
                    "wcat_special_water_treatment$case_no$" + itemArray[0].ToString(),
                    "Journalnr.",
                    false,
                    false,
                    itemArray[6].ToString(),
                    25
                );
                ((Text)dataItems[5]).Create(
                    "wcat_special_water_treatment$comments$" + itemArray[0].ToString(),
                    "Bemærkning",
                    false,
                    false,
                    itemArray[7].ToString(),
                    5000
                );
                ((SingleSelect)dataItems[6]).Create(
                    CreateStdCommentId(itemArray[0].ToString(), "wcat_special_water_treatment", "", "Særlig vandbehandling"),
                    "Std. tilsynskommentar",
                    false,
                    stdCommentsList,
                    ""
                );
                ((Text)dataItems[7]).Create(
                    CreateCommentId(itemArray[0].ToString(), "wcat_special_water_treatment", "", "Særlig vandbehandling"),
                    "Tilsynskommentar",
                    false,
                    false,
                    "",
                    5000
                );
                ((Picture)dataItems[8]).Create(
                    CreatePictureId(itemArray[0].ToString(), "wcat_special_water_treatment", "", "Særlig vandbehandling"),
                    "Billede",
                    false,
					"",
                    new byte[0],
                    geolocationEnabled
                );
                ((Audio)dataItems[9]).Create(
                    CreateAudioId(itemArray[0].ToString(), "wcat_special_water_treatment", "", "Særlig vandbehandling"),
                    "Lyd",
                    false,
                    "",
                    new byte[0],
                    false
                );

                elementListSpecialWaterTreatment[i] = new DataElement();
                // The subtitle is label "t" plus GetSelectedValue over this row's type list, in
                // the same way as the filter elements.
                elementListSpecialWaterTreatment[i].Create(
                    CreateConditionId(itemArray[0].ToString(), "wcat_special_water_treatment", "", "Særlig vandbehandling"),
                    "Særlig vandbehandling nr. " + itemArray[1].ToString(),
                    CreateLabel("t") + GetSelectedValue(typeList),
                    dataItems,
                    i + 1
                );
            }

            return elementListSpecialWaterTreatment;
        }

        /// <summary>
        /// Builds six fixed group elements from the first row of "FlushWater1", then appends one
        /// element per row of "FlushPump1". Both of these tables are looked up before any check,
        /// and the two "_List" tables are needed as soon as FlushWater1 has a row. Rows after the
        /// first in FlushWater1 are not read. With one flush water row and 2 pumps, the result has
        /// 8 elements numbered 1 to 8.
        /// </summary>
        private Element[] CreateElementList_FlushWater_FlushPump(ref System.Data.DataSet inspectionDataSet, bool geolocationEnabled, ref KeyValuePair[] stdCommentsList)
        {
            System.Data.DataTable flushWaterDataTable = inspectionDataSet.Tables["FlushWater1"];
            System.Data.DataTable flushPumpDataTable = inspectionDataSet.Tables["FlushPump1"];
            int flushPumpRows = flushPumpDataTable.Rows.Count;

            // Without a flush water row nothing is built, and that includes the pump elements even
            // when FlushPump1 has rows.
            if (flushWaterDataTable.Rows.Count == 0)
            {
                return new DataElement[0];
            }

            // Only row 0 is used. Column 0 is the id, 1 to 5 feed the settling basin group, 6 to
            // 13 the flushing group, 14 to 18 the discharge group, 19 sludge handling and 20 the
            // remark.
            object[] itemArray = flushWaterDataTable.Rows[0].ItemArray;

            // A fixed two-option source choice for the flushing item, with codes w and r.
            KeyValuePair[] flushWaterList =
            {
                    new KeyValuePair(),
                    new KeyValuePair()
                };
            flushWaterList[0].Create("w", "Rent vand", 1);
            flushWaterList[1].Create("r", "Råvand", 2);

            // Method choices come from the first two columns of "FlushWater1_MethodType_List",
            // with 1-based positions in row order. The list is built once because only one flush
            // water row is used.
            System.Data.DataTable methodTypeDataTable = inspectionDataSet.Tables["FlushWater1_MethodType_List"];
            int methodTypeRows = methodTypeDataTable.Rows.Count;
            KeyValuePair[] methodTypeList = new KeyValuePair[methodTypeRows];
            for (int i = 0; i < methodTypeRows; i++)
            {
                object[] methodTypeItemArray = methodTypeDataTable.Rows[i].ItemArray;
                methodTypeList[i] = new KeyValuePair();
                methodTypeList[i].Create(
                    methodTypeItemArray[0].ToString(),
                    methodTypeItemArray[1].ToString(),
                    i + 1
                );
            }

            // A fixed manual or automatic choice with codes m and a, used by the control item.
            KeyValuePair[] manAutoList =
            {
                    new KeyValuePair(),
                    new KeyValuePair()
                };
            manAutoList[0].Create("m", "Manuelt", 1);
            manAutoList[1].Create("a", "Automatisk", 2);

            // Six fixed discharge destinations with one-letter codes. The code w appears both here
            // and in the flushing source list, but the two lists feed different items.
            KeyValuePair[] flushDestinationList =
            {
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair()
                };
            flushDestinationList[0].Create("r", "Recipient", 1);
            flushDestinationList[1].Create("s", "Kloak", 2);
            flushDestinationList[2].Create("p", "Nedsivning", 3);
            flushDestinationList[3].Create("d", "Dræn", 4);
            flushDestinationList[4].Create("l", "Regnvandsledning", 5);
            flushDestinationList[5].Create("w", "Spildevandsledning", 6);

            // Recipient choices are built the same way as the method list, from
            // "FlushWater1_RecipientType_List".
            System.Data.DataTable recipientTypeDataTable = inspectionDataSet.Tables["FlushWater1_RecipientType_List"];
            int recipientTypeRows = recipientTypeDataTable.Rows.Count;
            KeyValuePair[] recipientTypeList = new KeyValuePair[recipientTypeRows];
            for (int i = 0; i < recipientTypeRows; i++)
            {
                object[] recipientTypeItemArray = recipientTypeDataTable.Rows[i].ItemArray;
                recipientTypeList[i] = new KeyValuePair();
                recipientTypeList[i].Create(
                    recipientTypeItemArray[0].ToString(),
                    recipientTypeItemArray[1].ToString(),
                    i + 1
                );
            }

            // Settling basin group: columns 1 to 5 feed a choice, two numbers and two more
            // choices, followed by the standard comment, comment, picture and audio items. Those
            // four are built with the extra "settling_basin" argument, while every other flush
            // water group passes "" there and differs only in section name. Both number items
            // allow 0 to 1000000, pass 0 after the value, and use the units m³ and timer.
            DataItem[] flushWaterDataItems =
            {
                new SingleSelect(),
                new Number(),
                new Number(),
                new SingleSelect(),
                new SingleSelect(),
                new SingleSelect(),
                new Text(),
                new Picture(),
                new Audio()
            };
            ((SingleSelect)flushWaterDataItems[0]).Create(
                "wcat_flush_water$settling_basin$" + itemArray[0].ToString(),
                "Bundfældningsbassin",
                false,
                CreateAnswerKeyValuePairList(),
                itemArray[1].ToString()
            );
            ((Number)flushWaterDataItems[1]).Create(
                "wcat_flush_water$settling_basin_size$" + itemArray[0].ToString(),
                "Størrelse",
                false,
                false,
                "1000000",
                "0",
                itemArray[2].ToString(),
                0,
                "m³"
            );
            ((Number)flushWaterDataItems[2]).Create(
                "wcat_flush_water$settling_basin_reprive$" + itemArray[0].ToString(),
                "Henstand",
                false,
                false,
                "1000000",
                "0",
                itemArray[3].ToString(),
                0,
                "timer"
            );
            ((SingleSelect)flushWaterDataItems[3]).Create(
                "wcat_flush_water$settling_basin_enclosed$" + itemArray[0].ToString(),
                "Indhegnet",
                false,
                CreateAnswerKeyValuePairList(),
                itemArray[4].ToString()
            );
            ((SingleSelect)flushWaterDataItems[4]).Create(
                "wcat_flush_water$settling_basin_locked$" + itemArray[0].ToString(),
                "Aflåst låge",
                false,
                CreateAnswerKeyValuePairList(),
                itemArray[5].ToString()
            );
            ((SingleSelect)flushWaterDataItems[5]).Create(
                CreateStdCommentId(itemArray[0].ToString(), "wcat_flush_water", "settling_basin", "Bundfældningsbassin"),
                "Std. tilsynskommentar",
                false,
                stdCommentsList,
                ""
            );
            ((Text)flushWaterDataItems[6]).Create(
                CreateCommentId(itemArray[0].ToString(), "wcat_flush_water", "settling_basin", "Bundfældningsbassin"),
                "Tilsynskommentar",
                false,
                false,
                "",
                5000
            );
            ((Picture)flushWaterDataItems[7]).Create(
                CreatePictureId(itemArray[0].ToString(), "wcat_flush_water", "settling_basin", "Bundfældningsbassin"),
                "Billede",
                false,
				"",
                new byte[0],
                geolocationEnabled
            );
            ((Audio)flushWaterDataItems[8]).Create(
                CreateAudioId(itemArray[0].ToString(), "wcat_flush_water", "settling_basin", "Bundfældningsbassin"),
                "Lyd",
                false,
                "",
                new byte[0],
                false
            );

            // Flushing group, with eleven items from columns 6 to 13. The amount item stands
            // apart: its id is the literal "doNotUpdate" rather than a column key, and its label
            // embeds column 8 in brackets, so a value x gives "Mængde (x)". It reads its value
            // from column 9 and is the only item in this file created with true as its third
            // argument. The amount-per-flush item passes 2 after its value.
            DataItem[] flushDataItems =
            {
                new Text(),
                new SingleSelect(),
                new Number(),
                new SingleSelect(),
                new SingleSelect(),
                new SingleSelect(),
                new Number(),
                new SingleSelect(),
                new Text(),
                new Picture(),
                new Audio()
            };
            ((Text)flushDataItems[0]).Create(
                "wcat_flush_water$flush_frequency$" + itemArray[0].ToString(),
                "Skyllefrekvens",
                false,
                false,
                itemArray[6].ToString(),
                30
            );
            ((SingleSelect)flushDataItems[1]).Create(
                "wcat_flush_water$flush_water$" + itemArray[0].ToString(),
                "Skylning",
                false,
                flushWaterList,
                itemArray[7].ToString()
            );
            ((Number)flushDataItems[2]).Create(
                "doNotUpdate",
                "Mængde (" + itemArray[8].ToString() + ")",
                true,
                false,
                "1000000",
                "0",
                itemArray[9].ToString(),
                0,
                "m³"
            );
            ((SingleSelect)flushDataItems[3]).Create(
                "wcat_flush_water$flush_water_method$" + itemArray[0].ToString(),
                "Metode",
                false,
                methodTypeList,
                itemArray[10].ToString()
            );
            ((SingleSelect)flushDataItems[4]).Create(
                "wcat_flush_water$flush_water_management$" + itemArray[0].ToString(),
                "Styring",
                false,
                manAutoList,
                itemArray[11].ToString()
            );
            ((SingleSelect)flushDataItems[5]).Create(
                "wcat_flush_water$flush_water_reuse$" + itemArray[0].ToString(),
                "Genbrug",
                false,
                CreateAnswerKeyValuePairList(),
                itemArray[12].ToString()
            );
            ((Number)flushDataItems[6]).Create(
                "wcat_flush_water$flush_water_amount$" + itemArray[0].ToString(),
                "Mængde pr. skylning",
                false,
                false,
                "10000000",
                "0",
                itemArray[13].ToString(),
                2,
                "m³"
            );
            ((SingleSelect)flushDataItems[7]).Create(
                CreateStdCommentId(itemArray[0].ToString(), "wcat_flush_water", "", "Skylning"),
                "Std. tilsynskommentar",
                false,
                stdCommentsList,
                ""
            );
            ((Text)flushDataItems[8]).Create(
                CreateCommentId(itemArray[0].ToString(), "wcat_flush_water", "", "Skylning"),
                "Tilsynskommentar",
                false,
                false,
                "",
                5000
            );
            ((Picture)flushDataItems[9]).Create(
                CreatePictureId(itemArray[0].ToString(), "wcat_flush_water", "", "Skylning"),
                "Billede",
                false,
				"",
                new byte[0],
                geolocationEnabled
            );
            ((Audio)flushDataItems[10]).Create(
                CreateAudioId(itemArray[0].ToString(), "wcat_flush_water", "", "Skylning"),
                "Lyd",
                false,
                "",
                new byte[0],
                false
            );

            // Discharge group from columns 14 to 18: destination and recipient choices, method
            // text, a maximum rate in l/s and a permission date, then the four standard items
            // under "Udledning af skyllevand". The recipient and destination choices are filled
            // independently, each from its own column, with no link between them.
            DataItem[] dischargeDataItems =
            {
                new SingleSelect(),
                new SingleSelect(),
                new Text(),
                new Number(),
                new Date(),
                new SingleSelect(),
                new Text(),
                new Picture(),
                new Audio()
            };
            ((SingleSelect)dischargeDataItems[0]).Create(
                "wcat_flush_water$flush_water_emission$" + itemArray[0].ToString(),
                "Udledning af skyllevand",
                false,
                flushDestinationList,
                itemArray[14].ToString()
            );
            ((SingleSelect)dischargeDataItems[1]).Create(
                "wcat_flush_water$flush_water_recipient$" + itemArray[0].ToString(),
                "Recipient",
                false,
                recipientTypeList,
                itemArray[15].ToString()
            );
            ((Text)dischargeDataItems[2]).Create(
                "wcat_flush_water$emission_method$" + itemArray[0].ToString(),
                "Udledningsmetode",
                false,
                false,
                itemArray[16].ToString(),
                255
            );
            ((Number)dischargeDataItems[3]).Create(
                "wcat_flush_water$emission_max$" + itemArray[0].ToString(),
                "Maks. udledning",
                false,
                false,
                "10000000",
                "0",
                itemArray[17].ToString(),
                2,
                "l/s"
            );
            ((Date)dischargeDataItems[4]).Create(
                "wcat_flush_water$permission_date$" + itemArray[0].ToString(),
                "Tilladelse",
                false,
                false,
                "3000-01-01",
                "1800-01-01",
                itemArray[18].ToString()
            );
            ((SingleSelect)dischargeDataItems[5]).Create(
                CreateStdCommentId(itemArray[0].ToString(), "wcat_flush_water", "", "Udledning af skyllevand"),
                "Std. tilsynskommentar",
                false,
                stdCommentsList,
                ""
            );
            ((Text)dischargeDataItems[6]).Create(
                CreateCommentId(itemArray[0].ToString(), "wcat_flush_water", "", "Udledning af skyllevand"),
                "Tilsynskommentar",
                false,
                false,
                "",
                5000
            );
            ((Picture)dischargeDataItems[7]).Create(
                CreatePictureId(itemArray[0].ToString(), "wcat_flush_water", "", "Udledning af skyllevand"),
                "Billede",
                false,
				"",
                new byte[0],
                geolocationEnabled
            );
            ((Audio)dischargeDataItems[8]).Create(
                CreateAudioId(itemArray[0].ToString(), "wcat_flush_water", "", "Udledning af skyllevand"),
                "Lyd",
                false,
                "",
                new byte[0],
                false
            );

            // Sludge handling gets a one-item array from column 19, with no comment, picture or
            // audio items.
            DataItem[] sludgeDataItems =
            {
                new Text()
            };
            ((Text)sludgeDataItems[0]).Create(
                "wcat_flush_water$sludge_handling$" + itemArray[0].ToString(),
                "Håndtering af slam",
                false,
                false,
                itemArray[19].ToString(),
                255
            );

            // The remark also gets a single item from column 20, the same column that the remark
            // element's subtitle repeats below.
            DataItem[] sludgeCommentDataItems =
            {
                new Text()
            };
            ((Text)sludgeCommentDataItems[0]).Create(
                "wcat_flush_water$comments$" + itemArray[0].ToString(),
                "Bemærkning",
                false,
                false,
                itemArray[20].ToString(),
                5000
            );

            // Cleanliness group. The answer item's id comes from CreateAnswerId rather than a
            // column key, and its selected value is the literal "1" rather than a stored column,
            // so it does not depend on the row.
            DataItem[] cleanDataItems =
            {
                new SingleSelect(),
                new SingleSelect(),
                new Text(),
                new Picture(),
                new Audio()
            };
            ((SingleSelect)cleanDataItems[0]).Create(
                CreateAnswerId(itemArray[0].ToString(), "wcat_flush_water", "", "Renholdt og ryddeligt"),
                "Renholdt og ryddeligt",
                false,
                CreateAnswerKeyValuePairList(),
                "1"
            );
            ((SingleSelect)cleanDataItems[1]).Create(
                CreateStdCommentId(itemArray[0].ToString(), "wcat_flush_water", "", "Renholdt og ryddeligt"),
                "Std. tilsynskommentar",
                false,
                stdCommentsList,
                ""
            );
            ((Text)cleanDataItems[2]).Create(
                CreateCommentId(itemArray[0].ToString(), "wcat_flush_water", "", "Renholdt og ryddeligt"),
                "Tilsynskommentar",
                false,
                false,
                "",
                5000
            );
            ((Picture)cleanDataItems[3]).Create(
                CreatePictureId(itemArray[0].ToString(), "wcat_flush_water", "", "Renholdt og ryddeligt"),
                "Billede",
                false,
				"",
                new byte[0],
                geolocationEnabled
            );
            ((Audio)cleanDataItems[4]).Create(
                CreateAudioId(itemArray[0].ToString(), "wcat_flush_water", "", "Renholdt og ryddeligt"),
                "Lyd",
                false,
                "",
                new byte[0],
                false
            );

            // The six fixed groups take indices 0 to 5 and display numbers 1 to 6, and pumps
            // follow from index 6. Each of the six Create calls below writes a hard-coded index
            // and number, so changing this count means changing those calls as well.
            int flushWaterElementRows = 6;
            var elementListFlushWater = new DataElement[flushWaterElementRows + flushPumpRows];
            // Only the fixed slots are allocated here; each pump slot is allocated inside the pump
            // loop.
            for (int i = 0; i < flushWaterElementRows; i++)
            {
                elementListFlushWater[i] = new DataElement();
            }

            // The subtitle pairs label code "d" with GetAnswer over column 1, the same stored
            // value given to the basin's first choice item.
            elementListFlushWater[0].Create(
                CreateConditionId(itemArray[0].ToString(), "wcat_flush_water", "settling_basin", "Bundfældningsbassin"),
                "Bundfældningsbassin",
                CreateLabel("d") + GetAnswer(itemArray[1].ToString()),
                flushWaterDataItems,
                1
            );
            // The flushing and discharge elements have empty subtitles.
            elementListFlushWater[1].Create(
                CreateConditionId(itemArray[0].ToString(), "wcat_flush_water", "", "Skylning"),
                "Skylning",
                "",
                flushDataItems,
                2
            );
            elementListFlushWater[2].Create(
                CreateConditionId(itemArray[0].ToString(), "wcat_flush_water", "", "Udledning af skyllevand"),
                "Udledning af skyllevand",
                "",
                dischargeDataItems,
                3
            );
            // The sludge and remark elements use the literal "doNotUpdate" as their id, like the
            // amount item, instead of a CreateConditionId result.
            elementListFlushWater[3].Create(
                "doNotUpdate",
                "Håndtering af slam",
                "",
                sludgeDataItems,
                4
            );
            // The subtitle repeats column 20, the remark text, after the label built from an empty
            // code.
            elementListFlushWater[4].Create(
                "doNotUpdate",
                "Bemærkning",
                CreateLabel("") + itemArray[20].ToString(),
                sludgeCommentDataItems,
                5
            );
            // The subtitle is the fixed text "Ja" after label "d". Like the answer item's literal
            // "1", it does not depend on the row.
            elementListFlushWater[5].Create(
                CreateConditionId(itemArray[0].ToString(), "wcat_flush_water", "", "Renholdt og ryddeligt"),
                "Renholdt og ryddeligt",
                CreateLabel("d") + "Ja",
                cleanDataItems,
                6
            );

            // With 2 pump rows, j = 0 and 1 land at indices 6 and 7 and get numbers 7 and 8.
            for (int j = 0; j < flushPumpRows; j++)
            {
                // Pump columns: 0 is the id, 1 the number for the title, 2 the established date, 3
                // the type text, 4 the yield and 5 the remark.
                object[] flushPumpItemArray = flushPumpDataTable.Rows[j].ItemArray;

                // Eight items. Four are bound under wcat_flush_pump keys, and here the type is
                // free text with 100 as its last argument rather than a choice. The remaining four
                // are the standard comment, comment, picture and audio items under "Skyllepumpe".
                DataItem[] dataItems =
                {
                    new Date(),
                    new Text(),
                    new Number(),
                    new Text(),
                    new SingleSelect(),
                    new Text(),
                    new Picture(),
                    new Audio()
                };
                ((Date)dataItems[0]).Create(
                    "wcat_flush_pump$established_date$" + flushPumpItemArray[0].ToString(),
                    "Etableret",
                    false,
                    false,
                    "3000-01-01",
                    "1800-01-01",
                    flushPumpItemArray[2].ToString()
                );
                ((Text)dataItems[1]).Create(
                    "wcat_flush_pump$type$" + flushPumpItemArray[0].ToString(),
                    "Type",
                    false,
                    false,
                    flushPumpItemArray[3].ToString(),
                    100
                );
                ((Number)dataItems[2]).Create(
                    "wcat_flush_pump$yield$" + flushPumpItemArray[0].ToString(),
                    "Ydelse",
                    false,
                    false,
                    "100000",
                    "0",
                    flushPumpItemArray[4].ToString(),
                    0,
                    "m³/t"
                );
                ((Text)dataItems[3]).Create(
                    "wcat_flush_pump$comments$" + flushPumpItemArray[0].ToString(),
                    "Bemærkning",
                    false,
                    false,
                    flushPumpItemArray[5].ToString(),
                    5000
                );
                ((SingleSelect)dataItems[4]).Create(
                    CreateStdCommentId(flushPumpItemArray[0].ToString(), "wcat_flush_pump", "", "Skyllepumpe"),
                    "Std. tilsynskommentar",
                    false,
                    stdCommentsList,
                    ""
                );
                ((Text)dataItems[5]).Create(
                    CreateCommentId(flushPumpItemArray[0].ToString(), "wcat_flush_pump", "", "Skyllepumpe"),
                    "Tilsynskommentar",
                    false,
                    false,
                    "",
                    5000
                );
                ((Picture)dataItems[6]).Create(
                    CreatePictureId(flushPumpItemArray[0].ToString(), "wcat_flush_pump", "", "Skyllepumpe"),
                    "Billede",
                    false,
					"",
                    new byte[0],
                    geolocationEnabled
                );
                ((Audio)dataItems[7]).Create(
                    CreateAudioId(flushPumpItemArray[0].ToString(), "wcat_flush_pump", "", "Skyllepumpe"),
                    "Lyd",
                    false,
                    "",
                    new byte[0],
                    false
                );

                elementListFlushWater[flushWaterElementRows + j] = new DataElement();
                // The subtitle is label "t" followed directly by column 3, because the pump type
                // is plain text with no choice list to pass to GetSelectedValue.
                elementListFlushWater[flushWaterElementRows + j].Create(
                    CreateConditionId(flushPumpItemArray[0].ToString(), "wcat_flush_pump", "", "Skyllepumpe"),
                    "Skyllepumpe nr. " + flushPumpItemArray[1].ToString(),
                    CreateLabel("t") + flushPumpItemArray[3].ToString(),
                    dataItems,
                    flushWaterElementRows + j + 1
                );
            }

            // Every index is filled: 0 to 5 by the fixed groups and 6 onward by the pump loop.
            return elementListFlushWater;
        }
    }
}
