/*
 * Turns the tables of an inspection DataSet into trees of Element objects, with one builder method
 * for each inspection section: separators, sand traps, waste storage, hazardous-waste exemptions,
 * noise, tanks and raw materials. Each method walks the rows of its section table or tables and
 * makes one DataElement per row. That element's DataItems carry the row's values under an update
 * key of the form table$column$rowId, or "doNotUpdate" for display-only fields. The row elements
 * are wrapped in a GroupElement that is added only when the table has rows, and a control-point
 * group built by CreateElementList_Control from the section's "_Control" table is then always
 * appended. The methods share no state: each collects its groups in a fixed-size local array and
 * returns a copy trimmed to the groups it actually added.
 */
using ConvertGPS;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Teltevik.entities.request;

namespace SelroRo
{
    public partial class Database
    {
        /// <summary>
        /// Builds the oil separator section: an optional group "t01" with one element per row of
        /// table Sep1, then the control-point group "t02" from Sep_Control. The DataSet must hold
        /// Sep1, Sep1_OilsepType_List and Sep_Control. For a missing name the DataTableCollection
        /// indexer yields null, so the first member access on it throws. geolocationEnabled is only
        /// passed on to CreateElementList_Control.
        /// </summary>
        private Element[] CreateElementList_Sep(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            #region necessary to build the element list
            // GroupElement, can hold either DataElement or GroupElement
            Element[] all_elements = new Element[2];
            // Counts the groups added so far. It is both the next free slot in all_elements and,
            // plus one, the 1-based position passed to GroupElement.Create. A capacity of 2
            // matches the most groups this method can add: one row group and one control group.
            int all_elements_count = 0;
            #endregion

            #region File part
            #region data element Page 2 generated
            DataTable sep1TableOilsep = inspectionDataSet.Tables["Sep1"];
            int Sep1RowCount = sep1TableOilsep.Rows.Count;
            #region data element row 1-n generated
            // Created as DataElement[] but held as Element[], so array covariance lets it store
            // only DataElement instances. Storing any other Element subtype in it would throw
            // ArrayTypeMismatchException at run time.
            Element[] Sep1RowElementList = new DataElement[Sep1RowCount];
            for (int rowno = 0; rowno < Sep1RowCount; rowno++)
            {
                // The type options are read from the lookup table again on every pass of the row
                // loop, so each row's SingleSelect gets its own KeyValuePair array with the same
                // content. If the lookup table has no rows, the select is given an empty option
                // array.
                DataTable Sep1_sep_type = inspectionDataSet.Tables["Sep1_OilsepType_List"];
                int Sep1_sep_typeRowCount = Sep1_sep_type.Rows.Count;
                KeyValuePair[] keyValuePairList = new KeyValuePair[Sep1_sep_typeRowCount];
                for (int ii = 0; ii < Sep1_sep_typeRowCount; ii++)
                {
                    object[] sep_type_items = Sep1_sep_type.Rows[ii].ItemArray;
                    keyValuePairList[ii] = new KeyValuePair();
                    // Column 0 and column 1 of each lookup row go to KeyValuePair.Create together
                    // with ii + 1, so lookup row 0 gets position 1 and options keep the table's
                    // row order.
                    keyValuePairList[ii].Create(sep_type_items[0].ToString(), sep_type_items[1].ToString(), ii + 1);
                }

                // Sep1 columns as used below: 0 is the row id that ends every update key, 1 the
                // shown id, 2 the activity, and 3 the selected type. Columns 4 to 9 form three
                // pairs, each Number taking one column as its value and the next as its last
                // argument. DBNull values turn into empty strings through ToString.
                object[] Sep1_items = sep1TableOilsep.Rows[rowno].ItemArray;

                // The position in this array fixes each field's order, and each index is cast back
                // to its concrete type below. Changing an entry's type here therefore needs the
                // matching cast changed, or an InvalidCastException follows. Fields keyed
                // "doNotUpdate" pass true as their third argument, and editable fields pass false.
                DataItem[] Sep1_DataItemList = new DataItem[]{
                        new Text(),
                        new Text(),
                        new SingleSelect(),
                        new Number(),
                        new Number(),
                        new Number(),
                        new Comment()
                    };
                ((Text)Sep1_DataItemList[0]).Create("doNotUpdate", "Id", true, false, Sep1_items[1].ToString(), 20);
                ((Text)Sep1_DataItemList[1]).Create("doNotUpdate", "Aktivitet/proces", true, false, Sep1_items[2].ToString(), 255);
                ((SingleSelect)Sep1_DataItemList[2]).Create("tank_oil_separator\u0024sep_type\u0024" + Sep1_items[0].ToString(), "Type", false, keyValuePairList, Sep1_items[3].ToString());
                ((Number)Sep1_DataItemList[3]).Create("tank_oil_separator\u0024capacity\u0024" + Sep1_items[0].ToString(), "Kapacitet", false, false, "1000000", "0", Sep1_items[4].ToString(), 1, Sep1_items[5].ToString());
                ((Number)Sep1_DataItemList[4]).Create("tank_oil_separator\u0024volume\u0024" + Sep1_items[0].ToString(), "Volumen", false, false, "1000000", "0", Sep1_items[6].ToString(), 0, Sep1_items[7].ToString());
                ((Number)Sep1_DataItemList[5]).Create("doNotUpdate", "Sandfang", true, false, "1000000", "0", Sep1_items[8].ToString(), 0, Sep1_items[9].ToString());
                ((Comment)Sep1_DataItemList[6]).Create("note\u0024Udskillere - Aktiviteter/processer", "Notesblok", false, false, "");
                // For rowno 0 and an id of 42, the key is "t01r" + GetRowNo(0) + " 42" and the
                // position is 1. The title prefixes column 2 with "Aktivitet/proces: ". Every
                // row's Comment item uses the same key, "note$" plus the group title, so only this
                // element key tells the rows apart.
                Sep1RowElementList[rowno] = new DataElement();
                ((DataElement)Sep1RowElementList[rowno]).Create("t01r" + GetRowNo(rowno) + " " + Sep1_items[0].ToString(), "Aktivitet/proces: " + Sep1_items[2].ToString(), "", Sep1_DataItemList, rowno + 1);
            }
            // The row group is added only when Sep1 has rows. With none, the control group takes
            // slot 0 and position 1 but is still keyed "t02".
            if (Sep1RowCount > 0)
            {
                // all_elements_count is still 0 here, so this group always gets position 1. The
                // third argument is a caption listing the row fields.
                all_elements[all_elements_count] = new GroupElement();
                ((GroupElement)all_elements[all_elements_count]).Create("t01", "Udskillere - Aktiviteter/processer", "Id, aktivitet/proces, type, kapacitet, volumen, sandfang", Sep1RowElementList, all_elements_count + 1);
                all_elements_count += 1;
            }
            #endregion
            #endregion
            #endregion

            #region Tab Part
            #region data element Tab generated
            // The control group is appended whatever CreateElementList_Control returns, so the
            // result always holds at least one group. Its position depends on whether the row
            // group was added before it.
            DataTable sep_control = inspectionDataSet.Tables["Sep_Control"];
            Element[] TabSepControl = CreateElementList_Control(sep_control, geolocationEnabled);
            all_elements[all_elements_count] = new GroupElement();
            ((GroupElement)all_elements[all_elements_count]).Create("t02", "Udskillere - Kontrolpunkter", "", TabSepControl, all_elements_count + 1);
            all_elements_count += 1;
            #endregion
            #endregion

            // Copies only the filled slots, so callers never see a trailing null when the row
            // group was skipped. With an empty Sep1 the result has length 1, and with rows it has
            // length 2.
            Element[] returnArray = new Element[all_elements_count];
            for (int i = 0; i < all_elements_count; i++)
            {
                returnArray[i] = all_elements[i];
            }
            return returnArray;
        }

