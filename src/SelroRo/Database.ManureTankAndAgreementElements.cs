/*
 * Turns an inspection DataSet into trees of Teltevik request elements for two inspection areas:
 * manure storage tanks and manure agreements. For tanks, each row of the Storag2 table becomes a
 * group with eight sections. Those sections draw on child tables narrowed to that tank through
 * StripDataTable. A control-point group from Stocon_Control is appended when that table has rows.
 * For agreements, each Manure1 row becomes one data element, and a control-point group from
 * Manure_Control is always appended. Both methods fill a two-slot scratch array, count the slots
 * used and copy that many into the returned array, so the result holds only the groups actually
 * built.
 */
using System;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Collections.Generic;
using Teltevik.entities.request;

namespace SelroRo
{
    public partial class Database
    {
        //Private functions
        //**********************************************************************************************    
        private Element[] CreateElementList_Stocon(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            // Scratch space for at most two top-level groups, tanks and control points;
            // childElementNo counts how many slots are filled and is also the index of the next
            // free slot.
            Element[] childElements = new Element[2];
            int childElementNo = 0;

            //Tanks group (t01)
            DataTable tankDataTable = inspectionDataSet.Tables["Storag2"];
            int rowCount = tankDataTable.Rows.Count;
            // The array's runtime type is GroupElement[], so only GroupElement instances can be
            // stored in it; storing any other Element subtype would throw
            // ArrayTypeMismatchException.
            Element[] groupElement01 = new GroupElement[rowCount];
            for (int row = 0; row < rowCount; row++)
            {
                // The cover choices are rebuilt inside the loop, so each tank's SingleSelect
                // receives its own KeyValuePair instances rather than one array shared by every
                // row.
                KeyValuePair[] TypeCoverAnswers = new KeyValuePair[] {new KeyValuePair(), new KeyValuePair(), new KeyValuePair(), new KeyValuePair(),
                new KeyValuePair(), new KeyValuePair(), new KeyValuePair(), new KeyValuePair(), new KeyValuePair()};

                // Each pair takes a stored key, a displayed label and a running number from 1 to 9
                // in list order.
                TypeCoverAnswers[0].Create("Fast", "Fast låg", 1);
                TypeCoverAnswers[1].Create("teltdug", "Teltdug", 2);
                TypeCoverAnswers[2].Create("flydelag", "Flydelag", 3);
                TypeCoverAnswers[3].Create("flydemem", "Flydemembran", 4);
                TypeCoverAnswers[4].Create("forsur", "Forsuring", 5);
                TypeCoverAnswers[5].Create("leca", "Leca", 6);
                TypeCoverAnswers[6].Create("halm", "Halm", 7);
                TypeCoverAnswers[7].Create("andet", "Andet", 8);
                TypeCoverAnswers[8].Create("intet", "Intet", 9);

                // ItemArray returns values by column position, so every index used below depends
                // on the column order of Storag2. A DBNull value turns into an empty string
                // through ToString.
                object[] row01 = tankDataTable.Rows[row].ItemArray;

                //Tank Basic element (t01)
                DataItem[] TankBasicElements = new DataItem[] { new Teltevik.entities.request.Text(), new Teltevik.entities.request.Date(),
                new Teltevik.entities.request.Text(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number(),
                new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number(),
                new Teltevik.entities.request.Date(), new Teltevik.entities.request.Number(),new Teltevik.entities.request.Text(), new Teltevik.entities.request.Comment()};
                ((Teltevik.entities.request.Text)TankBasicElements[0]).Create("doNotUpdate", "Type", true, false, row01[2].ToString(), 40);
                ((Teltevik.entities.request.Date)TankBasicElements[1]).Create("agr_storage_tank$building_date$" + row01[0].ToString(), "Byggedato",
                    false, false, "3000-01-01", "1800-01-01", row01[3].ToString());
                ((Teltevik.entities.request.Text)TankBasicElements[2]).Create("agr_storage_tank$make$" + row01[0].ToString(), "Fabrikat", false, false, row01[4].ToString(), 60);
                ((Teltevik.entities.request.Number)TankBasicElements[3]).Create("agr_storage_tank$total_area$" + row01[0].ToString(), "Areal", false, false, "1000000", "0", row01[5].ToString(), 0, row01[6].ToString());
                ((Teltevik.entities.request.Number)TankBasicElements[4]).Create("agr_storage_tank$covered_area$" + row01[0].ToString(), "Overdækket areal", false, false, "1000000", "0", row01[7].ToString(), 0, row01[8].ToString());
                ((Teltevik.entities.request.SingleSelect)TankBasicElements[5]).Create("agr_storage_tank$type_cover$" + row01[0].ToString(), "Overdækning", false, TypeCoverAnswers, row01[9].ToString());
                ((Teltevik.entities.request.Number)TankBasicElements[6]).Create("agr_storage_tank$volume$" + row01[0].ToString(), "Volumen", false, false, "1000000", "0", row01[10].ToString(), 0, row01[11].ToString());
                ((Teltevik.entities.request.Number)TankBasicElements[7]).Create("agr_storage_tank$diameter$" + row01[0].ToString(), "Diameter", false, false, "1000", "0", row01[12].ToString(), 1, row01[13].ToString());
                ((Teltevik.entities.request.Date)TankBasicElements[8]).Create("agr_storage_tank$request_date$" + row01[0].ToString(), "Anmodn.dato (kontrol)",
                    false, false, "3000-01-01", "1800-01-01", row01[14].ToString());
                ((Teltevik.entities.request.Number)TankBasicElements[9]).Create("agr_storage_tank$control_interval$" + row01[0].ToString(), "Årskrav (kontrol)",
                    false, false, "1000000", "0", row01[15].ToString(), 0, row01[16].ToString());
                ((Teltevik.entities.request.Text)TankBasicElements[10]).Create("agr_storage_tank$comments$" + row01[0].ToString(), "Bemærkning", false, false, row01[17].ToString(), 500);
                ((Teltevik.entities.request.Comment)TankBasicElements[11]).Create("note$Beholder nr. " + row01[1].ToString() + " - Basis", "Notesblok", false, false, "");

                //Tank General element (t02)
                DataTable generalTable = StripDataTable(inspectionDataSet.Tables["Storag2_General"], row01[0].ToString());
                // The eight items are allocated before it is known whether this tank has a general
                // record; without one they are replaced by an empty array.
                DataItem[] TankGeneralElements = new DataItem[] { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(),
                new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(),
                new Teltevik.entities.request.Comment()};
                // Only the first matching row is used; any further rows StripDataTable returns for
                // this tank are ignored.
                if (generalTable.Rows.Count > 0)
                {
                    // In the child tables column 1 supplies the record id appended to each field
                    // key. The note key still uses the tank number from row01[1], so all notes of
                    // one tank share the Beholder nr. prefix.
                    object[] row02 = generalTable.Rows[0].ItemArray;
                    ((Teltevik.entities.request.SingleSelect)TankGeneralElements[0]).Create("agr_storage_tank_general$inlet_submerged$" + row02[1].ToString(), "Dykket indløb", false, CreateAnswerKeyValuePairList(), row02[2].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankGeneralElements[1]).Create("agr_storage_tank_general$damper$" + row02[1].ToString(), "Spjæld mellem gyllebeholder og fortank", false, CreateAnswerKeyValuePairList(), row02[3].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankGeneralElements[2]).Create("agr_storage_tank_general$solid_cover$" + row02[1].ToString(), "Krav om fast overdækning", false, CreateAnswerKeyValuePairList(), row02[4].ToString());
                    ((Teltevik.entities.request.Text)TankGeneralElements[3]).Create("agr_storage_tank_general$solid_cover_comments$" + row02[1].ToString(), "Bemærkning (fast overdækning)", false, false, row02[5].ToString(), 4000);
                    ((Teltevik.entities.request.SingleSelect)TankGeneralElements[4]).Create("agr_storage_tank_general$perimeter_drain$" + row02[1].ToString(), "Omfangsdræn", false, CreateAnswerKeyValuePairList(), row02[6].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankGeneralElements[5]).Create("agr_storage_tank_general$control_well$" + row02[1].ToString(), "Kontrolbrønd", false, CreateAnswerKeyValuePairList(), row02[7].ToString());
                    ((Teltevik.entities.request.Text)TankGeneralElements[6]).Create("agr_storage_tank_general$comments$" + row02[1].ToString(), "Bemærkning", false, false, row02[8].ToString(), 4000);
                    ((Teltevik.entities.request.Comment)TankGeneralElements[7]).Create("note$Beholder nr. " + row01[1] + " - Generelt", "Notesblok", false, false, "");
                }
                else
                {
                    // With no general record the section is still added to the tank below, but it
                    // carries no items. The same pattern repeats for the risk, log, pump and
                    // drainage sections.
                    TankGeneralElements = new DataItem[] {};
                }

                //Tank Risk assessment element (t03)
                DataTable riskTable = StripDataTable(inspectionDataSet.Tables["Storag2_Risk"], row01[0].ToString());
                // Six yes/no style selects built from CreateAnswerKeyValuePairList, plus a comment
                // text and a note.
                DataItem[] TankRiskElements = new DataItem[] { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(),new Teltevik.entities.request.SingleSelect(),
                new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(),new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Comment()};
                // Same single-row rule as the general section: one risk record per tank is read,
                // extra rows are skipped.
                if (riskTable.Rows.Count > 0)
                {
                    // Column 1 is the risk record id used as the key suffix, and columns 2 to 8
                    // map in order to the six selects and the comment.
                    object[] row03 = riskTable.Rows[0].ItemArray;
                    ((Teltevik.entities.request.SingleSelect)TankRiskElements[0]).Create("agr_storage_tank_risk$container_risk$" + row03[1].ToString(), "Beholder i risikoområde", false, CreateAnswerKeyValuePairList(), row03[2].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankRiskElements[1]).Create("agr_storage_tank_risk$container_location$" + row03[1].ToString(), "Beholder ligger < 100 m fra vandløb/sø (100 m²)", false, CreateAnswerKeyValuePairList(), row03[3].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankRiskElements[2]).Create("agr_storage_tank_risk$alarm_system$" + row03[1].ToString(), "Alarmsystem (risiko el. < 100 m)", false, CreateAnswerKeyValuePairList(), row03[4].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankRiskElements[3]).Create("agr_storage_tank_risk$container_barrier$" + row03[1].ToString(), "Beholderbarriere (risiko og < 100 m)", false, CreateAnswerKeyValuePairList(), row03[5].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankRiskElements[4]).Create("agr_storage_tank_risk$terrain_change$" + row03[1].ToString(), "25 m³ terrænændring (risiko og > 100 m)", false, CreateAnswerKeyValuePairList(), row03[6].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankRiskElements[5]).Create("agr_storage_tank_risk$settlement_demand$" + row03[1].ToString(), "Krav om afvikling (risiko og < 100 m + mere end 20 år)", false, CreateAnswerKeyValuePairList(), row03[7].ToString());
                    ((Teltevik.entities.request.Text)TankRiskElements[6]).Create("agr_storage_tank_risk$comments$" + row03[1].ToString(), "Bemærkning", false, false, row03[8].ToString(), 4000);
                    ((Teltevik.entities.request.Comment)TankRiskElements[7]).Create("note$Beholder nr. " + row01[1] + " - Risikoområde", "Notesblok", false, false, "");
                }
                else
                {
                    // No risk record, so the Risikoområde section stays empty.
                    TankRiskElements = new DataItem[] {};
                }

                //Tank Alarms element (t04-01 - 05)
                DataTable alarmTable = StripDataTable(inspectionDataSet.Tables["Storag2_Alarm"], row01[0].ToString());
                // One data element per alarm row, so a tank may have zero or many alarms.
                // dataElementCount is reused later for the control rows.
                int dataElementCount = alarmTable.Rows.Count;
                // Runtime type DataElement[]; only DataElement instances can be stored, which
                // matches the assignment inside the loop.
                Element[] alarmElements = new DataElement[dataElementCount];
                // row04 is the zero-based position within this tank's alarms; it feeds GetRowNo
                // for the id and row04 + 1 for the order.
                for (int row04 = 0; row04 < dataElementCount; row04++)
                {
                    //Initialize answers
                    KeyValuePair[] answers41 = new KeyValuePair[] {new KeyValuePair(), new KeyValuePair(), new KeyValuePair(), new KeyValuePair(), new KeyValuePair()};
                    // A fresh array for each alarm row. The same instances are given to the
                    // SingleSelect and then read by GetSelectedValue for the subtitle, so keeping
                    // them per row ties the subtitle to this row's array alone.
                    answers41[0].Create("none", "Intet", 1);
                    answers41[1].Create("barrier", "Barriere/alarm", 2);
                    answers41[2].Create("terrain", "Alarm/terrænændring", 3);
                    answers41[3].Create("alarm", "Alarm", 4);
                    answers41[4].Create("settle", "Alarm/afvikling", 5);

                    // Column 2 is both the evaluation date field and, through GetDate, part of the
                    // element's title.
                    object[] row04a = alarmTable.Rows[row04].ItemArray;

                    //Tank alarm element (t041r00n)
                    DataItem[] TankAlarmElements = new DataItem[] { new Teltevik.entities.request.Date(), new Teltevik.entities.request.SingleSelect(),new Teltevik.entities.request.Date(),
                    new Teltevik.entities.request.Date(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Comment()};
                    ((Teltevik.entities.request.Date)TankAlarmElements[0]).Create("agr_storage_tank_alarm$evaluation_date$" + row04a[1].ToString(), "Vurderet", false, false, "3000-01-01", "1800-01-01", row04a[2].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankAlarmElements[1]).Create("agr_storage_tank_alarm$necessary_inittiative$" + row04a[1].ToString(), "Nødvendigt tiltag", false, answers41, row04a[3].ToString());
                    ((Teltevik.entities.request.Date)TankAlarmElements[2]).Create("agr_storage_tank_alarm$settlement_date$" + row04a[1].ToString(), "Afviklingsdato", false, false, "3000-01-01", "1800-01-01", row04a[4].ToString());
                    ((Teltevik.entities.request.Date)TankAlarmElements[3]).Create("agr_storage_tank_alarm$inittiative_estab_date$" + row04a[1].ToString(), "Tiltag etableret", false, false, "3000-01-01", "1800-01-01", row04a[5].ToString());
                    ((Teltevik.entities.request.Text)TankAlarmElements[4]).Create("agr_storage_tank_alarm$comments$" + row04a[1].ToString(), "Bemærkning", false, false, row04a[6].ToString(), 4000);
                    ((Teltevik.entities.request.Comment)TankAlarmElements[5]).Create("note$Beholder nr. " + row01[1] + " - Alarmer/Barrierer", "Notesblok", false, false, "");
                    // The id joins the prefix t0241r, whatever GetRowNo returns for the position,
                    // a space and the tank key. For the first alarm of tank key 17 that is
                    // "t0241r" + GetRowNo(0) + " 17", with order 1.
                    alarmElements[row04] = new DataElement();
                    ((Teltevik.entities.request.DataElement)alarmElements[row04]).Create("t0241r" + GetRowNo(row04) + " " + row01[0].ToString(),
                        "Alarm/Barriere - Vurderet: " + GetDate(row04a[2].ToString()), "Nødvendigt tiltag: " + GetSelectedValue(answers41),
                        TankAlarmElements, row04 + 1);

                }

                //Tank Control element (t05-01 - 06)
                DataTable controlTable = StripDataTable(inspectionDataSet.Tables["Storag2_Control"], row01[0].ToString());
                // Reuses dataElementCount for the control rows; the alarm count is no longer
                // needed once the loop above has finished.
                dataElementCount = controlTable.Rows.Count;
                // Runtime type DataElement[], like the alarm array; an empty control table gives a
                // zero-length array and an empty Kontrol group.
                Element[] controlElements = new DataElement[dataElementCount];
                // Each control row becomes one DataElement, ordered row05 + 1 and identified by
                // t0251r plus GetRowNo and the tank key.
                for (int row05 = 0; row05 < dataElementCount; row05++)
                {
                    //Initialize answers
                    KeyValuePair[] answers51 = new KeyValuePair[] {new KeyValuePair(), new KeyValuePair()};
                    // The stored values "0" and "1" are offered as Nej and Ja; column 3 of the
                    // control row is passed in as the current value of the Fejl select.
                    answers51[0].Create("0", "Nej", 1);
                    answers51[1].Create("1", "Ja", 2);

                    // Column 2 holds the control date, used both in the date field and in the
                    // element's title through GetDate.
                    object[] row05a = controlTable.Rows[row05].ItemArray;

                    //Tank control element (t051r00n)
                    DataItem[] TankControlElements = new DataItem[] { new Teltevik.entities.request.Date(), new Teltevik.entities.request.SingleSelect(),new Teltevik.entities.request.Date(),
                    new Teltevik.entities.request.Date(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Comment()};
                    ((Teltevik.entities.request.Date)TankControlElements[0]).Create("agr_storage_tank_control$control_date$" + row05a[1].ToString(), "Kontroldato", false, false, "3000-01-01", "1800-01-01", row05a[2].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankControlElements[1]).Create("agr_storage_tank_control$fault$" + row05a[1].ToString(), "Fejl", false, answers51, row05a[3].ToString());
                    ((Teltevik.entities.request.Date)TankControlElements[2]).Create("agr_storage_tank_control$deadline_date$" + row05a[1].ToString(), "Frist dato", false, false, "3000-01-01", "1800-01-01", row05a[4].ToString());
                    ((Teltevik.entities.request.Date)TankControlElements[3]).Create("agr_storage_tank_control$performed_date$" + row05a[1].ToString(), "Udført dato", false, false, "3000-01-01", "1800-01-01", row05a[5].ToString());
                    ((Teltevik.entities.request.Text)TankControlElements[4]).Create("agr_storage_tank_control$comments$" + row05a[1].ToString(), "Bemærkning", false, false, row05a[6].ToString(), 4000);
                    ((Teltevik.entities.request.Comment)TankControlElements[5]).Create("note$Beholder nr. " + row01[1] + " - Kontrol", "Notesblok", false, false, "");
                    // Control elements get an empty subtitle, unlike alarms, whose subtitle shows
                    // the chosen initiative.
                    controlElements[row05] = new DataElement();
                    ((Teltevik.entities.request.DataElement)controlElements[row05]).Create("t0251r" + GetRowNo(row05) + " " + row01[0].ToString(),
                        "Kontrol - Kontroldato: " + GetDate(row05a[2].ToString()), "", TankControlElements, row05 + 1);

                }

                //Tank Log element (t06)
                DataTable logTable = StripDataTable(inspectionDataSet.Tables["Storag2_Log"], row01[0].ToString());
                // Seven items: a contents text, four yes/no selects, a comment text and a note.
                DataItem[] TankLogElements = new DataItem[] { new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(),
                new Teltevik.entities.request.SingleSelect(),new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Comment()};
                // Only the first log row for this tank is read.
                if (logTable.Rows.Count > 0)
                {
                    // Column 1 is the log record id used as the key suffix; columns 2 to 7 fill
                    // the items in order.
                    object[] log06 = logTable.Rows[0].ItemArray;
                    ((Teltevik.entities.request.Text)TankLogElements[0]).Create("agr_storage_tank_log$container_contents$" + log06[1].ToString(), "Hvad opbevares i beholderen", false, false, log06[2].ToString(), 4000);
                    ((Teltevik.entities.request.SingleSelect)TankLogElements[1]).Create("agr_storage_tank_log$log_ok$" + log06[1].ToString(), "Logbog ført min. 1/mdr", false, CreateAnswerKeyValuePairList(), log06[3].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankLogElements[2]).Create("agr_storage_tank_log$form_ok$" + log06[1].ToString(), "Skema 1 og 2 udfyldt korrekt", false, CreateAnswerKeyValuePairList(), log06[4].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankLogElements[3]).Create("agr_storage_tank_log$floating_layer_1$" + log06[1].ToString(), "Flydelag 1 uge efter sidste aktivitet", false, CreateAnswerKeyValuePairList(), log06[5].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankLogElements[4]).Create("agr_storage_tank_log$floating_layer_2$" + log06[1].ToString(), "Flydelag 2 uger efter tømning", false, CreateAnswerKeyValuePairList(), log06[6].ToString());
                    ((Teltevik.entities.request.Text)TankLogElements[5]).Create("agr_storage_tank_log$comments$" + log06[1].ToString(), "Bemærkning", false, false, log06[7].ToString(), 4000);
                    ((Teltevik.entities.request.Comment)TankLogElements[6]).Create("note$Beholder nr. " + row01[1] + " - Logbog", "Notesblok", false, false, "");
                }
                else
                {
                    // No log record, so the Logbog section stays empty.
                    TankLogElements = new DataItem[] {};
                }

                //Tank Pumping element (t07)
                DataTable pumpTable = StripDataTable(inspectionDataSet.Tables["Storag2_Pump"], row01[0].ToString());
                // Six selects, a comment text and a note; the first select uses the open/closed
                // choices built below instead of the shared answer list.
                DataItem[] TankPumpElements = new DataItem[] { new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(),
                new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(),
                new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.SingleSelect(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Comment()};
                // Only the first pump row for this tank is read.
                if (pumpTable.Rows.Count > 0)
                {
                    // The open/closed choices are built only when a pump record exists, since
                    // nothing else uses them.
                    KeyValuePair[] pump07 = new KeyValuePair[] {new KeyValuePair(),new KeyValuePair()};
                    pump07[0].Create("o", "Åben", 1);
                    pump07[1].Create("c", "Lukket", 2);
                    // Column 2 is the pump technique, matched against the o/c keys; columns 3 to 7
                    // feed the yes/no selects and column 8 the comment.
                    object[] row07 = pumpTable.Rows[0].ItemArray;
                    ((Teltevik.entities.request.SingleSelect)TankPumpElements[0]).Create("agr_storage_tank_pump$pump_technique$" + row07[1].ToString(), "Pumpeteknik", false, pump07, row07[2].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankPumpElements[1]).Create("agr_storage_tank_pump$pump_tube_above_container$" + row07[1].ToString(), "Pumperør over beholder", false, CreateAnswerKeyValuePairList(), row07[3].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankPumpElements[2]).Create("agr_storage_tank_pump$pump_tube_stop_valve$" + row07[1].ToString(), "Pumperør m. afspærringsventil el. lignende", false, CreateAnswerKeyValuePairList(), row07[4].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankPumpElements[3]).Create("agr_storage_tank_pump$flush_timer$" + row07[1].ToString(), "Pumpe til tømning har timer el. lignende", false, CreateAnswerKeyValuePairList(), row07[5].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankPumpElements[4]).Create("agr_storage_tank_pump$power_switch$" + row07[1].ToString(), "Pumpe har afbryder", false, CreateAnswerKeyValuePairList(), row07[6].ToString());
                    ((Teltevik.entities.request.SingleSelect)TankPumpElements[5]).Create("agr_storage_tank_pump$power_switch_locked$" + row07[1].ToString(), "Afbryderen er aflåst", false, CreateAnswerKeyValuePairList(), row07[7].ToString());
                    ((Teltevik.entities.request.Text)TankPumpElements[6]).Create("agr_storage_tank_pump$comments$" + row07[1].ToString(), "Bemærkning", false, false, row07[8].ToString(), 4000);
                    ((Teltevik.entities.request.Comment)TankPumpElements[7]).Create("note$Beholder nr. " + row01[1] + " - Pumpeteknik", "Notesblok", false, false, "");
                }
                else
                {
                    // No pump record, so the Pumpeteknik section stays empty.
                    TankPumpElements = new DataItem[] {};
                }

                //Tank Drainage element (t08)
                DataTable drainageTable = StripDataTable(inspectionDataSet.Tables["Storag2_Drainage"], row01[0].ToString());
                // Four text fields and one select describe outlet and inlet, followed by a note.
                DataItem[] TankDrainElements = new DataItem[] { new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.SingleSelect(),
                new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Comment()};
                // Only the first drainage row for this tank is read.
                if (drainageTable.Rows.Count > 0)
                {
                    // Column 1 is the drainage record id; columns 2 to 6 fill the texts and the
                    // damper select in order.
                    object[] row08 = drainageTable.Rows[0].ItemArray;
                    ((Teltevik.entities.request.Text)TankDrainElements[0]).Create("agr_storage_tank_drainage$outlet_to$" + row08[1].ToString(), "Afløb til", false, false, row08[2].ToString(), 4000);
                    ((Teltevik.entities.request.Text)TankDrainElements[1]).Create("agr_storage_tank_drainage$inlet_from$" + row08[1].ToString(), "Tilløb fra", false, false, row08[3].ToString(), 4000);
                    ((Teltevik.entities.request.SingleSelect)TankDrainElements[2]).Create("agr_storage_tank_drainage$damper$" + row08[1].ToString(), "Spjæld mellem fortank og gyllebeholder", false, CreateAnswerKeyValuePairList(), row08[4].ToString());
                    ((Teltevik.entities.request.Text)TankDrainElements[3]).Create("agr_storage_tank_drainage$outlet_lay_out$" + row08[1].ToString(), "Indretning af afløb", false, false, row08[5].ToString(), 4000);
                    ((Teltevik.entities.request.Text)TankDrainElements[4]).Create("agr_storage_tank_drainage$comments$" + row08[1].ToString(), "Bemærkning", false, false, row08[6].ToString(), 4000);
                    ((Teltevik.entities.request.Comment)TankDrainElements[5]).Create("note$Beholder nr. " + row01[1] + " - Afløbsteknik", "Notesblok", false, false, "");
                }
                else
                {
                    // No drainage record, so the Afløbsteknik section stays empty.
                    TankDrainElements = new DataItem[] {};
                }

                //Tank child elements (t01-r00n)
                Element[] tankChildElements = new Element[] { new DataElement(), new DataElement(), new DataElement(), new GroupElement(),
                new GroupElement(), new DataElement(), new DataElement(), new DataElement()};
                
                ((Teltevik.entities.request.DataElement)tankChildElements[0]).Create("t011r" + GetRowNo(row) + " " + row01[0].ToString(), row01[2].ToString() + " - Basis", "", TankBasicElements, 1);
                ((Teltevik.entities.request.DataElement)tankChildElements[1]).Create("t012r" + GetRowNo(row) + " " + row01[0].ToString(), row01[2].ToString() + " - Generelt", "", TankGeneralElements, 2);
                ((Teltevik.entities.request.DataElement)tankChildElements[2]).Create("t013r" + GetRowNo(row) + " " + row01[0].ToString(), row01[2].ToString() + " - Risikoområde", "", TankRiskElements, 3);
                ((Teltevik.entities.request.GroupElement)tankChildElements[3]).Create("t014r" + GetRowNo(row) + " " + row01[0].ToString(), row01[2].ToString() + " - Alarmer/Barrierer", "", alarmElements, 4);
                ((Teltevik.entities.request.GroupElement)tankChildElements[4]).Create("t015r" + GetRowNo(row) + " " + row01[0].ToString(), row01[2].ToString() + " - Kontrol", "", controlElements, 5);
                ((Teltevik.entities.request.DataElement)tankChildElements[5]).Create("t016r" + GetRowNo(row) + " " + row01[0].ToString(), row01[2].ToString() + " - Logbog", "", TankLogElements, 6);
                ((Teltevik.entities.request.DataElement)tankChildElements[6]).Create("t017r" + GetRowNo(row) + " " + row01[0].ToString(), row01[2].ToString() + " - Pumpeteknik", "", TankPumpElements, 7);
                ((Teltevik.entities.request.DataElement)tankChildElements[7]).Create("t018r" + GetRowNo(row) + " " + row01[0].ToString(), row01[2].ToString() + " - Afløbsteknik", "", TankDrainElements, 8);

                // Every tank gets all eight sections in the fixed order 1 to 8, ids t011r to
                // t018r, even when a section is empty. Alarms and controls are nested groups; the
                // rest are data elements. The tank group's own order is row + 1, its title the
                // tank number and its subtitle the type.
                groupElement01[row] = new GroupElement();
                ((Teltevik.entities.request.GroupElement)groupElement01[row]).Create("t01r" + GetRowNo(row) + " " + row01[0].ToString(), "Beholder nr. " + row01[1].ToString(), "Type: " + row01[2].ToString(), tankChildElements, row + 1);
                
            }
            // The tanks group is added only when Storag2 has rows. With no tanks there is no t01
            // entry, and a control group, if present, lands in slot 0 with order 1.
            if (rowCount > 0)
            {
                // The group's order is childElementNo + 1, so here it is always 1.
                childElements[childElementNo] = new GroupElement();
                ((Teltevik.entities.request.GroupElement)childElements[childElementNo]).Create("t01", "Beholdere", "Basis, Generelt, Risikoområde, Alarmer/Barrierer, Kontrol, Logbog, Pumpeteknik, Afløbsteknik", groupElement01, childElementNo + 1);
                // Advances to the next free slot for the control group.
                childElementNo++;
            }

            //Control points group (t02)
            DataTable controlTable1 = inspectionDataSet.Tables["Stocon_Control"];
            // Control points are added only when Stocon_Control has rows. geolocationEnabled is
            // used nowhere else in this method than in the call to CreateElementList_Control.
            if (controlTable1.Rows.Count > 0)
            {
                // The control rows are turned into elements by CreateElementList_Control; this
                // method only wraps them in the t02 group.
                Element[] controlPointContainer1Elements = CreateElementList_Control(controlTable1, geolocationEnabled);
                // Goes into slot 0 or 1 depending on whether a tanks group was added, and its
                // order follows that slot.
                childElements[childElementNo] = new GroupElement();
                ((Teltevik.entities.request.GroupElement)childElements[childElementNo]).Create("t02", "Beholdere - Kontrolpunkter", "", controlPointContainer1Elements, childElementNo + 1);
                // After this childElementNo is 0, 1 or 2, the exact number of groups built.
                childElementNo++;
            }

            // Copies only the used slots into an array of exact length. With tanks and controls
            // both present the result has two entries; with neither it is empty.
            Element[] returnElements = new Element[childElementNo];
            // A plain copy by index keeps the original order: tanks first, then control points.
            for (int elementNo = 0; elementNo < childElementNo; elementNo++)
            {
                returnElements[elementNo] = childElements[elementNo];
            }

            // Callers receive only non-null entries; the unused scratch slot is dropped.
            return returnElements;
        }
        /// <summary>
        /// Builds the agreement section: one data element per Manure1 row, whose three amounts may
        /// be unlocked per row, followed by a control-point group that is added without checking
        /// for rows.
        /// </summary>
        private Element[] CreateElementList_Manure(ref DataSet inspectionDataSet, bool geolocationEnabled)
        {
            // Scratch space for the agreements group and the control group; childElementNo tracks
            // how many are filled.
            Element[] childElements = new Element[2];
            int childElementNo = 0;

            //Agreements group (t01)
            DataTable agreementTable = inspectionDataSet.Tables["Manure1"];
            // Each row is one agreement, shown as a flat data element rather than a group with
            // sections.
            int rowCount = agreementTable.Rows.Count;
            // Runtime type DataElement[], so only DataElement instances can be stored, matching
            // the assignment in the loop.
            Element[] groupElement01 = new DataElement[rowCount];
            for (int row01 = 0; row01 < rowCount; row01++)
            {
                // Column 0 is the agreement key used in field keys and ids, and column 1 is a flag
                // string read character by character below. Columns 2 to 4 are the type, partner
                // and address shown through doNotUpdate fields.
                object[] row01a = agreementTable.Rows[row01].ItemArray;
                

                //Agreement element (t01r00n)
                DataItem[] AgreementElements = new DataItem[] { new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(), new Teltevik.entities.request.Text(),
                new Teltevik.entities.request.Number(), new Teltevik.entities.request.Number(),
                new Teltevik.entities.request.Number(), new Teltevik.entities.request.Comment()};
                ((Teltevik.entities.request.Text)AgreementElements[0]).Create("doNotUpdate", "Aftaletype", true, false, row01a[2].ToString(), 40);
                ((Teltevik.entities.request.Text)AgreementElements[1]).Create("doNotUpdate", "Aftalepartner", true, false, row01a[3].ToString(), 50);
                ((Teltevik.entities.request.Text)AgreementElements[2]).Create("doNotUpdate", "Adresse", true, false, row01a[4].ToString(), 60);
                ((Teltevik.entities.request.Number)AgreementElements[3]).Create("agr_arrangement$solid_manure$" + row01a[0].ToString(), "Fast gødn. pr. år", true, false, "1000000", "0", row01a[5].ToString(), 2, row01a[6].ToString());
                ((Teltevik.entities.request.Number)AgreementElements[4]).Create("agr_arrangement$liquid_manure$" + row01a[0].ToString(), "Flyd. gødn. pr. år", true, false, "1000000", "0", row01a[7].ToString(), 2, row01a[8].ToString());
                ((Teltevik.entities.request.Number)AgreementElements[5]).Create("agr_arrangement$animal_units$" + row01a[0].ToString(), "Dyreenheder", true, false, "1000000", "0", row01a[9].ToString(), 0, row01a[10].ToString());
                ((Teltevik.entities.request.Comment)AgreementElements[6]).Create("note$Gældende aftaler - Aftaletyper", "Notesblok", false, false, "");

                // The first three characters of column 1 decide, in order, whether solid manure,
                // liquid manure and animal units become editable. The Number fields are created
                // with their third argument true, and only these checks set ReadOnly to false.
                // With "101", solid manure and animal units are editable and liquid manure is not.
                if (row01a[1].ToString().Substring(0, 1).Equals("1"))
                {
                    ((Teltevik.entities.request.Number)AgreementElements[3]).ReadOnly = false;
                }
                // Second flag character, for the liquid manure amount; a flag string shorter than
                // two characters makes this Substring throw ArgumentOutOfRangeException.
                if (row01a[1].ToString().Substring(1, 1).Equals("1"))
                {
                    ((Teltevik.entities.request.Number)AgreementElements[4]).ReadOnly = false;
                }
                // Third flag character, for animal units; this Substring needs the string to have
                // at least three characters, otherwise it throws ArgumentOutOfRangeException.
                if (row01a[1].ToString().Substring(2, 1).Equals("1"))
                {
                    ((Teltevik.entities.request.Number)AgreementElements[5]).ReadOnly = false;
                }


                //Agreement element group (t01rxxx)
                groupElement01[row01] = new DataElement();
                ((Teltevik.entities.request.DataElement)groupElement01[row01]).Create("t01r" + GetRowNo(row01) + " " + row01a[0].ToString(),
                    "Aftaletype: " + row01a[2].ToString(), "", AgreementElements, row01 + 1);
            }
            // Like the tanks group, the agreements group exists only when Manure1 has rows;
            // otherwise the control group takes slot 0.
            if (rowCount > 0)
            {
                // The group is always the first entry when present, so its order is 1.
                childElements[childElementNo] = new GroupElement();
                ((Teltevik.entities.request.GroupElement)childElements[childElementNo]).Create("t01", "Gældende aftaler - Aftaletyper", "Aftaletype, aftalepartner, adresse, fast gødn. pr. år, flyd. gødn. pr. år, dyreenheder", groupElement01, childElementNo + 1);
                // Moves on to the slot for the control group.
                childElementNo++;
            }

            //Control group (t02-00x)
            DataTable controlTable1 = inspectionDataSet.Tables["Manure_Control"];
            // Unlike the tank method there is no row check here, so the t02 group is always added
            // with whatever CreateElementList_Control returns, even for an empty table.
            Element[] controlPointContainer1Elements = CreateElementList_Control(controlTable1, geolocationEnabled);
            // Fills slot 0 or 1 depending on whether agreements exist; its order is childElementNo
            // + 1.
            childElements[childElementNo] = new GroupElement();
            ((Teltevik.entities.request.GroupElement)childElements[childElementNo]).Create("t02", "Gældende aftaler - Kontrolpunkter", "", controlPointContainer1Elements, childElementNo + 1);
            // childElementNo is now 1 or 2 and is never 0 here.
            childElementNo++;
            // Copies the used slots into an exact-length array: one entry when there are no
            // agreements, two otherwise.
            Element[] returnElements = new Element[childElementNo];
            for (int elementNo = 0; elementNo < childElementNo; elementNo++)
            {
                // Index-for-index copy, so agreements stay before control points.
                returnElements[elementNo] = childElements[elementNo];
            }

            // Callers get only the groups built, without the scratch array's unused slot.
            return returnElements;
        }
    }
}
