/*
 * Turns inspection rows held in a DataSet into arrays of Teltevik request DataElements, one
 * element per inspected object, each carrying a fixed sequence of typed form items (date, single
 * select, text, number, picture, audio). The booster builder makes one element per row of
 * "Booster1". The distribution-system builder makes one element from the first "DistSystem1" row,
 * followed by one element per "DistSystemPipeline1" row. Item ids join a table prefix, a field
 * key, '$' and the row's column 0 value, while the comment, picture, audio and condition ids come
 * from the shared Create*Id helpers. Each element's order number is its array position plus one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace SelroRo
{
    public partial class Database
    {
        /*
         * Build Booster Teltevik Element in Eform-CAT
         */
        private Teltevik.entities.request.Element[] CreateElementList_Booster(ref DataSet inspectionDataSet, bool geolocationEnabled, ref Teltevik.entities.request.KeyValuePair[] stdCommentsList) // BOOSTER
        {
            // The DataSet's name indexer returns null for an unknown table name, so a DataSet
            // without "Booster1" fails with a NullReferenceException on the next line rather than
            // yielding an empty list.
            DataTable boosterDataTable = inspectionDataSet.Tables["Booster1"];
            // One element is produced per booster row. A table with zero rows gives an empty
            // array, and the loop below never runs.
            int arraySize = boosterDataTable.Rows.Count;
            // The array is typed as DataElement but returned as Element[]. Every slot is filled
            // inside the loop, so no null entries remain when the loop finishes normally.
            Teltevik.entities.request.DataElement[] elementList = new Teltevik.entities.request.DataElement[arraySize];

            // Each iteration reads only its own row and writes only slot boosterIndex, so the slot
            // order follows the row order of the table.
            for (int boosterIndex = 0; boosterIndex < arraySize; boosterIndex++)
            {
                // Build key values for booster select type
                Teltevik.entities.request.KeyValuePair[] boosterKeyValuePairList = new Teltevik.entities.request.KeyValuePair[] { new Teltevik.entities.request.KeyValuePair(), new Teltevik.entities.request.KeyValuePair() };
                // The pressure-regulation select offers two keys, "i" and "d", numbered 1 and 2 by
                // the third argument. A fresh pair array is built for every row, so no booster
                // shares its option objects with another.
                boosterKeyValuePairList[0].Create("i", "Forøger", 1);
                // The select's current value is taken from column 3 of the row and passed to the
                // booster_type item as a string.
                boosterKeyValuePairList[1].Create("d", "Reduktion", 2);

                // Column layout of a booster row as used below: 0 is the row id embedded in every
                // item id, 1 is the display number in the title, 2 to 14 are field values, and 4
                // is also reused in the label. Calling ToString on a DBNull cell yields an empty
                // string, so null database values reach the form as "".
                object[] boosterDataItemArray = boosterDataTable.Rows[boosterIndex].ItemArray;

                // Seventeen items, whose constructor order must match the casts that follow. Index
                // 0 is cast to Date, 1 to SingleSelect, and so on. Reordering this list without
                // changing the casts throws InvalidCastException. The last four entries, standard
                // comment, free comment, picture and audio, get ids from the Create*Id helpers
                // instead of the table prefix, and the picture item receives geolocationEnabled.
                Teltevik.entities.request.DataItem[] boosterItemList = new Teltevik.entities.request.DataItem[] {
                    new Teltevik.entities.request.Date(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number(),
                    new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(),
                    new Teltevik.entities.request.Number(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio()
                };
                ((Teltevik.entities.request.Date)boosterItemList[0]).Create("wcat_booster$established_date$" + boosterDataItemArray[0].ToString(), "Etableret", false, false, "3000-01-01", "1800-01-01", boosterDataItemArray[2].ToString());
                ((Teltevik.entities.request.SingleSelect)boosterItemList[1]).Create("wcat_booster$booster_type$" + boosterDataItemArray[0].ToString(), "Trykregulering", false, boosterKeyValuePairList, boosterDataItemArray[3].ToString());
                ((Teltevik.entities.request.Text)boosterItemList[2]).Create("wcat_booster$type$" + boosterDataItemArray[0].ToString(), "Type", false, false, boosterDataItemArray[4].ToString(), 100);
                ((Teltevik.entities.request.Number)boosterItemList[3]).Create("wcat_booster$yield$" + boosterDataItemArray[0].ToString(), "Ydelse", false, false, "100000", "0", boosterDataItemArray[5].ToString(), 1, "m³/t");
                ((Teltevik.entities.request.Number)boosterItemList[4]).Create("wcat_booster$inlet_pressure$" + boosterDataItemArray[0].ToString(), "Indg. tryk", false, false, "100000", "0", boosterDataItemArray[6].ToString(), 2, "bar");
                ((Teltevik.entities.request.Number)boosterItemList[5]).Create("wcat_booster$outlet_pressure$" + boosterDataItemArray[0].ToString(), "Udg. tryk", false, false, "100000", "0", boosterDataItemArray[7].ToString(), 2, "bar");
                ((Teltevik.entities.request.Text)boosterItemList[6]).Create("wcat_booster$pressure_zone$" + boosterDataItemArray[0].ToString(), "Trykzone", false, false, boosterDataItemArray[8].ToString(), 100);
                ((Teltevik.entities.request.Text)boosterItemList[7]).Create("wcat_booster$comments$" + boosterDataItemArray[0].ToString(), "Bemærkning", false, false, boosterDataItemArray[9].ToString(), 5000);
                ((Teltevik.entities.request.Text)boosterItemList[8]).Create("wcat_booster$land_reg_no$" + boosterDataItemArray[0].ToString(), "Matrikelnr.", false, false, boosterDataItemArray[10].ToString(), 20);
                ((Teltevik.entities.request.Text)boosterItemList[9]).Create("doNotUpdate", "Ejerlav", true, false, boosterDataItemArray[11].ToString(), 60);
                ((Teltevik.entities.request.Text)boosterItemList[10]).Create("doNotUpdate", "Kortblad", true, false, boosterDataItemArray[12].ToString(), 30);
                ((Teltevik.entities.request.Number)boosterItemList[11]).Create("doNotUpdate", "X - koordinat", true, false, "100000000", "-100000000", boosterDataItemArray[13].ToString(), 8, "");
                ((Teltevik.entities.request.Number)boosterItemList[12]).Create("doNotUpdate", "Y - koordinat", true, false, "100000000", "-100000000", boosterDataItemArray[14].ToString(), 8, "");
                ((Teltevik.entities.request.SingleSelect)boosterItemList[13]).Create(CreateStdCommentId(boosterDataItemArray[0].ToString(), "wcat_booster", "", "Trykforøger/Reduktion"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)boosterItemList[14]).Create(CreateCommentId(boosterDataItemArray[0].ToString(), "wcat_booster", "", "Trykforøger/Reduktion"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)boosterItemList[15]).Create(CreatePictureId(boosterDataItemArray[0].ToString(), "wcat_booster", "", "Trykforøger/Reduktion"), "Billede", false, "", new byte[0], geolocationEnabled);
                ((Teltevik.entities.request.Audio)boosterItemList[16]).Create(CreateAudioId(boosterDataItemArray[0].ToString(), "wcat_booster", "", "Trykforøger/Reduktion"), "Lyd", false, "", new byte[0], false);
                // The slot must be instantiated before Create is called on it, because the array
                // starts with null entries.
                elementList[boosterIndex] = new Teltevik.entities.request.DataElement();
                // The title appends column 1 to "Trykforøger/Reduktion nr. ", and the label
                // appends column 4 (the type text) to CreateLabel("t"). The final argument is
                // boosterIndex + 1, so the third booster row (index 2) gets order 3.
                elementList[boosterIndex].Create(CreateConditionId(boosterDataItemArray[0].ToString(), "wcat_booster", "", "Trykforøger/Reduktion"), "Trykforøger/Reduktion nr. " + boosterDataItemArray[1].ToString(), CreateLabel("t") + boosterDataItemArray[4].ToString(), boosterItemList, (boosterIndex + 1));
            }

            // DataElement[] is returned as Element[] through array covariance, so no copy is made.
            // Storing anything other than a DataElement into this array later would throw
            // ArrayTypeMismatchException.
            return elementList;
        }

        /*
         * Build DistributionSystem Teltevik Element in Eform-CAT
         */
        private Teltevik.entities.request.Element[] CreateElementList_DistributionSystem(ref DataSet inspectionDataSet, bool geolocationEnabled, ref Teltevik.entities.request.KeyValuePair[] stdCommentsList) // DISTRIBUTIONSYSTEM
        {
            // Only the first row of this table is read below. Any further rows do not become
            // elements.
            DataTable distSystemDataTable = inspectionDataSet.Tables["DistSystem1"];
            // As with "Booster1", a missing table name gives null here, and the Rows access two
            // lines down then throws.
            DataTable distSystemPipelineDataTable = inspectionDataSet.Tables["DistSystemPipeline1"];

            // The pipeline count is read before the empty check, so the pipeline table must exist
            // even when the method returns early.
            int arraySize_Pipeline = distSystemPipelineDataTable.Rows.Count;
            // Without a distribution-system row the method returns an empty array straight away.
            // Any pipeline rows present are then not turned into elements, because they are only
            // built after the distribution-system element.
            if (distSystemDataTable.Rows.Count == 0)
            {
                // Returning a zero-length DataElement array instead of null lets callers iterate
                // the result without a null check.
                return new Teltevik.entities.request.DataElement[0];
            }
            // Column 0 supplies the id suffix for every item and for the condition id. Columns 1
            // to 12, 14 to 16 and 19 supply field values, column 17 goes into the annual-loss
            // label, and column 18 is that item's value.
            object[] distSystemDataItemArray = distSystemDataTable.Rows[0].ItemArray;

            // Twenty-one items, again matched one-to-one with the casts by position. The
            // annual-loss number at index 12 uses the shared id "doNotUpdate" instead of a
            // row-specific id, and its range of -1000000 to 1000000 is wider than the 0 to 100000
            // range used by the other numbers. Entries 17 to 20 are the comment, picture and audio
            // items tagged "Ledningsnet".
            Teltevik.entities.request.DataItem[] distSystemItemList = new Teltevik.entities.request.DataItem[] {
                new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(),
                new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Text(),
                new Teltevik.entities.request.Number(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(),
                new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio()
            };
            ((Teltevik.entities.request.Text)distSystemItemList[0]).Create("wcat_dist_system$prospectus_character$" + distSystemDataItemArray[0].ToString(), "Karakter af tegningsmateriale", false, false, distSystemDataItemArray[1].ToString(), 255);
            ((Teltevik.entities.request.Number)distSystemItemList[1]).Create("wcat_dist_system$pipeline_total_length$" + distSystemDataItemArray[0].ToString(), "Samlet længde", false, false, "100000", "0", distSystemDataItemArray[2].ToString(), 1, "km");
            ((Teltevik.entities.request.SingleSelect)distSystemItemList[2]).Create("wcat_dist_system$sectioning$" + distSystemDataItemArray[0].ToString(), "Sektionering", false, CreateAnswerKeyValuePairList(), distSystemDataItemArray[3].ToString());
            ((Teltevik.entities.request.Text)distSystemItemList[3]).Create("wcat_dist_system$sectioning_comments$" + distSystemDataItemArray[0].ToString(), "Bemærkning (sektionering)", false, false, distSystemDataItemArray[4].ToString(), 255);
            ((Teltevik.entities.request.SingleSelect)distSystemItemList[4]).Create("wcat_dist_system$return_flow_protection$" + distSystemDataItemArray[0].ToString(), "Sikring mod tilbageløb", false, CreateAnswerKeyValuePairList(), distSystemDataItemArray[5].ToString());
            ((Teltevik.entities.request.Text)distSystemItemList[5]).Create("wcat_dist_system$return_flow_protection_comments$" + distSystemDataItemArray[0].ToString(), "Bemærkning (sikring mod tilbageløb)", false, false, distSystemDataItemArray[6].ToString(), 255);
            ((Teltevik.entities.request.SingleSelect)distSystemItemList[6]).Create("wcat_dist_system$standpipes$" + distSystemDataItemArray[0].ToString(), "Brandhaner", false, CreateAnswerKeyValuePairList(), distSystemDataItemArray[7].ToString());
            ((Teltevik.entities.request.Number)distSystemItemList[7]).Create("wcat_dist_system$standpipes_no$" + distSystemDataItemArray[0].ToString(), "Antal brandhaner", false, false, "100000", "0", distSystemDataItemArray[8].ToString(), 0, "");
            ((Teltevik.entities.request.Text)distSystemItemList[8]).Create("wcat_dist_system$standpipes_comments$" + distSystemDataItemArray[0].ToString(), "Bemærkning (brandhaner)", false, false, distSystemDataItemArray[9].ToString(), 255);
            ((Teltevik.entities.request.SingleSelect)distSystemItemList[9]).Create("wcat_dist_system$wells$" + distSystemDataItemArray[0].ToString(), "Brønde", false, CreateAnswerKeyValuePairList(), distSystemDataItemArray[10].ToString());
            ((Teltevik.entities.request.Number)distSystemItemList[10]).Create("wcat_dist_system$wells_no$" + distSystemDataItemArray[0].ToString(), "Antal brønde", false, false, "100000", "0", distSystemDataItemArray[11].ToString(), 0, "");
            ((Teltevik.entities.request.Text)distSystemItemList[11]).Create("wcat_dist_system$wells_comments$" + distSystemDataItemArray[0].ToString(), "Bemærkning (brønde)", false, false, distSystemDataItemArray[12].ToString(), 255);
            ((Teltevik.entities.request.Number)distSystemItemList[12]).Create("doNotUpdate", "Årligt tab (" + distSystemDataItemArray[17].ToString() + ")", true, false, "1000000", "-1000000", distSystemDataItemArray[18].ToString(), 2, "m³");
            ((Teltevik.entities.request.Text)distSystemItemList[13]).Create("wcat_dist_system$loss_year_comments$" + distSystemDataItemArray[0].ToString(), "Bemærkning (årligt tab)", false, false, distSystemDataItemArray[14].ToString(), 255);
            ((Teltevik.entities.request.Number)distSystemItemList[14]).Create("wcat_dist_system$consum_night$" + distSystemDataItemArray[0].ToString(), "Natforbrug", false, false, "100000", "0", distSystemDataItemArray[15].ToString(), 2, "m³/t");
            ((Teltevik.entities.request.Text)distSystemItemList[15]).Create("wcat_dist_system$consum_night_comments$" + distSystemDataItemArray[0].ToString(), "Bemærkning (natforbrug)", false, false, distSystemDataItemArray[16].ToString(), 255);
            ((Teltevik.entities.request.Text)distSystemItemList[16]).Create("wcat_dist_system$comments$" + distSystemDataItemArray[0].ToString(), "Bemærkning", false, false, distSystemDataItemArray[19].ToString(), 5000);
            // Add comments for eforms
            ((Teltevik.entities.request.SingleSelect)distSystemItemList[17]).Create(CreateStdCommentId(distSystemDataItemArray[0].ToString(), "wcat_dist_system", "", "Ledningsnet"), "Std. tilsynskommentar", false, stdCommentsList, "");
            ((Teltevik.entities.request.Text)distSystemItemList[18]).Create(CreateCommentId(distSystemDataItemArray[0].ToString(), "wcat_dist_system", "", "Ledningsnet"), "Tilsynskommentar", false, false, "", 5000);
            ((Teltevik.entities.request.Picture)distSystemItemList[19]).Create(CreatePictureId(distSystemDataItemArray[0].ToString(), "wcat_dist_system", "", "Ledningsnet"), "Billede", false, "", new byte[0], geolocationEnabled);
            ((Teltevik.entities.request.Audio)distSystemItemList[20]).Create(CreateAudioId(distSystemDataItemArray[0].ToString(), "wcat_dist_system", "", "Ledningsnet"), "Lyd", false, "", new byte[0], false);

            // Fixed at 1 because only row 0 of the distribution-system table becomes an element.
            // The value also serves as the offset where pipeline elements begin in the array.
            int arraySize_DistSystem = 1;
            // Room for the single distribution-system element plus one per pipeline row. For
            // example, 3 pipeline rows give an array of length 4, with slots 1 to 3 holding the
            // pipelines.
            Teltevik.entities.request.DataElement[] distSystemElementList = new Teltevik.entities.request.DataElement[arraySize_DistSystem + arraySize_Pipeline];
            // With arraySize_DistSystem at 1, this loop runs exactly once and creates only slot 0.
            // The pipeline slots are created inside the pipeline loop.
            for (int i = 0; i < arraySize_DistSystem; i++)
            {
                distSystemElementList[i] = new Teltevik.entities.request.DataElement();
            }
            // The distribution-system element always takes order 1 and has an empty label, so
            // pipeline orders start at 2.
            distSystemElementList[0].Create(CreateConditionId(distSystemDataItemArray[0].ToString(), "wcat_dist_system", "", "Ledningsnet"), "Ledningsnet", "", distSystemItemList, 1);

            // Add rows from pipeline table
            for (int pipelineIndex = 0; pipelineIndex < arraySize_Pipeline; pipelineIndex++)
            {
                // The material-type table is looked up and its option list rebuilt on every
                // pipeline iteration. Each pipeline therefore gets its own KeyValuePair array with
                // identical contents.
                DataTable distSystemPipelineMaterialTypes = inspectionDataSet.Tables["DistSystemPipeline1_MaterialType_List"];
                // With an empty material-type table the select gets a zero-length option array. It
                // is still created with the row's column 4 value.
                int arraySize_MaterialTypes = distSystemPipelineMaterialTypes.Rows.Count;

                // Allocated at the exact row count, and every slot is filled by the loop below
                // before use.
                Teltevik.entities.request.KeyValuePair[] materialtypeKeyValuePairList = new Teltevik.entities.request.KeyValuePair[arraySize_MaterialTypes];

                // Build key values for materiel tyoe select
                for (int materialtypeIndex = 0; materialtypeIndex < arraySize_MaterialTypes; materialtypeIndex++)
                {
                    // Column 0 of a material-type row is the option key, and column 1 is its
                    // display text.
                    object[] materialtypeDataItemArray = distSystemPipelineMaterialTypes.Rows[materialtypeIndex].ItemArray;

                    materialtypeKeyValuePairList[materialtypeIndex] = new Teltevik.entities.request.KeyValuePair();
                    // Options are numbered from 1 in table row order. The second material row
                    // (index 1) gets number 2.
                    materialtypeKeyValuePairList[materialtypeIndex].Create(materialtypeDataItemArray[0].ToString(), materialtypeDataItemArray[1].ToString(), (materialtypeIndex + 1));

                }

                // Build key values for age select
                Teltevik.entities.request.KeyValuePair[] ageKeyValuePairList = new Teltevik.entities.request.KeyValuePair[] { new Teltevik.entities.request.KeyValuePair(), new Teltevik.entities.request.KeyValuePair(), new Teltevik.entities.request.KeyValuePair() };
                // The approximate-age select uses fixed keys "0", "1" and "2", numbered 1 to 3.
                // The selected key for each pipeline comes from column 6 of its row.
                ageKeyValuePairList[0].Create("0", "Mindre end 15 år", 1);
                ageKeyValuePairList[1].Create("1", "Mellem 15 og 30 år", 2);
                ageKeyValuePairList[2].Create("2", "Mere end 30 år", 3);

                // Column layout of a pipeline row as used below: 0 is the id suffix, 1 is the
                // display number in the title, and 2 to 8 are field values (area, length, material
                // key, dimension, age key, GIS link, remark).
                object[] distSystemPipelineDataItemArray = distSystemPipelineDataTable.Rows[pipelineIndex].ItemArray;

                // Eleven items whose order must match the casts below. The material select at
                // index 2 receives this iteration's materialtypeKeyValuePairList, and the age
                // select at index 4 receives ageKeyValuePairList.
                Teltevik.entities.request.DataItem[] distSystemPipelineItemList = new Teltevik.entities.request.DataItem[] {
                   new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(),
                    new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Picture(), new Teltevik.entities.request.Audio()
                };
                ((Teltevik.entities.request.Text)distSystemPipelineItemList[0]).Create("wcat_dist_system_pipeline$area$" + distSystemPipelineDataItemArray[0].ToString(), "Område jf. kort", false, false, distSystemPipelineDataItemArray[2].ToString(), 100);
                ((Teltevik.entities.request.Number)distSystemPipelineItemList[1]).Create("wcat_dist_system_pipeline$pipeline_length$" + distSystemPipelineDataItemArray[0].ToString(), "Længde", false, false, "100000", "0", distSystemPipelineDataItemArray[3].ToString(), 2, "km");
                ((Teltevik.entities.request.SingleSelect)distSystemPipelineItemList[2]).Create("wcat_dist_system_pipeline$pipeline_material$" + distSystemPipelineDataItemArray[0].ToString(), "Materiale", false, materialtypeKeyValuePairList, distSystemPipelineDataItemArray[4].ToString());
                ((Teltevik.entities.request.Text)distSystemPipelineItemList[3]).Create("wcat_dist_system_pipeline$pipeline_dimension$" + distSystemPipelineDataItemArray[0].ToString(), "Dimension", false, false, distSystemPipelineDataItemArray[5].ToString(), 100);
                ((Teltevik.entities.request.SingleSelect)distSystemPipelineItemList[4]).Create("wcat_dist_system_pipeline$pipeline_approx_age$" + distSystemPipelineDataItemArray[0].ToString(), "Ca. alder", false, ageKeyValuePairList, distSystemPipelineDataItemArray[6].ToString());
                ((Teltevik.entities.request.Text)distSystemPipelineItemList[5]).Create("wcat_dist_system_pipeline$gis_link$" + distSystemPipelineDataItemArray[0].ToString(), "Link til GIS", false, false, distSystemPipelineDataItemArray[7].ToString(), 255);
                ((Teltevik.entities.request.Text)distSystemPipelineItemList[6]).Create("wcat_dist_system_pipeline$comments$" + distSystemPipelineDataItemArray[0].ToString(), "Bemærkning", false, false, distSystemPipelineDataItemArray[8].ToString(), 5000);
                // Add comments for eforms
                ((Teltevik.entities.request.SingleSelect)distSystemPipelineItemList[7]).Create(CreateStdCommentId(distSystemPipelineDataItemArray[0].ToString(), "wcat_dist_system_pipeline", "", "Ledningsnet detalje"), "Std. tilsynskommentar", false, stdCommentsList, "");
                ((Teltevik.entities.request.Text)distSystemPipelineItemList[8]).Create(CreateCommentId(distSystemPipelineDataItemArray[0].ToString(), "wcat_dist_system_pipeline", "", "Ledningsnet detalje"), "Tilsynskommentar", false, false, "", 5000);
                ((Teltevik.entities.request.Picture)distSystemPipelineItemList[9]).Create(CreatePictureId(distSystemPipelineDataItemArray[0].ToString(), "wcat_dist_system_pipeline", "", "Ledningsnet detalje"), "Billede", false, "", new byte[0], geolocationEnabled);
                ((Teltevik.entities.request.Audio)distSystemPipelineItemList[10]).Create(CreateAudioId(distSystemPipelineDataItemArray[0].ToString(), "wcat_dist_system_pipeline", "", "Ledningsnet detalje"), "Lyd", false, "", new byte[0], false);
                // Pipeline elements are placed after the distribution-system element. Pipeline
                // index 0 lands in slot 1, index 1 in slot 2, and so on.
                distSystemElementList[arraySize_DistSystem + pipelineIndex] = new Teltevik.entities.request.DataElement();
                // The order argument continues the numbering past the distribution-system element,
                // so pipeline index 0 gets order 2. The label joins CreateLabel("m") with what
                // GetSelectedValue returns for the same material option array that item 2 was
                // created with. The title appends column 1 to "Ledningsnet detalje nr. ".
                distSystemElementList[arraySize_DistSystem + pipelineIndex].Create(CreateConditionId(distSystemPipelineDataItemArray[0].ToString(), "wcat_dist_system_pipeline", "", "Ledningsnet detalje"), "Ledningsnet detalje nr. " + distSystemPipelineDataItemArray[1].ToString(), CreateLabel("m") + GetSelectedValue(materialtypeKeyValuePairList), distSystemPipelineItemList, (arraySize_DistSystem + pipelineIndex + 1));
            }

            // Holds at least the distribution-system element. With no pipeline rows the result is
            // a one-element array.
            return distSystemElementList;
        }
    }
}
