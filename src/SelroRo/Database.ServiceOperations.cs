/*
 * Provides the database side of a queue-processing service: version checks, the queue server's run
 * interval, reading queue items to upload, download or delete, marking their progress, building an
 * outgoing inspection from site data, saving a returned one, queue logging and loading settings
 * from app_settings. Most methods follow one pattern on the shared myCommand: open the connection,
 * set the SQL text, execute, and close the connection again in finally on every return path.
 * Errors are caught inside the methods and turned into return values such as false, -1, an empty
 * array or null, sometimes with a log record. Callers see failures only through those values.
 */
namespace SelroRo
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;

    using Teltevik.entities.request;
    using Teltevik.entities.response;

    public partial class Database
    {
        /// <summary>
        /// Reads the stored version from the first column of the first returned row and lets
        /// IsCurrentDBVersionSufficient compare it with neededVersion. An empty result makes
        /// Rows[0] throw. That, like any connection or query error, ends in the outer catch with an
        /// error event-log entry and false. A version that is too old gives a warning entry
        /// instead, so the event log tells the two causes of false apart.
        /// </summary>
        public bool DatabaseVersionOK(string neededVersion, string eventLogSource)
        {
            try
            {
                OpenConnection();

                DataSet ds = new DataSet("dbVersionDataSet");
                
                myCommand.CommandText = "SELECT programsetup.value FROM programsetup WHERE programsetup.parm = 'databasever'";
                myDataAdapter.Fill(ds, "dbVersion");
                string currentDatabaseVersion = ds.Tables[0].Rows[0].ItemArray[0].ToString();

                if (!IsCurrentDBVersionSufficient(currentDatabaseVersion, neededVersion))
                {
                    string msg = "Databaseversionen er forældet!\n"+
                        "Den nuværende databaseversion er " + currentDatabaseVersion + "\n" + 
                        "Denne version af servicen skal bruge en database med versionsnummer " + neededVersion + 
                        " eller nyere.";
                    
                    // The event-log write has its own empty catch, so a missing or unregistered
                    // source cannot turn the version answer into an exception. The same guard
                    // recurs wherever this file writes to the event log.
                    try
                    {
                        EventLog.WriteEntry(eventLogSource, msg, EventLogEntryType.Warning, 0, 1);
                    }
                    catch { }

                    return false;
                }
                
                return true; //Hvis versionen var høj nok.
            }
            catch
            {
                string msg = "Teltevik servicen kunne ikke kontrollere database versionen!";
                
                try
                {
                    EventLog.WriteEntry(eventLogSource, msg, EventLogEntryType.Error, 0, 4);
                }
                catch { }

                return false;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Any failure is swallowed, including one while opening the connection, so callers get no
        /// sign of whether the record was written.
        /// </summary>
        public void InsertSFC_QueueServerRecord()
        {
            try
            {
                OpenConnection();

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = Sql_InsertSFC_QueueServer();
                myCommand.ExecuteNonQuery();
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                CloseConnection();
            }
        }
        /// <summary>
        /// Like InsertSFC_QueueServerRecord, this gives the caller no result and swallows every
        /// error.
        /// </summary>
        public void UpdateGeoExtApplversionCurrent(string applId, string versionNumber)
        {
            try
            {
                OpenConnection();

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = Sql_UpdateGeoExtApplVersionCurrent(applId, versionNumber);
                myCommand.ExecuteNonQuery();
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// The query's single scalar decides the answer: only text that is exactly "0" yields
        /// false, and any other value such as "1" or "2" yields true. If the query returns no row,
        /// ExecuteScalar gives null and ToString throws. That error, or any other failure, lands in
        /// catch and returns true, so an unreadable version record does not stop the caller.
        /// </summary>
        public bool ServiceVersionOK(string applId, string versionNumber)
        {
            try
            {
                OpenConnection();

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = Sql_SelectGeoExtApplVersionExpired(applId, versionNumber); ;
                if (myCommand.ExecuteScalar().ToString().Equals("0"))
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return true;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Parses the scalar as a whole number, so "60" gives 60. A missing row, a null, or a
        /// non-numeric value such as "60s" all land in catch and give -1. -1 is the only value here
        /// that marks a failed read.
        /// </summary>
        public int GetQueueServerRunIntervalSeconds()
        {
            try
            {
                OpenConnection();

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = Sql_SelectQueueServerRunIntervalSeconds();
                return int.Parse(myCommand.ExecuteScalar().ToString());
            }
            catch
            {
                return -1;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Errors are swallowed, so a failed update leaves the stored interval unchanged and the
        /// caller is not told.
        /// </summary>
        public void SetQueueServerRunIntervalSeconds(int runIntervalSeconds)
        {
            try
            {
                OpenConnection();

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = Sql_UpdateQueueServerRunIntervalSeconds(runIntervalSeconds);
                myCommand.ExecuteNonQuery();
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Each queue row gives its id in column 0 and, in column 1, a pipe-separated key of the
        /// form seq|site or seq|site|ext. For example, "1042|7|A9" gives insp_seq_no "1042",
        /// site_id "7" and ext_id "A9", while "1042|7" leaves ext_id unset. A key without a pipe
        /// throws on splittedArray[1]. The catch then discards the whole batch and returns an empty
        /// array.
        /// </summary>
        public RelationId[] GetListOfInspectionsToDelete()
        {
            try
            {
                OpenConnection();

                DataSet ds = new DataSet("RelationIdDataSet");

                myCommand.CommandText = Sql_SelectQueueItems(Action.Delete);
                myDataAdapter.Fill(ds, "RelationId");

                RelationId[] listOfInspectionsToDelete = new RelationId[ds.Tables[0].Rows.Count];
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    object[] tempInspecIDs = ds.Tables[0].Rows[i].ItemArray;

                    string[] splittedArray = tempInspecIDs[1].ToString().Split('|');

                    listOfInspectionsToDelete[i] = new RelationId();

                    listOfInspectionsToDelete[i].queue_id = tempInspecIDs[0].ToString();

                    listOfInspectionsToDelete[i].insp_seq_no = splittedArray[0];
                    listOfInspectionsToDelete[i].site_id = splittedArray[1];
                    

                    // Only the third part is optional here, and any parts after it are ignored.
                    if (splittedArray.Length > 2)
                    {
                        listOfInspectionsToDelete[i].ext_id = splittedArray[2];
                    }
                }

                return listOfInspectionsToDelete;
            }
            catch
            {
                return new RelationId[0];
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// true means only that the update statement ran without error. It does not show that any
        /// row matched the relation.
        /// </summary>
        public bool SetInspectionDeleted(RelationId relationId)
        {
            try
            {
                OpenConnection();

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = Sql_UpdateQueueItemDeleted(relationId);
                myCommand.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Uses the same row layout as GetListOfInspectionsToDelete, but reads the third part
        /// without a length check. Every row must therefore carry seq|site|ext, and a two-part key
        /// makes the whole call return an empty array.
        /// </summary>
        public RelationId[] GetListOfInspectionsToDownload()
        {
            try
            {
                OpenConnection();

                DataSet ds = new DataSet("RelationIdDataSet");
                
                myCommand.CommandText = Sql_SelectQueueItems(Action.Retrieve);
                myDataAdapter.Fill(ds, "RelationId");

                RelationId[] listOfInspectionsToDownload = new RelationId[ds.Tables[0].Rows.Count];
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    object[] tempInspecIDs = ds.Tables[0].Rows[i].ItemArray;

                    string[] splittedArray = tempInspecIDs[1].ToString().Split('|');

                    listOfInspectionsToDownload[i] = new RelationId();
                    
                    listOfInspectionsToDownload[i].queue_id = tempInspecIDs[0].ToString();
                    
                    listOfInspectionsToDownload[i].insp_seq_no = splittedArray[0];
                    listOfInspectionsToDownload[i].site_id = splittedArray[1];
                    listOfInspectionsToDownload[i].ext_id = splittedArray[2];
                }

                return listOfInspectionsToDownload;
            }
            catch
            {
                return new RelationId[0];
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Opens no connection itself; InsertQueueLogRecord handles the connection and any failure.
        /// For table "X", column "Y" and value "5", the message names X.Y, wraps 5 in double quotes
        /// and appends the relation's AsString text.
        /// </summary>
        public void ReportUpdateError(RelationId relationId, string tableName, string columnName, string value, string eventLogSource)
        {
            string strLogMessage = 
                @"Kunne ikke opdaterer " + tableName + @"." + columnName + 
                @" med værdien """ + value + @""". " + relationId.AsString();

            InsertQueueLogRecord(relationId.queue_id, "2", strLogMessage, eventLogSource);
        }

        /// <summary>
        /// Works like ReportUpdateError but names the file type and the target table. The optional
        /// exception is passed on to the SQL helper that builds the log record.
        /// </summary>
        public void ReportInsertFileError(RelationId relationId, string fileType, string tableName, string eventLogSource, Exception e = null)
        {
            string strLogMessage = 
                @"Kunne ikke indsætte " + fileType + @" i " + tableName + @" tabellen. " + relationId.AsString();

            InsertQueueLogRecord(relationId.queue_id, "2", strLogMessage, eventLogSource, e);
        }

        /// <summary>
        /// The connection is opened before GetSiteSysType and the chosen save method run, and it is
        /// closed in finally after they return. Only the exact, case-sensitive text "water" selects
        /// the water path. Any other system type, including an empty one, goes through the
        /// aggregate path. An exception from either path is logged with severity "3" and its
        /// message, then reported as false.
        /// </summary>
        public bool SaveInspection(Response response, RelationId relationId, string eventLogSource)
        {
            try
            {
                OpenConnection();

                if (GetSiteSysType(relationId.insp_seq_no).Equals("water"))
                {
                    return SaveInspectionWater(response, relationId, eventLogSource);
                }
                else
                {
                    return SaveInspectionVirkAgr(response, relationId, eventLogSource);
                }
            }
            catch (Exception e)
            {
                string message = "Tilsyn kunne ikke skrives til databasen. " + relationId.AsString() + "\n" + 
                                 "Exception: " + e.Message;

                InsertQueueLogRecord(relationId.queue_id, "3", message, eventLogSource);
                return false;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Follows the same contract as the other status setters: true only means the statement
        /// executed, not that a row changed.
        /// </summary>
        public bool SetInspectionDownloaded(RelationId relationId)
        {
            try
            {
                OpenConnection();

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = Sql_UpdateQueueItemDone(relationId);
                myCommand.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                CloseConnection();
            }
        }

        public bool SetInspectionCheckedIn(RelationId relationId)
        {
            try
            {
                OpenConnection();

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = Sql_UpdateIndInspecRealCheckedIn(relationId);
                myCommand.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Reads only the first two key parts, so ext_id stays unset; UploadInspection builds its
        /// URL without one. A key without a pipe empties the whole result, as in the other list
        /// readers.
        /// </summary>
        public RelationId[] GetListOfInspectionsToUpload()
        {
            try
            {
                OpenConnection();

                DataSet ds = new DataSet("RelationIdDataSet");
                
                myCommand.CommandText = Sql_SelectQueueItems(Action.Send);
                myDataAdapter.Fill(ds, "RelationId");

                RelationId[] listOfInspectionsToUpload = new RelationId[ds.Tables[0].Rows.Count];
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    object[] tempInspecIDs = ds.Tables[0].Rows[i].ItemArray;

                    string[] splittedArray = tempInspecIDs[1].ToString().Split('|');

                    listOfInspectionsToUpload[i] = new RelationId();
                    
                    listOfInspectionsToUpload[i].queue_id = tempInspecIDs[0].ToString();
                    
                    listOfInspectionsToUpload[i].insp_seq_no = splittedArray[0];
                    listOfInspectionsToUpload[i].site_id = splittedArray[1];
                }

                return listOfInspectionsToUpload;
            }
            catch
            {
                return new RelationId[0];
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Builds the request for a new inspection, with the path chosen by system type. For
        /// "water", auto records and evaluation rows are inserted first and only then is the data
        /// read, so the element list includes them. Every other type takes the aggregate path:
        /// storage-tank auto records are created, the data is read, and the terminal inspection
        /// mode decides how elements are built. Any exception is logged with severity "3" and null
        /// is returned, so callers need a null check before uploading.
        /// </summary>
        public Main CreateInspection(RelationId relationId, TeltevikConfigurationRepository conf, string eventLogSource)
        {
            try
            {
                OpenConnection();

                string sysType = GetSiteSysType(relationId.insp_seq_no);

                DataSet ds;
                // Starts empty, so a mode that matches neither switch case still produces a
                // request, just with no elements.
                Element[] elementList = new Element[0];

                if (sysType.Equals("water"))
                {
                    UpdateDB(Sql_Insert_auto_records(relationId.insp_seq_no));
                    UpdateDB(Sql_Insert_ind_evaluation(relationId.insp_seq_no, sysType));
                    
                    ds = GetInspectionDataWater(relationId.insp_seq_no);
                    elementList = CreateInspectionElementListWater(ref ds, conf.geolocationEnabled);
                }
                else  //Aggregate
                {
                    CreateAgrStorageTankAutoRecords(relationId.insp_seq_no);

                    ds = GetInspectionData(relationId.insp_seq_no);
                    string[] checkpointSystemTypeList = GetCheckpointSystemTypeList(ref ds);
                    TerminalInspecMode inspectionMode = GetTerminalInspecMode(ref ds);

                    switch (inspectionMode)
                    {
                        // Evaluation rows are inserted only in Standard mode. ControlOnly builds
                        // its elements from the data already read.
                        case TerminalInspecMode.Standard:
                            UpdateDB(Sql_Insert_ind_evaluation(relationId.insp_seq_no, sysType));
                            // The evaluation rows were read before they were inserted; they are read again in their place.
                            ds.Tables["Evaluation1"].Clear();
                            myCommand.CommandText = Sql_Evaluation1(relationId.insp_seq_no);
                            myDataAdapter.Fill(ds, "Evaluation1");
                            elementList = CreateInspectionElementList_Standard(ref ds, checkpointSystemTypeList, sysType, conf.geolocationEnabled, conf.locEditEnabled);
                            break;
                        case TerminalInspecMode.ControlOnly:
                            elementList = CreateInspectionElementList_ControlOnly(ref ds, checkpointSystemTypeList, sysType, conf.geolocationEnabled);
                            break;
                    }
                }
                
                // The display date is today and the end date is 30 calendar days later, both in
                // local time as yyyy-MM-dd. AddDays rolls over month and year ends.
                DateTime now = DateTime.Now;
                string displayDate = now.ToString("yyyy-MM-dd");

                now = DateTime.Now;
                now = now.AddDays(30);
                string endDate = now.ToString("yyyy-MM-dd");

                Main inspectionRequest = new Main();
                inspectionRequest.Create(relationId.insp_seq_no, GetInspectionTitle(ref ds), GetInspectionDescription(ref ds), 1, displayDate, endDate, "da", conf.multiApprovalEnabled, conf.fastNavigationEnabled, elementList);
                
                return inspectionRequest;
            }
            catch (Exception e)
            {
                string message = "Tilsyn kunne ikke oprettes. " + relationId.AsString() + "\n" + 
                                 "Exception: " + e.Message;

                InsertQueueLogRecord(relationId.queue_id, "3", message, eventLogSource);
                return null;
            }
            finally
            {
                CloseConnection();
            }
        }

        public bool SetInspectionUploaded(RelationId relationId)
        {
            try
            {
                OpenConnection();

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = Sql_UpdateQueueItemProcessing(relationId);
                myCommand.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                CloseConnection();
            }
        }

        public bool SetInspectionFailed(RelationId relationId)
        {
            try
            {
                OpenConnection();

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = Sql_UpdateQueueItemFailed(relationId);
                myCommand.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// SaveInspection, CreateInspection, GetTeltevikConfiguration and both Report methods log
        /// through here. If the database write fails, the message gets a prefix and goes to the
        /// event log as an error. If that write also fails, the error is dropped, so a logging
        /// failure does not reach the caller as an exception.
        /// </summary>
        public void InsertQueueLogRecord(string commandsequenceid, string logseverity, string messagetext, string eventLogSource, Exception e = null)
        {
            try
            {
                OpenConnection();

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = Sql_InsertQueueLogRecord(commandsequenceid, logseverity, messagetext, e);
                myCommand.ExecuteNonQuery();
                return;
            }
            catch
            {
                string tempMsg = "Teltevik servicen kunne ikke skrive følgende meddelelse til database-loggen:\n" + messagetext;
                
                try
                {
                    EventLog.WriteEntry(eventLogSource, tempMsg, EventLogEntryType.Error, 0, 4);
                }
                catch { }

                return;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Copies finished queue items into the log table and then deletes them, both inside one
        /// transaction, so either both statements take effect or neither does.
        /// includeFailedCommands is passed to both SQL helpers, so the copy and the delete are
        /// built with the same selection.
        /// </summary>
        public bool MoveDoneSfcQueueItemsToLog(bool includeFailedCommands)
        {
            SqlTransaction tran = null;
            try
            {
                OpenConnection();

                tran = myConnection.BeginTransaction();
                myCommand.Transaction = tran;

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = Sql_InsertQueueItemLogRecords(includeFailedCommands);
                myCommand.ExecuteNonQuery();

                myCommand.CommandText = Sql_DeleteQueueItemRecords(includeFailedCommands);
                myCommand.ExecuteNonQuery();

                tran.Commit();
                return true;
            }
            catch
            {
                // tran is still null when OpenConnection or BeginTransaction fails. The resulting
                // NullReferenceException is absorbed by the empty catch, and false is returned.
                try
                {
                    tran.Rollback();
                }
                catch { }

                return false;
            }
            finally
            {
                CloseConnection();
            }
        }

        public bool SetLatestExecutionStamp()
        {
            try
            {
                OpenConnection();

                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = Sql_UpdateQueueServerLatestExecutionStamp();
                myCommand.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Builds the configuration from key/value rows. A value marked as encrypted passes through
        /// Crypto.AesDecryptText first. Keys match case-insensitively, unknown keys are ignored,
        /// and a repeated key keeps the value of the last row read. Absent keys leave the defaults:
        /// false for the flags and null for the strings. A failure is logged against an empty queue
        /// id and returns null.
        /// </summary>
        public TeltevikConfigurationRepository GetTeltevikConfiguration(string eventLogSource)
        {
            try
            {
                TeltevikConfigurationRepository conf = new TeltevikConfigurationRepository();
                OpenConnection();

                DataSet ds = new DataSet("configurationDataSet");
                myCommand.CommandText = "select app_key, app_value, encrypted from app_settings where app_section = 'Teltevik'";
                myDataAdapter.Fill(ds, "configuration");

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    DataColumn appKeyColumn  = row.Table.Columns["app_key"];
                    string     appKey        = row[appKeyColumn].ToString();

                    DataColumn appValueColumn = row.Table.Columns["app_value"];
                    string     appValue       = row[appValueColumn].ToString();

                    DataColumn encryptedColumn = row.Table.Columns["encrypted"];
                    string     encrypted       = row[encryptedColumn].ToString();

                    // Only the exact text "1" marks a value for decryption; anything else is used
                    // as stored.
                    if (encrypted == "1")
                    {
                        appValue = Crypto.AesDecryptText(appValue);
                    }

                    // ToLowerInvariant makes the match independent of case and culture, so
                    // "BaseUrl" and "baseurl" both set baseUrl.
                    switch(appKey.ToLowerInvariant())
                    {
                        case "multiapprovalenabled":
                            conf.multiApprovalEnabled = IsFlagOn(appValue ?? "");
                            break;
                        case "geolocationenabled":
                            conf.geolocationEnabled = IsFlagOn(appValue ?? "");
                            break;
                        case "fastnavigationenabled":
                            conf.fastNavigationEnabled = IsFlagOn(appValue ?? "");
                            break;
                        case "loceditenabled":
                            conf.locEditEnabled = IsFlagOn(appValue ?? "");
                            break;
                        case "baseurl":
                            conf.baseUrl = appValue ?? "";
                            break;
                        case "teltevikserver":
                            conf.teltevikServer = appValue ?? "";
                            break;
                        case "token":
                            conf.token = appValue ?? "";
                            break;
                        case "protocol":
                            conf.protocol = appValue ?? "";
                            break;
                    }
                }

                return conf;
            }
            catch (Exception e)
            {
                string message = "Konfiguration kunne ikke hentes fra databasen." + "\n" + 
                                 "Exception: " + e.Message;

                InsertQueueLogRecord("", "3", message, eventLogSource);
                return null;
            }
            finally
            {
                CloseConnection();
            }
        }
    }
}
