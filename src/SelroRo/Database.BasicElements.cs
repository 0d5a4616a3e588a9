/*
 * Turns the rows of an inspection DataSet into the "Basisoplysninger" elements t01 to t10 that
 * CreateElementList_Basic returns. Each section reads its own table, usually only row 0. It fills
 * a fixed layout of typed DataItems from those columns and wraps them in a DataElement. The
 * sections t03, t09 and t10 instead make one child DataElement per row and put them under a
 * GroupElement. Sections run in a fixed order and append to a shared slot counter, so empty
 * sections leave no gaps. The filled slots are then copied into an array of exact length.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using SelroRo;
using Teltevik;
using Teltevik.entities;
using Teltevik.entities.request;

namespace SelroRo
{
	public partial class Database
	{
        /// <summary>
        /// Reads the tables Basic1 to Basic10, plus Basic9_ViolationCode_List and
        /// Basic9_LegislationId_List when Basic9 has rows. Each table it reads must exist, because
        /// the DataTableCollection indexer returns null for an unknown name and the following .Rows
        /// access then throws. siteSysType picks the t02 layout, and locEditEnabled decides whether
        /// identity fields can be edited.
        /// </summary>
        private Element[] CreateElementList_Basic(ref DataSet inspectionDataSet, String siteSysType, Boolean locEditEnabled)
        {
            // Ten slots, one for each section t01 to t10. Each section adds at most one top-level
            // element, so elementNo can never pass 10.
            Element[] return_elementList = new Element[10] { null, null, null, null, null, null, null, null, null, null };
            // elementNo is both the next free slot and, plus one, the position passed to Create.
            // If Basic1 is empty, for example, t02 lands in slot 0 with position 1, so positions
            // stay contiguous.
            int elementNo = 0;
            // The flag is passed as the third Create argument to the location and company identity
            // fields: name, address, postal code, establishment date, CVR and P-nr. It is the
            // inverse of locEditEnabled, so it is false only when editing is enabled.
            Boolean doNotUpdateLoc = true;
            if (locEditEnabled) doNotUpdateLoc = false;

            //element t01 Basisoplysninger - Lokalitet
            if (inspectionDataSet.Tables["Basic1"].Rows.Count > 0)
            {
                // Column 0 is the row key, appended after "table$column$" in the id of each keyed
                // item. Columns 1 to 4 hold name, address, postal code and city.
                Object[] tt = inspectionDataSet.Tables["Basic1"].Rows[0].ItemArray;

                // Every element built here ends with a Comment whose id is "note$" plus the
                // element title and whose value is empty. The city item uses the id "doNotUpdate"
                // and a fixed true third argument, so locEditEnabled does not affect it.
                DataItem[] d01 = new DataItem[5] { 
				    new Text(), 
				    new Text(), 
				    new Number(), 
				    new Text(), 
				    new Comment()
				};
                ((Text)d01[0]).Create("site$site_name$" + tt[0].ToString(), "Navn", doNotUpdateLoc, false, tt[1].ToString(), 50);
                ((Text)d01[1]).Create("site$site_address$" + tt[0].ToString(), "Adresse", doNotUpdateLoc, false, tt[2].ToString(), 60);
                ((Number)d01[2]).Create("site$postal_codes_id$" + tt[0].ToString(), "Postnr.", doNotUpdateLoc, false, "9999", "1000", tt[3].ToString(), 0, "");
                ((Text)d01[3]).Create("doNotUpdate", "By", true, false, tt[4].ToString(), 30);
                ((Comment)d01[4]).Create("note$Basisoplysninger - Lokalitet", "Notesblok", false, false, "");
                // The slot gets a new DataElement before Create is called on it through a cast,
                // and the element takes its position as elementNo + 1.
                return_elementList[elementNo] = new DataElement();
                ((DataElement)return_elementList[elementNo]).Create("t01", "Basisoplysninger - Lokalitet", "Navn, adresse, postnr, by", d01, elementNo + 1);
                // Advances only when an element was actually added, so a later section takes this
                // slot if this one is skipped.
                elementNo++;
            }

            //element t02 Basisoplysninger - Virksomhedsoplysninger / Basisoplysninger - Landbrugsoplysninger
            if (siteSysType == "virk")
            {
                // The item array is built before the row check. If Basic2 is empty it is dropped
                // and no t02 element is added.
                DataItem[] d02 = new DataItem[11] { 
				    new Date(), 
				    new Text(), 
				    new Text(), 
				    new Text(), 
				    new Date(), 
				    new Date(), 
				    new Text(), 
				    new Text(), 
				    new Text(), 
				    new Date(), 
				    new Comment()
				};
                // Only row 0 is read, so extra Basic2 rows are ignored.
                if (inspectionDataSet.Tables["Basic2"].Rows.Count > 0)
                {
                    // Columns used: 1 is the establishment date, 2 to 4 are activity, marking and
                    // category, 5 and 6 are permit dates, 7 and 8 are CVR and P-nr, and 9 and 10
                    // are environmental management and its date. Every Date item in this method
                    // gets the same two strings, 3000-01-01 and 1800-01-01.
                    Object[] tt = inspectionDataSet.Tables["Basic2"].Rows[0].ItemArray;
                    ((Date)d02[0]).Create("ind_industry$establish_date$" + tt[0].ToString(), "Etableringsdato", doNotUpdateLoc, false, "3000-01-01", "1800-01-01", tt[1].ToString());
                    ((Text)d02[1]).Create("doNotUpdate", "Hovedaktivitet", true, false, tt[2].ToString(), 50);
                    ((Text)d02[2]).Create("doNotUpdate", "Mærkning", true, false, tt[3].ToString(), 20);
                    ((Text)d02[3]).Create("doNotUpdate", "Kategori", true, false, tt[4].ToString(), 5);
                    ((Date)d02[4]).Create("doNotUpdate", "Godkendelsesdato §33", true, false, "3000-01-01", "1800-01-01", tt[5].ToString());
                    ((Date)d02[5]).Create("doNotUpdate", "Spildevandstilladelse", true, false, "3000-01-01", "1800-01-01", tt[6].ToString());
                    ((Text)d02[6]).Create("ind_industry$central_company_no$" + tt[0].ToString(), "CVR nr.", doNotUpdateLoc, false, tt[7].ToString(), 10);
                    ((Text)d02[7]).Create("ind_industry$company_no$" + tt[0].ToString(), "P-nr.", doNotUpdateLoc, false, tt[8].ToString(), 10);
                    ((Text)d02[8]).Create("doNotUpdate", "Miljøledelse", true, false, tt[9].ToString(), 40);
                    ((Date)d02[9]).Create("doNotUpdate", "Dato (miljøledelse)", true, false, "3000-01-01", "1800-01-01", tt[10].ToString());
                    ((Comment)d02[10]).Create("note$Basisoplysninger - Virksomhedsoplysninger", "Notesblok", false, false, "");
                    // The "virk" layout is stored as t02, the same id the agriculture layout uses,
                    // so only one of the two ever appears.
                    return_elementList[elementNo] = new DataElement();
                    ((DataElement)return_elementList[elementNo]).Create("t02", "Basisoplysninger - Virksomhedsoplysninger", "Etableringsdato, hovedaktivitet, mærkning, kategori, CVR nr, P-nr, miljøledelse mm.", d02, elementNo + 1);
                    elementNo++;
                }
            }
            else
            { //Agri
                // Every siteSysType other than exactly "virk" takes this branch, including null
                // and other casing. The options below feed the spray-certificate select.
                KeyValuePair[] kvp02 = new KeyValuePair[4] {
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair(),
                    new KeyValuePair()
                };
                // Code "1", shown at order 1.
                kvp02[0].Create("1", "Sprøjtecertificat", 1);
                // Code "2", shown at order 2.
                kvp02[1].Create("2", "Sprøjtebevis", 2);
                // Code "3", shown at order 3.
                kvp02[2].Create("3", "Sprøjter ikke selv", 3);
                // Code "0" is given order 4, so "Ikke oplyst" comes last even though its code is
                // the lowest.
                kvp02[3].Create("0", "Ikke oplyst", 4);
                // Also 11 items, but laid out differently from "virk". The two permit dates,
                // columns 5 and 6, are dropped, and the CHR number (column 11) and the
                // spray-certificate select (column 12) are added.
                DataItem[] d02 = new DataItem[11] { 
                    new Date(), 
                    new Text(), 
                    new Text(), 
                    new Text(), 
                    new Text(), 
                    new Text(), 
                    new Text(), 
                    new Text(), 
                    new Date(), 
                    new SingleSelect(), 
                    new Comment()
                };
                // As in the "virk" branch, an empty Basic2 means no t02 element.
                if (inspectionDataSet.Tables["Basic2"].Rows.Count > 0)
                {
                    // The CHR number and spray-certificate items pass a fixed false third argument
                    // rather than doNotUpdateLoc, so locEditEnabled does not change them.
                    Object[] tt = inspectionDataSet.Tables["Basic2"].Rows[0].ItemArray;
                    ((Date)d02[0]).Create("ind_industry$establish_date$" + tt[0].ToString(), "Etableringsdato", doNotUpdateLoc, false, "3000-01-01", "1800-01-01", tt[1].ToString());
                    ((Text)d02[1]).Create("doNotUpdate", "Hovedaktivitet", true, false, tt[2].ToString(), 50);
                    ((Text)d02[2]).Create("doNotUpdate", "Mærkning", true, false, tt[3].ToString(), 20);
                    ((Text)d02[3]).Create("doNotUpdate", "Kategori", true, false, tt[4].ToString(), 5);
                    ((Text)d02[4]).Create("ind_industry$central_company_no$" + tt[0].ToString(), "CVR nr.", doNotUpdateLoc, false, tt[7].ToString(), 10);
                    ((Text)d02[5]).Create("ind_industry$company_no$" + tt[0].ToString(), "P-nr.", doNotUpdateLoc, false, tt[8].ToString(), 10);
                    ((Text)d02[6]).Create("ind_industry$chr_number$" + tt[0].ToString(), "CHR nr.", false, false, tt[11].ToString(), 6);
                    ((Text)d02[7]).Create("doNotUpdate", "Miljøledelse", true, false, tt[9].ToString(), 40);
                    ((Date)d02[8]).Create("doNotUpdate", "Dato (miljøledelse)", true, false, "3000-01-01", "1800-01-01", tt[10].ToString());
                    ((SingleSelect)d02[9]).Create("ind_industry$spray_certificate$" + tt[0].ToString(), "Sprøjtning", false, kvp02, tt[12].ToString());
                    ((Comment)d02[10]).Create("note$Basisoplysninger - Landbrugsoplysninger", "Notesblok", false, false, "");
                    // The t02 id and position are taken from the same counter as the "virk"
                    // branch.
                    return_elementList[elementNo] = new DataElement();
                    ((DataElement)return_elementList[elementNo]).Create("t02", "Basisoplysninger - Landbrugsoplysninger", "Etableringsdato, hovedaktivitet, mærkning, kategori, CVR nr, P-nr, CHR nr, miljøledelse, sprøjtning", d02, elementNo + 1);
                    // Shared increment for this branch.
                    elementNo++;
                }
            }

            //Element t03 Basisoplysninger - Bi-aktiviterer
            DataTable dt03 = inspectionDataSet.Tables["Basic3"];
            // Each Basic3 row becomes its own child element, and zero rows means no t03 at all.
            int noOfBiActivities = dt03.Rows.Count;
            // Guards the group so that an empty GroupElement is never created.
            if (noOfBiActivities > 0)
            {
                // Child positions i + 1 count within the group, not among the top-level elements.
                Element[] e03 = new DataElement[noOfBiActivities];

                // Rows are handled in table order, so the child order follows the query order.
                for (int i = 0; i < noOfBiActivities; i++)
                {
                    // Column 0 is the row key, used only in the child id. Columns 1 to 4 are type,
                    // name, marking and category, all shown as "doNotUpdate" items.
                    Object[] dr03 = dt03.Rows[i].ItemArray;
                    // Five items per child: four read-only texts and the notepad Comment.
                    DataItem[] d03r = new DataItem[5] { 
					    new Text(), 
					    new Text(), 
					    new Text(), 
					    new Text(), 
						new Comment()					
					};
                    ((Text)d03r[0]).Create("doNotUpdate", "Type", true, false, dr03[1].ToString(), 6);
                    ((Text)d03r[1]).Create("doNotUpdate", "Navn", true, false, dr03[2].ToString(), 50);
                    ((Text)d03r[2]).Create("doNotUpdate", "Mærkning", true, false, dr03[3].ToString(), 20);
                    ((Text)d03r[3]).Create("doNotUpdate", "Kategori", true, false, dr03[4].ToString(), 5);
                    ((Comment)d03r[4]).Create("note$Basisoplysninger - Bi-aktiviterer", "Notesblok", false, false, "");

                    // The child id is "t01r" plus GetRowNo(i), a space and the row key, and its
                    // title is "Type: " plus column 1. The t09 and t10 children use the same
                    // "t01r" prefix.
                    e03[i] = new DataElement();
                    ((DataElement)e03[i]).Create("t01r" + GetRowNo(i) + " " + dr03[0].ToString(), "Type: " + dr03[1].ToString(), "", d03r, i+1);
                }
                // The group takes the next top-level slot and holds all the children built above.
                return_elementList[elementNo] = new GroupElement();
                ((GroupElement)return_elementList[elementNo]).Create("t03", "Basisoplysninger - Bi-aktiviterer", "Type, navn, mærkning på bi-aktiviterer, kategori", e03, elementNo + 1);
                // Counts the group as one element, however many rows it holds.
                elementNo++;
            }

            //Element t04 Basisoplysninger - Produktionsforhold
            DataItem[] d04 = new DataItem[7] { 
				new Number(), 
				new Number(), 
				new Comment(), 
				new Text(), 
				new Text(), 
				new Text(),
				new Comment()
			};
            // In Basic4, columns 2 and 4 are passed as the last Number argument, so that text
            // comes from the data rather than a literal. Every keyed item here passes false as the
            // third argument, whatever locEditEnabled is.
            if (inspectionDataSet.Tables["Basic4"].Rows.Count > 0)
            {
                // Columns 1, 3 and 5 to 8 give area, employee count, process description and the
                // three operating-time texts. Each is keyed to ind_descr_product with column 0.
                Object[] tt = inspectionDataSet.Tables["Basic4"].Rows[0].ItemArray;
                ((Number)d04[0]).Create("ind_descr_product$product_area$" + tt[0].ToString(), "Produktionsareal", false, false, "1000000", "0", tt[1].ToString(), 0, tt[2].ToString());
                ((Number)d04[1]).Create("ind_descr_product$employee_prod$" + tt[0].ToString(), "Antal ansatte", false, false, "1000000", "0", tt[3].ToString(), 0, tt[4].ToString());
                ((Comment)d04[2]).Create("ind_descr_product$descr_process$" + tt[0].ToString(), "Beskrivelse", false, false, tt[5].ToString());
                ((Text)d04[3]).Create("ind_descr_product$operating_time$" + tt[0].ToString(), "Driftstider hverdage", false, false, tt[6].ToString(), 12);
                ((Text)d04[4]).Create("ind_descr_product$operating_time_sat$" + tt[0].ToString(), "Driftstider lørdage", false, false, tt[7].ToString(), 12);
                ((Text)d04[5]).Create("ind_descr_product$operating_time_sun$" + tt[0].ToString(), "Driftstider søn-og helligdage", false, false, tt[8].ToString(), 12);
                ((Comment)d04[6]).Create("note$Basisoplysninger - Produktionsforhold", "Notesblok", false, false, "");
                // Stored as t04 at the next free slot.
                return_elementList[elementNo] = new DataElement();
                ((DataElement)return_elementList[elementNo]).Create("t04", "Basisoplysninger - Produktionsforhold", "Produktionsareal, antal ansatte, arbejdsområde/procesbeskrivelse, driftstider", d04, elementNo + 1);
                // Shared increment for t04.
                elementNo++;
            }

            //Element t05 Basisoplysninger - Miljørisikovurderingen
            DataItem[] d05 = new DataItem[13] { 
				new Date(), 
				new Text(), 
				new Number(), 
				new Number(), 
				new Number(), 
				new Number(), 
				new Number(), 
				new Number(), 
				new Number(), 
				new Number(), 
				new Number(), 
				new Text(),
				new Comment()
			};
            // Basic5 has ten read-only values and one keyed remark, the only item here that names
            // ind_env_assesment.
            if (inspectionDataSet.Tables["Basic5"].Rows.Count > 0)
            {
                // The three weighted values (columns 6, 10 and 11) pass 2 as the second-to-last
                // Number argument where the other scores pass 0. The inspection frequency is the
                // only one with the text "år" as its last argument.
                Object[] tt = inspectionDataSet.Tables["Basic5"].Rows[0].ItemArray;
                ((Date)d05[0]).Create("doNotUpdate", "Dato for vurdering", true, false, "3000-01-01", "1800-01-01", tt[1].ToString());
                ((Text)d05[1]).Create("doNotUpdate", "Kategori", true, false, tt[2].ToString(), 30);
                ((Number)d05[2]).Create("doNotUpdate", "Tilsynsfrekvens", true, false, "100", "0", tt[3].ToString(), 0, "år");
                ((Number)d05[3]).Create("doNotUpdate", "A. Miljøledelse", true, false, "100", "0", tt[4].ToString(), 0, "");
                ((Number)d05[4]).Create("doNotUpdate", "B. Regelefterlevelse", true, false, "100", "0", tt[5].ToString(), 0, "");
                ((Number)d05[5]).Create("doNotUpdate", "Vægtet sandsynlighed", true, false, "100", "0", tt[6].ToString(), 2, "");
                ((Number)d05[6]).Create("doNotUpdate", "C. Håndtering og opbevaring", true, false, "100", "0", tt[7].ToString(), 0, "");
                ((Number)d05[7]).Create("doNotUpdate", "D. Emissioner", true, false, "100", "0", tt[8].ToString(), 0, "");
                ((Number)d05[8]).Create("doNotUpdate", "E. Sårbarhed", true, false, "100", "0", tt[9].ToString(), 0, "");
                ((Number)d05[9]).Create("doNotUpdate", "Vægtet konsekvens", true, false, "100", "0", tt[10].ToString(), 2, "");
                ((Number)d05[10]).Create("doNotUpdate", "Vægtet score", true, false, "100", "0", tt[11].ToString(), 2, "");
                ((Text)d05[11]).Create("ind_env_assesment$comments$" + tt[0].ToString(), "Bemærkning", false, false, tt[12].ToString(), 5000);
                ((Comment)d05[12]).Create("note$Basisoplysninger - Miljørisikovurderingen", "Notesblok", false, false, "");
                // Stored as t05 at the next free slot.
                return_elementList[elementNo] = new DataElement();
                ((DataElement)return_elementList[elementNo]).Create("t05", "Basisoplysninger - Miljørisikovurderingen", "Dato for vurdering, kategori, vægtet score, bemærkning mm.", d05, elementNo + 1);
                // Shared increment for t05.
                elementNo++;
            }

            //Element t06 Basisoplysninger - Kontaktoplysninger
            DataItem[] d06 = new DataItem[6] { 
				new Text(), 
				new Text(), 
				new Text(), 
				new Text(), 
				new Text(),
				new Comment()
			};
            // Every contact field in Basic6 is keyed to ind_industry with column 0 and passes
            // false, so each can be updated whatever locEditEnabled is.
            if (inspectionDataSet.Tables["Basic6"].Rows.Count > 0)
            {
                // Columns 1 to 5 are phone, mobile, fax, e-mail and homepage, with length limits
                // of 12, 12, 12, 60 and 120.
                Object[] tt = inspectionDataSet.Tables["Basic6"].Rows[0].ItemArray;
                ((Text)d06[0]).Create("ind_industry$telephone$" + tt[0].ToString(), "Tlf.nr.", false, false, tt[1].ToString(), 12);
                ((Text)d06[1]).Create("ind_industry$mobile_phone$" + tt[0].ToString(), "Mobil", false, false, tt[2].ToString(), 12);
                ((Text)d06[2]).Create("ind_industry$fax$" + tt[0].ToString(), "Fax", false, false, tt[3].ToString(), 12);
                ((Text)d06[3]).Create("ind_industry$email$" + tt[0].ToString(), "e-mail", false, false, tt[4].ToString(), 60);
                ((Text)d06[4]).Create("ind_industry$homepage$" + tt[0].ToString(), "Hjemmeside", false, false, tt[5].ToString(), 120);
                ((Comment)d06[5]).Create("note$Basisoplysninger - Kontaktoplysninger", "Notesblok", false, false, "");
                // Stored as t06 at the next free slot.
                return_elementList[elementNo] = new DataElement();
                ((DataElement)return_elementList[elementNo]).Create("t06", "Basisoplysninger - Kontaktoplysninger", "Telefon, mobil, fax, e-mail, hjemmeside", d06, elementNo + 1);
                // Shared increment for t06.
                elementNo++;
            }

            //Element t07 Basisoplysninger - Betaler adresse
            DataItem[] d07 = new DataItem[7] { 
				new Text(), 
				new Text(), 
				new Text(), 
				new Text(), 
				new Text(), 
				new Text(),
				new Comment()
			};
            // Every item in Basic7 uses the id "doNotUpdate", so column 0 is not read.
            if (inspectionDataSet.Tables["Basic7"].Rows.Count > 0)
            {
                // Columns 1 to 6 are payer, name, address, postal code and city, attention, and
                // CVR.
                Object[] tt = inspectionDataSet.Tables["Basic7"].Rows[0].ItemArray;
                ((Text)d07[0]).Create("doNotUpdate", "Betaler", true, false, tt[1].ToString(), 20);
                ((Text)d07[1]).Create("doNotUpdate", "Navn", true, false, tt[2].ToString(), 50);
                ((Text)d07[2]).Create("doNotUpdate", "Adresse", true, false, tt[3].ToString(), 60);
                ((Text)d07[3]).Create("doNotUpdate", "Postnr./by", true, false, tt[4].ToString(), 35);
                ((Text)d07[4]).Create("doNotUpdate", "Attention", true, false, tt[5].ToString(), 55);
                ((Text)d07[5]).Create("doNotUpdate", "CVR nr.", true, false, tt[6].ToString(), 10);
                ((Comment)d07[6]).Create("note$Basisoplysninger - Betaler adresse", "Notesblok", false, false, "");
                // Stored as t07 at the next free slot.
                return_elementList[elementNo] = new DataElement();
                ((DataElement)return_elementList[elementNo]).Create("t07", "Basisoplysninger - Betaler adresse", "Navn, adresse, postnr, by, attention, CVR nr", d07, elementNo + 1);
                // Shared increment for t07.
                elementNo++;
            }

            //Element t08 Basisoplysninger - Ejer
            DataItem[] d08 = new DataItem[4] { 
				new Text(), 
				new Text(), 
				new Text(),
				new Comment()
			};
            // Like t07, the owner section reads columns 1 to 3 only, all as "doNotUpdate" items.
            if (inspectionDataSet.Tables["Basic8"].Rows.Count > 0)
            {
                // Only row 0 of Basic8 is used.
                Object[] tt = inspectionDataSet.Tables["Basic8"].Rows[0].ItemArray;
                ((Text)d08[0]).Create("doNotUpdate", "Navn", true, false, tt[1].ToString(), 50);
                ((Text)d08[1]).Create("doNotUpdate", "Adresse", true, false, tt[2].ToString(), 60);
                ((Text)d08[2]).Create("doNotUpdate", "Postnr./by", true, false, tt[3].ToString(), 35);
                ((Comment)d08[3]).Create("note$Basisoplysninger - Ejer", "Notesblok", false, false, "");
                // Stored as t08 at the next free slot.
                return_elementList[elementNo] = new DataElement();
                ((DataElement)return_elementList[elementNo]).Create("t08", "Basisoplysninger - Ejer", "Navn, adresse, postnr, by", d08, elementNo + 1);
                // Shared increment for t08.
                elementNo++;
            }

            //Element t09 Basisoplysninger - Håndhævelser
            DataTable dt09 = inspectionDataSet.Tables["Basic9"];
            // The two code lists are read only when Basic9 has rows, so they need to exist only in
            // that case.
            int noOfEnforcements = dt09.Rows.Count;
            if (noOfEnforcements > 0)
            {
				//Expand code list

				DataTable dt091 = inspectionDataSet.Tables["Basic9_ViolationCode_List"];
				// Each code-list row gives a pair: column 0 is the key, column 1 the text, and i +
				// 1 the order. An empty list gives a zero-length array.
				int noOfItems1 = dt091.Rows.Count;

				// Sized exactly to the list, and each slot is created before Create is called on
				// it.
				KeyValuePair[] kvpv = new KeyValuePair[noOfItems1];
				// The order follows the table's row order.
				for (int i = 0; i < noOfItems1; i++)
				{
					// Only columns 0 and 1 are read.
					Object[] dr091 = dt091.Rows[i].ItemArray;
					// The entry must exist before Create is called on it.
					kvpv[i] = new KeyValuePair();
					// Order is 1-based, so the first row gets 1.
					kvpv[i].Create(dr091[0].ToString(), dr091[1].ToString(), i + 1);
				}

				// The legislation list is built in the same way as the violation-code list.
				DataTable dt092 = inspectionDataSet.Tables["Basic9_LegislationId_List"];
				// Zero rows gives an empty kvpl.
				int noOfItems2 = dt092.Rows.Count;

				// Sized exactly to the legislation list.
				KeyValuePair[] kvpl = new KeyValuePair[noOfItems2];
				// Same 1-based ordering as above.
				for (int i = 0; i < noOfItems2; i++)
				{
					// Column 0 is the key and column 1 the text.
					Object[] dr092 = dt092.Rows[i].ItemArray;
					// Created before use.
					kvpl[i] = new KeyValuePair();
					// Order is i + 1.
					kvpl[i].Create(dr092[0].ToString(), dr092[1].ToString(), i + 1);
				}
				

                //Create elements
                Element[] e09 = new DataElement[noOfEnforcements];

                // One child element per enforcement row.
                for (int i = 0; i < noOfEnforcements; i++)
                {
                    // Columns used: 0 is the key, 1 the type, 2 the initials, 3 the date, 5 the
                    // environmental matter, 7 the legislation and 8 the remark. Columns 4 and 6
                    // are not read here.
                    Object[] dr09 = dt09.Rows[i].ItemArray;
                    // The date and remark items are keyed to ind_enforce with column 0 but still
                    // pass true as the third argument, like the "doNotUpdate" items.
                    DataItem[] d09r = new DataItem[7] { 
						new Text(),
						new Text(),
						new Date(), 
						new Text(), 
						new Text(), 
						new Text(),
						new Comment()
					};
                    ((Text)d09r[0]).Create("doNotUpdate", "Type", true, false, dr09[1].ToString(), 60);
                    ((Text)d09r[1]).Create("doNotUpdate", "Initialer", true, false, dr09[2].ToString(), 6);
                    ((Date)d09r[2]).Create("ind_enforce$enforce_date$" + dr09[0].ToString(), "Dato", true, false, "3000-01-01", "1800-01-01", dr09[3].ToString());
                    ((Text)d09r[3]).Create("doNotUpdate", "Miljøforhold", true, false, dr09[5].ToString(), 30);
                    ((Text)d09r[4]).Create("doNotUpdate", "Lovgivning", true, false, dr09[7].ToString(), 120);
                    ((Text)d09r[5]).Create("ind_enforce$comments$" + dr09[0].ToString(), "Bemærkning", true, false, dr09[8].ToString(), 4000);
                    ((Comment)d09r[6]).Create("note$Basisoplysninger - Håndhævelser", "Notesblok", false, false, "");

                    // The summary takes the first 10 characters of column 3's text. A value
                    // shorter than 10 characters, such as the empty string DBNull gives, makes
                    // Substring throw ArgumentOutOfRangeException.
                    e09[i] = new DataElement();
                    ((DataElement)e09[i]).Create("t01r" + GetRowNo(i) + " " + dr09[0].ToString(), "Type: " + dr09[1].ToString(), "Dato: " + dr09[3].ToString().Substring(0, 10) + ". Bemrk: " + dr09[8].ToString(), d09r, i + 1);
                    
                }
                // The enforcement group takes the next free top-level slot.
                return_elementList[elementNo] = new GroupElement();
                ((GroupElement)return_elementList[elementNo]).Create("t09", "Basisoplysninger - Håndhævelser", "Type, initialer, dato, miljøforhold, lovgivning, bemærkning", e09, elementNo + 1);
                // One increment for the whole group.
                elementNo++;
			}

            //Element t10 Basisoplysninger - Samkøring
            DataTable dt10 = inspectionDataSet.Tables["Basic10"];
            // Basic10 needs no code list, so only its own rows are read.
            int noOfSamKor = dt10.Rows.Count;
            // With no rows, t10 is skipped.
            if (noOfSamKor > 0)
            {
                //Create elements
                Element[] e10 = new DataElement[noOfSamKor];

                // Rows keep their table order.
                for (int i = 0; i < noOfSamKor; i++)
                {
                    // Column 0 is the key, used only in the child id, and columns 1 and 2 are name
                    // and address.
                    Object[] dr10 = dt10.Rows[i].ItemArray;
                    // Two read-only texts plus the notepad Comment.
                    DataItem[] d10r = new DataItem[3] { 
						new Text(),
						new Text(), 
						new Comment()
					};
                    ((Text)d10r[0]).Create("doNotUpdate", "Navn", true, false, dr10[1].ToString(), 50);
                    ((Text)d10r[1]).Create("doNotUpdate", "Adresse", true, false, dr10[2].ToString(), 60);
                    ((Comment)d10r[2]).Create("note$Basisoplysninger - Samkøring", "Notesblok", false, false, "");

                    // The child title is "Navn: " plus the name, and the summary is left empty.
                    e10[i] = new DataElement();
                    ((DataElement)e10[i]).Create("t01r" + GetRowNo(i) + " " + dr10[0].ToString(), "Navn: " + dr10[1].ToString(), "", d10r, i + 1);
                }
                // Stored as t10 at the next free slot.
                return_elementList[elementNo] = new GroupElement();
                ((GroupElement)return_elementList[elementNo]).Create("t10", "Basisoplysninger - Samkøring", "Navn, adresse", e10, elementNo + 1);
                // After the last section, elementNo holds the number of slots filled.
                elementNo++;
            }

            //Resize element array
            Element[] return_elementList2 = new Element[elementNo];
            // Copies the filled prefix in order. If only Basic1, Basic4 and Basic6 have rows,
            // elementNo is 3 and the result is t01, t04 and t06 with no null slots.
            for (int i = 0; i < elementNo; i++) return_elementList2[i] = return_elementList[i];
            // The caller gets the trimmed array. It is empty only when every table is empty and
            // siteSysType has no rows in Basic2.
            return return_elementList2;
        }
    }
}
