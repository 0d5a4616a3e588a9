/*
 * Turns the tables of an inspection DataSet into the element tree of an inspection form, with one
 * builder method per section, and composes the form's title and description from company and
 * template tables. Each section builder reads tables by fixed name and wraps row values in typed
 * data items (Text, Number, SingleSelect, Comment). It collects those items in DataElement or
 * GroupElement objects and ends with a control-point group that CreateElementList_Control builds
 * from a "<Section>_Control" table. Builders that can skip optional parts fill an oversized
 * scratch array and then copy out only the used prefix, so positions stay consecutive. The DataSet
 * is passed by ref but never reassigned here. Every named table must exist, because DataSet.Tables
 * returns null for a missing name and the first Rows access then throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using Teltevik.entities.request;
using Teltevik;
using ConvertGPS;

namespace SelroRo
{
  public partial class Database
  {
    // Sprayagents
    private Element[] CreateElementList_Spray(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      // Three slots cover the most this method can add: the type group, the spray-form element and
      // the control group. thisIndex counts the slots actually filled and also gives the next
      // 1-based position through thisIndex + 1.
      Element[] elements = new Element[3];
      int thisIndex = 0;

      // Type list
      DataTable dataTable1 = inspectionDataSet.Tables["Spray1"];
      int rows = dataTable1.Rows.Count;

      // The array holds one DataElement per Spray1 row and is sized exactly to the row count. With
      // zero rows it stays empty and is never attached.
      Element[] els1 = new DataElement[rows];

      for (int i = 0; i < rows; i++)
      {
        // Columns are read by position: 0 is the row key appended to the editable field keys and
        // the element id, 1 the type name, 2 the amount value, 3 the amount's trailing argument, 4
        // the remark and 5 the year.
        object[] oa = dataTable1.Rows[i].ItemArray;

        // Only the amount and remark items get keys of the form "table$column$" plus the row key.
        // The type and year items use "doNotUpdate" and pass true as their third argument, unlike
        // the two keyed items.
        DataItem[] dis = new DataItem[] { new Text(), new Number(), new Text(), new Number(), new Comment() };
        ((Text)dis[0]).Create("doNotUpdate", "Type", true, false, oa[1].ToString(), 40);
        ((Number)dis[1]).Create("agr_subst_used$amount$" + oa[0].ToString(), "Mængde", false, false, "1000000", "0", oa[2].ToString(), 0, oa[3].ToString());
        ((Text)dis[2]).Create("agr_subst_used$comments$" + oa[0].ToString(), "Bemærkning", false, false, oa[4].ToString(), 120);
        ((Number)dis[3]).Create("doNotUpdate", "År", true, false, "3000", "1800", oa[5].ToString(), 0, "");
        ((Comment)dis[4]).Create("note$Sprøjtemidler - Typer", "Notesblok", false, false, "");

        // The element id joins "t01r", GetRowNo(i) and the row key with a space. The position is i
        // + 1, so the first row gets position 1.
        els1[i] = new DataElement();
        ((DataElement)els1[i]).Create("t01r" + GetRowNo(i) + " " + oa[0].ToString(), "Type: " + oa[1].ToString(), "", dis, i + 1);
      }

      // The types group is added only when Spray1 has rows. With none, the spray form, if present,
      // moves to position 1 but keeps its id "t02".
      if (rows > 0)
      {
        elements[thisIndex] = new GroupElement();
        ((GroupElement)elements[thisIndex]).Create("t01", "Sprøjtemidler - Typer", "Type, mængde, bemærkning, år", els1, thisIndex + 1);
        thisIndex++;
      }

      // Spray form
      KeyValuePair[] spf_ops = new KeyValuePair[] { new KeyValuePair(), new KeyValuePair(), new KeyValuePair(),
                                                    new KeyValuePair() };
      // Each option carries a code, a label and a display order. Code "0" is listed last with
      // order 4, so the display order does not follow the codes.
      spf_ops[0].Create("1", "Sprøjtecertificat", 1);
      spf_ops[1].Create("2", "Sprøjtebevis", 2);
      spf_ops[2].Create("3", "Sprøjter ikke selv", 3);
      spf_ops[3].Create("0", "Ikke oplyst", 4);

      DataItem[] dis2 = new DataItem[] { new SingleSelect(), new Comment() };
      DataTable dataTable2 = inspectionDataSet.Tables["Spray2"];
      // Only the first row of Spray2 is read and any further rows are ignored. With no rows the
      // spray-form element is left out entirely, along with its note.
      if (dataTable2.Rows.Count > 0)
      {
        // Column 0 completes the select's field key and column 1 is passed as its current value,
        // next to the four options built above.
        object[] oa2 = dataTable2.Rows[0].ItemArray;
        ((SingleSelect)dis2[0]).Create("ind_industry$spray_certificate$" + oa2[0].ToString(), "Sprøjtning", false, spf_ops, oa2[1].ToString());
        ((Comment)dis2[1]).Create("note$Sprøjtemidler - Sprøjtning", "Notesblok", false, false, "");

        elements[thisIndex] = new DataElement();
        ((DataElement)elements[thisIndex]).Create("t02", "Sprøjtemidler - Sprøjtning", "Sprøjtning", dis2, thisIndex + 1);
        thisIndex++;
      }

      // Control board
      DataTable dataTable3 = inspectionDataSet.Tables["Spray_Control"];
      // The control group is appended whatever CreateElementList_Control returns, so this method's
      // result always contains at least this group.
      Element[] els3 = CreateElementList_Control(dataTable3, geolocationEnabled);
      elements[thisIndex] = new GroupElement();
      ((GroupElement)elements[thisIndex]).Create("t03", "Sprøjtemidler - Kontrolpunkter", "", els3, thisIndex + 1);
      thisIndex++;

      // Copies the filled prefix into an array of exact length. Example: with no Spray1 rows and
      // one Spray2 row, thisIndex ends at 2 and the result is [spray form, control group].
      Element[] returnElement = new Element[thisIndex];
      for (int j = 0; j < thisIndex; j++) returnElement[j] = elements[j];
      return returnElement;
    }

    // Forpagtings
    private Element[] CreateElementList_Lease(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      // Uses the same three-slot pattern as the spray builder: up to two lease groups plus the
      // control group.
      Element[] elements = new Element[3];
      int thisIndex = 0;

      // Tilforpagtninger
      DataTable dataTable1 = inspectionDataSet.Tables["Lease1"];
      int rows = dataTable1.Rows.Count;

      Element[] els1 = new DataElement[rows];

      for (int i = 0; i < rows; i++)
      {
        // Columns are 0 row key, 1 Matrikel, 2 Ejerlav, 3 expiry year, 4 owner name, 5 address and
        // 6 postal code. Only the expiry item is keyed for update (agr_lease$period_to$ plus the
        // row key); the others use "doNotUpdate".
        object[] oa = dataTable1.Rows[i].ItemArray;

        DataItem[] dis = new DataItem[] { new Text(), new Text(), new Number(), new Text(), new Text(), new Number(), new Comment() };
        ((Text)dis[0]).Create("doNotUpdate", "Matrikel", true, false, oa[1].ToString(), 20);
        ((Text)dis[1]).Create("doNotUpdate", "Ejerlav", true, false, oa[2].ToString(), 60);
        ((Number)dis[2]).Create("agr_lease$period_to$" + oa[0].ToString(), "Udløb (år)", false, false, "3000", "1800", oa[3].ToString(), 0, "");
        ((Text)dis[3]).Create("doNotUpdate", "Ejernavn", true, false, oa[4].ToString(), 50);
        ((Text)dis[4]).Create("doNotUpdate", "Adresse", true, false, oa[5].ToString(), 60);
        ((Number)dis[5]).Create("doNotUpdate", "Postnr.", true, false, "9999", "1000", oa[6].ToString(), 0, "");
        ((Comment)dis[6]).Create("note$Forpagtninger - Tilforpagtninger", "Notesblok", false, false, "");

        // Lease1 row ids use the prefix "t01r" and Lease2 rows use "t02r", so element ids from the
        // two tables differ even when their row keys match.
        els1[i] = new DataElement();
        ((DataElement)els1[i]).Create("t01r" + GetRowNo(i) + " " + oa[0].ToString(), "Matrikel: " + oa[1].ToString(), "", dis, i + 1);
      }

      // The group is skipped when Lease1 is empty, which shifts later positions down by one while
      // their ids stay unchanged.
      if (rows > 0)
      {
        elements[thisIndex] = new GroupElement();
        ((GroupElement)elements[thisIndex]).Create("t01", "Forpagtninger - Tilforpagtninger", "Matrikel, ejerlav, udløb, ejernavn, adresse, postnr.", els1, thisIndex + 1);
        thisIndex++;
      }

      // Bortforpagtninger
      DataTable dataTable2 = inspectionDataSet.Tables["Lease2"];
      // Lease2 is built exactly like Lease1; only the note key, the group id and the row-id prefix
      // differ.
      int rows2 = dataTable2.Rows.Count;

      Element[] els2 = new DataElement[rows2];

      for (int i = 0; i < rows2; i++)
      {
        object[] oa = dataTable2.Rows[i].ItemArray;

        DataItem[] dis2 = new DataItem[] { new Text(), new Text(), new Number(), new Text(), new Text(), new Number(), new Comment() };
        ((Text)dis2[0]).Create("doNotUpdate", "Matrikel", true, false, oa[1].ToString(), 20);
        ((Text)dis2[1]).Create("doNotUpdate", "Ejerlav", true, false, oa[2].ToString(), 60);
        ((Number)dis2[2]).Create("agr_lease$period_to$" + oa[0].ToString(), "Udløb (år)", false, false, "3000", "1800", oa[3].ToString(), 0, "");
        ((Text)dis2[3]).Create("doNotUpdate", "Ejernavn", true, false, oa[4].ToString(), 50);
        ((Text)dis2[4]).Create("doNotUpdate", "Adresse", true, false, oa[5].ToString(), 60);
        ((Number)dis2[5]).Create("doNotUpdate", "Postnr.", true, false, "9999", "1000", oa[6].ToString(), 0, "");
        ((Comment)dis2[6]).Create("note$Forpagtninger - Bortforpagtninger", "Notesblok", false, false, "");

        els2[i] = new DataElement();
        ((DataElement)els2[i]).Create("t02r" + GetRowNo(i) + " " + oa[0].ToString(), "Matrikel: " + oa[1].ToString(), "", dis2, i + 1);
      }

      if (rows2 > 0)
      {
        elements[thisIndex] = new GroupElement();
        ((GroupElement)elements[thisIndex]).Create("t02", "Forpagtninger - Bortforpagtninger", "Matrikel, ejerlav, udløb, ejernavn, adresse, postnr.", els2, thisIndex + 1);
        thisIndex++;
      }

      // Control board
      DataTable dataTable3 = inspectionDataSet.Tables["Lease_Control"];
      // The control group is appended regardless of the two lease tables, so the result has one to
      // three elements.
      Element[] els3 = CreateElementList_Control(dataTable3, geolocationEnabled);
      elements[thisIndex] = new GroupElement();
      ((GroupElement)elements[thisIndex]).Create("t03", "Forpagtninger - Kontrolpunkter", "", els3, thisIndex + 1);
      thisIndex++;

      // Example: Lease1 empty and Lease2 with two rows give thisIndex 2 and the result
      // [Bortforpagtninger group at position 1, control group at position 2].
      Element[] returnElement = new Element[thisIndex];
      for (int j = 0; j < thisIndex; j++) returnElement[j] = elements[j];
      return returnElement;
    }

    // Jord og grundvand
    private Element[] CreateElementList_Swprot(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      // The whole section is one group "t01" at position 1 holding whatever
      // CreateElementList_Control builds from Swprot_Control. Each builder down to
      // CreateElementList_Stacks follows this pattern with its own table and title.
      DataTable dataTable = inspectionDataSet.Tables["Swprot_Control"];
      Element[] childElement = CreateElementList_Control(dataTable, geolocationEnabled);

      Element[] parentElement = new Element[] { new GroupElement() };
      ((GroupElement)parentElement[0]).Create("t01", "Jord- og grundvandsbeskyttelse - Kontrolpunkter", "", childElement, 1);

      return parentElement;
    }

    // Indretning og drift
    private Element[] CreateElementList_Layout(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      DataTable dataTable = inspectionDataSet.Tables["Layout_Control"];
      Element[] childElement = CreateElementList_Control(dataTable, geolocationEnabled);

      Element[] parentElement = new Element[] { new GroupElement() };
      ((GroupElement)parentElement[0]).Create("t01", "Indretning og drift - Kontrolpunkter", "", childElement, 1);

      return parentElement;
    }

    // Til og fra
    private Element[] CreateElementList_Entran(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      // As in the other single-group sections, Entran_Control is the only table read, and
      // geolocationEnabled is only forwarded.
      DataTable dataTable = inspectionDataSet.Tables["Entran_Control"];
      Element[] childElement = CreateElementList_Control(dataTable, geolocationEnabled);

      Element[] parentElement = new Element[] { new GroupElement() };
      ((GroupElement)parentElement[0]).Create("t01", "Til- og frakørsel - Kontrolpunkter", "", childElement, 1);

      return parentElement;
    }

    // Reporting
    private Element[] CreateElementList_Report(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      DataTable dataTable = inspectionDataSet.Tables["Report_Control"];
      Element[] childElement = CreateElementList_Control(dataTable, geolocationEnabled);

      Element[] parentElement = new Element[] { new GroupElement() };
      ((GroupElement)parentElement[0]).Create("t01", "Indberetning/rapportering - Kontrolpunkter", "", childElement, 1);

      return parentElement;
    }

    // Guaranty
    private Element[] CreateElementList_Guaran(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      DataTable dataTable = inspectionDataSet.Tables["Guaran_Control"];
      Element[] childElement = CreateElementList_Control(dataTable, geolocationEnabled);

      Element[] parentElement = new Element[] { new GroupElement() };
      ((GroupElement)parentElement[0]).Create("t01", "Sikkerhedsstillelse - Kontrolpunkter", "", childElement, 1);

      return parentElement;
    }

    // Operational disturbances
    private Element[] CreateElementList_Opdist(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      DataTable dataTable = inspectionDataSet.Tables["Opdist_Control"];
      Element[] childElement = CreateElementList_Control(dataTable, geolocationEnabled);

      Element[] parentElement = new Element[] { new GroupElement() };
      ((GroupElement)parentElement[0]).Create("t01", "Driftsforstyrrelser og uheld - Kontrolpunkter", "", childElement, 1);

      return parentElement;
    }

    // Risk
    private Element[] CreateElementList_Risk(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      DataTable dataTable = inspectionDataSet.Tables["Risk_Control"];
      Element[] childElement = CreateElementList_Control(dataTable, geolocationEnabled);

      Element[] parentElement = new Element[] { new GroupElement() };
      ((GroupElement)parentElement[0]).Create("t01", "Risiko/Forebyggelse af større uheld - Kontrolpunkter", "", childElement, 1);

      return parentElement;
    }

    // Termin
    private Element[] CreateElementList_Termin(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      DataTable dataTable = inspectionDataSet.Tables["Termin_Control"];
      Element[] childElement = CreateElementList_Control(dataTable, geolocationEnabled);

      Element[] parentElement = new Element[] { new GroupElement() };
      ((GroupElement)parentElement[0]).Create("t01", "Ophør - Kontrolpunkter", "", childElement, 1);

      return parentElement;
    }

    // Other
    private Element[] CreateElementList_Other(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      // Other_Control feeds the "Andet" group. The group id "t01" and position 1 are the same as
      // in every other single-group section.
      DataTable dataTable = inspectionDataSet.Tables["Other_Control"];
      Element[] childElement = CreateElementList_Control(dataTable, geolocationEnabled);

      Element[] parentElement = new Element[] { new GroupElement() };
      ((GroupElement)parentElement[0]).Create("t01", "Andet - Kontrolpunkter", "", childElement, 1);

      return parentElement;
    }

    // Sustainability agreements
    private Element[] CreateElementList_Sustai(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      DataTable dataTable = inspectionDataSet.Tables["Sustai_Control"];
      Element[] childElement = CreateElementList_Control(dataTable, geolocationEnabled);

      Element[] parentElement = new Element[] { new GroupElement() };
      ((GroupElement)parentElement[0]).Create("t01", "Aftaler om bæredygtighed - Kontrolpunkter", "", childElement, 1);

      return parentElement;
    }

    // Field stacks
    private Element[] CreateElementList_Stacks(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      DataTable dataTable = inspectionDataSet.Tables["Stacks_Control"];
      Element[] childElement = CreateElementList_Control(dataTable, geolocationEnabled);

      Element[] parentElement = new Element[] { new GroupElement() };
      ((GroupElement)parentElement[0]).Create("t01", "Markstakke - Kontrolpunkter", "", childElement, 1);

      return parentElement;
    }

    // Genral
    private Element[] CreateElementList_Genral(ref DataSet inspectionDataSet, bool geolocationEnabled)
    {
      // There are two slots: the evaluation element, which needs Evaluation1 rows, and the control
      // group, which is always added.
      Element[] elements = new Element[2];
      int thisIndex = 0;

      DataTable dataTable = inspectionDataSet.Tables["Evaluation1"];
      int rows = dataTable.Rows.Count;

      // One slot per question plus one for the trailing note. For example, 3 rows give length 4,
      // with Text items at 0 to 2 and the Comment at 3. With no rows the length-1 array is left
      // unused.
      DataItem[] dis = new DataItem[rows + 1];

      if (rows > 0)
      {
        for (int i = 0; i < rows; i++)
        {
          // Column 0 completes the field key, column 1 becomes the item's label and column 3 its
          // current value, with 5000 as the last argument. Column 2 is not read.
          object[] oa = dataTable.Rows[i].ItemArray;

          dis[i] = new Text();
          ((Text)dis[i]).Create("ind_evaluation$comments$" + oa[0].ToString(), oa[1].ToString(), false, false, oa[3].ToString(), 5000);
        }

        dis[rows] = new Comment();
        ((Comment)dis[rows]).Create("note$Generelt - Samlet vurdering", "Notesblok", false, false, "");

        // Unlike the other sections, the questions are items of a single DataElement rather than a
        // group of per-row elements.
        elements[thisIndex] = new DataElement();
        ((DataElement)elements[thisIndex]).Create("t01", "Generelt - Samlet vurdering", "Spørgsmål og svar", dis, thisIndex + 1);
        thisIndex++;
      }

      DataTable dataTable2 = inspectionDataSet.Tables["Genral_Control"];
      Element[] els2 = CreateElementList_Control(dataTable2, geolocationEnabled);
      elements[thisIndex] = new GroupElement();
      ((GroupElement)elements[thisIndex]).Create("t02", "Generelt - Kontrolpunkter", "", els2, thisIndex + 1);
      thisIndex++;

      // The result holds only the control group when Evaluation1 is empty, and two elements
      // otherwise.
      Element[] returnElement = new Element[thisIndex];
      for (int j = 0; j < thisIndex; j++) returnElement[j] = elements[j];
      return returnElement;
    }

    /// <summary>
    /// Basic1 needs at least one row: column 1 of the first row is the company name, and an empty
    /// table throws instead of returning an empty string.
    /// </summary>
    private string GetCompanyName(ref DataSet inspectionDataSet)
    {
      return inspectionDataSet.Tables["Basic1"].Rows[0].ItemArray[1].ToString();
    }

    /// <summary>
    /// Joins columns 2, 3 and 4 of Basic1's first row as "A, B C". DBNull values turn into empty
    /// text through ToString, giving for example ", B C".
    /// </summary>
    private string GetCompanyAddress(ref DataSet inspectionDataSet)
    {
      object[] oa = inspectionDataSet.Tables["Basic1"].Rows[0].ItemArray;
      return oa[2].ToString() + ", " + oa[3].ToString() + " " + oa[4].ToString();
    }

    /// <summary>
    /// Returns a suffix rather than a bare name, and only when TemplateName has exactly one row
    /// with a non-empty value: "P" gives " (P)". Zero rows, several rows or an empty value give "".
    /// </summary>
    private string GetTemplateName(ref DataSet inspectionDataSet)
    {
      DataTable dataTable2 = inspectionDataSet.Tables["TemplateName"];
      if (dataTable2.Rows.Count == 1)
      {
        string templateName = dataTable2.Rows[0].ItemArray[0].ToString();
        if (templateName.Length > 0) return " (" + templateName + ")";
      }
      return "";
    }

    /// <summary>
    /// Exactly one row yields " - N (T)" from columns 0 and 1, and any other row count gives "".
    /// Unlike GetTemplateName, empty values still produce the suffix, for example " -  ()".
    /// </summary>
    private string GetInspecNameAndType(ref DataSet inspectionDataSet)
    {
      DataTable dataTable2 = inspectionDataSet.Tables["InspecNameAndType"];
      if (dataTable2.Rows.Count == 1)
      {
        string description1 = dataTable2.Rows[0].ItemArray[0].ToString();
        string description2 = dataTable2.Rows[0].ItemArray[1].ToString();
        return " - " + description1 + " (" + description2 + ")";
      }
      return "";
    }

    /// <summary>
    /// Example: company "X", name and type "N" and "T", and template "P" give "Tilsyn af X - N (T)
    /// (P)". When neither optional table has exactly one row, the title is just "Tilsyn af X".
    /// </summary>
    private string GetInspectionTitle(ref DataSet inspectionDataSet)
    {
      // The title is "Tilsyn af" plus the company name, the optional name-and-type suffix and the
      // optional template name suffix.
      return "Tilsyn af " + GetCompanyName(ref inspectionDataSet) + GetInspecNameAndType(ref inspectionDataSet) + GetTemplateName(ref inspectionDataSet);
    }

    /// <summary>
    /// The description is only the company address, so it also needs a row in Basic1.
    /// </summary>
    private string GetInspectionDescription(ref DataSet inspectionDataSet)
    {
      return GetCompanyAddress(ref inspectionDataSet);
    }
  }
}
