/*
 * Gathers everything known about one inspection into a single DataSet and turns parts of it into
 * request items for the Teltevik request model. GetInspectionData runs a long chain of queries
 * over the shared myCommand and myDataAdapter, storing each result under a fixed table name. The
 * other helpers then read those tables by name: distinct system types, the site system type, the
 * terminal inspection mode, and the supervision row. Lastly, control rows become DataElements
 * holding text, comment, picture and audio items, with an extra number item for stacks rows.
 * GetInspectionData must therefore run before any helper that looks up a table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace SelroRo
{
   public partial class Database
    {
        /// <summary>
        /// Builds the complete inspection DataSet for one inspection key. Each step puts an Sql_
        /// builder's text into myCommand and then fills a table under a literal name, so the text
        /// assignment must come before its Fill. The table names are the contract with the readers
        /// below: GetCheckpointSystemTypeList, GetSiteSysType, GetTerminalInspecMode and
        /// CreateElementList_Supervision ask for "Systype", "SiteSysType", "TerminalInspecMode" and
        /// "Supervision1". Renaming a table here makes Tables[name] return null, and the reader
        /// then fails with a NullReferenceException.
        /// </summary>
        private DataSet GetInspectionData(string insp_seq_no)
        {
          // A fresh DataSet is made on each call, so nothing from an earlier inspection carries
          // over into this one.
          DataSet inspectioDataSet = new DataSet("InspectionDataSet");

            // Every query but the lookup lists is built from insp_seq_no, so all of these tables
            // describe the same inspection.
            myCommand.CommandText = 
                Sql_Systype(insp_seq_no);
            // This Fill relies on myDataAdapter running the text just placed in myCommand; moving
            // it above the assignment would fill "Systype" with the previous query's result.
            myDataAdapter.Fill(inspectioDataSet, "Systype");
            myCommand.CommandText =
                Sql_SiteSysType(insp_seq_no);
            // "SiteSysType" is read back only through its first row and first column, by
            // GetSiteSysType.
            myDataAdapter.Fill(inspectioDataSet, "SiteSysType");
            myCommand.CommandText =
                Sql_TerminalInspecMode(insp_seq_no);
            // GetTerminalInspecMode reads the first row here and compares it with "ctrl", so this
            // query must return at least one row.
            myDataAdapter.Fill(inspectioDataSet, "TerminalInspecMode");
            myCommand.CommandText =
               Sql_Control(insp_seq_no);
            // "All_Control" holds control rows for every area at once; StripDataTable can later
            // cut a table like this down to the rows for one key.
            myDataAdapter.Fill(inspectioDataSet, "All_Control");
            myCommand.CommandText =
               Sql_TemplateName(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "TemplateName");
            myCommand.CommandText =
               Sql_InspecNameAndType(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "InspecNameAndType");
            myCommand.CommandText =
               Sql_Supervision1(insp_seq_no);
            // "Supervision1" is read by CreateElementList_Supervision, which uses only its first
            // row: column 0 as key and column 1 as participants.
            myDataAdapter.Fill(inspectioDataSet, "Supervision1");
            myCommand.CommandText =
               Sql_Basic1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Basic1");
            myCommand.CommandText =
               Sql_Basic2(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Basic2");
            myCommand.CommandText =
               Sql_Basic3(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Basic3");
            myCommand.CommandText =
               Sql_Basic4(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Basic4");
            myCommand.CommandText =
               Sql_Basic5(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Basic5");
            myCommand.CommandText =
               Sql_Basic6(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Basic6");
            myCommand.CommandText =
               Sql_Basic7(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Basic7");
            myCommand.CommandText =
               Sql_Basic8(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Basic8");
            myCommand.CommandText =
               Sql_Basic9(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Basic9");
            myCommand.CommandText =
               Sql_Basic9_ViolationCode_List(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Basic9_ViolationCode_List");
            // This list builder takes no argument, so its rows are the same for every inspection;
            // the other *_List tables below follow the same pattern.
            myCommand.CommandText =
               Sql_Basic9_LegislationId_List();
            myDataAdapter.Fill(inspectioDataSet, "Basic9_LegislationId_List");
            myCommand.CommandText =
               Sql_Basic10(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Basic10");
            myCommand.CommandText =
               Sql_Localisation1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Localisation1");
            myCommand.CommandText =
               Sql_Localisation2(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Localisation2");
            // Localisation2 gets two lookup tables, one after another, each filled from a query
            // with no inspection argument.
            myCommand.CommandText =
               Sql_Localisation2_VulnerabilityCode_List();
            myDataAdapter.Fill(inspectioDataSet, "Localisation2_VulnerabilityCode_List");
            myCommand.CommandText =
               Sql_Localisation2_PollutionCode_List();
            myDataAdapter.Fill(inspectioDataSet, "Localisation2_PollutionCode_List");
            myCommand.CommandText =
               Sql_Localisation3(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Localisation3");
            myCommand.CommandText =
               Sql_Localisation4(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Localisation4");
            myCommand.CommandText =
               Sql_Plan_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Plan_Control");
            myCommand.CommandText =
               Sql_Air1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Air1");
            myCommand.CommandText =
               Sql_Air2(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Air2");
            // Air2 also has two lookup tables, filled in the same way as the Localisation2 pair.
            myCommand.CommandText =
               Sql_Air2_ProcessType_List();
            myDataAdapter.Fill(inspectioDataSet, "Air2_ProcessType_List");
            myCommand.CommandText =
               Sql_Air2_DecontamType_List();
            myDataAdapter.Fill(inspectioDataSet, "Air2_DecontamType_List");
            myCommand.CommandText =
               Sql_Air3(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Air3");
            myCommand.CommandText =
               Sql_Air_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Air_Control");
            myCommand.CommandText =
               Sql_Voc1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Voc1");
            myCommand.CommandText =
               Sql_Voc_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Voc_Control");
            myCommand.CommandText =
               Sql_Wwater1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Wwater1");
            myCommand.CommandText =
               Sql_Wwater1_DecontamType_List();
            myDataAdapter.Fill(inspectioDataSet, "Wwater1_DecontamType_List");
            myCommand.CommandText =
               Sql_WwaterAgr1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "WwaterAgr1");
            myCommand.CommandText =
               Sql_WwaterAgr1_RecipType_List();
            myDataAdapter.Fill(inspectioDataSet, "WwaterAgr1_RecipType_List");
            myCommand.CommandText =
               Sql_Wwater2(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Wwater2");
            myCommand.CommandText =
               Sql_Wwater_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Wwater_Control");
            myCommand.CommandText =
               Sql_Sep1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Sep1");
            myCommand.CommandText =
               Sql_SepAgr1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "SepAgr1");
            myCommand.CommandText =
               Sql_Sep1_OilsepType_List();
            // The Sep1 lookup list comes after SepAgr1 rather than straight after Sep1, so the
            // table order here does not follow the name order.
            myDataAdapter.Fill(inspectioDataSet, "Sep1_OilsepType_List");
            myCommand.CommandText =
               Sql_Sep_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Sep_Control");
            myCommand.CommandText =
               Sql_Satrap1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Satrap1");
            myCommand.CommandText =
               Sql_Satrap_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Satrap_Control");
            myCommand.CommandText =
               Sql_Waste1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Waste1");
            myCommand.CommandText =
               Sql_Waste1_ContainerType_List();
            myDataAdapter.Fill(inspectioDataSet, "Waste1_ContainerType_List");

            // The Waste1 area has two lookup lists, container type and protection type, each a
            // separate query and table.
            myCommand.CommandText =
                Sql_Waste1_ProtectionType_List();
            myDataAdapter.Fill(inspectioDataSet, "Waste1_ProtectionType_List");

            myCommand.CommandText =
               Sql_Waste_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Waste_Control");
            myCommand.CommandText =
               Sql_Exemp1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Exemp1");
            myCommand.CommandText =
               Sql_Exemp_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Exemp_Control");
            myCommand.CommandText =
               Sql_Noise1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Noise1");
            myCommand.CommandText =
               Sql_Noise1_ReductionType_List();
            myDataAdapter.Fill(inspectioDataSet, "Noise1_ReductionType_List");
            myCommand.CommandText =
               Sql_Noise_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Noise_Control");
            myCommand.CommandText =
               Sql_Tank1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Tank1");
            myCommand.CommandText =
               Sql_Tank1_ContentType_List();
            myDataAdapter.Fill(inspectioDataSet, "Tank1_ContentType_List");
            myCommand.CommandText =
               Sql_Tank_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Tank_Control");
            myCommand.CommandText =
               Sql_Rawmat1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Rawmat1");
            myCommand.CommandText =
               Sql_Rawmat1_ContainerType_List();
            myDataAdapter.Fill(inspectioDataSet, "Rawmat1_ContainerType_List");
            // Rawmat1 has the same pair of container and protection lookup lists as Waste1, filled
            // from their own builders.
            myCommand.CommandText =
              Sql_Rawmat1_ProtectionType_List();
            myDataAdapter.Fill(inspectioDataSet, "Rawmat1_ProtectionType_List");

            myCommand.CommandText =
               Sql_Rawmat_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Rawmat_Control");
            myCommand.CommandText =
               Sql_Waprod1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Waprod1");
            myCommand.CommandText =
               Sql_Waprod_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Waprod_Control");
            myCommand.CommandText =
               Sql_Remove1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Remove1");
            myCommand.CommandText =
               Sql_Remove_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Remove_Control");
            myCommand.CommandText =
               Sql_Stamko1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Stamko1");
            myCommand.CommandText =
               Sql_Stamko_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Stamko_Control");
            myCommand.CommandText =
               Sql_Natur_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Natur_Control");
            myCommand.CommandText =
               Sql_Natenv_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Natenv_Control");
            myCommand.CommandText =
               Sql_Wacat_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Wacat_Control");
            myCommand.CommandText =
               Sql_Wash1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Wash1");
            myCommand.CommandText =
               Sql_Wash_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Wash_Control");
            myCommand.CommandText =
               Sql_Aniwst_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Aniwst_Control");
            myCommand.CommandText =
               Sql_Clean_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Clean_Control");
            myCommand.CommandText =
               Sql_Vermin_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Vermin_Control");
            myCommand.CommandText =
               Sql_Spread_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Spread_Control");
            myCommand.CommandText =
               Sql_Sample_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Sample_Control");
            myCommand.CommandText =
               Sql_Odour_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Odour_Control");
            myCommand.CommandText =
               Sql_Swprot_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Swprot_Control");
            myCommand.CommandText =
               Sql_Layout_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Layout_Control");
            myCommand.CommandText =
               Sql_Entran_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Entran_Control");
            myCommand.CommandText =
              Sql_Report_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Report_Control");
            myCommand.CommandText =
              Sql_Guaran_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Guaran_Control");
            myCommand.CommandText =
             Sql_Opdist_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Opdist_Control");
            myCommand.CommandText =
               Sql_Risk_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Risk_Control");
            myCommand.CommandText =
               Sql_Termin_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Termin_Control");
            myCommand.CommandText =
               Sql_Other_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Other_Control");
            myCommand.CommandText =
               Sql_Sustai_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Sustai_Control");
            myCommand.CommandText =
               Sql_Genral_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Genral_Control");
            myCommand.CommandText =
               Sql_Evaluation1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Evaluation1");
            myCommand.CommandText =
               Sql_Envapr1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Envapr1");
            myCommand.CommandText =
               Sql_Envapr_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Envapr_Control");
            myCommand.CommandText =
               Sql_Animal1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Animal1");
            myCommand.CommandText =
               Sql_Animal2(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Animal2");
            myCommand.CommandText =
               Sql_Animal3(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Animal3");
            myCommand.CommandText =
               Sql_Animal_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Animal_Control");
            myCommand.CommandText =
               Sql_Storag1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag1");
            myCommand.CommandText =
               Sql_Storag2(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag2");
            myCommand.CommandText =
               Sql_Storag3(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag3");
            // The Storag1_* and Storag2_* tables are sub-tables filled from separate queries with
            // the same inspection key. They sit after Storag1 to Storag3, whose rows they
            // accompany.
            myCommand.CommandText =
               Sql_Storag1_LayOut(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag1_LayOut");
            myCommand.CommandText =
               Sql_Storag1_DistReq(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag1_DistReq");
            myCommand.CommandText =
               Sql_Storag1_Cover(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag1_Cover");
            myCommand.CommandText =
               Sql_Storag1_Risk(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag1_Risk");
            myCommand.CommandText =
               Sql_Storag2_General(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag2_General");
            myCommand.CommandText =
               Sql_Storag2_Risk(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag2_Risk");
            myCommand.CommandText =
               Sql_Storag2_Alarm(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag2_Alarm");
            myCommand.CommandText =
               Sql_Storag2_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag2_Control");
            myCommand.CommandText =
               Sql_Storag2_Log(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag2_Log");
            myCommand.CommandText =
               Sql_Storag2_Pump(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag2_Pump");
            myCommand.CommandText =
               Sql_Storag2_Drainage(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag2_Drainage");
            myCommand.CommandText =
               Sql_Stofld_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Stofld_Control");
            myCommand.CommandText =
               Sql_Stocon_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Stocon_Control");
            myCommand.CommandText =
               Sql_Storag_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Storag_Control");
            myCommand.CommandText =
               Sql_Manure1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Manure1");
            myCommand.CommandText =
               Sql_Manure_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Manure_Control");
            myCommand.CommandText =
               Sql_Spray1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Spray1");
            myCommand.CommandText =
               Sql_Spray2(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Spray2");
            myCommand.CommandText =
               Sql_Spray_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Spray_Control");
            myCommand.CommandText =
               Sql_Lease1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Lease1");
            myCommand.CommandText =
               Sql_Lease2(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Lease2");
            myCommand.CommandText =
               Sql_Lease_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Lease_Control");
            myCommand.CommandText =
               Sql_BBR1(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "BBR1");
            // "Stacks_Control" is the last table filled. Its rows can carry the "stacks" type that
            // CreateElementList_Control turns into a row with an extra number field.
            myCommand.CommandText =
              Sql_Stacks_Control(insp_seq_no);
            myDataAdapter.Fill(inspectioDataSet, "Stacks_Control");
            
            

            // No query is guarded, so a failing query throws out of this method and no partly
            // filled DataSet is returned.
            return inspectioDataSet;
        }

        /// <summary>
        /// Returns the distinct values from column 0 of "Systype" in first-seen order. For example,
        /// rows "A", "B", "A" give ["A", "B"], and an empty table gives an empty array. The ref
        /// parameter is never reassigned.
        /// </summary>
        private string[] GetCheckpointSystemTypeList(ref DataSet inspectionDataSet)
        {
            DataTable systemTypeTable = inspectionDataSet.Tables["Systype"];
            int n = systemTypeTable.Rows.Count;
            ArrayList systemTypeAl = new ArrayList();
            for (int i = 0; i < n; i++)
            {
                // ToString is called on every cell, so each value is compared as a string,
                // whatever its column type.
                string systemType = systemTypeTable.Rows[i].ItemArray[0].ToString();
                // ArrayList.Contains scans the whole list, so removing duplicates costs time in
                // proportion to the square of the row count. That cost is small only while the
                // table stays short.
                if (!systemTypeAl.Contains(systemType))
                {
                    systemTypeAl.Add(systemType);
                }
            }

            // ToArray(typeof(string)) builds a real string array, so the "as" cast succeeds and
            // the result is never null.
            return systemTypeAl.ToArray(typeof(string)) as string[];
        }

        /// <summary>
        /// Takes the first row and first column of "SiteSysType". If the query returned no rows,
        /// Rows[0] throws an IndexOutOfRangeException; any later rows are ignored.
        /// </summary>
        private string GetSiteSysType(ref DataSet inspectionDataSet)
        {
            return inspectionDataSet.Tables["SiteSysType"].Rows[0].ItemArray[0].ToString();
        }

        /// <summary>
        /// Turns a text flag into a bool by lower-casing it and matching it against a fixed set of
        /// eight spellings; anything else gives false. For example, "YES" becomes "yes" and gives
        /// true, and " yes" with a space gives false, since there is no trimming. A null flag
        /// throws on ToLower.
        /// </summary>
        private bool IsFlagOn(string flag)
        {
            // ToLower uses the current culture, so the lower-cased text, and with it the match,
            // can change with the thread's culture settings.
            flag = flag.ToLower();
            bool res = false;
            // Every case sets res to true, and there is no default, so res keeps its initial false
            // for any value not listed.
            switch (flag)
            {
                case "ja":
                    res = true;
                    break;
                case "j":
                    res = true;
                    break;
                case "sand":
                    res = true;
                    break;
                case "yes":
                    res = true;
                    break;
                case "y":
                    res = true;
                    break;
                case "true":
                    res = true;
                    break;
                case "on":
                    res = true;
                    break;
                case "1":
                    res = true;
                    break;
            }

            return res;
        }

        /// <summary>
        /// Picks ControlOnly only when the first cell of "TerminalInspecMode" is exactly "ctrl".
        /// The compare is ordinal and case-sensitive, so "CTRL" or "ctrl " gives Standard. An empty
        /// table throws on Rows[0].
        /// </summary>
        private TerminalInspecMode GetTerminalInspecMode(ref DataSet inspectionDataSet)
        {
            TerminalInspecMode terminalInspecMode;
            if (inspectionDataSet.Tables["TerminalInspecMode"].Rows[0].ItemArray[0].ToString().Equals("ctrl"))
            {
                terminalInspecMode = TerminalInspecMode.ControlOnly;
            }
            else
            {
                terminalInspecMode = TerminalInspecMode.Standard;
            }

            return terminalInspecMode;
        }

        /// <summary>
        /// Finds the position of columnName by a linear, exact, case-sensitive search and returns
        /// the first match. When there is no match, the loop runs to the end and returns
        /// columnNames.Length, not -1. For example, ["a","b"] and "c" give 2, so callers must check
        /// the result against Length before indexing.
        /// </summary>
        private int GetIndex(string columnName, ref string[] columnNames)
        {
            int i = 0;
            for (i = 0; i < columnNames.Length; i++)
            {
                if (columnNames[i] == columnName)
                {
                    break;
                }
            }

            return i;
        }

        /// <summary>
        /// Builds the mandatory flags for one checkpoint: index 0 for comment, 1 for picture, 2 for
        /// audio. Only the exact string "1" sets a flag. Unlike IsFlagOn, "true" or "yes" leave it
        /// false, and a null argument throws on Equals.
        /// </summary>
        private bool[] CreateMandatoryArray(string comment, string picture, string audio)
        {
            // A new bool array starts all false, so only the matching branches below need to set
            // values.
            bool[] bools = new bool[3];

            if (comment.Equals("1"))
            {
                bools[0] = true;
            }
            if (picture.Equals("1"))
            {
                bools[1] = true;
            }
            if (audio.Equals("1"))
            {
                bools[2] = true;
            }

            return bools;
        }

        /// <summary>
        /// Returns a copy of inputDataTable that keeps only the rows whose first cell, as a string,
        /// equals storage_seq_no. The input table is left unchanged. For example, first cells "5",
        /// "7", "5" and key "5" give two rows.
        /// </summary>
        private DataTable StripDataTable(DataTable inputDataTable, string storage_seq_no)
        {
            // DataTable.Copy copies both the columns and the rows, so removing rows below does not
            // touch the caller's table.
            DataTable outDataTable = inputDataTable.Copy();
            // The loop runs from the last row to the first. RemoveAt shifts later rows down, and
            // going forward would skip the row right after each removal.
            for (int i = outDataTable.Rows.Count - 1; i >= 0; i--)
            {
                if (!outDataTable.Rows[i].ItemArray[0].ToString().Equals(storage_seq_no))
                {//Remove all rows from outDataTable where first cell in row is not equal to storage_seq_no. 
                    outDataTable.Rows.RemoveAt(i);
                }
            }
            return outDataTable;
        }

        /// <summary>
        /// Turns each control row into one DataElement whose items carry field ids of the form
        /// table$column$key, built from column 0. Columns used: 0 key, 1 checkpoint text, 2
        /// existing comment, 3 a value passed on as is, 4 to 6 the mandatory flags, 7 the row type,
        /// and 8 the stacks count. Every row needs at least eight columns, and stacks rows need
        /// nine.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateElementList_Control(DataTable dataTable, bool geolocationEnabled)
        {
            int dataRows = dataTable.Rows.Count;
            // The array's runtime element type is DataElement while the variable is typed
            // Element[]. Array covariance allows this, but storing any Element that is not a
            // DataElement here would throw ArrayTypeMismatchException.
            Teltevik.entities.request.Element[] allElements = new Teltevik.entities.request.DataElement[dataRows];

           
            for (int i = 0; i < dataRows; i++)
            {
                object[] objs = dataTable.Rows[i].ItemArray;
                // The mandatory flags come from columns 4 to 6 through CreateMandatoryArray, so
                // only the exact text "1" makes a comment, picture or audio required.
                bool[] mandatorys = CreateMandatoryArray(objs[4].ToString(), objs[5].ToString(), objs[6].ToString());

                // The exact, case-sensitive match on "stacks" chooses the five-item layout. Any
                // other value in column 7, including null (which becomes ""), gives the four-item
                // layout.
                if (objs[7].ToString() == "stacks")
                {
                    // For stacks rows the Number item sits at index 1, which moves comment,
                    // picture and audio to indexes 2 to 4. Code that reads items by position must
                    // allow for both layouts.
                    Teltevik.entities.request.DataItem[] dataItems = new Teltevik.entities.request.DataItem[5];
                    dataItems[0] = new Teltevik.entities.request.Text();
                    ((Teltevik.entities.request.Text)dataItems[0]).Create("doNotUpdate", "Kontrolpunkt", true, false, objs[1].ToString(), 255);
                    // The number's field id and its starting value both come from the row: column
                    // 0 for the key and column 8 for the current count.
                    dataItems[1] = new Teltevik.entities.request.Number();
                    ((Teltevik.entities.request.Number)dataItems[1]).Create("ind_inspec_report$field_stacks$" + objs[0].ToString(), "Antal markstakke",
                        false, true, "1000", "0", objs[8].ToString(), 0, "");
                    dataItems[2] = new Teltevik.entities.request.Comment();
                    ((Teltevik.entities.request.Comment)dataItems[2]).Create("ind_inspec_report_media$Comment$" + objs[0].ToString(), "Tilsynskommentar", false, mandatorys[0], objs[2].ToString());
                    // Picture and audio start with empty byte arrays. Only the picture receives
                    // geolocationEnabled; audio always gets false.
                    dataItems[3] = new Teltevik.entities.request.Picture();
                    ((Teltevik.entities.request.Picture)dataItems[3]).Create("ind_inspec_report_media$Picture$" + objs[0].ToString(), "Billede", mandatorys[1], "", new byte[0], geolocationEnabled);
                    dataItems[4] = new Teltevik.entities.request.Audio();
                    ((Teltevik.entities.request.Audio)dataItems[4]).Create("ind_inspec_report_media$Audio$" + objs[0].ToString(), "Lyd", mandatorys[2], "", new byte[0], false);
                    // The element id is column 0 plus "$Checkpoint", and its position is i + 1, so
                    // positions start at 1 and follow the table's row order. For example, the
                    // first row with key "17" becomes "17$Checkpoint" at position 1.
                    allElements[i] = new Teltevik.entities.request.DataElement();
                    ((Teltevik.entities.request.DataElement)allElements[i]).Create(objs[0].ToString() + "$Checkpoint", "Kontrolpunkt: " + objs[1].ToString(), objs[3].ToString(), dataItems, i + 1);
                }
                else
                {
                    // Rows that are not stacks get the same items without the number, so comment,
                    // picture and audio sit at indexes 1 to 3.
                    Teltevik.entities.request.DataItem[] dataItems = new Teltevik.entities.request.DataItem[4];
                    dataItems[0] = new Teltevik.entities.request.Text();
                    ((Teltevik.entities.request.Text)dataItems[0]).Create("doNotUpdate", "Kontrolpunkt", true, false, objs[1].ToString(), 255);
                    dataItems[1] = new Teltevik.entities.request.Comment();
                    ((Teltevik.entities.request.Comment)dataItems[1]).Create("ind_inspec_report_media$Comment$" + objs[0].ToString(), "Tilsynskommentar", false, mandatorys[0], objs[2].ToString());
                    dataItems[2] = new Teltevik.entities.request.Picture();
                    ((Teltevik.entities.request.Picture)dataItems[2]).Create("ind_inspec_report_media$Picture$" + objs[0].ToString(), "Billede", mandatorys[1], "", new byte[0], geolocationEnabled);
                    dataItems[3] = new Teltevik.entities.request.Audio();
                    ((Teltevik.entities.request.Audio)dataItems[3]).Create("ind_inspec_report_media$Audio$" + objs[0].ToString(), "Lyd", mandatorys[2], "", new byte[0], false);
                    allElements[i] = new Teltevik.entities.request.DataElement();
                    ((Teltevik.entities.request.DataElement)allElements[i]).Create(objs[0].ToString() + "$Checkpoint", "Kontrolpunkt: " + objs[1].ToString(), objs[3].ToString(), dataItems, i + 1);
                }
            }
            return allElements;
        }

        /// <summary>
        /// Builds the supervision items from the first row of "Supervision1" only: a date, a
        /// participants text keyed by column 0, and a note comment. The date value is today's local
        /// date as dd-MM-yyyy, not a value read from the row.
        /// </summary>
        private Teltevik.entities.request.DataItem[] CreateElementList_Supervision(ref DataSet inspectionDataSet)
        {
            // The three items are created before the row check. When the table is empty they are
            // discarded, and Create is never called on them.
            Teltevik.entities.request.DataItem[] allElements = new Teltevik.entities.request.DataItem[3];
            allElements[0] = new Teltevik.entities.request.Date();
            allElements[1] = new Teltevik.entities.request.Text();
            allElements[2] = new Teltevik.entities.request.Comment();
            DataTable dataTable = inspectionDataSet.Tables["Supervision1"];
            if (dataTable.Rows.Count > 0)
            {
                // Only row 0 is used, so any further supervision rows are ignored.
                object[] objs = dataTable.Rows[0].ItemArray;

                ((Teltevik.entities.request.Date)allElements[0]).Create("ind_inspec_real$act_date$" + objs[0].ToString(), "Dato", false, true, "3000-01-01", "1800-01-01",
                    DateTime.Now.ToString("dd-MM-yyyy"));

                ((Teltevik.entities.request.Text)allElements[1]).Create("ind_inspec_real$participants$" + objs[0].ToString(), "Deltagere", false, false, objs[1].ToString(), 1024);
                ((Teltevik.entities.request.Comment)allElements[2]).Create("note$Deltagere", "Notesblok", false, false, "");
            }
            else
            {
                // An empty table gives a zero-length array rather than three items that were never
                // set up, so callers can test Length to see whether supervision data exists.
                allElements = new Teltevik.entities.request.DataItem[0];
            }

            // The result has either exactly three filled items or none, depending on whether
            // "Supervision1" had a row.
            return allElements;
        }
    }
}