        /// <summary>
        /// Builds the sand trap section from Satrap1 and Satrap_Control, using the same two-group
        /// layout as the separator method. Satrap1 has no select fields, so no lookup table is
        /// read.
        /// </summary>
        private Element[] CreateElementList_Satrap(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            #region necessary to build the element list
            // GroupElement, can hold either DataElement or GroupElement
            Element[] all_elements = new Element[2];
            // Same counter and capacity rule as in the separator method: at most one row group
            // plus the control group.
            int all_elements_count = 0;
            #endregion

            #region File part
            #region data element Page 3 generated
            // Satrap1 columns: 0 is the id in the keys, 1 the shown sand-trap id, 2 the location
            // and 3 the approval date. Columns 4–5 and 6–7 feed the volume and drainage-frequency
            // Number items as a value plus the following column.
            DataTable satrap1TableSandtrap = inspectionDataSet.Tables["Satrap1"];
            int Satrap1RowCount = satrap1TableSandtrap.Rows.Count;
            #region data element row 1-n generated
            Element[] Satrap1RowElementList = new DataElement[Satrap1RowCount];
            for (int rowno = 0; rowno < Satrap1RowCount; rowno++)
            {
                object[] Satrap1_items = satrap1TableSandtrap.Rows[rowno].ItemArray;
                // Only the first Text is display-only; location, approval date, volume and
                // frequency carry tank_sand_trap$column$id keys. The Date bounds are passed later
                // date first ("3000-01-01", then "1800-01-01"), the same upper-then-lower order
                // used for the Number bounds "1000000" and "0".
                DataItem[] Satrap1_DataItemList = new DataItem[]{
                        new Text(),
                        new Text(),
                        new Date(),
                        new Number(),
                        new Number(),
                        new Comment()
                    };
                ((Text)Satrap1_DataItemList[0]).Create("doNotUpdate", "Sandfang id", true, false, Satrap1_items[1].ToString(), 10);
                ((Text)Satrap1_DataItemList[1]).Create("tank_sand_trap\u0024location\u0024" + Satrap1_items[0].ToString(), "Beliggenhed", false, false, Satrap1_items[2].ToString(), 120);
                ((Date)Satrap1_DataItemList[2]).Create("tank_sand_trap\u0024approve_date\u0024" + Satrap1_items[0].ToString(), "Godkendelsesdato", false, false, "3000-01-01", "1800-01-01", Satrap1_items[3].ToString());
                ((Number)Satrap1_DataItemList[3]).Create("tank_sand_trap\u0024sand_trap_volume\u0024" + Satrap1_items[0].ToString(), "Volumen", false, false, "1000000", "0", Satrap1_items[4].ToString(), 0, Satrap1_items[5].ToString());
                ((Number)Satrap1_DataItemList[4]).Create("tank_sand_trap\u0024drainage_frequecy\u0024" + Satrap1_items[0].ToString(), "Tømningsfrekvens", false, false, "1000000", "0", Satrap1_items[6].ToString(), 0, Satrap1_items[7].ToString());
                ((Comment)Satrap1_DataItemList[5]).Create("note\u0024Sandfang - Sandfang", "Notesblok", false, false, "");
                // Unlike the separator rows, the title uses column 1, the sand-trap id, which is
                // also the first display-only field.
                Satrap1RowElementList[rowno] = new DataElement();
                ((DataElement)Satrap1RowElementList[rowno]).Create("t01r" + GetRowNo(rowno) + " " + Satrap1_items[0].ToString(), "Sandfang id: " + Satrap1_items[1].ToString(), "", Satrap1_DataItemList, rowno + 1);
            }
            // With no sand-trap rows, the method returns only the control group, at position 1.
            if (Satrap1RowCount > 0)
            {
                all_elements[all_elements_count] = new GroupElement();
                ((GroupElement)all_elements[all_elements_count]).Create("t01", "Sandfang - Sandfang", "Sandfang id, beliggenhed, godkendelsesdato, volumen, tømningsfrekvens", Satrap1RowElementList, all_elements_count + 1);
                all_elements_count += 1;
            }
            #endregion
            #endregion
            #endregion

            #region Tab Part
            #region data element Tab generated
            // Satrap_Control must exist in the DataSet even when Satrap1 is empty, because this
            // step runs unconditionally.
            DataTable satrap_control = inspectionDataSet.Tables["Satrap_Control"];
            Element[] TabSatrapControl = CreateElementList_Control(satrap_control, geolocationEnabled);
            all_elements[all_elements_count] = new GroupElement();
            ((GroupElement)all_elements[all_elements_count]).Create("t02", "Sandfang - Kontrolpunkter", "", TabSatrapControl, all_elements_count + 1);
            all_elements_count += 1;
            #endregion
            #endregion

            // The result has length 1 or 2, depending on whether Satrap1 had rows.
            Element[] returnArray = new Element[all_elements_count];
            for (int i = 0; i < all_elements_count; i++)
            {
                returnArray[i] = all_elements[i];
            }
            return returnArray;
        }

