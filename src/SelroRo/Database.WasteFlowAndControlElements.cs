/*
 * Builds the request element groups for the waste, wastewater, separator and site-checkpoint
 * sections of an inspection from named tables in a DataSet. The sections with data rows turn each
 * row into a DataElement of typed items (Text, Number, SingleSelect, Date, Comment) and wrap them
 * in a "t01" GroupElement. Every method hands its matching _Control table to
 * CreateElementList_Control and wraps that result in a further group. That group is "t02" after a
 * data group, or "t01" in the control-only methods. Callers therefore receive one or two groups
 * per section.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.IO;

namespace SelroRo
{
    public partial class Database
    {
        #region private methods
        
        /// <summary>
        /// Builds the residual-product section: one DataElement per row of "Waprod1" in group
        /// "t01", then the "Waprod_Control" checkpoints in group "t02". A row needs at least 14
        /// columns: 0 is the row key, 1 the product name, 2–11 five quantity pairs, 12 the remark
        /// and 13 the year.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Waprod(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[2];
            int _element = 0;
            // DataTableCollection returns null for an unknown name, so a DataSet without "Waprod1"
            // fails on the next line instead of producing an empty section.
            DataTable _table = inspectionDataSet.Tables["Waprod1"];
            int _count = _table.Rows.Count;
            // Created as DataElement[] but typed Element[]; through array covariance only
            // DataElement instances can be stored in it, and anything else throws
            // ArrayTypeMismatchException.
            Teltevik.entities.request.Element[] _dataElementList = new Teltevik.entities.request.DataElement[_count];

            for (int _tr = 0; _tr < _count; _tr++)
            {
                // Items are read by column position, so every index below depends on the column
                // order of whatever filled "Waprod1".
                object[] _row = _table.Rows[_tr].ItemArray;
                // The types here must match index by index the casts that follow, or the cast
                // throws InvalidCastException. Only the two "doNotUpdate" items get true as their
                // third argument. The other ids follow table$column$key, e.g. row key 17 gives
                // "ind_waste_production$combust$17". Each Number consumes two adjacent columns,
                // the value and a trailing one: combustion 2–3, reuse 4–5, treatment plant 6–7,
                // deposit 8–9, total 10–11. The year Number instead has an empty trailing
                // argument.
                Teltevik.entities.request.DataItem[] _dataItemList = new Teltevik.entities.request.DataItem[] { new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Comment() };

                ((Teltevik.entities.request.Text)_dataItemList[0]).Create("doNotUpdate", "Restprodukt", true, false, _row[1].ToString(),40);
                ((Teltevik.entities.request.Number)_dataItemList[1]).Create("ind_waste_production$combust$" + _row[0].ToString(), "Forbrænding", false, false, "99999", "0", _row[2].ToString(), 2, _row[3].ToString());
                ((Teltevik.entities.request.Number)_dataItemList[2]).Create("ind_waste_production$reuse$" + _row[0].ToString(), "Genanvendelse", false, false, "99999", "0", _row[4].ToString(), 2, _row[5].ToString());
                ((Teltevik.entities.request.Number)_dataItemList[3]).Create("ind_waste_production$treatment_plant$" + _row[0].ToString(), "Behandlingsanlæg", false, false, "99999", "0", _row[6].ToString(), 2, _row[7].ToString());
                ((Teltevik.entities.request.Number)_dataItemList[4]).Create("ind_waste_production$deposit$" + _row[0].ToString(), "Deponering", false, false, "99999", "0", _row[8].ToString(), 2, _row[9].ToString());
                ((Teltevik.entities.request.Number)_dataItemList[5]).Create("ind_waste_production$amount$" + _row[0].ToString(), "I alt", false, false, "99999", "0", _row[10].ToString(), 2, _row[11].ToString());
                ((Teltevik.entities.request.Text)_dataItemList[6]).Create("ind_waste_production$comments$" + _row[0].ToString(), "Bemærkning", false, false, _row[12].ToString(), 120);
                ((Teltevik.entities.request.Number)_dataItemList[7]).Create("doNotUpdate", "År", true, false, "3000", "1800", _row[13].ToString(), 0, "");
                ((Teltevik.entities.request.Comment)_dataItemList[8]).Create("note$Restprodukter - Produkter", "Notesblok", false, false, "");

                // The id joins "t01r", GetRowNo of the zero-based row index, a space and the row
                // key; the final argument is the one-based position, so row 0 is placed at 1. The
                // note item's id is the same for every row.
                _dataElementList[_tr] = new Teltevik.entities.request.DataElement();
                ((Teltevik.entities.request.DataElement)_dataElementList[_tr]).Create("t01r" + GetRowNo(_tr) + " " + _row[0].ToString(), "Restprodukt: " + _row[1].ToString(), "", _dataItemList, _tr+1);
            }

            // With no rows the data group is omitted entirely and the control group moves into
            // slot 0.
            if (_count > 0)
            {
                // The group's last argument is its one-based position, read from _element before
                // it is incremented.
                _elementList[_element] = new Teltevik.entities.request.GroupElement();
                ((Teltevik.entities.request.GroupElement)_elementList[_element]).Create("t01", "Restprodukter - Produkter", "Restprodukt, forbrænding, genanvendelse, behandlingsanlæg, deponering, i alt, bemærkning", _dataElementList, _element+1);
                _element++;
            }

            // Read whether or not "Waprod1" had rows, so "Waprod_Control" must be present in every
            // DataSet passed in.
            DataTable _controlTable = inspectionDataSet.Tables["Waprod_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            // The control group keeps the id "t02" even when it lands in slot 0; only its position
            // changes, e.g. zero data rows gives "t02" at position 1.
            _elementList[_element] = new Teltevik.entities.request.GroupElement();
            ((Teltevik.entities.request.GroupElement)_elementList[_element]).Create("t02", "Restprodukter - Kontrolpunkter", "", _controlList, _element+1);
            _element++;

            // Copies only the filled slots, so the result has length 1 when "Waprod1" is empty and
            // 2 otherwise.
            Teltevik.entities.request.Element[] _returnList = new Teltevik.entities.request.Element[_element];
            for (int _et = 0; _et < _element; _et++)
                _returnList[_et] = _elementList[_et];

            return _returnList;
        }


        /// <summary>
        /// Builds the waste disposal and recycling section from "Remove1" and "Remove_Control" in
        /// the same one-or-two-group shape as the residual-product section. A row needs columns
        /// 0–7: key, four read-only texts in 1–4, the quantity pair in 5–6 and the year in 7.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Remove(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[2];
            int _element = 0;
            DataTable _table = inspectionDataSet.Tables["Remove1"];
            int _count = _table.Rows.Count;
            Teltevik.entities.request.Element[] _dataElementList = new Teltevik.entities.request.DataElement[_count];

            for (int _tr = 0; _tr < _count; _tr++)
            {
                // Column positions are fixed; a reordered source query shifts every value into the
                // wrong item.
                object[] _row = _table.Rows[_tr].ItemArray;
                // Only index 4, the yearly quantity, is editable. It is a Number fed from column 5
                // with column 6 trailing, and uses the literals "999999999" and 3. The year here
                // is a read-only 4-character Text, unlike the Number used for the year in the
                // residual-product section.
                Teltevik.entities.request.DataItem[] _dataItemList = new Teltevik.entities.request.DataItem[] { new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Comment() };

                // Do not update
                ((Teltevik.entities.request.Text)_dataItemList[0]).Create("doNotUpdate", "Affaldsfraktion", true, false, _row[1].ToString(), 255);
                ((Teltevik.entities.request.Text)_dataItemList[1]).Create("doNotUpdate", "Nr.", true, false, _row[2].ToString(), 6);
                ((Teltevik.entities.request.Text)_dataItemList[2]).Create("doNotUpdate", "Transportør", true, false, _row[3].ToString(), 50);
                ((Teltevik.entities.request.Text)_dataItemList[3]).Create("doNotUpdate", "Modtageanlæg", true, false, _row[4].ToString(), 50);
                // Update
                ((Teltevik.entities.request.Number)_dataItemList[4]).Create("wst_transp_quantities$quantity$" + _row[0].ToString(), "Mængde pr. år", false, false, "999999999", "0", _row[5].ToString(), 3, _row[6].ToString());
                ((Teltevik.entities.request.Text)_dataItemList[5]).Create("doNotUpdate", "År", true, false, _row[7].ToString(), 4);
                ((Teltevik.entities.request.Comment)_dataItemList[6]).Create("note$Bortskaffelse og genanvendelse af affald - Affaldsfraktioner", "Notesblok", false, false, "");

                // Labelled by the waste fraction in column 1, so rows with the same fraction share
                // a label while their ids still differ by key.
                _dataElementList[_tr] = new Teltevik.entities.request.DataElement();
                ((Teltevik.entities.request.DataElement)_dataElementList[_tr]).Create("t01r" + GetRowNo(_tr) + " " + _row[0].ToString(), "Affaldsfraktion: " + _row[1].ToString(), "", _dataItemList, _tr + 1);
            }

            // An empty "Remove1" leaves only the control group in the result.
            if (_count > 0)
            {
                _elementList[_element] = new Teltevik.entities.request.GroupElement();
                ((Teltevik.entities.request.GroupElement)_elementList[_element]).Create("t01", "Bortskaffelse og genanvendelse af affald - Affaldsfraktioner", "Affaldsfraktion, nr, transportør, modtageanlæg, mængde pr. år, år", _dataElementList, _element + 1);
                _element++;
            }

            // Required even when "Remove1" has no rows, since it is read unconditionally.
            DataTable _controlTable = inspectionDataSet.Tables["Remove_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            _elementList[_element] = new Teltevik.entities.request.GroupElement();
            ((Teltevik.entities.request.GroupElement)_elementList[_element]).Create("t02", "Bortskaffelse og genanvendelse af affald - Kontrolpunkter", "", _controlList, _element + 1);
            _element++;

            // Length 1 or 2 depending on whether the data group was built.
            Teltevik.entities.request.Element[] _returnList = new Teltevik.entities.request.Element[_element];
            for (int _et = 0; _et < _element; _et++)
                _returnList[_et] = _elementList[_et];

            return _returnList;
        }


        /// <summary>
        /// Builds the datasheet section from "Stamko1" and "Stamko_Control". A row needs columns
        /// 0–6: key, then card number, waste fraction and code as read-only text in 1–3, the
        /// quantity pair in 4–5 and the year in 6.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Stamko(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[2];
            int _element = 0;
            DataTable _table = inspectionDataSet.Tables["Stamko1"];
            int _count = _table.Rows.Count;
            Teltevik.entities.request.Element[] _dataElementList = new Teltevik.entities.request.DataElement[_count];

            for (int _tr = 0; _tr < _count; _tr++)
            {
                // Values are taken by position from the row, so the column order of "Stamko1" must
                // stay as described.
                object[] _row = _table.Rows[_tr].ItemArray;
                // Six items, of which only the Number at index 3 carries the row key in its id
                // ("wst_datasheet$quantity$" + key). It reads column 4 with column 5 trailing and
                // uses "999999" and 3 as its literals. The rest are "doNotUpdate" texts plus the
                // shared note "note$Stamkort - Affaldsfraktioner".
                Teltevik.entities.request.DataItem[] _dataItemList = new Teltevik.entities.request.DataItem[] { new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Comment() };

                // Do not update
                ((Teltevik.entities.request.Text)_dataItemList[0]).Create("doNotUpdate", "Stamkort nr.", true, false, _row[1].ToString(), 20);
                ((Teltevik.entities.request.Text)_dataItemList[1]).Create("doNotUpdate", "Affaldsfraktion", true, false, _row[2].ToString(),255);
                ((Teltevik.entities.request.Text)_dataItemList[2]).Create("doNotUpdate", "EAK-kode", true, false, _row[3].ToString(), 255);
                // Update
                ((Teltevik.entities.request.Number)_dataItemList[3]).Create("wst_datasheet$quantity$" + _row[0].ToString(), "Mængde pr. år", false, false, "999999", "0", _row[4].ToString(), 3, _row[5].ToString());
                ((Teltevik.entities.request.Text)_dataItemList[4]).Create("doNotUpdate", "År", true, false, _row[6].ToString(), 4);
                ((Teltevik.entities.request.Comment)_dataItemList[5]).Create("note$Stamkort - Affaldsfraktioner", "Notesblok", false, false, "");

                // Labelled "Stamkort nr.: " plus column 1, while the id still ends with the key
                // from column 0.
                _dataElementList[_tr] = new Teltevik.entities.request.DataElement();
                ((Teltevik.entities.request.DataElement)_dataElementList[_tr]).Create("t01r" + GetRowNo(_tr) + " " + _row[0].ToString(), "Stamkort nr.: " + _row[1].ToString(), "", _dataItemList, _tr + 1);
            }

            // With no datasheet rows only the control group is returned.
            if (_count > 0)
            {
                _elementList[_element] = new Teltevik.entities.request.GroupElement();
                ((Teltevik.entities.request.GroupElement)_elementList[_element]).Create("t01", "Stamkort - Affaldsfraktioner", "Stamkort nr, affaldsfraktion, EAK-kode, mængde pr. år, år", _dataElementList, _element + 1);
                _element++;
            }

            // Read unconditionally, so "Stamko_Control" must exist in the DataSet.
            DataTable _controlTable = inspectionDataSet.Tables["Stamko_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            _elementList[_element] = new Teltevik.entities.request.GroupElement();
            ((Teltevik.entities.request.GroupElement)_elementList[_element]).Create("t02", "Stamkort - Kontrolpunkter", "", _controlList, _element + 1);
            _element++;

            // Trimmed copy of the filled slots, one or two groups.
            Teltevik.entities.request.Element[] _returnList = new Teltevik.entities.request.Element[_element];
            for (int _et = 0; _et < _element; _et++)
                _returnList[_et] = _elementList[_et];

            return _returnList;
        }


        /// <summary>
        /// Control-only section: the "Natur_Control" checkpoints become the single group "t01" at
        /// position 1, with no data table and no trimming step.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Natur(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            // A missing table comes back from the indexer as null and is handed straight to
            // CreateElementList_Control.
            DataTable _controlTable = inspectionDataSet.Tables["Natur_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[1] { new Teltevik.entities.request.GroupElement() };
            ((Teltevik.entities.request.GroupElement)_elementList[0]).Create("t01", "Natur - Kontrolpunkter", "", _controlList, 1);
            return _elementList;
        }


        /// <summary>
        /// Same single-group shape as the nature section, reading "Natenv_Control" into group
        /// "t01".
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Natenv(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            DataTable _controlTable = inspectionDataSet.Tables["Natenv_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[1] { new Teltevik.entities.request.GroupElement() };
            ((Teltevik.entities.request.GroupElement)_elementList[0]).Create("t01", "Natur/miljøplaner - Kontrolpunkter", "", _controlList, 1);
            return _elementList;
        }


        /// <summary>
        /// One group "t01" built from "Wacat_Control"; this section has no data rows.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Wacat(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            DataTable _controlTable = inspectionDataSet.Tables["Wacat_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[1] { new Teltevik.entities.request.GroupElement() };
            ((Teltevik.entities.request.GroupElement)_elementList[0]).Create("t01", "Vandindvinding - Kontrolpunkter", "", _controlList, 1);
            return _elementList;
        }


        /// <summary>
        /// Builds the washing and loading site section from "Wash1" and "Wash_Control". A row needs
        /// columns 0–7: key, site number, then location, sand trap, sand destination, oil
        /// separator, outlet and remark. Every item except the note is editable, so no item uses
        /// "doNotUpdate".
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Wash(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[2];
            int _element = 0;
            DataTable _table = inspectionDataSet.Tables["Wash1"];
            int _count = _table.Rows.Count;
            Teltevik.entities.request.Element[] _dataElementList = new Teltevik.entities.request.DataElement[_count];

            for (int _tr = 0; _tr < _count; _tr++)
            {
                // Two separate "0"/"1" option lists are built for each row, one per yes/no select,
                // so no KeyValuePair instance is shared between items or rows. The third argument
                // is the option's one-based order.
                Teltevik.entities.request.KeyValuePair[] _keyValueList1 = new Teltevik.entities.request.KeyValuePair[2] { new Teltevik.entities.request.KeyValuePair(), new Teltevik.entities.request.KeyValuePair() };
                _keyValueList1[0].Create("0", "Nej", 1);
                _keyValueList1[1].Create("1", "Ja", 2);
                Teltevik.entities.request.KeyValuePair[] _keyValueList2 = new Teltevik.entities.request.KeyValuePair[2] { new Teltevik.entities.request.KeyValuePair(), new Teltevik.entities.request.KeyValuePair() };
                _keyValueList2[0].Create("0", "Nej", 1);
                _keyValueList2[1].Create("1", "Ja", 2);
                // Read after the option lists, which do not depend on the row, so this order has
                // no effect.
                object[] _row = _table.Rows[_tr].ItemArray;
                // Sand trap (index 1) selects from column 3 and oil separator (index 3) from
                // column 5, each as ToString text against the keys "0" and "1". The texts read
                // columns 2, 4 and 6 with a 255 limit, and the remark reads column 7 with 4000.
                // The note id includes the site number, e.g. site 3 gives "note$Vaske-/Læsseplads
                // nr.: 3", so each site has its own note.
                Teltevik.entities.request.DataItem[] _dataItemList = new Teltevik.entities.request.DataItem[] { new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Comment() };

                // Update
                ((Teltevik.entities.request.Text)_dataItemList[0]).Create("agr_washing_site$location$" + _row[0].ToString(), "Placering/benyttelse", false, false, _row[2].ToString(),255);
                ((Teltevik.entities.request.SingleSelect)_dataItemList[1]).Create("agr_washing_site$sand_trap$" + _row[0].ToString(), "Sandfang", false, _keyValueList1, _row[3].ToString());
                ((Teltevik.entities.request.Text)_dataItemList[2]).Create("agr_washing_site$sand_disposal$" + _row[0].ToString(), "Sandet afleveres til", false, false, _row[4].ToString(),255);
                ((Teltevik.entities.request.SingleSelect)_dataItemList[3]).Create("agr_washing_site$oil_separator$" + _row[0].ToString(), "Olieudskiller", false, _keyValueList2, _row[5].ToString());
                ((Teltevik.entities.request.Text)_dataItemList[4]).Create("agr_washing_site$outlet_to$" + _row[0].ToString(), "Afløb til", false, false, _row[6].ToString(),255);
                ((Teltevik.entities.request.Text)_dataItemList[5]).Create("agr_washing_site$comments$" + _row[0].ToString(), "Bemærkning", false, false, _row[7].ToString(), 4000);
                ((Teltevik.entities.request.Comment)_dataItemList[6]).Create("note$Vaske-/Læsseplads nr.: " + _row[1].ToString(), "Notesblok", false, false, "");

                // Labelled by the site number in column 1; the id still ends with the key in
                // column 0.
                _dataElementList[_tr] = new Teltevik.entities.request.DataElement();
                ((Teltevik.entities.request.DataElement)_dataElementList[_tr]).Create("t01r" + GetRowNo(_tr) + " " + _row[0].ToString(), "Vaske-/Læsseplads nr.: " + _row[1].ToString(), "", _dataItemList, _tr + 1);
            }

            // No washing sites means only the control group is returned.
            if (_count > 0)
            {
                _elementList[_element] = new Teltevik.entities.request.GroupElement();
                ((Teltevik.entities.request.GroupElement)_elementList[_element]).Create("t01", "Vaske- og læssepladser", "Placering/benyttelse, sandfang, olieudskiller, afløb", _dataElementList, _element + 1);
                _element++;
            }

            // Read regardless of the row count, so "Wash_Control" is required.
            DataTable _controlTable = inspectionDataSet.Tables["Wash_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            _elementList[_element] = new Teltevik.entities.request.GroupElement();
            ((Teltevik.entities.request.GroupElement)_elementList[_element]).Create("t02", "Vaske- og læssepladser - Kontrolpunkter", "", _controlList, _element + 1);
            _element++;

            // One or two groups, depending on whether "Wash1" had rows.
            Teltevik.entities.request.Element[] _returnList = new Teltevik.entities.request.Element[_element];
            for (int _et = 0; _et < _element; _et++)
                _returnList[_et] = _elementList[_et];

            return _returnList;
        }


        /// <summary>
        /// Control-only section: "Aniwst_Control" checkpoints in a single group "t01" at position
        /// 1.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Aniwst(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            DataTable _controlTable = inspectionDataSet.Tables["Aniwst_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[1] { new Teltevik.entities.request.GroupElement() };
            ((Teltevik.entities.request.GroupElement)_elementList[0]).Create("t01", "Animalsk affald - Kontrolpunkter", "", _controlList, 1);
            return _elementList;
        }


        /// <summary>
        /// Control-only section built from "Clean_Control" as group "t01".
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Clean(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            DataTable _controlTable = inspectionDataSet.Tables["Clean_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[1] { new Teltevik.entities.request.GroupElement() };
            ((Teltevik.entities.request.GroupElement)_elementList[0]).Create("t01", "Rengøring - Kontrolpunkter", "", _controlList, 1);
            return _elementList;
        }


        /// <summary>
        /// Control-only section built from "Vermin_Control" as group "t01".
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Vermin(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            DataTable _controlTable = inspectionDataSet.Tables["Vermin_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[1] { new Teltevik.entities.request.GroupElement() };
            ((Teltevik.entities.request.GroupElement)_elementList[0]).Create("t01", "Skadedyr - Kontrolpunkter", "", _controlList, 1);
            return _elementList;
        }


        /// <summary>
        /// Control-only section built from "Spread_Control" as group "t01".
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Spread(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            DataTable _controlTable = inspectionDataSet.Tables["Spread_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[1] { new Teltevik.entities.request.GroupElement() };
            ((Teltevik.entities.request.GroupElement)_elementList[0]).Create("t01", "Udspredning - Kontrolpunkter", "", _controlList, 1);
            return _elementList;
        }


        /// <summary>
        /// Control-only section built from "Sample_Control" as group "t01".
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Sample(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            DataTable _controlTable = inspectionDataSet.Tables["Sample_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[1] { new Teltevik.entities.request.GroupElement() };
            ((Teltevik.entities.request.GroupElement)_elementList[0]).Create("t01", "Prøver - Kontrolpunkter", "", _controlList, 1);
            return _elementList;
        }


        /// <summary>
        /// Control-only section built from "Odour_Control" as group "t01".
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Odour(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            DataTable _controlTable = inspectionDataSet.Tables["Odour_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[1] { new Teltevik.entities.request.GroupElement() };
            ((Teltevik.entities.request.GroupElement)_elementList[0]).Create("t01", "Lugt - Kontrolpunkter", "", _controlList, 1);
            return _elementList;
        }


        /// <summary>
        /// Builds the wastewater activity section. Rows come from "WwaterAgr1", discharge options
        /// from "WwaterAgr1_RecipType_List" and checkpoints from "Wwater_Control". A row needs
        /// columns 0–5: key, activity name, discharge type, quantity pair in 3–4 and remarks.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_WwaterAgr(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[2];
            int _element = 0;

            // A missing "WwaterAgr1" throws on the next line because the indexer returns null.
            DataTable _table = inspectionDataSet.Tables["WwaterAgr1"];
            int _count = _table.Rows.Count;
            Teltevik.entities.request.Element[] _dataElementList = new Teltevik.entities.request.DataElement[_count];

            for (int _tr = 0; _tr < _count; _tr++)
            {
                // The lookup table is reread and its option list rebuilt on every row, so each
                // SingleSelect gets its own list with identical content. The lookup table is read
                // only when "WwaterAgr1" has at least one row.
                DataTable _tableLookUp = inspectionDataSet.Tables["WwaterAgr1_RecipType_List"];
                int _countLookUp = _tableLookUp.Rows.Count;
                // Sized to the lookup row count; an empty lookup table gives the select zero
                // options.
                Teltevik.entities.request.KeyValuePair[] _keyValueList = new Teltevik.entities.request.KeyValuePair[_countLookUp];

                for (int _trLookUp = 0; _trLookUp < _countLookUp; _trLookUp++)
                {
                    object[] _rowLookUp = _tableLookUp.Rows[_trLookUp].ItemArray;
                    _keyValueList[_trLookUp] = new Teltevik.entities.request.KeyValuePair();
                    // Lookup column 0 is the key and column 1 the label; the position is
                    // one-based, so the second lookup row gets 2.
                    _keyValueList[_trLookUp].Create(_rowLookUp[0].ToString(), _rowLookUp[1].ToString(), _trLookUp + 1);
                }

                // The activity row's columns are read by position.
                object[] _row = _table.Rows[_tr].ItemArray;
                // Index 0 is read-only; the select takes column 2 as its selection among the
                // lookup keys. The quantity reads column 3 with column 4 trailing, using "1000000"
                // and 2. The remarks text reads column 5 with an 8000 limit.
                Teltevik.entities.request.DataItem[] _dataItemList = new Teltevik.entities.request.DataItem[] { new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Comment() };

                // Do not update
                ((Teltevik.entities.request.Text)_dataItemList[0]).Create("doNotUpdate", "Aktivitet", true, false, _row[1].ToString(),40);
                // Update
                ((Teltevik.entities.request.SingleSelect)_dataItemList[1]).Create("agr_w_water_emis$recip_type$" + _row[0].ToString(), "Udledning", false, _keyValueList, _row[2].ToString());
                ((Teltevik.entities.request.Number)_dataItemList[2]).Create("agr_w_water_emis$amount$" + _row[0].ToString(), "Mængde pr. år", false, false, "1000000", "0", _row[3].ToString(), 2, _row[4].ToString());
                ((Teltevik.entities.request.Text)_dataItemList[3]).Create("agr_w_water_emis$comments$" + _row[0].ToString(), "Bemærkninger", false, false, _row[5].ToString(), 8000);
                ((Teltevik.entities.request.Comment)_dataItemList[4]).Create("note$Spildevand - Aktiviteter", "Notesblok", false, false, "");

                // Labelled "Aktivitet: " plus the activity name from column 1.
                _dataElementList[_tr] = new Teltevik.entities.request.DataElement();
                ((Teltevik.entities.request.DataElement)_dataElementList[_tr]).Create("t01r" + GetRowNo(_tr) + " " + _row[0].ToString(), "Aktivitet: " + _row[1].ToString(), "", _dataItemList, _tr + 1);
            }

            // Without activities only the control group is produced.
            if (_count > 0)
            {
                _elementList[_element] = new Teltevik.entities.request.GroupElement();
                ((Teltevik.entities.request.GroupElement)_elementList[_element]).Create("t01", "Spildevand - Aktiviteter", "Aktivitet, udledning, mængde pr. år, bemærkninger", _dataElementList, _element + 1);
                _element++;
            }

            // The control table is "Wwater_Control", which does not share the "WwaterAgr" prefix
            // of the data tables.
            DataTable _controlTable = inspectionDataSet.Tables["Wwater_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            _elementList[_element] = new Teltevik.entities.request.GroupElement();
            ((Teltevik.entities.request.GroupElement)_elementList[_element]).Create("t02", "Spildevand - Kontrolpunkter", "", _controlList, _element + 1);
            _element++;

            // Trimmed to one or two groups.
            Teltevik.entities.request.Element[] _returnList = new Teltevik.entities.request.Element[_element];
            for (int _et = 0; _et < _element; _et++)
                _returnList[_et] = _elementList[_et];

            return _returnList;
        }


        /// <summary>
        /// Builds the oil separator section from "SepAgr1" and "Sep_Control". A row needs columns
        /// 0–14: key, separator type, then volume, capacity, alarm type, location, approval date,
        /// separator number, diameter, registration date and emptying interval.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_SepAgr(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
        {
            Teltevik.entities.request.Element[] _elementList = new Teltevik.entities.request.Element[2];
            int _element = 0;
            DataTable _table = inspectionDataSet.Tables["SepAgr1"];
            int _count = _table.Rows.Count;
            Teltevik.entities.request.Element[] _dataElementList = new Teltevik.entities.request.DataElement[_count];
            
            for (int _tr = 0; _tr < _count; _tr++)
            {
                // A fixed four-option list is rebuilt for each row. The combined visual and
                // acoustic choice has its own key "va" rather than combining "v" and "a".
                Teltevik.entities.request.KeyValuePair[] _keyValueList = new Teltevik.entities.request.KeyValuePair[4] { new Teltevik.entities.request.KeyValuePair(), new Teltevik.entities.request.KeyValuePair(), new Teltevik.entities.request.KeyValuePair(), new Teltevik.entities.request.KeyValuePair() };
                _keyValueList[0].Create("v", "Visuel", 1);
                _keyValueList[1].Create("a", "Akustisk", 2);
                _keyValueList[2].Create("va", "Vis. og Akus.", 3);
                _keyValueList[3].Create("u", "Ukendt", 4);
                // Read after the option list, which does not depend on the row.
                object[] _row = _table.Rows[_tr].ItemArray;
                // Number items consume two columns and Date, Text and SingleSelect items one, so
                // the columns run: volume 2–3, capacity 4–5, alarm 6, location 7, approval date 8,
                // separator number 9, diameter 10–11, registration date 12, interval 13–14.
                // Volume, diameter and interval pass 0 as their integer and capacity passes 1. The
                // two Date items use the literals "3000-01-01" and "1800-01-01".
                Teltevik.entities.request.DataItem[] _dataItemList = new Teltevik.entities.request.DataItem[] { new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Date(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Date(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Comment() };

                // Do not update
                ((Teltevik.entities.request.Text)_dataItemList[0]).Create("doNotUpdate", "Udskillertype", true, false, _row[1].ToString(), 20);
                // Update
                ((Teltevik.entities.request.Number)_dataItemList[1]).Create("tank_oil_separator$volume$" + _row[0].ToString(), "Volumen", false, false, "1000000", "0", _row[2].ToString(),0, _row[3].ToString());
                ((Teltevik.entities.request.Number)_dataItemList[2]).Create("tank_oil_separator$capacity$" + _row[0].ToString(), "Kapacitet", false, false, "1000000", "0", _row[4].ToString(),1, _row[5].ToString());
                ((Teltevik.entities.request.SingleSelect)_dataItemList[3]).Create("tank_oil_separator$alarmtype$" + _row[0].ToString(), "Alarmtype", false, _keyValueList, _row[6].ToString());
                ((Teltevik.entities.request.Text)_dataItemList[4]).Create("tank_oil_separator$location$" + _row[0].ToString(), "Placering", false, false, _row[7].ToString(), 120);
                ((Teltevik.entities.request.Date)_dataItemList[5]).Create("tank_oil_separator$approve_date$" + _row[0].ToString(), "Godkend.dato", false, false, "3000-01-01", "1800-01-01", _row[8].ToString());
                ((Teltevik.entities.request.Text)_dataItemList[6]).Create("tank_oil_separator$sep_id$" + _row[0].ToString(), "Udskillernr.", false, false, _row[9].ToString(),10);
                ((Teltevik.entities.request.Number)_dataItemList[7]).Create("tank_oil_separator$diameter$" + _row[0].ToString(), "Diameter", false, false, "1000000", "0", _row[10].ToString(), 0, _row[11].ToString());
                ((Teltevik.entities.request.Date)_dataItemList[8]).Create("tank_oil_separator$notify_date$" + _row[0].ToString(), "Tilmeldingsdato", false, false, "3000-01-01", "1800-01-01", _row[12].ToString());
                ((Teltevik.entities.request.Number)_dataItemList[9]).Create("tank_oil_separator$frequency$" + _row[0].ToString(), "Tømningsinterval", false, false, "1000000", "0", _row[13].ToString(), 0, _row[14].ToString());
                ((Teltevik.entities.request.Comment)_dataItemList[10]).Create("note$Udskillere - Udskillertyper", "Notesblok", false, false, "");

                // Labelled "Udskillertype: " plus the read-only type from column 1.
                _dataElementList[_tr] = new Teltevik.entities.request.DataElement();
                ((Teltevik.entities.request.DataElement)_dataElementList[_tr]).Create("t01r" + GetRowNo(_tr) + " " + _row[0].ToString(), "Udskillertype: " + _row[1].ToString(), "", _dataItemList, _tr + 1);
            }

            // No separator rows leaves only the control group.
            if (_count > 0)
            {
                _elementList[_element] = new Teltevik.entities.request.GroupElement();
                ((Teltevik.entities.request.GroupElement)_elementList[_element]).Create("t01", "Udskillere - Udskillertyper", "Udskillertype, volumen, kapacitet, alarmtype, placering, godkend.dato, udskillernr, diameter, tilmeldingsdato, tømningsinterval", _dataElementList, _element + 1);
                _element++;
            }

            // Required even when "SepAgr1" is empty.
            DataTable _controlTable = inspectionDataSet.Tables["Sep_Control"];
            Teltevik.entities.request.Element[] _controlList = CreateElementList_Control(_controlTable, geolocationEnabled);
            // Keeps the id "t02" at whichever position it lands, 1 or 2.
            _elementList[_element] = new Teltevik.entities.request.GroupElement();
            ((Teltevik.entities.request.GroupElement)_elementList[_element]).Create("t02", "Udskillere - Kontrolpunkter", "", _controlList, _element + 1);
            _element++;

            // Copies the one or two filled groups into the returned array.
            Teltevik.entities.request.Element[] _returnList = new Teltevik.entities.request.Element[_element];
            for (int _et = 0; _et < _element; _et++)
                _returnList[_et] = _elementList[_et];

            return _returnList;
        }
        #endregion
    }
}
