/*
 * Turns an inspection DataSet into the ordered element tree of an inspection request, in one of
 * two layouts. The standard layout starts with a "Tilsyn" data element and a "Basisoplysninger"
 * group. It then appends one group per recognised system-type code, in the order the codes arrive,
 * and each group's children are built by a CreateElementList_* helper of this class reading the
 * same DataSet. The control-only layout keeps the "Tilsyn" element and follows it with the control
 * elements built from the "All_Control" table. In both layouts the elements after the fixed
 * leading ones get DisplayOrder values that continue the count, so array position and order agree.
 */
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using Teltevik.entities;
using ConvertGPS;
namespace SelroRo
{
	/// <summary>
	/// This type implements a simple class used to access the database
	/// </summary>

	public partial class Database
	{
        /// <summary>
        /// Builds the standard layout. geolocationEnabled is passed to every system-type group
        /// builder. siteSysType goes to the air builder and the basic group, and also selects
        /// between two builders for waste water and separators. locEditEnabled reaches only the
        /// basic group. The DataSet is passed by ref to every helper, so a helper that reassigns
        /// the parameter changes what later helpers and the caller see.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateInspectionElementList_Standard(ref System.Data.DataSet inspectionDataSet, string[] systemTypeList, 
            string siteSysType, bool geolocationEnabled, bool locEditEnabled)
		{

            // Collects the system-type groups in input order before the final array can be sized.
            // ArrayList stores them as object, which is why the copy loop below casts each one
            // back to GroupElement.
            System.Collections.ArrayList groupElements = new System.Collections.ArrayList();

            // Each entry of systemTypeList is handled on its own, so a code listed twice yields
            // two groups, each built by its own call to the builder. An empty array yields a
            // result with only the two fixed leading elements, and a null array throws
            // NullReferenceException when Length is read.
            for (int i = 0; i < systemTypeList.Length; i++)
			{
			    // The code is used as it stands, with no trimming or case folding, so " air" or
			    // "Air" will not match any case below.
			    string systemType = systemTypeList[i];

                // A C# string switch compares exactly and case-sensitively. Any code without a
                // case, including a null entry, falls through to default and produces no group.
                switch(systemType)
                {
                    // Every group is created with "id" as its first argument and 0 as its last.
                    // The position it finally takes in the request is assigned later from its
                    // index in groupElements, not here.
                    case "plan":
                        // Each case follows the same create, fill, append pattern. Adding a new
                        // system type means adding one more case of this shape with its own
                        // builder.
                        Teltevik.entities.request.GroupElement localisationGroup = new Teltevik.entities.request.GroupElement();
                        localisationGroup.Create("id", "Lokalisering", "Plantype, miljøbelastning, kortlægning af jordforurening, vand, kontrolpunkter", 
                            CreateElementList_Localisation(ref inspectionDataSet, geolocationEnabled), 0);
                        // The group is appended only after Create and its builder have returned.
                        // An exception from any builder therefore propagates out of this method,
                        // and no partial list is returned.
                        groupElements.Add(localisationGroup);
                        break;
                    // The air group is the only single-builder system-type group whose builder
                    // also receives siteSysType, so its children can differ by site kind.
                    case "air":
                        Teltevik.entities.request.GroupElement emissionGroup = new Teltevik.entities.request.GroupElement();
                        emissionGroup.Create("id", "Luftemissioner", "Afkast, aktiviteter/processer, rumopvarmning, kontrolpunkter",
                            CreateElementList_Air(ref inspectionDataSet, siteSysType, geolocationEnabled), 0);
                        groupElements.Add(emissionGroup);
                        break;
                    case "voc":
                        Teltevik.entities.request.GroupElement vocGroup = new Teltevik.entities.request.GroupElement();
                        vocGroup.Create("id", "VOC", "Omfattet af VOC-bekendtgørelsen, kontrolpunkter",
                            CreateElementList_Voc(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(vocGroup);
                        break;
                    case "envapr":
                        Teltevik.entities.request.GroupElement envaprGroup = new Teltevik.entities.request.GroupElement();
                        envaprGroup.Create("id", "Miljøgodkendelse/-tilladelse", "Godkendelsesdato og type, kontrolpunkter",
                            CreateElementList_Envapr(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(envaprGroup);
                        break;
                    case "animal":
                        Teltevik.entities.request.GroupElement animalGroup = new Teltevik.entities.request.GroupElement();
                        animalGroup.Create("id", "Dyrehold", "Registreret produktion, tilladt produktion, dyrehold, kontrolpunkter",
                            CreateElementList_Animal(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(animalGroup);
                        break;
                    case "storag":
                        Teltevik.entities.request.GroupElement storagGroup = new Teltevik.entities.request.GroupElement();
                        storagGroup.Create("id", "Opbevaringsanlæg", "Opbevaringskapacitet, kontrolpunkter",
                            CreateElementList_Storag(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(storagGroup);
                        break;
                    case "stofld":
                        Teltevik.entities.request.GroupElement stofldGroup = new Teltevik.entities.request.GroupElement();
                        stofldGroup.Create("id", "Pladser", "Pladser, kontrolpunkter",
                            CreateElementList_Stofld(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(stofldGroup);
                        break;
                    case "stocon":
                        Teltevik.entities.request.GroupElement stoconGroup = new Teltevik.entities.request.GroupElement();
                        stoconGroup.Create("id", "Beholdere", "Beholdere, kontrolpunkter",
                            CreateElementList_Stocon(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(stoconGroup);
                        break;
                    case "lease":
                        Teltevik.entities.request.GroupElement leaseGroup = new Teltevik.entities.request.GroupElement();
                        leaseGroup.Create("id", "Forpagtninger", "Til- og Bortforpagtninger, kontrolpunkter",
                            CreateElementList_Lease(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(leaseGroup);
                        break;
                    case "manure":
                        Teltevik.entities.request.GroupElement manureGroup = new Teltevik.entities.request.GroupElement();
                        manureGroup.Create("id", "Gældende aftaler", "Gældende aftaler, kontrolpunkter",
                            CreateElementList_Manure(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(manureGroup);
                        break;
                    case "spray":
                        Teltevik.entities.request.GroupElement sprayGroup = new Teltevik.entities.request.GroupElement();
                        sprayGroup.Create("id", "Sprøjtemidler", "Sprøjtemidler, sprøjtning, kontrolpunkter",
                            CreateElementList_Spray(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(sprayGroup);
                        break;
                    case "wwater":
                        Teltevik.entities.request.GroupElement wwaterGroup = new Teltevik.entities.request.GroupElement();
                        // For waste water the site kind picks both the description and the child
                        // builder. "virk" uses CreateElementList_Wwater with the
                        // activities/processes/substances description, and "agr" uses
                        // CreateElementList_WwaterAgr with a shorter one.
                        switch(siteSysType)
                        {
                            case "virk":
                                wwaterGroup.Create("id", "Spildevand", "Aktiviteter/processer, stoffer, kontrolpunkter",
                                    CreateElementList_Wwater(ref inspectionDataSet, geolocationEnabled), 0);
                                break;
                            case "agr":
                                wwaterGroup.Create("id", "Spildevand", "Aktiviteter, kontrolpunkter",
                                    CreateElementList_WwaterAgr(ref inspectionDataSet, geolocationEnabled), 0);
                                break;
                        }
                        // The append sits outside the inner switch, so it runs after whichever
                        // site-kind branch was taken.
                        groupElements.Add(wwaterGroup);
                        break;
                    case "sep":
                        Teltevik.entities.request.GroupElement sepGroup = new Teltevik.entities.request.GroupElement();
                        // Separators follow the same split as waste water: "virk" reads through
                        // CreateElementList_Sep and "agr" through CreateElementList_SepAgr, each
                        // with its own description.
                        switch(siteSysType)
                        {
                            case "virk":
                                sepGroup.Create("id", "Udskillere", "Aktiviteter/processer, kontrolpunkter",
                                    CreateElementList_Sep(ref inspectionDataSet, geolocationEnabled), 0);
                                break;
                            case "agr":
                                sepGroup.Create("id", "Udskillere", "Udskillertyper, kontrolpunkter",
                                    CreateElementList_SepAgr(ref inspectionDataSet, geolocationEnabled), 0);
                                break;
                        }
                        groupElements.Add(sepGroup);
                        break;
                    case "satrap":
                        Teltevik.entities.request.GroupElement satrapGroup = new Teltevik.entities.request.GroupElement();
                        satrapGroup.Create("id", "Sandfang", "Sandfang, kontrolpunkter",
                            CreateElementList_Satrap(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(satrapGroup);
                        break;
                    case "waste":
                        Teltevik.entities.request.GroupElement wasteGroup = new Teltevik.entities.request.GroupElement();
                        wasteGroup.Create("id", "Oplag af affald", "Affaldsarter, kontrolpunkter",
                            CreateElementList_Waste(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(wasteGroup);
                        break;
                    case "exemp":
                        Teltevik.entities.request.GroupElement exempGroup = new Teltevik.entities.request.GroupElement();
                        exempGroup.Create("id", "Fritagelser - farligt affald", "Affaldsarter, kontrolpunkter",
                            CreateElementList_Exemp(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(exempGroup);
                        break;
                    case "noise":
                        Teltevik.entities.request.GroupElement noiseGroup = new Teltevik.entities.request.GroupElement();
                        noiseGroup.Create("id", "Støj", "Støjkilder, kontrolpunkter",
                            CreateElementList_Noise(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(noiseGroup);
                        break;
                    case "tank":
                        Teltevik.entities.request.GroupElement tankGroup = new Teltevik.entities.request.GroupElement();
                        tankGroup.Create("id", "Olie- og kemikalietanke", "BBR tankoplysninger, tankoplysninger, kontrolpunkter",
                            CreateElementList_Tank(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(tankGroup);
                        break;
                    case "rawmat":
                        Teltevik.entities.request.GroupElement rawmatGroup = new Teltevik.entities.request.GroupElement();
                        rawmatGroup.Create("id", "Råvarer", "Produkter, kontrolpunkter",
                            CreateElementList_Rawmat(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(rawmatGroup);
                        break;
                    case "waprod":
                        Teltevik.entities.request.GroupElement waprodGroup = new Teltevik.entities.request.GroupElement();
                        waprodGroup.Create("id", "Restprodukter", "Produkter, kontrolpunkter",
                            CreateElementList_Waprod(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(waprodGroup);
                        break;
                    case "remove":
                        Teltevik.entities.request.GroupElement removeGroup = new Teltevik.entities.request.GroupElement();
                        removeGroup.Create("id", "Bortskaffelse og genanvendelse af affald (transportørindberetning)", "Affaldsfraktioner, kontrolpunkter",
                            CreateElementList_Remove(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(removeGroup);
                        break;
                    case "stamko":
                        Teltevik.entities.request.GroupElement stamkoGroup = new Teltevik.entities.request.GroupElement();
                        stamkoGroup.Create("id", "Stamkort", "Affaldsfraktioner, kontrolpunkter",
                            CreateElementList_Stamko(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(stamkoGroup);
                        break;
                    case "natur":
                        Teltevik.entities.request.GroupElement naturGroup = new Teltevik.entities.request.GroupElement();
                        naturGroup.Create("id", "Natur", "Kontrolpunkter",
                            CreateElementList_Natur(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(naturGroup);
                        break;
                    case "natenv":
                        Teltevik.entities.request.GroupElement natenvGroup = new Teltevik.entities.request.GroupElement();
                        natenvGroup.Create("id", "Natur/miljøplaner", "Kontrolpunkter",
                            CreateElementList_Natenv(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(natenvGroup);
                        break;
                    case "wacat":
                        Teltevik.entities.request.GroupElement wacatGroup = new Teltevik.entities.request.GroupElement();
                        wacatGroup.Create("id", "Vandindvinding", "Kontrolpunkter",
                            CreateElementList_Wacat(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(wacatGroup);
                        break;
                    case "wash":
                        Teltevik.entities.request.GroupElement washGroup = new Teltevik.entities.request.GroupElement();
                        washGroup.Create("id", "Vaske- og læssepladser", "Vaske- og læssepladser, kontrolpunkter",
                            CreateElementList_Wash(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(washGroup);
                        break;
                    case "aniwst":
                        Teltevik.entities.request.GroupElement aniwstGroup = new Teltevik.entities.request.GroupElement();
                        aniwstGroup.Create("id", "Animalsk affald", "Kontrolpunkter",
                            CreateElementList_Aniwst(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(aniwstGroup);
                        break;
                    case "clean":
                        Teltevik.entities.request.GroupElement cleanGroup = new Teltevik.entities.request.GroupElement();
                        cleanGroup.Create("id", "Rengøring", "Kontrolpunkter",
                            CreateElementList_Clean(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(cleanGroup);
                        break;
                    case "vermin":
                        Teltevik.entities.request.GroupElement verminGroup = new Teltevik.entities.request.GroupElement();
                        verminGroup.Create("id", "Skadedyr", "Kontrolpunkter",
                            CreateElementList_Vermin(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(verminGroup);
                        break;
                    case "spread":
                        Teltevik.entities.request.GroupElement spreadGroup = new Teltevik.entities.request.GroupElement();
                        spreadGroup.Create("id", "Udspredning", "Kontrolpunkter",
                            CreateElementList_Spread(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(spreadGroup);
                        break;
                    case "sample":
                        Teltevik.entities.request.GroupElement sampleGroup = new Teltevik.entities.request.GroupElement();
                        sampleGroup.Create("id", "Prøver", "Kontrolpunkter",
                            CreateElementList_Sample(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(sampleGroup);
                        break;
                    case "odour":
                        Teltevik.entities.request.GroupElement odourGroup = new Teltevik.entities.request.GroupElement();
                        odourGroup.Create("id", "Lugt", "Kontrolpunkter",
                            CreateElementList_Odour(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(odourGroup);
                        break;
                    // The case label is "genral", and an incoming code must carry that exact
                    // spelling to produce the "Generelt" group.
                    case "genral":
                        Teltevik.entities.request.GroupElement genralGroup = new Teltevik.entities.request.GroupElement();
                        genralGroup.Create("id", "Generelt", "Samlet vurdering, kontrolpunkter",
                            CreateElementList_Genral(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(genralGroup);
                        break;
                    case "swprot":
                        Teltevik.entities.request.GroupElement swprotGroup = new Teltevik.entities.request.GroupElement();
                        swprotGroup.Create("id", "Jord- og grundvandsbeskyttelse", "Kontrolpunkter",
                            CreateElementList_Swprot(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(swprotGroup);
                        break;
                    case "layout":
                        Teltevik.entities.request.GroupElement layoutGroup = new Teltevik.entities.request.GroupElement();
                        layoutGroup.Create("id", "Indretning og drift", "Kontrolpunkter",
                            CreateElementList_Layout(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(layoutGroup);
                        break;
                    case "entran":
                        Teltevik.entities.request.GroupElement entranGroup = new Teltevik.entities.request.GroupElement();
                        entranGroup.Create("id", "Til- og frakørsel", "Kontrolpunkter",
                            CreateElementList_Entran(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(entranGroup);
                        break;
                    case "report":
                        Teltevik.entities.request.GroupElement reportGroup = new Teltevik.entities.request.GroupElement();
                        reportGroup.Create("id", "Indberetning/rapportering", "Kontrolpunkter",
                            CreateElementList_Report(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(reportGroup);
                        break;
                    case "guaran":
                        Teltevik.entities.request.GroupElement guaranGroup = new Teltevik.entities.request.GroupElement();
                        guaranGroup.Create("id", "Sikkerhedsstillelse", "Kontrolpunkter",
                            CreateElementList_Guaran(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(guaranGroup);
                        break;
                    case "opdist":
                        Teltevik.entities.request.GroupElement opdistGroup = new Teltevik.entities.request.GroupElement();
                        opdistGroup.Create("id", "Driftsforstyrrelser og uheld", "Kontrolpunkter",
                            CreateElementList_Opdist(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(opdistGroup);
                        break;
                    case "risk":
                        Teltevik.entities.request.GroupElement riskGroup = new Teltevik.entities.request.GroupElement();
                        riskGroup.Create("id", "Risiko/Forebyggelse af større uheld", "Kontrolpunkter",
                            CreateElementList_Risk(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(riskGroup);
                        break;
                    case "termin":
                        Teltevik.entities.request.GroupElement terminGroup = new Teltevik.entities.request.GroupElement();
                        terminGroup.Create("id", "Ophør", "Kontrolpunkter",
                            CreateElementList_Termin(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(terminGroup);
                        break;
                    case "other":
                        Teltevik.entities.request.GroupElement otherGroup = new Teltevik.entities.request.GroupElement();
                        otherGroup.Create("id", "Andet", "Kontrolpunkter",
                            CreateElementList_Other(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(otherGroup);
                        break;
                    case "stacks":
                        Teltevik.entities.request.GroupElement stacksGroup = new Teltevik.entities.request.GroupElement();
                        stacksGroup.Create("id", "Markstakke", "Kontrolpunkter",
                            CreateElementList_Stacks(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(stacksGroup);
                        break;
                    case "sustai":
                        Teltevik.entities.request.GroupElement sustaiGroup = new Teltevik.entities.request.GroupElement();
                        sustaiGroup.Create("id", "Aftaler om bæredygtighed", "Kontrolpunkter",
                            CreateElementList_Sustai(ref inspectionDataSet, geolocationEnabled), 0);
                        groupElements.Add(sustaiGroup);
                        break;
                     // Unknown codes are skipped silently rather than raising an error. The number
                     // of groups can therefore be smaller than systemTypeList.Length; for example,
                     // ["air", "xyz", "noise"] yields two groups.
                     default:
                        break;
                }
            }

            // Chooses the wording inside the "Basisoplysninger" description. Only "agr" switches
            // to the agricultural phrase; "virk", any other value, or null keeps
            // "virksomhedsoplysninger", since string == tolerates null.
            string businessInfo = "virksomhedsoplysninger";
            if(siteSysType == "agr")
            {
                businessInfo = "landbrugsoplysninger";
            }
            // Two fixed slots come before the groups. With three recognised codes,
            // groupElements.Count is 3 and the array has 5 entries.
            Teltevik.entities.request.Element[] list =  new Teltevik.entities.request.Element[2 + groupElements.Count];
            // Slot 0 is always the supervision data element, created with 1 as its last Create
            // argument. Unlike the group builders, its builder receives only the DataSet and no
            // geolocation flag.
            list[0] = new Teltevik.entities.request.DataElement();
            ((Teltevik.entities.request.DataElement)list[0]).Create("id", "Tilsyn", "Dato og deltagere",
                CreateElementList_Supervision(ref inspectionDataSet), 1);
            // Slot 1 is the basic-information group, created with 2 as its last Create argument.
            // It is the only place locEditEnabled is used, and its description embeds the
            // businessInfo phrase chosen above.
            list[1] = new Teltevik.entities.request.GroupElement();
            ((Teltevik.entities.request.GroupElement)list[1]).Create("id", "Basisoplysninger", "Lokalitet, " + businessInfo + ", bi-aktiviteter, produktionsforhold, miljørisikovurdering, kontaktoplysninger, betaler adresse, ejer, håndhævelser, samkøring", 
                CreateElementList_Basic(ref inspectionDataSet, siteSysType, locEditEnabled), 2);
            // Copies the groups behind the two fixed slots and numbers them consecutively.
            // groupElements[0] lands in list[2] with DisplayOrder 3, groupElements[1] in list[3]
            // with DisplayOrder 4, and so on.
            for (int i = 0; i < groupElements.Count; i++)
			{
			    list[2 + i] = new Teltevik.entities.request.GroupElement();
                // The element stored is the same object that was built in the switch. Setting
                // DisplayOrder on the next line therefore changes that group itself and overrides
                // whatever order its Create call left.
                list[2 + i] = (Teltevik.entities.request.GroupElement) groupElements[i];
                // For every k from 2 upward, list[k].DisplayOrder equals k + 1, so array position
                // and display order stay in step.
                list[2 + i].DisplayOrder = i + 3;
			}

            // The result holds the supervision element, the basic group, and then the recognised
            // system-type groups in the order their codes appeared in systemTypeList.
            return list;

		}

        /// <summary>
        /// Builds the control-only layout: only the supervision element followed by the control
        /// elements, with no basic group and no system-type groups. The control elements are built
        /// from a single table instead of one builder per system type.
        /// </summary>
        private Teltevik.entities.request.Element[] CreateInspectionElementList_ControlOnly(ref System.Data.DataSet inspectionDataSet, string[] systemTypeList,
            string siteSysType, bool geolocationEnabled)
		{

            // DataTableCollection's string indexer returns null when no table has the given name.
            // A DataSet without an "All_Control" table therefore hands null to
            // CreateElementList_Control. The DataSet itself is passed by value to that helper,
            // unlike the supervision builder, which gets it by ref.
            Teltevik.entities.request.Element[] returnElements = CreateElementList_Control(inspectionDataSet.Tables["All_Control"], geolocationEnabled);
            // One extra slot is reserved for the supervision element. With 4 control elements,
            // totalCount is 5.
            int totalCount = returnElements.Length + 1;
            Teltevik.entities.request.Element[] list =  new Teltevik.entities.request.Element[totalCount];
            // This is the same supervision element as in the standard layout, created with 1 as
            // its last Create argument. It is built after the control elements, so a failure in
            // the control builder stops the method before it is created.
            list[0] = new Teltevik.entities.request.DataElement();
            ((Teltevik.entities.request.DataElement)list[0]).Create("id", "Tilsyn", "Dato og deltagere",
                CreateElementList_Supervision(ref inspectionDataSet), 1);
            // The loop starts at 1 because slot 0 is already taken. Reading returnElements[i - 1]
            // shifts each control element one position up: returnElements[0] goes to list[1].
            for (int i = 1; i < totalCount; i++)
			{
			    list[i] = new Teltevik.entities.request.DataElement();
                // The explicit cast requires every element returned by CreateElementList_Control
                // to be a DataElement, and any other Element subtype throws InvalidCastException
                // here. A null entry passes the cast but then throws NullReferenceException when
                // DisplayOrder is set.
                list[i] = (Teltevik.entities.request.DataElement) returnElements[i - 1];
                // DisplayOrder is one more than the array index and continues after "Tilsyn". With
                // 4 control elements, list[1] through list[4] get orders 2, 3, 4 and 5, overriding
                // what the control builder set on those same objects.
                list[i].DisplayOrder = i + 1;
			}

            // The returned array keeps the index-plus-one numbering of the standard layout, so
            // both layouts share it. Here the control elements simply start at order 2 instead of
            // 3.
            return list;

		}
    }
}