        /// <summary>
        /// Builds the waste storage section from Waste1, its two lookup tables and Waste_Control.
        /// Rows carry two independent select fields, each with its own option list.
        /// </summary>
        private Element[] CreateElementList_Waste(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            #region necessary to build the element list
            // GroupElement, can hold either DataElement or GroupElement
            Element[] all_elements = new Element[2];
            int all_elements_count = 0;
            #endregion

            #region File part
            #region data element Page 6 generated
            // Waste1 must exist even when it has no rows, since its Rows collection is read before
            // any check.
            DataTable waste1TableHazWasteSt = inspectionDataSet.Tables["Waste1"];
            int Waste1RowCount = waste1TableHazWasteSt.Rows.Count;
            #region data element row 1-n generated
            Element[] Waste1RowElementList = new DataElement[Waste1RowCount];
            for (int rowno = 0; rowno < Waste1RowCount; rowno++)
            {
                // The container options go to keyValuePairList and the protection options to
                // keyValuePairList2. Passing one list to the other select would attach the wrong
                // choices to that field.
                DataTable Waste1_container_type = inspectionDataSet.Tables["Waste1_ContainerType_List"];
                int Waste1_container_typeRowCount = Waste1_container_type.Rows.Count;
                KeyValuePair[] keyValuePairList = new KeyValuePair[Waste1_container_typeRowCount];
                for (int ii = 0; ii < Waste1_container_typeRowCount; ii++)
                {
                    object[] container_type_items = Waste1_container_type.Rows[ii].ItemArray;
                    keyValuePairList[ii] = new KeyValuePair();
                    keyValuePairList[ii].Create(container_type_items[0].ToString(), container_type_items[1].ToString(), ii + 1);
                }


                // This list is rebuilt on every row pass, just like the container list above.
                DataTable Waste1_protection_type = inspectionDataSet.Tables["Waste1_ProtectionType_List"];
                int Waste1_protection_typeRowCount = Waste1_protection_type.Rows.Count;
                KeyValuePair[] keyValuePairList2 = new KeyValuePair[Waste1_protection_typeRowCount];
                for (int ii = 0; ii < Waste1_protection_typeRowCount; ii++)
                {
                    object[] protection_type_items = Waste1_protection_type.Rows[ii].ItemArray;
                    keyValuePairList2[ii] = new KeyValuePair();
                    keyValuePairList2[ii].Create(protection_type_items[0].ToString(), protection_type_items[1].ToString(), ii + 1);
                }

                // Waste1 columns: 0 is the id, 1 the waste type (shown read-only and used in the
                // title), 2–3 the storage amount, 4 the container type and 5–6 the container
                // volume. Then come 7 the protection type, 8 the transporter, 9 the receiving
                // plant and 10 the remark.
                object[] Waste1_items = waste1TableHazWasteSt.Rows[rowno].ItemArray;
                // Nine items. Only the first Text is keyed "doNotUpdate", and the Comment uses the
                // shared note key. The remaining seven are all editable fields under
                // ind_haz_waste_storage.
                DataItem[] Waste1_DataItemList = new DataItem[]{
                        new Text(),
                        new Number(),
                        new SingleSelect(),
                        new Number(),
                        new SingleSelect(),
                        new Text(),
                        new Text(),
                        new Text(),
                        new Comment()
                    };
                ((Text)Waste1_DataItemList[0]).Create("doNotUpdate", "Affaldsart", true, false, Waste1_items[1].ToString(), 255);
                ((Number)Waste1_DataItemList[1]).Create("ind_haz_waste_storage\u0024size_store\u0024" + Waste1_items[0].ToString(), "Oplag", false, false, "1000000", "0", Waste1_items[2].ToString(), 0, Waste1_items[3].ToString());
                ((SingleSelect)Waste1_DataItemList[2]).Create("ind_haz_waste_storage\u0024container_type_id\u0024" + Waste1_items[0].ToString(), "Beholder type", false, keyValuePairList, Waste1_items[4].ToString());
                ((Number)Waste1_DataItemList[3]).Create("ind_haz_waste_storage\u0024volume_container\u0024" + Waste1_items[0].ToString(), "Beholder volumen", false, false, "1000000", "0", Waste1_items[5].ToString(), 0, Waste1_items[6].ToString());
                ((SingleSelect)Waste1_DataItemList[4]).Create("ind_haz_waste_storage\u0024protection_type_id\u0024" + Waste1_items[0].ToString(), "Beskyttelse", false, keyValuePairList2, Waste1_items[7].ToString());
                ((Text)Waste1_DataItemList[5]).Create("ind_haz_waste_storage\u0024transporter\u0024" + Waste1_items[0].ToString(), "Transportør", false, false, Waste1_items[8].ToString(), 50);
                ((Text)Waste1_DataItemList[6]).Create("ind_haz_waste_storage\u0024treatment_plant\u0024" + Waste1_items[0].ToString(), "Modtageanlæg", false, false, Waste1_items[9].ToString(), 50);
                ((Text)Waste1_DataItemList[7]).Create("ind_haz_waste_storage\u0024comments\u0024" + Waste1_items[0].ToString(), "Bemærkning", false, false, Waste1_items[10].ToString(), 8000);
                ((Comment)Waste1_DataItemList[8]).Create("note\u0024Oplag af affald - Affaldsarter", "Notesblok", false, false, "");
                // Rows keep their table order: row n gets position n + 1 and a "t01r" key built
                // from GetRowNo(n) and its id.
                Waste1RowElementList[rowno] = new DataElement();
                ((DataElement)Waste1RowElementList[rowno]).Create("t01r" + GetRowNo(rowno) + " " + Waste1_items[0].ToString(), "Affaldsart: " + Waste1_items[1].ToString(), "", Waste1_DataItemList, rowno + 1);
            }
            // An empty Waste1 leaves the control group as the only group, at position 1.
            if (Waste1RowCount > 0)
            {
                all_elements[all_elements_count] = new GroupElement();
                ((GroupElement)all_elements[all_elements_count]).Create("t01", "Oplag af affald - Affaldsarter", "Affaldsart, oplag, beholder- type og volumen, beskyttelse, transportør, modtageanlæg, bemærkning", Waste1RowElementList, all_elements_count + 1);
                all_elements_count += 1;
            }
            #endregion
            #endregion
            #endregion

            #region Tab Part
            #region data element Tab generated
            // Waste_Control supplies the control points through the shared helper, which also
            // receives the geolocation flag.
            DataTable waste_control = inspectionDataSet.Tables["Waste_Control"];
            Element[] TabWasteControl = CreateElementList_Control(waste_control, geolocationEnabled);
            all_elements[all_elements_count] = new GroupElement();
            ((GroupElement)all_elements[all_elements_count]).Create("t02", "Oplag af affald - Kontrolpunkter", "", TabWasteControl, all_elements_count + 1);
            all_elements_count += 1;
            #endregion
            #endregion

            // Trimming the array to all_elements_count keeps the result free of an unused null
            // slot.
            Element[] returnArray = new Element[all_elements_count];
            for (int i = 0; i < all_elements_count; i++)
            {
                returnArray[i] = all_elements[i];
            }
            return returnArray;
        }

