/*
 * Writes the answers of a completed inspection back to the database, and supplies small helpers
 * used when building the checkpoint lists sent to the tablet. SaveInspectionVirkAgr opens the
 * connection and walks every check, checkpoint and answer in the response. It dispatches on the
 * first $-separated part of each answer id to a matching SQL builder, UpdateDB or a media insert,
 * and saves the gathered free-text notes once at the end. Empty picture answers fall back to
 * HandlePictureVirkAgr, which downloads the image by URL. The other helpers format dates, answer
 * codes, selection text and $-joined ids, and GetInspectionDataWater fills one DataSet table per
 * query through the shared command and adapter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Teltevik.entities.request;

namespace SelroRo
{
    public partial class Database
    {
        /// <summary>
        /// Returns true when the loops finish, even if some UpdateDB or file saves failed, because
        /// those failures are only reported and the loop carries on. It returns false only when an
        /// exception escapes, for example from a malformed id, invalid base64 or a null Value. That
        /// stops all remaining answers and writes one queue log record. The finally block closes
        /// the connection on both paths.
        /// </summary>
        private bool SaveInspectionVirkAgr(Teltevik.entities.response.Response response, RelationId relationId, string eventLogSource)
        {
            try
            {
                // Collects every non-empty note answer across all checks, so they can be written
                // as one combined note after the loop rather than with one write per answer.
                StringBuilder notes = new StringBuilder();
                // Used both to normalise answer text and to separate note blocks, so stored text
                // carries CRLF line endings.
                string lineBreak = "\r\n";

                // Open the database connection
                this.OpenConnection();

                // Checks, each ElementList and each DataItemList are indexed without null checks.
                // A null array throws, and the catch below treats that as a failure of the whole
                // save.
                for (int checkIndex = 0; checkIndex < response.Checks.Length; checkIndex++)
                {
                    Teltevik.entities.response.ElementList[] checkpoints = response.Checks[checkIndex].ElementList;
                    for (int cpIndex = 0; cpIndex < checkpoints.Length; cpIndex++)   // Run trough all checkpoints in section
                    {
                        // The checkpoint status is stored once per checkpoint, before any of its
                        // answers are dispatched and whether or not it has answers.
                        SaveCheckpointStatus(checkpoints[cpIndex], relationId, eventLogSource);

                        Teltevik.entities.response.DataItem[] answer = checkpoints[cpIndex].DataItemList;
                        for (int ansIndex = 0; ansIndex < answer.Length; ansIndex++)   // Run trough all questions (answers) in the checkpoint
                        {
                            // Format of the answerId string 'ext_no$table_name$column_name$...' where ... denotes additional info like option value and/or meta data table name
                            string answerId = answer[ansIndex].Id;
                            // Every \n becomes \r\n, including one already preceded by \r. A null
                            // Value throws and ends the whole save through the catch below.
                            string answerText = answer[ansIndex].Value.Replace("\n", lineBreak);   // Turn linebreaks into CRLF
                            // Index 0 chooses the switch case, and later indexes are passed to the
                            // SQL builders. For example, 'site$12$address' splits into 'site',
                            // '12' and 'address'. Each case reads a fixed number of parts, so an
                            // id with fewer parts than its case reads throws
                            // IndexOutOfRangeException.
                            string[] answerParts = answerId.Split('$');
                            string sqlUpdate = "";

                            // Prefixes with no case reach the default branch and are ignored
                            // without any report.
                            switch (answerParts[0])
                            {
                                case "note":
                                    // Empty note answers are skipped, so no heading is written
                                    // without text.
                                    if (answerText.Length > 0)
                                    {
                                        // Example: id 'note$Tank' with text 'leak\r\nfound'
                                        // appends two CRLFs, then 'Tank:', a CRLF and the text.
                                        // The leading CRLFs put a blank line between notes, and
                                        // also before the first one.
                                        string note = lineBreak + lineBreak + answerParts[1] + ":" + lineBreak + answerText;
                                        notes.Append(note);
                                    }
                                    break;
                                
                                /**************************
                                 *    Site            *
                                 **************************/

                                case "site":
                                    // Most cases follow this pattern. They build an UPDATE from
                                    // the id parts and the text, run it, report a false result
                                    // with the prefix, the second id part and the text, and then
                                    // move on to the next answer.
                                    sqlUpdate = Sql_Update_site(answerParts[1], answerParts[2], answerText);
                                    // ReportUpdateError gets answerParts[1] and never
                                    // answerParts[2], whichever builder produced the SQL.
                                    if (!UpdateDB(sqlUpdate)) ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                /**************************
                                 *         Industry       *
                                 **************************/

                                case "ind_industry":
                                    sqlUpdate = Sql_Update_ind_industry(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate)) ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "ind_descr_product":  
                                    sqlUpdate = Sql_Update_ind_descr_product(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate)) ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "ind_env_assesment":
                                    // Reads answerParts[3] as well, so ids with this prefix need
                                    // at least four $-separated parts. The other three-part
                                    // builders below follow the same rule.
                                    sqlUpdate = Sql_Update_ind_env_assesment(answerParts[1], answerParts[2], answerParts[3], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "ind_surroundings":  
                                    sqlUpdate = Sql_Update_ind_surroundings(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "bld_land_reg_contam":  
                                    sqlUpdate = Sql_Update_bld_land_reg_contam(answerParts[1], answerParts[2], answerParts[3], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "bld_land_reg_report":  
                                    sqlUpdate = Sql_Update_bld_land_reg_report(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "ind_air_emis_source":  
                                    sqlUpdate = Sql_Update_ind_air_emis_source(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "ind_air_emis_process":  
                                    sqlUpdate = Sql_Update_ind_air_emis_process(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "ind_heating":  
                                    // Reads parts up to index 4, so these ids need at least five
                                    // parts.
                                    sqlUpdate = Sql_Update_ind_heating(answerParts[1], answerParts[2], answerParts[3], answerParts[4], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "ind_w_water_amount":  
                                    // Reads parts up to index 5 and therefore needs at least six
                                    // parts.
                                    sqlUpdate = Sql_Update_ind_w_water_amount(answerParts[1], answerParts[2], answerParts[3], answerParts[4], answerParts[5], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "ind_w_water_subst":  
                                    sqlUpdate = Sql_Update_ind_w_water_subst(answerParts[1], answerParts[2], answerParts[3], answerParts[4], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "tank_oil_separator":  
                                    sqlUpdate = Sql_Update_tank_oil_separator(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "tank_sand_trap":  
                                    sqlUpdate = Sql_Update_tank_sand_trap(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;
                                
                                case "ind_haz_waste_storage":  
                                    sqlUpdate = Sql_Update_ind_haz_waste_storage(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "wst_x_prod_exemp_eak_fractions":  
                                    sqlUpdate = Sql_Update_wst_x_prod_exemp_eak_fractions(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "ind_noise":  
                                    sqlUpdate = Sql_Update_ind_noise(answerParts[1], answerParts[2], answerParts[3], answerParts[4], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "tank":  
                                    sqlUpdate = Sql_Update_tank(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "ind_rawmaterial":  
                                    sqlUpdate = Sql_Update_ind_rawmaterial(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "ind_waste_production":  
                                    sqlUpdate = Sql_Update_ind_waste_production(answerParts[1], answerParts[2], answerParts[3], answerParts[4], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "wst_transp_quantities":  
                                    sqlUpdate = Sql_Update_wst_transp_quantities(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "wst_datasheet":  
                                    sqlUpdate = Sql_Update_wst_datasheet(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                /******************************
                                 *         Agriculture        *
                                 ******************************/
                                case "agr_subst_used":  
                                    // Agriculture substance ids carry five parts, like the heating
                                    // and noise cases.
                                    sqlUpdate = Sql_Update_agr_subst_used(answerParts[1], answerParts[2], answerParts[3], answerParts[4], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                /*****************************
                                 *     Task-specific info    *
                                 *****************************/
                                case "agr_storage_tank":  
                                    sqlUpdate = Sql_Update_agr_storage_tank(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_storage_site_lay_out":  
                                    sqlUpdate = Sql_Update_agr_storage_site_lay_out(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_storage_site_dist_req":  
                                    sqlUpdate = Sql_Update_agr_storage_site_dist_req(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_storage_site_cover":  
                                    sqlUpdate = Sql_Update_agr_storage_site_cover(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_storage_site_risk":  
                                    sqlUpdate = Sql_Update_agr_storage_site_risk(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_storage_tank_general":  
                                    sqlUpdate = Sql_Update_agr_storage_tank_general(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_storage_tank_risk":  
                                    sqlUpdate = Sql_Update_agr_storage_tank_risk(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_storage_tank_alarm":  
                                    sqlUpdate = Sql_Update_agr_storage_tank_alarm(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_storage_tank_control":  
                                    sqlUpdate = Sql_Update_agr_storage_tank_control(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_storage_tank_log":  
                                    sqlUpdate = Sql_Update_agr_storage_tank_log(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_storage_tank_pump":  
                                    sqlUpdate = Sql_Update_agr_storage_tank_pump(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_storage_tank_drainage":  
                                    sqlUpdate = Sql_Update_agr_storage_tank_drainage(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;
                                
                                case "agr_arrangement":  
                                    sqlUpdate = Sql_Update_agr_arrangement(answerParts[1], answerParts[2], answerParts[3], answerParts[4], answerParts[5], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_lease":  
                                    // The widest case: it reads parts up to index 6, so a lease id
                                    // needs at least seven parts.
                                    sqlUpdate = Sql_Update_agr_lease(answerParts[1], answerParts[2], answerParts[3], answerParts[4], answerParts[5], answerParts[6], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "ind_enforce":  
                                    sqlUpdate = Sql_Update_ind_enforce(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_w_water_emis":  
                                    sqlUpdate = Sql_Update_agr_w_water_emis(answerParts[1], answerParts[2], answerParts[3], answerText);
                                    if (!UpdateDB(sqlUpdate)) ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                case "agr_washing_site":  
                                    sqlUpdate = Sql_Update_agr_washing_site(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate)) ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                /******************************
                                 *          Evaluation        *
                                 ******************************/

                                case "ind_evaluation":  
                                    sqlUpdate = Sql_Update_ind_evaluation(answerParts[1], answerParts[2], answerParts[3], answerParts[4], answerText);
                                    if (!UpdateDB(sqlUpdate)) ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                /******************************
                                *     Checkpoint Report Media *
                                ******************************/
                                case "ind_inspec_report_media": 
                                    // Pictures, audio and movies are base64 strings
                                    if (answerText.Length > 0)
                                    {
                                        // Set only in the Picture, Audio and Movie branches, where
                                        // each file gets its own number before its insert
                                        // statement is built.
                                        string seq_no = "";
                                        // Computed for every media answer, comments included. The
                                        // insert calls read indexes 0 to 7, so the returned array
                                        // must hold at least eight entries.
                                        string[] geo = ExtractGeolocation(answer[ansIndex].Geolocation);
                                        // answerParts[1] names the media kind, and any kind other
                                        // than the four listed is dropped without a report.
                                        switch (answerParts[1])
                                        {
                                            // A comment is stored as an update, and a failure is
                                            // reported against a fixed table and column name
                                            // rather than the id parts.
                                            case "Comment":
                                                sqlUpdate = Sql_Update_Comment(answerParts[2], answerParts[3], answerText);
                                                if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, "ind_inspec_report", "control_comments", answerText, eventLogSource);
                                                break;
                                            case "Picture":
                                                // A fresh sequence number is fetched before each
                                                // insert, so several media answers for the same
                                                // target each get their own row number.
                                                seq_no = Get_seq_no("ind_inspec_report_media");
                                                // The file name and extension are fixed per kind,
                                                // whatever the decoded bytes contain. answerParts[2]
                                                // and [3] identify what the file is attached to.
                                                sqlUpdate = Sql_Insert_File(seq_no, answerParts[2], answerParts[3], "Billede.jpg", "jpg", geo[0], geo[1], geo[2], geo[3], geo[4], geo[5], geo[6], geo[7]);
                                                // Invalid base64 throws FormatException before
                                                // SaveFileToDB runs, which ends the whole save
                                                // through the catch. A false return from
                                                // SaveFileToDB is only reported, with a null
                                                // exception.
                                                if (!SaveFileToDB(sqlUpdate, Convert.FromBase64String(answerText)))  ReportInsertFileError(relationId, answerParts[1], answerParts[0], eventLogSource, null);
                                                break;
                                            case "Audio":
                                                seq_no = Get_seq_no("ind_inspec_report_media");
                                                // Audio follows the picture branch, with its own
                                                // fixed file name and extension.
                                                sqlUpdate = Sql_Insert_File(seq_no, answerParts[2], answerParts[3], "Lyd.ogg", "ogg", geo[0], geo[1], geo[2], geo[3], geo[4], geo[5], geo[6], geo[7]);
                                                if (!SaveFileToDB(sqlUpdate, Convert.FromBase64String(answerText)))  ReportInsertFileError(relationId, answerParts[1], answerParts[0], eventLogSource, null);
                                                break;
                                            case "Movie":
                                                seq_no = Get_seq_no("ind_inspec_report_media");
                                                // Video follows the same steps as picture and audio.
                                                sqlUpdate = Sql_Insert_File(seq_no, answerParts[2], answerParts[3], "Video.mp4", "mp4", geo[0], geo[1], geo[2], geo[3], geo[4], geo[5], geo[6], geo[7]);
                                                if (!SaveFileToDB(sqlUpdate, Convert.FromBase64String(answerText)))  ReportInsertFileError(relationId, answerParts[1], answerParts[0], eventLogSource, null);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // An empty answer means the bytes were not sent inline.
                                        // Only pictures have a URL fallback, so empty audio, movie
                                        // and comment answers store nothing.
                                        if (answerParts[1] == "Picture")
                                        {
                                            // Runs inside this method's try with the connection
                                            // already open, so an exception thrown during the
                                            // download setup or the insert also lands in the catch
                                            // below.
                                            HandlePictureVirkAgr(answer[ansIndex], relationId, eventLogSource);
                                        }
                                    }
                                    break;

                                /***********************
                                *    General Remarks  *
                                ***********************/

                                case "ind_inspec_real":
                                    sqlUpdate = Sql_Update_ind_inspec_real(answerParts[1], answerParts[2], answerText);
                                    if (!UpdateDB(sqlUpdate))ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                /***********************
                                *    Check Answer     *
                                ***********************/
                                case "ind_inspec_report":
                                    sqlUpdate = Sql_Update_ind_inspec_report(answerParts[1], answerParts[2], answerParts[3], answerText);
                                    if (!UpdateDB(sqlUpdate)) ReportUpdateError(relationId, answerParts[0], answerParts[1], answerText, eventLogSource);
                                    break;

                                // Ids whose prefix matches none of the cases above are skipped
                                // here.
                                default:
                                    break;
                            }
                        }
                    }
                }

                // Update the top level note for the inspection
                if (notes.Length > 0)
                {
                    // The combined text begins with the two CRLFs added for its first heading.
                    string note = notes.ToString();
                    // Called once per save, and only when at least one note had text.
                    SaveNote(note, relationId, eventLogSource);
                }

                return true;
            }
            catch (Exception e)
            {
                // The Danish message includes the relation id, so the log record shows which
                // inspection could not be written.
                string message = "Tilsyn kunne ikke skrives til databasen. " + relationId.AsString() + "\nException: " + e.Message;
                // Every exception, whatever its source, is logged through this one call with the
                // code '3' and then swallowed, so callers see only the false return.
                InsertQueueLogRecord(relationId.queue_id, "3", message, eventLogSource, null);
                return false;
            }
            finally
            {
                // Runs after either return statement, so the connection opened at the start is
                // closed whether the save succeeded or failed.
                this.CloseConnection();
            }
        }
        /// <summary>
        /// Fetches a picture whose bytes were not sent inline and stores it as a media file. The id
        /// is split again here because only the DataItem is passed in, and its parts are used as in
        /// the inline picture branch.
        /// </summary>
        private void HandlePictureVirkAgr(Teltevik.entities.response.DataItem dataItem, RelationId relationId, string eventLogSource)
        {
            string[] answerParts = dataItem.Id.Split('$');
            string strImage = dataItem.URL;

            // 'none' marks a picture with nothing to fetch, and in that case nothing is stored or
            // reported.
            if (strImage == "none")
            {
                return;
            }

            // A new service is created for every picture, using the configuration for this event
            // log source and the shared logsDirectory.
            TeltevikService teltevikService = new TeltevikService(this.GetTeltevikConfiguration(eventLogSource), logsDirectory);
            Exception retException;
            // A null result signals a failed download, and the out exception carries the cause
            // into the error report.
            byte[] imageByteArray = teltevikService.DownloadFile(strImage, relationId, out retException);
            if (imageByteArray == null)
            {
                // Unlike the inline branch, this report passes along the download exception.
                ReportInsertFileError(relationId, answerParts[1], answerParts[0], eventLogSource,retException);
                return;
            }

            // The insert needs an open connection. When this is called from SaveInspectionVirkAgr,
            // that method's finally block does the closing.
            this.OpenConnection();
            // The sequence number is fetched only after a successful download, so a failed
            // download uses no number.
            string seq_no = Get_seq_no("ind_inspec_report_media");
            string[] geo = ExtractGeolocation(dataItem.Geolocation);
            // Uses a file name different from the inline picture branch, so URL downloads can be
            // told apart from inline pictures by name.
            string sqlUpdate = Sql_Insert_File(seq_no, answerParts[2], answerParts[3], "BilledeFraUrl.jpg", "jpg", geo[0], geo[1], geo[2], geo[3], geo[4], geo[5], geo[6], geo[7]);
            if (!SaveFileToDB(sqlUpdate, imageByteArray)) ReportInsertFileError(relationId, answerParts[1], answerParts[0], eventLogSource, null);
        }
        /// <summary>
        /// Builds the fixed answer choices: codes 0, 1, 8 and 9 with Danish texts, and a third
        /// argument running from 1 to 4. GetAnswer maps the same codes back to the same texts.
        /// </summary>
        private KeyValuePair[] CreateAnswerKeyValuePairList()
        {
            // Each entry is constructed first, because Create is then called on the existing
            // object.
            KeyValuePair[] list = new KeyValuePair[] { new KeyValuePair(), new KeyValuePair(), new KeyValuePair(), new KeyValuePair() };

            list[0].Create("0", "Nej", 1);
            list[1].Create("1", "Ja", 2);
            list[2].Create("8", "Irrelevant", 3);
            list[3].Create("9", "Ej oplyst", 4);

            return list;
        }

        /*******************************************************
		 *  Helper functions for creating the checkpoint lists  *
		 *  used in the XML created and sent to the tablet      *
		 *******************************************************/
        private string GetDate(string date)
        {
            // Strings shorter than ten characters are returned as they are, and longer ones keep
            // only their first ten. For example, 'yyyy-MM-dd HH:mm:ss' becomes 'yyyy-MM-dd'. A
            // null argument throws.
            if (date.Length < 10)
            {
                return date;
            }

            return date.Substring(0, 10);
        }
        /// <summary>
        /// Reverses the codes of CreateAnswerKeyValuePairList: '1', '0' and '8' map to their texts,
        /// while '9', an empty string and any other value all fall through to 'Ej oplyst'. Equals
        /// is called on the argument, so null throws.
        /// </summary>
        private string GetAnswer(string answer)
        {
            if (answer.Equals("1")) { return "Ja"; }
            if (answer.Equals("0")) { return "Nej"; }
            if (answer.Equals("8")) { return "Irrelevant"; }

            return "Ej oplyst";
        }
        /// <summary>
        /// Returns the Value of the first entry marked Selected, so if several entries are selected
        /// the lowest index wins.
        /// </summary>
        private string GetSelectedValue(KeyValuePair[] keyValuePairList)
        {
            for (int i = 0; i < keyValuePairList.Length; i++)
            {
                if (keyValuePairList[i].Selected == true)
                    return keyValuePairList[i].Value;
            }

            // Same text as the one passed for the placeholder entry in CreateStdCommentsList.
            return "(ingen valgt)";
        }
        /// <summary>
        /// Every Create*Id helper builds a $-joined id with a fixed shape: a prefix, a field kind,
        /// then the sequence number, table, column and attribute. Example: ('17',
        /// 'wcat_catchment_plant', '', 'Basisoplysninger') gives
        /// 'wcat_inspec_report$attr_condition$17$wcat_catchment_plant$$Basisoplysninger'. The empty
        /// column leaves two adjacent separators, and the id still splits into six parts.
        /// </summary>
        private string CreateConditionId(string ext_seq_no, string table_name, string column_name, string attr_name)
        {
            return "wcat_inspec_report$attr_condition$" + ext_seq_no +
                "$" + table_name + "$" + column_name + "$" + attr_name;
        }
        /// <summary>
        /// Differs from the condition id only in the second part, attr_value, so both ids can be
        /// built for the same attribute without colliding.
        /// </summary>
        private string CreateAnswerId(string ext_seq_no, string table_name, string column_name, string attr_name)
        {
            return "wcat_inspec_report$attr_value$" + ext_seq_no +
                "$" + table_name + "$" + column_name + "$" + attr_name;
        }
        /// <summary>
        /// The trailing $new adds a seventh part, which keeps the free-text comment id apart from
        /// the standard-comment id built below for the same attribute.
        /// </summary>
        private string CreateCommentId(string ext_seq_no, string table_name, string column_name, string attr_name)
        {
            return "wcat_inspec_report$attr_comments$" + ext_seq_no +
                "$" + table_name + "$" + column_name + "$" + attr_name + "$new";
        }
        /// <summary>
        /// Same as CreateCommentId except for the final $std part.
        /// </summary>
        private string CreateStdCommentId(string ext_seq_no, string table_name, string column_name, string attr_name)
        {
            return "wcat_inspec_report$attr_comments$" + ext_seq_no +
                "$" + table_name + "$" + column_name + "$" + attr_name + "$std";
        }
        /// <summary>
        /// Media ids use their own first part and put the media kind second, so splitting on $
        /// gives the kind at index 1.
        /// </summary>
        private string CreatePictureId(string ext_seq_no, string table_name, string column_name, string attr_name)
        {
            return "wcat_inspec_report_media$Picture$" + ext_seq_no +
                "$" + table_name + "$" + column_name + "$" + attr_name;
        }
        /// <summary>
        /// Same layout as CreatePictureId, with Audio as the kind.
        /// </summary>
        private string CreateAudioId(string ext_seq_no, string table_name, string column_name, string attr_name)
        {
            return "wcat_inspec_report_media$Audio$" + ext_seq_no +
                "$" + table_name + "$" + column_name + "$" + attr_name;
        }

        // Special functions
        private KeyValuePair[] CreateStdCommentsList(ref DataSet inspectionDataSet, string srcTable)
        {
            // A table name missing from the DataSet yields null, and the next line then throws.
            // GetInspectionDataWater fills StdComments_* tables that suit this lookup.
            DataTable sourceTable = inspectionDataSet.Tables[srcTable];
            int numRows = sourceTable.Rows.Count;
            // One extra slot holds the placeholder, so n rows give n + 1 entries.
            KeyValuePair[] list = new KeyValuePair[numRows + 1];

            list[0] = new KeyValuePair();
            // The placeholder always comes first, keyed 'MULLE', with 1 as its third argument.
            list[0].Create("MULLE", "(ingen valgt)", 1);

            for (int i = 0; i < numRows; i++)
            {
                // Get the key and the text from the first two columns in the table
                object[] items = sourceTable.Rows[i].ItemArray;
                list[i + 1] = new KeyValuePair();
                // Each row needs at least two columns, and DBNull values become empty strings
                // through ToString. The third argument is i + 2, which continues after the
                // placeholder's 1: three rows give 2, 3 and 4.
                list[i + 1].Create(items[0].ToString(), items[1].ToString(), i + 2);
            }

            return list;
        }

        /// <summary>
        /// Builds the condition id from the first catchment plant row only, and any further rows
        /// are ignored.
        /// </summary>
        private string CreateCatchmentPlantId(ref DataSet inspectionDataSet)
        {
            // Needs the CatchmentPlant1 table filled by GetInspectionDataWater, and a missing
            // table throws.
            if (inspectionDataSet.Tables["CatchmentPlant1"].Rows.Count > 0)
            {
                string catchmentPlantId = inspectionDataSet.Tables["CatchmentPlant1"].Rows[0].ItemArray[0].ToString();
                return CreateConditionId(catchmentPlantId, "wcat_catchment_plant", "", "Basisoplysninger");
            }
            else
            {
                // A fixed marker string, returned in place of an id when the table has no rows.
                return "doNotUpdate";
            }
        }

        /// <summary>
        /// Same pattern as CreateCatchmentPlantId, but it reads TreatmentFacility1 and passes a
        /// different table and attribute.
        /// </summary>
        private string CreateTreatmentFacilityId(ref DataSet inspectionDataSet)
        {
            if (inspectionDataSet.Tables["TreatmentFacility1"].Rows.Count > 0)
            {
                string treatmentFacilityId = inspectionDataSet.Tables["TreatmentFacility1"].Rows[0].ItemArray[0].ToString();
                return CreateConditionId(treatmentFacilityId, "wcat_treatment_facility", "", "Bygning");
            }
            else
            {
                return "doNotUpdate";
            }
        }

        /// <summary>
        /// Maps one-letter codes to label prefixes. The empty string and any unrecognised code both
        /// give an empty label, and null throws.
        /// </summary>
        private string CreateLabel(string type)
        {
            if (type.Equals("")) { return ""; }
            if (type.Equals("d")) { return "Default: "; }
            if (type.Equals("t")) { return "Default type: "; }
            if (type.Equals("b")) { return "Default beluftningsmetode: "; }
            if (type.Equals("v")) { return "Default volumen: "; }
            if (type.Equals("f")) { return "Default fabrikat: "; }
            if (type.Equals("m")) { return "Default materiale: "; }
            return "";
        }

        /// <summary>
        /// Runs the queries for one inspection in a fixed order and stores each result as a named
        /// table of a new DataSet. Each step overwrites the shared myCommand text before filling
        /// through myDataAdapter, so the adapter must use that command and these fields must not be
        /// used by two callers at once. An exception from any query propagates, and then no DataSet
        /// is returned.
        /// </summary>
        private DataSet GetInspectionDataWater(string insp_seq_no)
        {
            DataSet inspectionDataSet = new DataSet("InspectionDataSet");

            // Check the name of the template
            myCommand.CommandText = Sql_TemplateName(insp_seq_no);
            // Each table name is used only once, so every query gets its own table. Filling the
            // same name twice would add rows to the existing table.
            myDataAdapter.Fill(inspectionDataSet, "TemplateName");

            // Get the name and type of the inspection
            myCommand.CommandText = Sql_InspecNameAndType(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "InspecNameAndType");

            // Get the supervision data
            myCommand.CommandText = Sql_Supervision1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "Supervision1");

            // Get the basic info
            myCommand.CommandText = Sql_Basic1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "Basic1");

            // Standard comments are loaded by category key rather than by inspection, into five
            // separate tables that CreateStdCommentsList can read by name.
            myCommand.CommandText = Sql_StdComments("treat");
            myDataAdapter.Fill(inspectionDataSet, "StdComments_Treat");
            myCommand.CommandText = Sql_StdComments("supply");
            myDataAdapter.Fill(inspectionDataSet, "StdComments_Supply");
            myCommand.CommandText = Sql_StdComments("dist");
            myDataAdapter.Fill(inspectionDataSet, "StdComments_Dist");
            myCommand.CommandText = Sql_StdComments("boring");
            myDataAdapter.Fill(inspectionDataSet, "StdComments_Boring");
            myCommand.CommandText = Sql_StdComments("addit");
            myDataAdapter.Fill(inspectionDataSet, "StdComments_Addit");

            // Get the catchment plant
            myCommand.CommandText = Sql_CatchmentPlant1(insp_seq_no);
            // CreateCatchmentPlantId reads row 0 of this table, and an empty result makes it
            // return 'doNotUpdate'.
            myDataAdapter.Fill(inspectionDataSet, "CatchmentPlant1");

            // Get the preparedness
            myCommand.CommandText = Sql_Preparedness1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "Preparedness1");

            // Get the sampling place
            myCommand.CommandText = Sql_SamplingPlace1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "SamplingPlace1");

            // Get the sampling place type list
            myCommand.CommandText = Sql_SamplingPlace1_Type_List();
            // The *_List queries take no inspection number, so they load lookup values that do not
            // depend on the inspection and store them beside its own rows.
            myDataAdapter.Fill(inspectionDataSet, "SamplingPlace1_Type_List");

            // Get the treatment facility
            myCommand.CommandText = Sql_TreatmentFacility1(insp_seq_no);
            // CreateTreatmentFacilityId reads this table the same way it reads CatchmentPlant1.
            myDataAdapter.Fill(inspectionDataSet, "TreatmentFacility1");

            // Get the filter
            myCommand.CommandText = Sql_Filter1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "Filter1");

            // Get the oxygenation
            myCommand.CommandText = Sql_Oxygenation1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "Oxygenation1");

            // Get the oxygenation type list
            myCommand.CommandText = Sql_Oxygenation1_Type_List();
            myDataAdapter.Fill(inspectionDataSet, "Oxygenation1_Type_List");

            // Get the special water treatment
            myCommand.CommandText = Sql_SpecialWaterTreatment1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "SpecialWaterTreatment1");

            // Get the special water treatment type list
            myCommand.CommandText = Sql_SpecialWaterTreatment1_Type_List();
            myDataAdapter.Fill(inspectionDataSet, "SpecialWaterTreatment1_Type_List");

            // Get the flush
            myCommand.CommandText = Sql_FlushWater1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "FlushWater1");

            // Get the flush water method type list
            myCommand.CommandText = Sql_FlushWater1_MethodType_List();
            myDataAdapter.Fill(inspectionDataSet, "FlushWater1_MethodType_List");

            // Get the flush water recipient type list
            myCommand.CommandText = Sql_FlushWater1_RecipientType_List();
            myDataAdapter.Fill(inspectionDataSet, "FlushWater1_RecipientType_List");

            // Get the flush pump
            myCommand.CommandText = Sql_FlushPump1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "FlushPump1");

            // Get the other technique
            myCommand.CommandText = Sql_OtherTechnique1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "OtherTechnique1");

            // Get the water gauge
            myCommand.CommandText = Sql_WaterGauge1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "WaterGauge1");

            // Get the water gauge measuring method list
            myCommand.CommandText = Sql_WaterGauge1_MeasuringMethod_List();
            myDataAdapter.Fill(inspectionDataSet, "WaterGauge1_MeasuringMethod_List");

            // Get the service reservoir
            myCommand.CommandText = Sql_ServiceReservoir1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "ServiceReservoir1");

            // Get the hydrophore
            myCommand.CommandText = Sql_Hydrophore1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "Hydrophore1");

            // Get the service pump
            myCommand.CommandText = Sql_ServicePump1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "ServicePump1");

            // Get the water tower
            myCommand.CommandText = Sql_WaterTower1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "WaterTower1");

            // Get the booster
            myCommand.CommandText = Sql_Booster1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "Booster1");

            // Get the distribution system
            myCommand.CommandText = Sql_DistSystem1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "DistSystem1");

            // Get the distribution system pipeline
            myCommand.CommandText = Sql_DistSystemPipeline1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "DistSystemPipeline1");

            // Get the distribution system pipeline list type Material types
            myCommand.CommandText = Sql_DistSystemPipeline1_MaterialType_List();
            myDataAdapter.Fill(inspectionDataSet, "DistSystemPipeline1_MaterialType_List");

            // Get the boring Info
            myCommand.CommandText = Sql_BoringInfo1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "BoringInfo1");

            // Get the boring structure type list
            myCommand.CommandText = Sql_BoringInfo1_StructType_List();
            myDataAdapter.Fill(inspectionDataSet, "BoringInfo1_StructType_List");

            // Get the boring material type list
            myCommand.CommandText = Sql_BoringInfo1_MaterialType_List();
            myDataAdapter.Fill(inspectionDataSet, "BoringInfo1_MaterialType_List");

            // Get the supervision evaluation report
            myCommand.CommandText = Sql_Evaluation1(insp_seq_no);
            myDataAdapter.Fill(inspectionDataSet, "Evaluation1");

            // The shared command still holds the last query text after this method returns.
            return inspectionDataSet;
        }
    }
}
