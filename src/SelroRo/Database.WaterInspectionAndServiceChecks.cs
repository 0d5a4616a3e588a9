/*
 * Builds the tree of water-inspection elements sent out for an inspection, and writes a returned
 * inspection response back into the database. SaveInspectionWater walks every check's element
 * lists. For each one it first stores the checkpoint condition, then splits each data item id on
 * '$' to choose an SQL builder or to insert media, either decoded from an inline base64 value or
 * downloaded from the item's URL. The query and save helpers share the class fields myConnection,
 * myCommand and myDataAdapter. OdbcOK and ServiceIsActive replace those fields with a new
 * connection and command. The file also converts device geolocation to UTM strings, maps element
 * statuses to stored codes, and compares dotted version strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;


using ConvertGPS;


using Teltevik.entities.request;
using Teltevik.entities.response;
using DataItem = Teltevik.entities.response.DataItem;
using System.Data.SqlClient;
using System.Diagnostics;


namespace SelroRo
{
	public partial class Database
	{
		/// <summary>
		/// Returns 6 + 10 = 16 elements. Slots 0 to 4 hold supervision, catchment plant,
		/// preparedness, evaluation and treatment facility, with display orders 1 to 5. Slots 5 to
		/// 14 hold the ten groups below, with display orders 6 to 15. Slot 15 holds the photos
		/// element, with display order 16.
		/// </summary>
		private Element[] CreateInspectionElementListWater(ref DataSet inspectionDataSet, Boolean geolocationEnabled)
		{
			// Each standard-comment list is built once and then shared by reference among several
			// section builders. For example, the treatment list feeds filtration, special
			// treatment, flushing, other technique, evaluation and the treatment-facility
			// building.
			KeyValuePair[] stdComments_Treat = CreateStdCommentsList(ref inspectionDataSet, "StdComments_Treat");
			KeyValuePair[] stdComments_Supply = CreateStdCommentsList(ref inspectionDataSet, "StdComments_Supply");
			KeyValuePair[] stdComments_Dist = CreateStdCommentsList(ref inspectionDataSet, "StdComments_Dist");
			KeyValuePair[] stdComments_Boring = CreateStdCommentsList(ref inspectionDataSet, "StdComments_Boring");
			KeyValuePair[] stdComments_Addit = CreateStdCommentsList(ref inspectionDataSet, "StdComments_Addit");

			// The order in which groups are added here fixes both their slot and their display
			// order in the loop further down.
			ArrayList group_Element_ArrayList = new ArrayList();

			GroupElement gr_Filtration = new GroupElement ();
			gr_Filtration.Create ("doNotUpdate", "Filtre og iltning/reaktion", "", CreateElementList_Filtration (ref inspectionDataSet, geolocationEnabled, ref stdComments_Treat), 0);
			group_Element_ArrayList.Add (gr_Filtration);

			GroupElement gr_Special_Water_Treatment = new GroupElement ();
			gr_Special_Water_Treatment.Create ("doNotUpdate", "Særlig vandbehandling", "", CreateElementList_SpecialWaterTreatment(ref inspectionDataSet, geolocationEnabled, ref stdComments_Treat), 0);
			group_Element_ArrayList.Add (gr_Special_Water_Treatment);

			GroupElement gr_Flush = new GroupElement ();
			gr_Flush.Create ("doNotUpdate", "Skyllevand og skyllepumper", "", CreateElementList_FlushWater_FlushPump(ref inspectionDataSet, geolocationEnabled, ref stdComments_Treat), 0);
			group_Element_ArrayList.Add (gr_Flush);

			GroupElement gr_OtherTechnique = new GroupElement ();
			gr_OtherTechnique.Create ("doNotUpdate", "Øvrig teknik og vandmålere", "", CreateElementList_OtherTechnique(ref inspectionDataSet, geolocationEnabled, ref stdComments_Treat), 0);
			group_Element_ArrayList.Add (gr_OtherTechnique);

			GroupElement gr_ServiceReservoir = new GroupElement ();
			gr_ServiceReservoir.Create ("doNotUpdate", "Rentvandsbeholdere", "", CreateElementList_ServiceReservoir(ref inspectionDataSet, geolocationEnabled, ref stdComments_Supply), 0);
			group_Element_ArrayList.Add (gr_ServiceReservoir);

			GroupElement gr_PumpingOut = new GroupElement ();
			gr_PumpingOut.Create ("doNotUpdate", "Hydroforer og rentvandspumper", "", CreateElementList_PumpingOut(ref inspectionDataSet, geolocationEnabled, ref stdComments_Supply), 0);
			group_Element_ArrayList.Add (gr_PumpingOut);

			GroupElement gr_WaterTower = new GroupElement ();
			gr_WaterTower.Create ("doNotUpdate", "Højdebeholdere", "", CreateElementList_WaterTower(ref inspectionDataSet, geolocationEnabled, ref stdComments_Dist), 0);
			group_Element_ArrayList.Add (gr_WaterTower);

			GroupElement gr_Booster = new GroupElement ();
			gr_Booster.Create ("doNotUpdate", "Trykforøgere/Reduktion", "", CreateElementList_Booster(ref inspectionDataSet, geolocationEnabled, ref stdComments_Dist), 0);
			group_Element_ArrayList.Add (gr_Booster);

			GroupElement gr_DistribSystem = new GroupElement ();
			gr_DistribSystem.Create ("doNotUpdate", "Ledningsnet", "", CreateElementList_DistributionSystem(ref inspectionDataSet, geolocationEnabled, ref stdComments_Dist), 0);
			group_Element_ArrayList.Add (gr_DistribSystem);


			GroupElement gr_BoringInfo = new GroupElement ();
			gr_BoringInfo.Create ("doNotUpdate", "Boringer", "", CreateElementList_BoringInfo (ref inspectionDataSet, geolocationEnabled, ref stdComments_Boring), 0);
			group_Element_ArrayList.Add (gr_BoringInfo);

			int anzahl_Element_Vorne_Hinten = 6; // supervision, catchment plant, preparedness og Samlet vurdering, Bygning og Fotos
			// With the ten groups added above, the total is 16. The last index, 15, is kept for
			// the photos element.
			int anzahl_Elements_insgesamt = anzahl_Element_Vorne_Hinten + group_Element_ArrayList.Count;
			Element[] element_List = new Element[anzahl_Elements_insgesamt];

			GroupElement gr_Supervision = new GroupElement ();
			gr_Supervision.Create("doNotUpdate", "Tilsyn", "", CreateElementListWater_Supervision(ref inspectionDataSet, ref stdComments_Addit), 1);
			element_List[0] = gr_Supervision;

			DataElement de_CatchmentPlant = new DataElement ();
			// Unlike the "doNotUpdate" groups, the catchment plant and treatment facility elements
			// carry an id built from the data set.
			de_CatchmentPlant.Create(CreateCatchmentPlantId (ref inspectionDataSet), "Basisoplysninger", "", CreateElementList_CatchmentPlant(ref inspectionDataSet, geolocationEnabled), 2);
			element_List[1] = de_CatchmentPlant;

			GroupElement gr_Preparedness_SamplingPlace = new GroupElement();
			gr_Preparedness_SamplingPlace.Create("doNotUpdate", "Beredskab/Egenkontrol og prøvetagningssteder", "", CreateElementList_Preparedness_SamplingPlace(ref inspectionDataSet, geolocationEnabled), 3);
			element_List[2] = gr_Preparedness_SamplingPlace;

			DataElement de_Evaluation = new DataElement ();
			de_Evaluation.Create("doNotUpdate", "Samlet vurdering", "", CreateElementList_Evaluation(ref inspectionDataSet, geolocationEnabled, ref stdComments_Treat), 4);
			element_List[3] = de_Evaluation;

			DataElement de_TreatmentFacility = new DataElement ();
			de_TreatmentFacility.Create (CreateTreatmentFacilityId(ref inspectionDataSet), "Bygning (behandlingsanlæg)", "", CreateElementList_TreatmentFacility(ref inspectionDataSet, geolocationEnabled, ref stdComments_Treat), 5);
			element_List[4] = de_TreatmentFacility;

			// Group i lands in slot 5 + i with display order 6 + i. For example, filtration (i =
			// 0) gets slot 5 and order 6, and the boring group (i = 9) gets slot 14 and order 15.
			for (int i = 0; i < group_Element_ArrayList.Count; i++) {
				element_List [5 + i] = new GroupElement ();
				element_List [5 + i] = (GroupElement)group_Element_ArrayList [i];
				element_List [5 + i].DisplayOrder = 6 + i;
			}

			DataElement de_Media = new DataElement ();
			// Photos take the total count, 16, as display order, so they sort after the last group
			// at 15.
			de_Media.Create("doNotUpdate", "Fotos", "", CreateElementList_Media(ref inspectionDataSet, geolocationEnabled), anzahl_Elements_insgesamt);
			element_List[anzahl_Elements_insgesamt - 1] = de_Media;

			return element_List;
		}

		/// <summary>
		/// Returns true once every item has been handled. A single failed update or file insert is
		/// only reported and does not stop the loop. Any exception aborts the remaining items,
		/// writes a queue log record with code "3" and returns false. The connection is closed in
		/// every case.
		/// </summary>
		private Boolean SaveInspectionWater(Response response, RelationId relationId, string eventLogSource)
		{
			try
			{
				// Values arrive with bare "\n" line breaks and are stored with "\r\n".
				string newLine = "\r\n";
				OpenConnection ();

				for (int c = 0; c < response.Checks.Length; c++)
				{
					ElementList[] elementLists = response.Checks[c].ElementList;
					for (int e = 0; e < elementLists.Length; e++)
					{
						// The element's condition row is written or created before its data items
						// are processed.
						SaveCheckpointStatusWater (elementLists[e], relationId, eventLogSource);

						DataItem[] dataItems = elementLists[e].DataItemList;
						for (int d = 0; d < dataItems.Length; d++)
						{
							// tags[0] picks the target below, and the later parts are passed on as
							// keys. An id with fewer parts than its case reads raises an
							// exception, which ends the whole save through the catch.
							string [] tags = dataItems[d].Id.Split (new Char[] {'$'});
							string value = dataItems[d].Value.Replace ("\n", newLine);
							string update_sql = "";

							// Cases that build update_sql break out to the single UpdateDB call
							// after the switch. The media cases and unknown prefixes use continue,
							// so they never reach it.
							switch (tags[0])
							{
							case "site":
								update_sql = Sql_Update_site (tags[1], tags[2], value);
								break;
							case "ind_enforce":
								update_sql = Sql_Update_ind_enforce (tags[1], tags[2], value);
								break;
							case "wcat_preparedness":
								update_sql = Sql_Update_wcat_preparedness (tags[1], tags[2], value);
								break;
							case "sampling_place":
								update_sql = Sql_Update_sampling_place (tags[1], tags[2], value);
								break;
							case "ind_evaluation":
								// Evaluation ids carry two more key parts than most prefixes, so
								// tags[1] to tags[4] are all passed on.
								update_sql = Sql_Update_ind_evaluation (tags[1], tags[2], tags[3], tags[4], value);
								break;
							case "wcat_treatment_facility":
								update_sql = Sql_Update_wcat_treatment_facility (tags[1], tags[2], value);
								break;
							case "wcat_filter":
								update_sql = Sql_Update_wcat_filter (tags[1], tags[2], value);
								break;
							case "wcat_oxygenation":
								update_sql = Sql_Update_wcat_oxygenation (tags[1], tags[2], value);
								break;
							case "wcat_special_water_treatment":
								update_sql = Sql_Update_wcat_special_water_treatment (tags[1], tags[2], value);
								break;
							case "wcat_flush_water":
								update_sql = Sql_Update_wcat_flush_water (tags[1], tags[2], value);
								break;
							case "wcat_flush_pump":
								update_sql = Sql_Update_wcat_flush_pump (tags[1], tags[2], value);
								break;
							case "wcat_other_technique":
								update_sql = Sql_Update_wcat_other_technique (tags[1], tags[2], value);
								break;
							case "wcat_water_gauge":
								update_sql = Sql_Update_wcat_water_gauge (tags[1], tags[2], value);
								break;
							case "wcat_service_reservoir":
								update_sql = Sql_Update_wcat_service_reservoir (tags[1], tags[2], value);
								break;
							case "wcat_hydrophore":
								update_sql = Sql_Update_wcat_hydrophore (tags[1], tags[2], value);
								break;
							case "wcat_service_pump":
								update_sql = Sql_Update_wcat_service_pump (tags[1], tags[2], value);
								break;
							case "wcat_water_tower":
								update_sql = Sql_Update_wcat_water_tower (tags[1], tags[2], value);
								break;
							case "wcat_booster":
								update_sql = Sql_Update_wcat_booster (tags[1], tags[2], value);
								break;
							case "wcat_dist_system":
								update_sql = Sql_Update_wcat_dist_system (tags[1], tags[2], value);
								break;
							case "wcat_dist_system_pipeline":
								update_sql = Sql_Update_wcat_dist_system_pipeline (tags[1], tags[2], value);
								break;
							case "bor_borings_info":
								update_sql = Sql_Update_bor_borings_info (tags[1], tags[2], value);
								break;
							case "ind_inspec_real":
								update_sql = Sql_Update_ind_inspec_real (tags[1], tags[2], value);
								break;
							case "wcat_inspec_report":
								// Comment ids carry one more key part (tags[2] to tags[6]) than
								// the other report attributes. An empty comment or one equal to
								// "MULLE" is skipped, so no update is run for it.
								if (tags[1].Equals ("attr_comments"))
								{
									if ((value.Length <= 0) || value.Equals ("MULLE"))
									{
										continue;
									}
									update_sql = Sql_Update_wcat_inspec_report (tags[1], relationId.insp_seq_no, tags[2], tags[3], tags[4], tags[5], tags[6], value);
								}
								else
								{
									update_sql = Sql_Update_wcat_inspec_report (tags[1], relationId.insp_seq_no, tags[2], tags[3], tags[4], tags[5], value);
								}
								break;
							case "wcat_inspec_report_media":
								// A non-empty value is the file content in base64. An empty value
								// for a picture means the file has to be fetched from the item's
								// URL instead.
								if (value.Length > 0)
								{
									// The new sequence number is fetched before the media type is
									// checked.
									string new_seq_no = Get_seq_no ("wcat_inspec_report_media");
									string[] geolocation = ExtractGeolocation (dataItems[d].Geolocation);
									string insert_file_sql;
									// The media type only chooses a fixed file name and extension;
									// an unknown type skips the item.
									switch (tags[1])
									{
									case "Picture":
										insert_file_sql = Sql_Insert_File_Water (new_seq_no, relationId.insp_seq_no, tags[2], tags[3], tags[4], tags[5], "Billede.jpg", "jpg", geolocation[0], geolocation[1], geolocation[2], geolocation[3], geolocation[4], geolocation[5], geolocation[6], geolocation[7]);
										break;
									case "Audio":
										insert_file_sql = Sql_Insert_File_Water (new_seq_no, relationId.insp_seq_no, tags[2], tags[3], tags[4], tags[5], "Lyd.ogg", "ogg", geolocation[0], geolocation[1], geolocation[2], geolocation[3], geolocation[4], geolocation[5], geolocation[6], geolocation[7]);
										break;
									case "Movie":
										insert_file_sql = Sql_Insert_File_Water (new_seq_no, relationId.insp_seq_no, tags[2], tags[3], tags[4], tags[5], "Video.mp4", "mp4", geolocation[0], geolocation[1], geolocation[2], geolocation[3], geolocation[4], geolocation[5], geolocation[6], geolocation[7]);
										break;
									default:
										continue;
									}

									// Convert.FromBase64String throws on malformed input. That
									// exception reaches the outer catch and fails the whole save,
									// while a false result from SaveFileToDB is only reported.
									if (! SaveFileToDB (insert_file_sql, System.Convert.FromBase64String (value)))
									{
										ReportInsertFileError (relationId, tags[1], tags[0], eventLogSource, null);
									}
								}
								else if (tags[1] == "Picture")
								{
									// Picture with no inline data: downloaded by URL and stored in
									// the same table.
									HandlePictureWater (dataItems[d], relationId, eventLogSource);
								}
								continue;
							case "wcat_media":
								// Same flow as the report media above, but the insert carries no
								// tags[2] to tags[5] keys, only the inspection sequence number.
								if (value.Length > 0)
								{
									string new_seq_no = Get_seq_no ("wcat_media");
									string[] geolocation = ExtractGeolocation (dataItems[d].Geolocation);
									string insert_file_sql;
									switch (tags[1])
									{
									case "Picture":
										insert_file_sql = Sql_Insert_Media_Water (new_seq_no, relationId.insp_seq_no, "Billede.jpg", "jpg", geolocation[0], geolocation[1], geolocation[2], geolocation[3], geolocation[4], geolocation[5], geolocation[6], geolocation[7]);
										break;
									case "Audio":
										insert_file_sql = Sql_Insert_Media_Water (new_seq_no, relationId.insp_seq_no, "Lyd.ogg", "ogg", geolocation[0], geolocation[1], geolocation[2], geolocation[3], geolocation[4], geolocation[5], geolocation[6], geolocation[7]);
										break;
									case "Movie":
										insert_file_sql = Sql_Insert_Media_Water (new_seq_no, relationId.insp_seq_no, "Video.mp4", "mp4", geolocation[0], geolocation[1], geolocation[2], geolocation[3], geolocation[4], geolocation[5], geolocation[6], geolocation[7]);
										break;
									default:
										continue;
									}

									if (! SaveFileToDB (insert_file_sql, System.Convert.FromBase64String (value)))
									{
										ReportInsertFileError (relationId, tags[1], tags[0], eventLogSource, null);
									}
								}
								else if (tags[1] == "Picture")
								{
									HandlePictureWcatMedia (dataItems[d], relationId, eventLogSource);
								}
								continue;
							default:
								continue;
							}

							if (! UpdateDB (update_sql))
							{
								ReportUpdateError (relationId, tags[0], tags[1], value, eventLogSource);
							}
						}
					}
				}

				// Runs once, after all items, and its result is not checked.
				UpdateDB (Sql_Update_wcat_preparedness_dates (relationId.insp_seq_no));
				return true;
			}
			catch (Exception e)
			{
				// The message joins the relation description with the exception text and is stored
				// as a queue log record with status "3".
				string errorMessage = "Tilsyn kunne ikke skrives til databasen. " + relationId.AsString () + "\nException: " + e.Message;
				InsertQueueLogRecord (relationId.queue_id, "3", errorMessage, eventLogSource, null);
				return false;
			}
			finally
			{
				CloseConnection ();
			}
		}

		/// <summary>
		/// A URL of "none" means there is no file to fetch. If the download returns null, the
		/// download exception is reported and nothing is inserted. The stored file name
		/// "BilledeFraUrl.jpg" sets these rows apart from inline pictures, which are stored as
		/// "Billede.jpg". The report keys come from tags[2] to tags[5] of the item id.
		/// </summary>
		private void HandlePictureWater(DataItem dataItem, RelationId relationId, string eventLogSource)
		{
			string [] tags = dataItem.Id.Split (new Char[] {'$'});

			string fileLocationJpg = dataItem.URL;
			if (fileLocationJpg == "none") {
				return;
			}

			TeltevikService teltevik = new TeltevikService (GetTeltevikConfiguration (eventLogSource), logsDirectory);
			Exception exception;
			byte[] blob_data = teltevik.DownloadFile (fileLocationJpg, relationId, out exception);
			if (blob_data == null) {
				ReportInsertFileError (relationId, tags [1], tags [0], eventLogSource, exception);
				return;
			}

			OpenConnection ();

			string new_seq_no = Get_seq_no ("wcat_inspec_report_media");

			string[] geolocation = ExtractGeolocation(dataItem.Geolocation);

			string insert_file_sql = Sql_Insert_File_Water (new_seq_no, relationId.insp_seq_no, tags[2], tags[3], tags[4], tags[5], "BilledeFraUrl.jpg", "jpg", geolocation[0], geolocation[1], geolocation[2], geolocation[3], geolocation[4], geolocation[5], geolocation[6], geolocation[7]);

			if(! SaveFileToDB(insert_file_sql, blob_data))
			{
				ReportInsertFileError (relationId, tags [1], tags [0], eventLogSource, null);
			}
		}

		/// <summary>
		/// Same download-then-insert flow as HandlePictureWater, but the row goes to wcat_media
		/// through Sql_Insert_Media_Water, which takes no report keys from the id.
		/// </summary>
		private void HandlePictureWcatMedia(DataItem dataItem, RelationId relationId, string eventLogSource)
		{
			string [] tags = dataItem.Id.Split (new Char[] {'$'});

			string fileLocationJpg = dataItem.URL;
			if (fileLocationJpg == "none") {
				return;
			}

			TeltevikService teltevik = new TeltevikService (GetTeltevikConfiguration (eventLogSource), logsDirectory);
			Exception exception;
			byte[] blob_data = teltevik.DownloadFile (fileLocationJpg, relationId, out exception);
			if (blob_data == null) {
				ReportInsertFileError (relationId, tags [1], tags [0], eventLogSource, exception);
				return;
			}

			OpenConnection ();

			string new_seq_no = Get_seq_no ("wcat_media");

			string[] geolocation = ExtractGeolocation(dataItem.Geolocation);

			string insert_file_sql = Sql_Insert_Media_Water (new_seq_no, relationId.insp_seq_no, "BilledeFraUrl.jpg", "jpg", geolocation[0], geolocation[1], geolocation[2], geolocation[3], geolocation[4], geolocation[5], geolocation[6], geolocation[7]);

			if(! SaveFileToDB(insert_file_sql, blob_data))
			{
				ReportInsertFileError (relationId, tags [1], tags [0], eventLogSource, null);
			}
		}

		/// <summary>
		/// Maps approved to "01", not_approved to "02" and review to "03". Any other status, null
		/// included, keeps the starting "01" because the switch has no default.
		/// </summary>
		private string GetCheckpointStatusCode(string elementStatus)
		{
			string status_code = "01";
			switch (elementStatus) 
			{
			case "approved":
				status_code = "01";
				break;
			case "not_approved":
				status_code = "02";
				break;
			case "review":
				status_code = "03";
				break;
			}
			return status_code;
		}

		/// <summary>
		/// Acts only on ids with exactly three '$' parts whose third part is "Checkpoint". For
		/// example, "A$B$Checkpoint" updates the status for keys A and B.
		/// </summary>
		private void SaveCheckpointStatus(ElementList elementList, RelationId relationId, string eventLogSource)
		{
			string elementId = elementList.Id;
			string elementStatus = elementList.Status;



			string[] tags = elementId.Split (new Char[] {'$'});

			if (tags.Length == 3) 
			{
				if (tags [2].Equals ("Checkpoint")) 
				{
					string status_code = GetCheckpointStatusCode (elementStatus);

					string update_sql = Sql_Update_Checkpoint_Status (tags [0], tags [1], status_code);

					if(! UpdateDB(update_sql))
					{
						ReportUpdateError (relationId, "ind_inspec_report", "status_code", status_code, eventLogSource);
					}
				}
			}
		}

		/// <summary>
		/// This numbering differs from GetCheckpointStatusCode: approved is "0", review is "1" and
		/// not_approved is "2". Unknown values fall back to "0".
		/// </summary>
		private string GetCheckpointStatusCondition(string condition)
		{
			string state = "0";
			switch (condition) 
			{
			case "approved":
				state = "0";
				break;
			case "review":
				state = "1";
				break;
			case "not_approved":
				state = "2";
				break;
			}
			return state;
		}

		/// <summary>
		/// Opens the shared connection only if it is closed. It returns the first column of the
		/// first matching row, or an empty string when no row matches.
		/// </summary>
		private string GetReportSeqNo(string insp_seq_no, string ext_seq_no, string table_name, string column_name, string attr_name)
		{
			if (myConnection.State == System.Data.ConnectionState.Closed) 
			{
				myConnection.Open();
			}

			DataSet myDataSet2 = new DataSet("myDataSet");
			string sqlCommand = Sql_Select_report_seq_no (insp_seq_no, ext_seq_no, table_name, column_name, attr_name);
			myCommand.CommandText = sqlCommand;
			myDataAdapter.Fill(myDataSet2, "report_seq_no");
			if (myDataSet2.Tables[0].Rows.Count == 0)
			{
				return "";
			}

			// One row and several rows give the same result: the first row's value.
			if (myDataSet2.Tables[0].Rows.Count == 1)
			{
				return myDataSet2.Tables[0].Rows[0].ItemArray[0].ToString();
			}

			return myDataSet2.Tables[0].Rows[0].ItemArray[0].ToString();

		}

		/// <summary>
		/// Acts only on six-part ids whose second part is "attr_condition". It looks up the report
		/// row for this inspection and the keys tags[2] to tags[5]. If the row exists it is
		/// updated; otherwise a new row is inserted with a fresh sequence number. Saving the same
		/// element again therefore updates rather than duplicates.
		/// </summary>
		private void SaveCheckpointStatusWater(ElementList elementList, RelationId relationId, string eventLogSource)
		{
			string elementId = elementList.Id;
			string elementStatus = elementList.Status;
			string [] tags = elementId.Split (new Char[] {'$'});

			if (tags.Length == 6) 
			{
				if (tags [1].Equals ("attr_condition")) 
				{
					string state = GetCheckpointStatusCondition (elementStatus);
					string report_seq_no = GetReportSeqNo (relationId.insp_seq_no, tags[2], tags[3], tags[4], tags[5]);

					string update_sql = "";
					if(report_seq_no.Length > 0)
					{
						update_sql = Sql_Update_wcat_inspec_report ("attr_condition", report_seq_no, state);
					} else {
						report_seq_no = Get_seq_no ("wcat_inspec_report");
						update_sql = Sql_Insert_wcat_inspec_report_Record (report_seq_no, relationId.insp_seq_no, tags[2], tags[3], tags[4], tags[5], state);
					}

					if(! UpdateDB(update_sql))
					{
						ReportUpdateError (relationId, "wcat_inspec_report", "attr_condition", state, eventLogSource);
					}
				}
			}
		}

		/// <summary>
		/// Returns eight strings: UTM easting, UTM northing, altitude, heading, accuracy, sortable
		/// timestamp, longitude and latitude. All eight are empty when the location is missing,
		/// when longitude or latitude is empty, or when any step throws. A null altitude, heading,
		/// accuracy or date string also throws and leads to the all-empty result.
		/// </summary>
		private string[] ExtractGeolocation(Geolocation geolocation)
		{
			string[] geolocationValues = {"", "", "", "", "", "", "", ""};

			if ((geolocation == null) || (geolocation.Longitude.Length == 0) || (geolocation.Latitude.Length == 0)) 
			{
				return geolocationValues;
			}

			try 
			{
				// The dot is turned into a comma before parsing, so the parse expects a culture
				// that uses a comma as its decimal separator. For example, "12.5" becomes "12,5"
				// and is read as 12.5.
				double lon = Double.Parse (geolocation.Longitude.Replace(".", ","));
				double lat = Double.Parse (geolocation.Latitude.Replace(".", ","));

				double alt = 0;
				// Unparsable optional values leave 0, which is later treated as unknown.
				Double.TryParse (geolocation.Altitude.Replace(".", ","), out alt);

				double head = 0;
				Double.TryParse (geolocation.Heading.Replace(".", ","), out head);

				double acc = 0;
				Double.TryParse (geolocation.Accuracy.Replace(".", ","), out acc);

				// Keeps at most the first 19 characters, the length of the "s" pattern written
				// back below, which drops any trailing fraction or offset.
				if (geolocation.Date.Length > 19) 
				{
					geolocation.Date = geolocation.Date.Substring(0, 19);
				}

				DateTime dateTime = new DateTime();
				DateTime.TryParse(geolocation.Date, out dateTime);


				// ConvertGPS turns latitude and longitude into easting and northing.
				UTM utm = new GPS().ToUTM(new LatLng(lat, lon, 32));


				// Numbers are formatted with six decimals and commas turned back into dots. For
				// example, 12.5 becomes "12,500000" and then "12.500000". Altitude uses plain
				// ToString instead of six decimals.
				string utmE = utm.Easting.ToString("F6").Replace(",", ".");
				string utmN = utm.Northing.ToString("F6").Replace(",", ".");
				string alt_str = alt.ToString().Replace(",", ".");
				string head_str = head.ToString("F6").Replace(",", ".");
				string acc_str = acc.ToString("F6").Replace(",", ".");
				string time_str = dateTime.ToString("s");
				string gpsLon = lon.ToString ("F6").Replace (",", ".");
				string gpsLat = lat.ToString ("F6").Replace (",", ".");

				geolocationValues[0] = utmE;
				geolocationValues[1] = utmN;
				geolocationValues[2] = alt_str;
				geolocationValues[3] = head_str;
				geolocationValues[4] = acc_str;
				geolocationValues[5] = time_str;
				geolocationValues[6] = gpsLon;
				geolocationValues[7] = gpsLat;

				// A zero optional value is written as empty rather than "0".
				if (alt == 0) 
				{ 
					geolocationValues[2] = "";
				}
				if (head == 0) 
				{ 
					geolocationValues[3] = "";
				}
				if (acc == 0) 
				{ 
					geolocationValues[4] = "";
				}
				// Year 1 is DateTime's default value, which is left in place when the date could
				// not be parsed.
				if (dateTime.Year == 1) 
				{ 
					geolocationValues[5] = "";
				}

				return geolocationValues;
			} 
			catch 
			{
				return  new string [] {"", "", "", "", "", "", "", ""};
			}
		}

		/// <summary>
		/// Prefixes the note with "Notesblok", today's date and a colon. Any existing control note
		/// is kept below it after a blank line, so the newest note comes first. If reading the
		/// existing note fails for any reason, including no matching row, the error is swallowed
		/// and only the new note is written.
		/// </summary>
		private void SaveNote(string note, RelationId relationId, string eventLogSource)
		{
			string newLine = "\r\n";
			string inspector_note = "Notesblok " + DateTime.Now.ToString ("dd-MM-yyyy") + ":" + note;

			try {
				if (myConnection.State == System.Data.ConnectionState.Closed)
				{
					myConnection.Open();
				}

				DataSet myNoteDataSet2 = new DataSet("NoteDataSet");
				string sqlReadNoteCommand = Sql_Select_ind_inspec_real (relationId.insp_seq_no);
				myCommand.CommandText = sqlReadNoteCommand;
				myDataAdapter.Fill(myNoteDataSet2, "Note");

				string existing_note = myNoteDataSet2.Tables[0].Rows[0].ItemArray[0].ToString();
				if (existing_note.Length > 0) {
					inspector_note = inspector_note + newLine + newLine + existing_note;
				} 
			}
			catch
			{
			}

			string update_sql = Sql_Update_ind_inspec_real ("control_note", relationId.insp_seq_no, inspector_note);
			if(! UpdateDB(update_sql))
			{
				ReportUpdateError (relationId, "ind_inspec_real", "control_note", inspector_note, eventLogSource);
			}

			return;
		}

		/// <summary>
		/// Runs two queries for the inspection. It then inserts automatic records for each storage
		/// site (first column of Storag1) and each tank (first column of Storag2). Insert results
		/// are not checked.
		/// </summary>
		private void CreateAgrStorageTankAutoRecords(string insp_seq_no)
		{
			DataSet myDataSet2 = new DataSet("AgrStorageTankDataSet");
			string sqlCommand = Sql_Storag1 (insp_seq_no);
			myCommand.CommandText = sqlCommand;
			myDataAdapter.Fill(myDataSet2, "Storag1");
			sqlCommand = Sql_Storag2 (insp_seq_no);
			myCommand.CommandText = sqlCommand;
			myDataAdapter.Fill(myDataSet2, "Storag2");
			DataTable dt1 = myDataSet2.Tables["Storag1"];
			int storag1_rc = dt1.Rows.Count;
			DataTable dt2 = myDataSet2.Tables["Storag2"];
			int storag2_rc = dt2.Rows.Count;
			for (int rc = 0; rc < storag1_rc; rc++)
			{
				string agr_site_seq_no = dt1.Rows[rc].ItemArray[0].ToString();
				UpdateDB (Sql_Insert_agr_storage_site_auto_records (agr_site_seq_no));
			}

			for (int rc = 0; rc < storag2_rc; rc++)
			{
				string agr_tank_seq_no = dt2.Rows[rc].ItemArray[0].ToString();
				UpdateDB (Sql_Insert_agr_storage_tank_auto_records (agr_tank_seq_no));
			}

		}

		/// <summary>
		/// Returns the first column of the first row. With no matching row, Rows[0] throws.
		/// </summary>
		private string GetSiteSysType(string insp_seq_no)
		{
			DataSet myDataSet2 = new DataSet("myDataSet");
			string sqlCommand = Sql_SiteSysType (insp_seq_no);
			myCommand.CommandText = sqlCommand;
			myDataAdapter.Fill(myDataSet2, "SiteSysType");

			return myDataSet2.Tables[0].Rows[0].ItemArray[0].ToString();
		}
			
		/// <summary>
		/// Replaces the shared myConnection and myCommand with new objects, so later queries use
		/// this connection. Success is judged by opening the connection and running SELECT 1. A
		/// failure writes an error to the event log, including the connection string, and returns
		/// false. Errors from the event log itself are ignored, and the connection is closed on
		/// every path.
		/// </summary>
		public Boolean OdbcOK(string eventLogSource)
		{
			string connectionString = CreateConnectionString ();
			try
			{

				myConnection = new SqlConnection(connectionString);
				myCommand = new SqlCommand();
				myCommand.Connection = myConnection;

				myConnection.Open();
				myCommand.CommandText = "SELECT 1";
				myCommand.ExecuteScalar();
			}
			catch (Exception e)
			{
				string eventLogMessage = "Der kunne ikke oprettes forbindelse til databasen!!!\nGeoEnvironDB: " + connectionString +  "\nDette kan skyldes, at ODBC forbindelsen til databasen ikke findes på serveren eller at servicen ikke har de fornødne rettigheder til at anvende den.\nFejl: " + e.Message;
				try 
				{
					EventLog.WriteEntry(eventLogSource, eventLogMessage, EventLogEntryType.Error, 0, 4);
				}
				catch 
				{
				}					
				return false;
			}
			finally
			{
				if (myConnection.State == System.Data.ConnectionState.Open) 
				{
					myConnection.Close();
				}
			}
			return true;
		}

		/// <summary>
		/// Reads the active flag of the queue server row with id 'MICRO'. COALESCE turns a null
		/// flag into 0. Only 1 counts as active; other values log a warning and return false. If no
		/// row exists, ExecuteScalar returns null and the int cast throws, which logs an error and
		/// returns false. This method also replaces the shared connection and command.
		/// </summary>
		public Boolean ServiceIsActive(String eventLogSource)
		{
			string connectionString = CreateConnectionString ();
			try
			{
				myConnection = new SqlConnection(connectionString);
				myCommand = new SqlCommand();
				myCommand.Connection = myConnection;

				myConnection.Open();
				myCommand.CommandText = "SELECT COALESCE(CONVERT(int, active), 0) FROM sfc_queueserver WHERE queueserverid = 'MICRO'";
				int active = (int) myCommand.ExecuteScalar();
				if (active == 1) 
				{
					return true;
				}
				else
				{
					string eventLogMessage = "Teltevik servicen er ikke aktiv!\nServicen kan sættes aktiv i GeoEnviron";
					try 
					{
						EventLog.WriteEntry(eventLogSource, eventLogMessage, EventLogEntryType.Warning, 0, 1);
					}
					catch 
					{
					}					
					return false;

				}
			}
			catch (Exception)
			{
				string eventLogMessage = "Teltevik servicen kunne ikke kontrollere om servicen er sat aktiv!";
				try 
				{
					EventLog.WriteEntry(eventLogSource, eventLogMessage, EventLogEntryType.Error, 0, 4);
				}
				catch 
				{
				}
				return false;
			}
			finally
			{
				if (myConnection.State == System.Data.ConnectionState.Open) 
				{
					myConnection.Close();
				}
			}
		}

		/// <summary>
		/// Splits on '.', parses at most four parts and leaves missing parts at 0. For example,
		/// "2.3" gives {2,3,0,0} and "1.2.3.4.5" gives {1,2,3,4}. A non-numeric part throws
		/// FormatException.
		/// </summary>
		private int[] GetDBVersionAsIntArray(string dbVersion)
		{
			int[] dbVersionArray = new int[]{0, 0, 0, 0};

			string [] tags = dbVersion.Split (new Char[] {'.'});
			int tagsUsed = tags.Length;
			if (tagsUsed > 4) 
			{
				tagsUsed = 4;
			}
			for (int i = 0; i < tagsUsed; i++) 
			{ 
				dbVersionArray[i] = int.Parse(tags[i]);
			}

			return dbVersionArray;
		}

		/// <summary>
		/// Compares the parts from the most significant down, and the first differing part decides.
		/// For example, current "2.10" against required "2.9" compares 10 with 9 and returns true,
		/// while current "2.1" against required "2.1.1" finds 0 below 1 and returns false. Equal
		/// versions return true.
		/// </summary>
		private Boolean IsCurrentDBVersionSufficient(string currentDBVersion, string requiredDBVersion)
		{
			int[] requiredDBVersionArray = GetDBVersionAsIntArray(requiredDBVersion);
			int[] currentDBVersionArray = GetDBVersionAsIntArray(currentDBVersion);

			for (int i = 0; i < 4; i++) 
			{
				if (requiredDBVersionArray[i] != currentDBVersionArray[i]) 
				{
					if (requiredDBVersionArray[i] > currentDBVersionArray[i]) 
					{ 
						return false; 
					}

					if (requiredDBVersionArray[i] < currentDBVersionArray[i]) 
					{ 
						return true; 
					}
				}
			}
			return true;
		}


	}
}