        /// <summary>
        /// Builds the hazardous-waste exemption section from Exemp1 and Exemp_Control. The rows are
        /// mostly read-only, and only the yearly quantity carries an update key.
        /// </summary>
        private Element[] CreateElementList_Exemp(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            #region necessary to build the element list
            // GroupElement, can hold either DataElement or GroupElement
            Element[] all_elements = new Element[2];
            int all_elements_count = 0;
            #endregion

            #region File part
            #region data element Page 6 generated
            // Exemp1 columns: 0 is the id, 1 the waste type, 2 the expiry date, 3 the transporter
            // and 4 the receiving plant, all shown read-only. Columns 5–6 feed the quantity
            // Number.
            DataTable exemp1TableExemFractHaz = inspectionDataSet.Tables["Exemp1"];
            int Exemp1RowCount = exemp1TableExemFractHaz.Rows.Count;
            #region data element row 1-n generated
            Element[] Exemp1RowElementList = new DataElement[Exemp1RowCount];
            for (int rowno = 0; rowno < Exemp1RowCount; rowno++)
            {
                object[] Exemp1_items = exemp1TableExemFractHaz.Rows[rowno].ItemArray;
                // Unlike in the other sections, the Date here is display-only. Its bounds are
                // still passed, in the same later-date-first order.
                DataItem[] Exemp1_DataItemList = new DataItem[]{
                        new Text(),
                        new Date(),
                        new Text(),
                        new Text(),
                        new Number(),
                        new Comment()
                    };
                ((Text)Exemp1_DataItemList[0]).Create("doNotUpdate", "Affaldsart", true, false, Exemp1_items[1].ToString(), 255);
                ((Date)Exemp1_DataItemList[1]).Create("doNotUpdate", "Udløbsdato", true, false, "3000-01-01", "1800-01-01", Exemp1_items[2].ToString());
                ((Text)Exemp1_DataItemList[2]).Create("doNotUpdate", "Transportør", true, false, Exemp1_items[3].ToString(), 255);
                ((Text)Exemp1_DataItemList[3]).Create("doNotUpdate", "Modtageanlæg", true, false, Exemp1_items[4].ToString(), 255);
                ((Number)Exemp1_DataItemList[4]).Create("wst_x_prod_exemp_eak_fractions\u0024quantity\u0024" + Exemp1_items[0].ToString(), "Mængde pr. år", false, false, "1000000", "0", Exemp1_items[5].ToString(), 3, Exemp1_items[6].ToString());
                ((Comment)Exemp1_DataItemList[5]).Create("note\u0024Fritagelser - farligt affald - Affaldsarter", "Notesblok", false, false, "");
                // The title uses column 1, the waste type, which is also the first read-only
                // field.
                Exemp1RowElementList[rowno] = new DataElement();
                ((DataElement)Exemp1RowElementList[rowno]).Create("t01r" + GetRowNo(rowno) + " " + Exemp1_items[0].ToString(), "Affaldsart: " + Exemp1_items[1].ToString(), "", Exemp1_DataItemList, rowno + 1);
            }
            // Skipping this group moves the control group to position 1 while its key stays "t02".
            if (Exemp1RowCount > 0)
            {
                all_elements[all_elements_count] = new GroupElement();
                ((GroupElement)all_elements[all_elements_count]).Create("t01", "Fritagelser - farligt affald - Affaldsarter", "Affaldsart, udløbsdato, transportør, modtageanlæg, mængde pr. år", Exemp1RowElementList, all_elements_count + 1);
                all_elements_count += 1;
            }
            #endregion
            #endregion
            #endregion

            #region Tab Part
            #region data element Tab generated
            // Exemp_Control is read even when Exemp1 is empty, so both tables must exist in the
            // DataSet.
            DataTable exemp_control = inspectionDataSet.Tables["Exemp_Control"];
            Element[] TabExempControl = CreateElementList_Control(exemp_control, geolocationEnabled);
            all_elements[all_elements_count] = new GroupElement();
            ((GroupElement)all_elements[all_elements_count]).Create("t02", "Fritagelser - farligt affald - Kontrolpunkter", "", TabExempControl, all_elements_count + 1);
            all_elements_count += 1;
            #endregion
            #endregion

            // The result holds one or two groups.
            Element[] returnArray = new Element[all_elements_count];
            for (int i = 0; i < all_elements_count; i++)
            {
                returnArray[i] = all_elements[i];
            }
            return returnArray;
        }

        /// <summary>
        /// Builds the noise section from Noise1, Noise1_ReductionType_List and Noise_Control,
        /// following the same optional-rows-then-control layout.
        /// </summary>
        private Element[] CreateElementList_Noise(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            #region necessary to build the element list
            // GroupElement, can hold either DataElement or GroupElement
            Element[] all_elements = new Element[2];
            int all_elements_count = 0;
            #endregion

            #region File part
            #region data element Page 7 generated
            DataTable noisesourceNoise = inspectionDataSet.Tables["Noise1"];
            int Noise1RowCount = noisesourceNoise.Rows.Count;
            #region data element row 1-n generated
            Element[] Noise1RowElementList = new DataElement[Noise1RowCount];
            for (int rowno = 0; rowno < Noise1RowCount; rowno++)
            {
                // The reduction-type options come from the lookup table's rows in order, with
                // positions starting at 1.
                DataTable Noise1_reduction_type = inspectionDataSet.Tables["Noise1_ReductionType_List"];
                int Noise1_reduction_typeRowCount = Noise1_reduction_type.Rows.Count;
                KeyValuePair[] keyValuePairList = new KeyValuePair[Noise1_reduction_typeRowCount];
                for (int ii = 0; ii < Noise1_reduction_typeRowCount; ii++)
                {
                    object[] reduction_type_items = Noise1_reduction_type.Rows[ii].ItemArray;
                    keyValuePairList[ii] = new KeyValuePair();
                    keyValuePairList[ii].Create(reduction_type_items[0].ToString(), reduction_type_items[1].ToString(), ii + 1);
                }

                // Noise1 columns: 0 is the id, 1 the shown id, 2 the noise source, 3–4 the level
                // Number, 5 the selected reduction type and 6 the remark.
                object[] Noise1_items = noisesourceNoise.Rows[rowno].ItemArray;
                // The id and source Text items are display-only. Level, reduction type and remark
                // are written back under ind_noise$column$id keys.
                DataItem[] Noise1_DataItemList = new DataItem[]{
                        new Text(),
                        new Text(),
                        new Number(),
                        new SingleSelect(),
                        new Text(),
                        new Comment()
                    };
                ((Text)Noise1_DataItemList[0]).Create("doNotUpdate", "Id", true, false, Noise1_items[1].ToString(), 6);
                ((Text)Noise1_DataItemList[1]).Create("doNotUpdate", "Støjkilde", true, false, Noise1_items[2].ToString(), 255);
                ((Number)Noise1_DataItemList[2]).Create("ind_noise\u0024level\u0024" + Noise1_items[0].ToString(), "Kildestyrke", false, false, "1000000", "0", Noise1_items[3].ToString(), 0, Noise1_items[4].ToString());
                ((SingleSelect)Noise1_DataItemList[3]).Create("ind_noise\u0024reduction_type\u0024" + Noise1_items[0].ToString(), "Støjdæmpning", false, keyValuePairList, Noise1_items[5].ToString());
                ((Text)Noise1_DataItemList[4]).Create("ind_noise\u0024comments\u0024" + Noise1_items[0].ToString(), "Bemærkning", false, false, Noise1_items[6].ToString(), 120);
                ((Comment)Noise1_DataItemList[5]).Create("note\u0024Støj - Støjkilder", "Notesblok", false, false, "");
                // The title uses column 2, the noise source, rather than the shown id in column 1.
                Noise1RowElementList[rowno] = new DataElement();
                ((DataElement)Noise1RowElementList[rowno]).Create("t01r" + GetRowNo(rowno) + " " + Noise1_items[0].ToString(), "Støjkilde: " + Noise1_items[2].ToString(), "", Noise1_DataItemList, rowno + 1);
            }
            // Without noise rows, only the control group is returned.
            if (Noise1RowCount > 0)
            {
                all_elements[all_elements_count] = new GroupElement();
                ((GroupElement)all_elements[all_elements_count]).Create("t01", "Støj - Støjkilder", "Id, støjkilde, kildestyrke, støjdæmpning", Noise1RowElementList, all_elements_count + 1);
                all_elements_count += 1;
            }
            #endregion
            #endregion
            #endregion

            #region Tab Part
            #region data element Tab generated
            // Noise_Control is turned into the control group regardless of how many noise rows
            // exist.
            DataTable noise_control = inspectionDataSet.Tables["Noise_Control"];
            Element[] TabNoiseControl = CreateElementList_Control(noise_control, geolocationEnabled);
            all_elements[all_elements_count] = new GroupElement();
            ((GroupElement)all_elements[all_elements_count]).Create("t02", "Støj - Kontrolpunkter", "", TabNoiseControl, all_elements_count + 1);
            all_elements_count += 1;
            #endregion
            #endregion

            // The copy drops the unused slot when the row group was skipped.
            Element[] returnArray = new Element[all_elements_count];
            for (int i = 0; i < all_elements_count; i++)
            {
                returnArray[i] = all_elements[i];
            }
            return returnArray;
        }

        /// <summary>
        /// Builds the tank section with up to three groups: BBR tank data "t01" from BBR1, tank
        /// details "t02" from Tank1, and the control group "t03" from Tank_Control. The first two
        /// groups are added only when their tables have rows.
        /// </summary>
        private Element[] CreateElementList_Tank(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            #region necessary to build the element list
            // GroupElement, can hold either DataElement or GroupElement
            Element[] all_elements = new Element[3];
            // Capacity 3 covers the two optional row groups plus the control group. The same
            // counter sets each group's 1-based position.
            int all_elements_count = 0;
            #endregion

            #region File part
            #region data element Page 4 generated
            // BBR1 columns: 0 is the id, 1 the type code, 2 the type, 3 the volume code, 4 the
            // volume and 5 the year. All five are display-only Text items, so only the shared note
            // key is not "doNotUpdate".
            DataTable bbr1TableOilCheTank = inspectionDataSet.Tables["BBR1"];
            int BBR1RowCount = bbr1TableOilCheTank.Rows.Count;
            #region data element row 1-n generated
            Element[] BBR1RowElementList = new DataElement[BBR1RowCount];
            for (int rowno = 0; rowno < BBR1RowCount; rowno++)
            {
                object[] BBR1_items = bbr1TableOilCheTank.Rows[rowno].ItemArray;
                DataItem[] BBR1_DataItemList = new DataItem[]{
                        new Text(),
                        new Text(),
                        new Text(),
                        new Text(),
                        new Text(),
                        new Comment()
                    };
                ((Text)BBR1_DataItemList[0]).Create("doNotUpdate", "Tanktypekode", true, false, BBR1_items[1].ToString(), 6);
                ((Text)BBR1_DataItemList[1]).Create("doNotUpdate", "Tanktype", true, false, BBR1_items[2].ToString(), 40);
                ((Text)BBR1_DataItemList[2]).Create("doNotUpdate", "Tankvolumenkode", true, false, BBR1_items[3].ToString(), 6);
                ((Text)BBR1_DataItemList[3]).Create("doNotUpdate", "Tankvolumen", true, false, BBR1_items[4].ToString(), 40);
                ((Text)BBR1_DataItemList[4]).Create("doNotUpdate", "År", true, false, BBR1_items[5].ToString(), 4);
                ((Comment)BBR1_DataItemList[5]).Create("note\u0024Olie- og kemikalietanke - BBR tankoplysninger", "Notesblok", false, false, "");
                // BBR rows are keyed "t01r…" to match their group "t01", and the title uses column
                // 2, the tank type.
                BBR1RowElementList[rowno] = new DataElement();
                ((DataElement)BBR1RowElementList[rowno]).Create("t01r" + GetRowNo(rowno) + " " + BBR1_items[0].ToString(), "Tanktype: " + BBR1_items[2].ToString(), "", BBR1_DataItemList, rowno + 1);
            }
            // If BBR1 is empty, the tank details group below lands in slot 0 and takes position 1.
            if (BBR1RowCount > 0)
            {
                all_elements[all_elements_count] = new GroupElement();
                ((GroupElement)all_elements[all_elements_count]).Create("t01", "Olie- og kemikalietanke - BBR tankoplysninger", "Tanktype, tankvolumen, år", BBR1RowElementList, all_elements_count + 1);
                all_elements_count += 1;
            }
            #endregion
            #endregion

            #region data element Page 5 generated
            // Tank1 is read independently of BBR1, so either table may be empty without affecting
            // the other group.
            DataTable tank1TableOilCheTankDet = inspectionDataSet.Tables["Tank1"];
            int Tank1RowCount = tank1TableOilCheTankDet.Rows.Count;
            #region data element row 1-n generated
            Element[] Tank1RowElementList = new DataElement[Tank1RowCount];
            for (int rowno = 0; rowno < Tank1RowCount; rowno++)
            {
                // Content-type options are read from Tank1_ContentType_List on every row pass.
                DataTable Tank1_content_type = inspectionDataSet.Tables["Tank1_ContentType_List"];
                int Tank1_content_typeRowCount = Tank1_content_type.Rows.Count;
                KeyValuePair[] keyValuePairList = new KeyValuePair[Tank1_content_typeRowCount];
                for (int ii = 0; ii < Tank1_content_typeRowCount; ii++)
                {
                    object[] content_type_items = Tank1_content_type.Rows[ii].ItemArray;
                    keyValuePairList[ii] = new KeyValuePair();
                    keyValuePairList[ii].Create(content_type_items[0].ToString(), content_type_items[1].ToString(), ii + 1);
                }

                // Placement options are fixed here rather than read from the DataSet. They use
                // keys "0" to "6" with positions 1 to 7, and the selected value from column 6 is
                // passed alongside them.
                KeyValuePair[] keyValuePairList2 = new KeyValuePair[]{
                        new KeyValuePair(),
                        new KeyValuePair(),
                        new KeyValuePair(),
                        new KeyValuePair(),
                        new KeyValuePair(),
                        new KeyValuePair(),
                        new KeyValuePair()
                    };
                keyValuePairList2[0].Create("0", "Nedgravet", 1);
                keyValuePairList2[1].Create("1", "Over jord", 2);
                keyValuePairList2[2].Create("2", "Udendørs", 3);
                keyValuePairList2[3].Create("3", "Indendørs", 4);
                keyValuePairList2[4].Create("4", "Kælder", 5);
                keyValuePairList2[5].Create("5", "Anden placering", 6);
                keyValuePairList2[6].Create("6", "Ukendt", 7);


                // Fixed yes/no options: key "0" is "Nej" and key "1" is "Ja", at positions 1 and
                // 2. They are used for the pump field.
                KeyValuePair[] keyValuePairList3 = new KeyValuePair[]{
                        new KeyValuePair(),
                        new KeyValuePair()
                    };
                keyValuePairList3[0].Create("0", "Nej", 1);
                keyValuePairList3[1].Create("1", "Ja", 2);

                // Tank1 columns: 0 is the id, 1 the shown id, 2 the content type (also in the
                // title), 3–4 the volume, 5 the established date, 6 the placement, 7 the pump
                // flag, 8 the production year and 9 the remark.
                object[] Tank1_items = tank1TableOilCheTankDet.Rows[rowno].ItemArray;
                // The volume Number allows up to "100000000" rather than the usual "1000000". The
                // production-year Number uses bounds "3000" and "1800" and passes "" as its last
                // argument instead of a column.
                DataItem[] Tank1_DataItemList = new DataItem[]{
                        new Text(),
                        new SingleSelect(),
                        new Number(),
                        new Date(),
                        new SingleSelect(),
                        new SingleSelect(),
                        new Number(),
                        new Text(),
                        new Comment()
                    };
                ((Text)Tank1_DataItemList[0]).Create("doNotUpdate", "Id", true, false, Tank1_items[1].ToString(), 20);
                ((SingleSelect)Tank1_DataItemList[1]).Create("tank\u0024tank_content_type\u0024" + Tank1_items[0].ToString(), "Indhold", false, keyValuePairList, Tank1_items[2].ToString());
                ((Number)Tank1_DataItemList[2]).Create("tank\u0024volume\u0024" + Tank1_items[0].ToString(), "Volumen", false, false, "100000000", "0", Tank1_items[3].ToString(), 0, Tank1_items[4].ToString());
                ((Date)Tank1_DataItemList[3]).Create("tank\u0024established_date\u0024" + Tank1_items[0].ToString(), "Etableret", false, false, "3000-01-01", "1800-01-01", Tank1_items[5].ToString());
                ((SingleSelect)Tank1_DataItemList[4]).Create("tank\u0024buried\u0024" + Tank1_items[0].ToString(), "Placering", false, keyValuePairList2, Tank1_items[6].ToString());
                ((SingleSelect)Tank1_DataItemList[5]).Create("tank\u0024petrol_pump\u0024" + Tank1_items[0].ToString(), "Standeranlæg", false, keyValuePairList3, Tank1_items[7].ToString());
                ((Number)Tank1_DataItemList[6]).Create("tank\u0024prod_year\u0024" + Tank1_items[0].ToString(), "Produktionsår", false, false, "3000", "1800", Tank1_items[8].ToString(), 0, "");
                ((Text)Tank1_DataItemList[7]).Create("tank\u0024comments\u0024" + Tank1_items[0].ToString(), "Bemærkning", false, false, Tank1_items[9].ToString(), 400);
                ((Comment)Tank1_DataItemList[8]).Create("note\u0024Olie- og kemikalietanke - Tankoplysninger", "Notesblok", false, false, "");
                // Tank rows are keyed "t02r…" to match their group "t02", while BBR rows use
                // "t01r…".
                Tank1RowElementList[rowno] = new DataElement();
                ((DataElement)Tank1RowElementList[rowno]).Create("t02r" + GetRowNo(rowno) + " " + Tank1_items[0].ToString(), "Indhold: " + Tank1_items[2].ToString(), "", Tank1_DataItemList, rowno + 1);
            }
            // Example: with BBR1 empty and two Tank1 rows, this group takes slot 0 and position 1
            // but keeps key "t02". The control group then takes slot 1, position 2 and key "t03",
            // and the method returns two groups.
            if (Tank1RowCount > 0)
            {
                all_elements[all_elements_count] = new GroupElement();
                ((GroupElement)all_elements[all_elements_count]).Create("t02", "Olie- og kemikalietanke - Tankoplysninger", "Id, indhold, volumen, etableringsdato, placering, standeranlæg, produktionsår, bemærkning", Tank1RowElementList, all_elements_count + 1);
                all_elements_count += 1;
            }
            #endregion
            #endregion
            #endregion

            #region Tab Part
            #region data element Tab generated
            // The control group is always keyed "t03", whichever of the row groups were added.
            DataTable tank_control = inspectionDataSet.Tables["Tank_Control"];
            Element[] TabTankControl = CreateElementList_Control(tank_control, geolocationEnabled);
            all_elements[all_elements_count] = new GroupElement();
            ((GroupElement)all_elements[all_elements_count]).Create("t03", "Olie- og kemikalietanke - Kontrolpunkter", "", TabTankControl, all_elements_count + 1);
            all_elements_count += 1;
            #endregion
            #endregion

            // The result has length 1, 2 or 3, depending on which of BBR1 and Tank1 had rows.
            Element[] returnArray = new Element[all_elements_count];
            for (int i = 0; i < all_elements_count; i++)
            {
                returnArray[i] = all_elements[i];
            }
            return returnArray;
        }

        /// <summary>
        /// Builds the raw materials section from Rawmat1, its container and protection lookup
        /// tables, and Rawmat_Control.
        /// </summary>
        private Element[] CreateElementList_Rawmat(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            #region necessary to build the element list
            // GroupElement, can hold either DataElement or GroupElement
            Element[] all_elements = new Element[2];
            int all_elements_count = 0;
            #endregion

            #region File part
            #region data element Page 2 generated
            // Rawmat1 must be present even when empty, since its row count is read directly.
            DataTable rawmat1TableRawMaterial = inspectionDataSet.Tables["Rawmat1"];
            int Rawmat1RowCount = rawmat1TableRawMaterial.Rows.Count;
            #region data element row 1-n generated
            Element[] Rawmat1RowElementList = new DataElement[Rawmat1RowCount];
            for (int rowno = 0; rowno < Rawmat1RowCount; rowno++)
            {
                // As in the waste section, the container list and the protection list are separate
                // arrays. Each is rebuilt for every row.
                DataTable Rawmat1_container_type = inspectionDataSet.Tables["Rawmat1_ContainerType_List"];
                int Rawmat1_container_typeRowCount = Rawmat1_container_type.Rows.Count;
                KeyValuePair[] keyValuePairList = new KeyValuePair[Rawmat1_container_typeRowCount];
                for (int ii = 0; ii < Rawmat1_container_typeRowCount; ii++)
                {
                    object[] container_type_items = Rawmat1_container_type.Rows[ii].ItemArray;
                    keyValuePairList[ii] = new KeyValuePair();
                    keyValuePairList[ii].Create(container_type_items[0].ToString(), container_type_items[1].ToString(), ii + 1);
                }


                DataTable Rawmat1_protection_type = inspectionDataSet.Tables["Rawmat1_ProtectionType_List"];
                int Rawmat1_protection_typeRowCount = Rawmat1_protection_type.Rows.Count;
                KeyValuePair[] keyValuePairList2 = new KeyValuePair[Rawmat1_protection_typeRowCount];
                for (int ii = 0; ii < Rawmat1_protection_typeRowCount; ii++)
                {
                    object[] protection_type_items = Rawmat1_protection_type.Rows[ii].ItemArray;
                    keyValuePairList2[ii] = new KeyValuePair();
                    keyValuePairList2[ii].Create(protection_type_items[0].ToString(), protection_type_items[1].ToString(), ii + 1);
                }

                // Rawmat1 columns: 0 is the id, 1 the product, 2–3 the yearly consumption, 4–5 the
                // maximum storage, 6 the container type, 7–8 the container volume, 9 the
                // protection type and 10 the year.
                object[] Rawmat1_items = rawmat1TableRawMaterial.Rows[rowno].ItemArray;
                // The year Number is display-only, with bounds "3000" and "1800" and "" as its
                // last argument. Every other item except the product Text and the Comment is
                // written back under ind_rawmaterial$column$id keys.
                DataItem[] Rawmat1_DataItemList = new DataItem[]{
                        new Text(),
                        new Number(),
                        new Number(),
                        new SingleSelect(),
                        new Number(),
                        new SingleSelect(),
                        new Number(),
                        new Comment()
                    };
                ((Text)Rawmat1_DataItemList[0]).Create("doNotUpdate", "Produkt", true, false, Rawmat1_items[1].ToString(), 40);
                ((Number)Rawmat1_DataItemList[1]).Create("ind_rawmaterial\u0024consump_year\u0024" + Rawmat1_items[0].ToString(), "Forbrug pr. år", false, false, "1000000", "0", Rawmat1_items[2].ToString(), 0, Rawmat1_items[3].ToString());
                ((Number)Rawmat1_DataItemList[2]).Create("ind_rawmaterial\u0024max_store\u0024" + Rawmat1_items[0].ToString(), "Oplag", false, false, "1000000", "0", Rawmat1_items[4].ToString(), 0, Rawmat1_items[5].ToString());
                ((SingleSelect)Rawmat1_DataItemList[3]).Create("ind_rawmaterial\u0024container_type_id\u0024" + Rawmat1_items[0].ToString(), "Beholder", false, keyValuePairList, Rawmat1_items[6].ToString());
                ((Number)Rawmat1_DataItemList[4]).Create("ind_rawmaterial\u0024volume_container\u0024" + Rawmat1_items[0].ToString(), "Volumen af beholder", false, false, "1000000", "0", Rawmat1_items[7].ToString(), 0, Rawmat1_items[8].ToString());
                ((SingleSelect)Rawmat1_DataItemList[5]).Create("ind_rawmaterial\u0024protection_type_id\u0024" + Rawmat1_items[0].ToString(), "Beskyttelse", false, keyValuePairList2, Rawmat1_items[9].ToString());
                ((Number)Rawmat1_DataItemList[6]).Create("doNotUpdate", "År", true, false, "3000", "1800", Rawmat1_items[10].ToString(), 0, "");
                ((Comment)Rawmat1_DataItemList[7]).Create("note\u0024Råvarer - Produkter", "Notesblok", false, false, "");
                // The title uses column 1, the product name.
                Rawmat1RowElementList[rowno] = new DataElement();
                ((DataElement)Rawmat1RowElementList[rowno]).Create("t01r" + GetRowNo(rowno) + " " + Rawmat1_items[0].ToString(), "Produkt: " + Rawmat1_items[1].ToString(), "", Rawmat1_DataItemList, rowno + 1);
            }
            // With no product rows, the control group becomes the only group, at position 1.
            if (Rawmat1RowCount > 0)
            {
                all_elements[all_elements_count] = new GroupElement();
                ((GroupElement)all_elements[all_elements_count]).Create("t01", "Råvarer - Produkter", "Produkt, forbrug pr. år, oplag, beholder, volumen af beholder, beskyttelse, år", Rawmat1RowElementList, all_elements_count + 1);
                all_elements_count += 1;
            }
            #endregion
            #endregion
            #endregion

            #region Tab Part
            #region data element Tab generated
            // Rawmat_Control is always converted, so the section always returns its control
            // points.
            DataTable rawmat_control = inspectionDataSet.Tables["Rawmat_Control"];
            Element[] TabRawmatControl = CreateElementList_Control(rawmat_control, geolocationEnabled);
            all_elements[all_elements_count] = new GroupElement();
            ((GroupElement)all_elements[all_elements_count]).Create("t02", "Råvarer - Kontrolpunkter", "", TabRawmatControl, all_elements_count + 1);
            all_elements_count += 1;
            #endregion
            #endregion

            // The copy returns only the groups actually added, one or two here.
            Element[] returnArray = new Element[all_elements_count];
            for (int i = 0; i < all_elements_count; i++)
            {
                returnArray[i] = all_elements[i];
            }
            return returnArray;
        }
    }
}
