/*
 * Runs a Windows service that works through a queue of inspections on a timer, moving them between
 * a database and an external service client, and installs that service and its event log source.
 * OnStart writes a start entry and builds the timer. On the first tick, myTimer_Elapsed writes
 * startup records; on every tick it stamps the database, stops the service if its version is
 * rejected, skips the tick if a pass is still running, and otherwise calls Work. Work runs checks,
 * then deletes, downloads and uploads in that order, logs a summary and may rebuild the timer. The
 * isWorking flag is shared by timer passes and OnStop.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Timers;


namespace SelroRo
{
    public partial class SelroRo : ServiceBase
    {
        /// <summary>
        /// Set true for the length of a Work pass and cleared on every exit from it.
        /// myTimer_Elapsed reads it to skip overlapping passes, and OnStop polls it before
        /// finishing shutdown.
        /// </summary>
        private bool isWorking = false;

        // the name of the EventSource (subdirectory in Eventlog)
        private string eventLogSource = "Teltevik";

        // the name of the log file, normally CaltetixEventLog
        private string eventLogName = "CaltetixEventLog";

        /// <summary>
        /// InitTimer closes and disposes this instance and assigns a new one each time the interval
        /// is set or changed.
        /// </summary>
        private System.Timers.Timer myTimer = new System.Timers.Timer();
        private EventLog myEventLog = new System.Diagnostics.EventLog();
        /// <summary>
        /// True until the first timer tick, which clears it so the startup records are written once
        /// per process.
        /// </summary>
        private bool initRun = true;

        /// <summary>
        /// Stays null until CreateLogsDirectory succeeds; after that it is passed to every Database
        /// and service client built in later steps.
        /// </summary>
        private string logsDirectory = null;

        /// <summary>
        /// Key under which the service version is registered and checked in the database.
        /// </summary>
        private string serviceId = "srv_Teltevik";
        /// <summary>
        /// Used in log texts and checked against the database on every tick; a rejected value makes
        /// the service stop itself.
        /// </summary>
        private string serviceVersion = "2.0.0";
        /// <summary>
        /// Minimum database version passed to DatabaseVersionOK at the start of each Work pass.
        /// </summary>
        private string databaseVersion = "12.3.0";

        /// <summary>
        /// The installer creates the same event source; this check does nothing when the source
        /// already exists and creates it otherwise.
        /// </summary>
        public SelroRo()
        {
            InitializeComponent();

            if ( ! EventLog.SourceExists(eventLogSource))
            {
                EventLog.CreateEventSource(eventLogSource, eventLogName);
            }
        }

        /// <summary>
        /// The first pass runs only after one full interval, so with seconds = 10 the first tick
        /// comes about 10 seconds after start, as the start entry states.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            int seconds = 10;
            try
            {
                EventLog.WriteEntry(eventLogSource, "SelroRo version " + serviceVersion + " blev startet\n" + 
                                                    "Første iteration påbegyndes om ca. " + seconds +  " sek.", EventLogEntryType.Information, 0, 1);
            }
            catch
            { 
                // do not throw an error if event log is unavailable
            }

            // Set up a timer that triggers every X seconds.
            InitTimer(seconds);
        }

        /// <summary>
        /// Handle shutdown
        /// </summary>
        protected override void OnStop()
        {
            // No new pass starts once stopping has begun. A start builds a new timer in OnStart.
            myTimer.Stop();
            // Waits in one-second steps until a running Work pass clears isWorking, so the stop
            // records below are written only after that pass ends; the wait has no time limit.
            while (isWorking)
            {
                Thread.Sleep(1000);
            }

            try
            {
                EventLog.WriteEntry(eventLogSource, "SelroRo version " + serviceVersion + " blev stoppet", EventLogEntryType.Warning, 0, 1);

                // The stop is also recorded in the database; a database exception here is
                // swallowed by the same catch as an event log failure.
                Database db = new Database(logsDirectory);
                db.InsertQueueLogRecord("", "1", "SelroRo version " + serviceVersion + " blev stoppet", eventLogSource);
            }
            catch
            {
                // do not throw an error if event log is unavailable
            }
        }

        /// <summary>
        /// Closes and disposes the current timer, then builds a new one with the handler attached.
        /// The interval is in milliseconds, so 10 seconds becomes 10000. Called from OnStart and
        /// from Work when the stored interval changes.
        /// </summary>
        private void InitTimer(int newRunIntervalSeconds) 
        { 
            // close any earlier running myTimer
            myTimer.Close();
            myTimer.Dispose();

            myTimer = new System.Timers.Timer();
            myTimer.Enabled = true;
            myTimer.Interval = 1000 * newRunIntervalSeconds;
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so a tick can arrive
            // while an earlier pass is still in Work; the isWorking check in the handler covers
            // that case.
            myTimer.Elapsed += new System.Timers.ElapsedEventHandler(myTimer_Elapsed);
        }

        /// <summary>
        /// Step order matters: startup records come first, then the execution stamp, then the
        /// version check, so a rejected version is still stamped and logged before the service
        /// stops.
        /// </summary>
        private void myTimer_Elapsed(object sender, ElapsedEventArgs e) 
        {
            // Built with a null logs directory, because on the first tick CreateLogsDirectory has
            // not yet run.
            Database db = new Database(null);

            if (initRun)
            {
                // act on initial setup
                initRun = false;

                // log service startup
                db.InsertQueueLogRecord("", "0", "SelroRo version " + serviceVersion + " blev startet", eventLogSource);

                db.InsertSFC_QueueServerRecord();

                // register the service version
                db.UpdateGeoExtApplversionCurrent(serviceId, serviceVersion);
            }

            // Update in database
            db.SetLatestExecutionStamp();

            // Check that version is current
            if ( ! db.ServiceVersionOK(serviceId, serviceVersion))
            {
                // service version has been terminated and must be updated
                String deprecationMessage = "SelroRo version " + serviceVersion + " stoppes idet versionen er forældet og skal opgraderes!";
                try
                {
                    EventLog.WriteEntry(eventLogSource, deprecationMessage, EventLogEntryType.Warning, 0, 1);
                    db.InsertQueueLogRecord("", "1", deprecationMessage, eventLogSource);
                }
                catch
                { 
                    // do not throw an error if event register is unavailable
                }
                // stop service
                Stop();
                // Stop() leads to OnStop, which stops the timer; returning here keeps this tick
                // from starting Work.
                return;
            }
 
            // do not execute multiple instances of work routine simultaniously
            if (isWorking)
            {
                String warning = "Servicen er ved at behandle tilsyn.\nNy behandling vil tidligst blive påbegyndt ved næste interval.\n" +
                                 "Hvis denne advarsel forekommer ofte, bør intervallets størrelse forøges!";
                try
                {
                    EventLog.WriteEntry(eventLogSource, warning, EventLogEntryType.Warning, 0, 1);
                }
                catch
                { 
                    // do not throw an error if event log is unavailable
                }
                // The skipped tick is not made up later; the next pass waits for the next
                // interval.
                return;
            }
            
            Work();
        }

        /// <summary>
        /// Each early return clears isWorking before leaving, and the finally block clears it again
        /// on every path, including an exception. Any failed check ends the pass before any queue
        /// work is done.
        /// </summary>
        public void Work()
        {
            try
            {
                isWorking = true;

                // Does nothing after the first success; a failure leaves logsDirectory null for
                // this pass.
                CreateLogsDirectory();

                // check ODBC connection, update db with info
                if ( ! OdbcOK())
                {
                    isWorking = false;
                    return;
                }

                // check that service is enabled
                if (!ServiceIsActive())
                {
                    isWorking = false;
                    return;
                }

                // check that service is updated
                if (!DatabaseVersionOK(databaseVersion))
                {
                    isWorking = false;
                    return;
                }

                // A null configuration ends the pass before any delete, download or upload.
                TeltevikConfigurationRepository conf = GetTeltevikConfiguration();
                if (conf == null)
                {
                    isWorking = false;
                    return;
                }

                // process inspections in queue
                int[] deleteReport = DeleteInspections(conf);

                int[] downloadReport = DownloadInspections(conf);

                int[] uploadReport = UploadInspections(conf);


                // log status update to database
                Database db = new Database(logsDirectory);
                // A summary is written only when something was retrieved or something was listed
                // for upload. For example, download counts {3,0,0,0} with upload counts {0,0,0}
                // write nothing, while {3,2,2,1} writes "Downloads: new:3 retrived:2 saved:2
                // deleted:1 ...".
                if (downloadReport[1] > 0 || uploadReport[0] > 0)
                {
                    db.InsertQueueLogRecord("", "0", CreateReportString(downloadReport, uploadReport), eventLogSource);
                }

                // move done queue items to log
                db.MoveDoneSfcQueueItemsToLog(true);

                // Zero or negative values leave the timer as it is.
                int newRunIntervalSeconds = db.GetQueueServerRunIntervalSeconds();
                if (newRunIntervalSeconds > 0)
                {
                    // For example, a stored 5 is raised to 10 and written back, so later passes
                    // read 10.
                    if (newRunIntervalSeconds < 10) // min 10 sec.
                    {
                        newRunIntervalSeconds = 10;
                        // store the minimum in settings
                        db.SetQueueServerRunIntervalSeconds(newRunIntervalSeconds);
                    }

                    // Interval is in milliseconds. With 30 stored and a current interval of 10000,
                    // the values differ and a new timer is built; with 10 stored they match and
                    // nothing changes.
                    if (myTimer.Interval != newRunIntervalSeconds * 1000) // milli sec.
                    {
                        // This replaces myTimer while Work is running inside one of its ticks; the
                        // new timer drives the ticks that follow.
                        InitTimer(newRunIntervalSeconds);
                        db.InsertQueueLogRecord("", "0", "Kørselsinterval blev ændret til " + 
                                                        newRunIntervalSeconds + " sek.", eventLogSource);
                    }
                }

                isWorking = false;
                return;
            }
            catch (Exception ex)
            {
                try
                {
                    // Any exception from the pass ends up here; the message and stack trace go to
                    // the event log only, not to the database.
                    EventLog.WriteEntry(eventLogSource, "Exception:\n" + ex.Message + "\n\nStackTrace:\n" + ex.StackTrace, EventLogEntryType.Error, 0, 4);
                }
                catch
                {
                    // do not throw an error if event register is unavailable
                }
                return;
            }
            finally
            {
                isWorking = false;
            }
        }

        /// <summary>
        /// Creates a logs folder beside the running assembly and keeps its full path;
        /// CreateDirectory returns the existing folder if it is already there. Failures are
        /// ignored, so the folder is tried again on the next pass.
        /// </summary>
        private void CreateLogsDirectory()
        {
            if (logsDirectory != null)
                return;

            try
            {
                DirectoryInfo dir = Directory.CreateDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\logs");
                logsDirectory = dir.FullName;
            }
            catch
            {
            }
        }
        /// <summary>
        /// This wrapper and the three that follow each build a fresh Database with the current logs
        /// folder, pass the event source name along, and return that call's answer.
        /// </summary>
        private Boolean OdbcOK()
        { 
            Database db = new Database(logsDirectory);
            return db.OdbcOK(eventLogSource);
        }

        private Boolean ServiceIsActive()
        {
            Database db = new Database(logsDirectory);
            return db.ServiceIsActive(eventLogSource);
        }

        private Boolean DatabaseVersionOK(String neededVersion)
        {
            Database db = new Database(logsDirectory);
            return db.DatabaseVersionOK(neededVersion, eventLogSource);
        }

        private TeltevikConfigurationRepository GetTeltevikConfiguration()
        { 
            Database db = new Database(logsDirectory);
            return db.GetTeltevikConfiguration(eventLogSource);
        }

        /// <summary>
        /// Returns two counts: [0] items listed for deletion, and [1] items handled, which covers
        /// both successful remote deletes and items with no external id. Every listed item is
        /// marked deleted and checked in, even when the remote delete fails; that failure is only
        /// logged.
        /// </summary>
        private int[] DeleteInspections(TeltevikConfigurationRepository conf)
        {
            int[] deleteReport = new int[2];
            TeltevikService ms = new TeltevikService(conf, logsDirectory);
            Database db = new Database(logsDirectory);

            RelationId[] delListe = db.GetListOfInspectionsToDelete();
            
            deleteReport[0] = delListe.Length;
            for (int i = 0; i < delListe.Length; i++)
            {
                Exception exception;
                // An empty ext_id means no external id is known for the item, so no remote delete
                // is attempted and it counts as handled.
                if (delListe[i].ext_id.Length > 0)
                {
                    if (ms.DeleteInspection(delListe[i], out exception))
                    {
                        deleteReport[1]++;
                    }
                    else
                    { 
                        //write to log
                        String em = "Tilsyn kunne ikke slettes på Teltevik server. " + delListe[i].AsString();
                        db.InsertQueueLogRecord(delListe[i].queue_id, "1", em, eventLogSource, exception);
                    }
                }
                else
                {
                    deleteReport[1]++;
                }

                // mark as deleted
                db.SetInspectionDeleted(delListe[i]);

                // checkIn
                db.SetInspectionCheckedIn(delListe[i]);
            }

            return deleteReport;
        }

        /// <summary>
        /// Returns four counts: [0] items listed, [1] retrieved with a success response carrying
        /// the item's own ext_id, [2] saved to the database, and [3] then removed on the remote
        /// side. An item that is not ready and has no check exception is skipped without a log
        /// entry.
        /// </summary>
        private int[] DownloadInspections(TeltevikConfigurationRepository conf)
        {
            int[] downloadReport = new int[4];
            TeltevikService ms = new TeltevikService(conf, logsDirectory);
            Database db = new Database(logsDirectory);

            RelationId[] downloadList = db.GetListOfInspectionsToDownload();

            downloadReport[0] = downloadList.Length;
            for (int i = 0; i < downloadList.Length; i++)
            {
                // check if inspection is ready at time of first access
                Exception checkException;
                if (ms.IsInspectionAnswerReady(downloadList[i], out checkException))
                {
                    // inspection is ready
                    Exception downloadException;
                    Teltevik.entities.response.Response response = ms.DownloadInspection(downloadList[i], out downloadException);
                    // The response must be a success and its value must equal the item's ext_id. A
                    // null response, an error type or a different id all go to the else branch.
                    // Null is tested first so the member access never runs on null.
                    if (response != null && 
                        response.Value.type.Equals("success")  && 
                        response.Value.value.Equals(downloadList[i].ext_id))
                    {
                        // inspection succesfully downloaded

                        //
                        // log it for use by report
                        downloadReport[1]++;

                        //
                        // buissness logic
                        // save it
                        if (db.SaveInspection(response, downloadList[i], eventLogSource))
                        {
                            // inspection succesfully saved

                            //
                            // log it for use by report
                            downloadReport[2]++;

                            //
                            // remove from Teltevik server
                            if (ms.DeleteInspection(downloadList[i], out downloadException))
                            {
                                downloadReport[3]++;
                            }
                            else
                            {
                                // log it
                                String em = "Tilsyn kunne ikke slettes på Teltevik server. " + downloadList[i].AsString();
                                // downloadException is reused as the out argument of the remote
                                // delete, so here it holds that call's exception rather than the
                                // download's.
                                db.InsertQueueLogRecord(downloadList[i].queue_id, "1", em, eventLogSource, downloadException);
                            }
                            
                            //
                            // buissness logic
                            // close it
                            db.SetInspectionDownloaded(downloadList[i]);

                            //
                            // check-in
                            if (db.SetInspectionCheckedIn(downloadList[i]))
                            {
                            }
                        }
                        else
                        {
                            // log it
                            string em = "Tilsyn kunne ikke gemmes i databasen. " + downloadList[i].AsString();
                            // A failed save leaves the item not marked downloaded and not checked
                            // in, and its copy on the remote side is not deleted.
                            db.InsertQueueLogRecord(downloadList[i].queue_id, "2", em, eventLogSource);
                        }
                    }
                    else
                    {
                        // log DownloadInspection problem
                        String em = "Tilsyn kunne ikke afhentes. " + downloadList[i].AsString();
                        db.InsertQueueLogRecord(downloadList[i].queue_id, "2", em, eventLogSource, downloadException);
                    }
                }
                else if (checkException != null)
                {
                    // log CheckInspectionAnswers problem
                    String em = "Fejl i forsøget på at checke om tilsyn er klar til download. " + downloadList[i].AsString();
                    db.InsertQueueLogRecord(downloadList[i].queue_id, "2", em, eventLogSource, checkException);
                }
            }

            return downloadReport;
        }

        /// <summary>
        /// Returns counts in a four-slot array of which three are filled: [0] items listed, [1]
        /// inspections built from the database, and [2] inspections accepted remotely. Each item
        /// ends in one of four outcomes: sent, rejected with an error response, failed without a
        /// usable response, or not buildable.
        /// </summary>
        private int[] UploadInspections(TeltevikConfigurationRepository conf)
        {
            int[] uploadReport = new int[4];
            TeltevikService ms = new TeltevikService(conf, logsDirectory);
            Database db = new Database(logsDirectory);            

            RelationId[] newList = db.GetListOfInspectionsToUpload();
            
            uploadReport[0] = newList.Length;
            for (int i = 0; i < newList.Length; ++i)
            {
                // get tilsyn - in a Teltevik xml format
                Teltevik.entities.request.Main inspection = db.CreateInspection(newList[i], conf, eventLogSource); 
                
                if (inspection != null)
                {
                    uploadReport[1]++;

                    // send it
                    Exception exception;
                    Teltevik.entities.response.Response sendResponse = ms.UploadInspection(inspection, newList[i], out exception); 
                    // On success the response value is the new external id. It is stored on the
                    // item before SetInspectionUploaded, so that call sees it.
                    if (sendResponse != null && sendResponse.Value.type.Equals("success"))
                    {
                        uploadReport[2]++;
                        // set externel id
                        newList[i].ext_id = sendResponse.Value.value;

                        // set uploaded (not same as delete) in queue
                        if (db.SetInspectionUploaded(newList[i]))
                        {
                        }
                    }
                    else if (sendResponse != null && sendResponse.Value.type.Equals("error"))
                    {
                        // save error info + add to event log
                        string em = "Tilsyn kunne ikke afsendes. " + newList[i].AsString()  + ". Teltevik fejlmeddelelse: " + sendResponse.Value.value;
                        // An error response carries the remote message in Value.value, which is
                        // appended to the log text and also written to the event log.
                        db.InsertQueueLogRecord(newList[i].queue_id, "2", em, eventLogSource);
                        try
                        {
                            EventLog.WriteEntry(eventLogSource, em, EventLogEntryType.Error, 0, 4);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // save error info
                        string em = "Tilsyn kunne ikke afsendes. " + newList[i].AsString();
                        // Covers a null response or any response type other than success or error;
                        // the out exception from the upload is attached.
                        db.InsertQueueLogRecord(newList[i].queue_id, "2", em, eventLogSource, exception);
                    }
                }
                else
                {
                    // save error info
                    string em = "Tilsyn kunne ikke genereres. " + newList[i].AsString();
                    // Only an item whose inspection could not be built is marked failed; a send
                    // failure leaves the item's state unchanged in this method.
                    db.InsertQueueLogRecord(newList[i].queue_id, "2", em, eventLogSource);

                    // close temporary
                    db.SetInspectionFailed(newList[i]);
                }
            }

            return uploadReport;
        }

        /// <summary>
        /// Reads slots 0 to 3 of the download counts and 0 to 2 of the upload counts.
        /// </summary>
        private string CreateReportString(int[] downloadReport, int[] uploadReport)
        {
            return "Downloads: new:" + downloadReport[0].ToString() +
                   " retrived:" + downloadReport[1].ToString() +
                   " saved:" + downloadReport[2].ToString() +
                   " deleted:" + downloadReport[3].ToString() +
                   " Uploads: new:" + uploadReport[0].ToString() +
                   " created:" + uploadReport[1].ToString() +
                   " sent:" + uploadReport[2].ToString();
        }
    }
    
    /// <summary>
    /// Identifies one queued inspection. All fields start as empty strings rather than null, and
    /// ext_id is overwritten after a successful upload. AsString formats all four fields for log
    /// messages.
    /// </summary>
    public class RelationId
    {
        public String queue_id = String.Empty;
        public String insp_seq_no = String.Empty;
        public String site_id = String.Empty;
        public String ext_id = String.Empty;

        public string AsString()
        {
            return "queue_id = " + queue_id + ", insp_seq_no = " + insp_seq_no + ", site_id = " + site_id + ", ext_id = " + ext_id;
        }
    }

    // not used at this time
    enum Action
    {
        Send,
        Retrieve,
        Delete
    }

    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] { new SelroRo() };
            // ServiceBase.Run hands the service to the service control manager and blocks until
            // the service stops.
            ServiceBase.Run(ServicesToRun);
        }
    }
    // not used at this time
    enum TerminalInspecMode
    {
        Standard, ControlOnly
    }

    [System.ComponentModel.RunInstaller(true)]
    public partial class SelroRoInstaller : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Sets the service to run as LocalSystem with no user name or password and to start
        /// automatically, and creates the event log source and message files at install time.
        /// </summary>
        public SelroRoInstaller()
        {
            InitializeComponent();

            System.ServiceProcess.ServiceProcessInstaller procInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            System.ServiceProcess.ServiceInstaller serviceInstaller = new System.ServiceProcess.ServiceInstaller();

            //set the privileges
            procInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            procInstaller.Username = null;
            procInstaller.Password = null;

            //must be the same as what was set in Program
            serviceInstaller.DisplayName = "SelroRo version 2.0.0";
            serviceInstaller.Description = "Handles communication to and from Teltevik server.";
            serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;

            //must be the same as what was set in Program's constructor
            serviceInstaller.ServiceName = "SelroRo";
            this.Installers.Add(procInstaller);
            this.Installers.Add(serviceInstaller);

            CreateSource("Teltevik", 18);
        }

        /// <summary>
        /// Registers the event source if it is absent, copies the two message DLLs from the
        /// installer's folder into the system directory (overwriting existing copies), and points
        /// the source's registry key at them.
        /// </summary>
        static void CreateSource(String name, Int32 catMsgCount)
        {
            if (!EventLog.SourceExists(name))
            {
                EventLog.CreateEventSource(name, "CaltetixEventLog");
            }
            // copy the event message file and the category message file from the folder of
            // SelroRo.exe to systemdir
            string exmsgfilesource = System.IO.Path.GetDirectoryName(typeof(SelroRoInstaller).Assembly.Location) + @"\GeokonEventMessageFile.dll";
            string exmsgfiletarget = System.Environment.SystemDirectory + @"\GeokonEventMessageFile.dll";
            // File.Copy throws if the source DLL is missing, which ends the installer constructor
            // before the registry is touched.
            System.IO.File.Copy(exmsgfilesource, exmsgfiletarget, true);

            string catmsgfilesource = System.IO.Path.GetDirectoryName(typeof(SelroRoInstaller).Assembly.Location) + @"\GeokonCategoryMessageFile.dll";
            string catmsgfiletarget = System.Environment.SystemDirectory + @"\GeokonCategoryMessageFile.dll";
            System.IO.File.Copy(catmsgfilesource, catmsgfiletarget, true);

            // modify registrykey \System\CurrentControlSet\Services\EventLog\<logName>\<sourceName>
            Microsoft.Win32.RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine;
            string subkey = @"SYSTEM\CurrentControlSet\Services\EventLog\CaltetixEventLog\" + name;
            System.Security.Permissions.RegistryPermission perm1 =
                                                            new System.Security.Permissions.RegistryPermission(
                                                            System.Security.Permissions.RegistryPermissionAccess.Write |
                                                            System.Security.Permissions.RegistryPermissionAccess.Create,
                                                            @"HKEY_LOCAL_MACHINE\"+subkey);
            // Opened writable. If the subkey does not exist, OpenSubKey returns null, the first
            // SetValue throws, the catch swallows it and no values are written; the
            // null-conditional Close below handles that case.
            Microsoft.Win32.RegistryKey rkey = HKLM.OpenSubKey(subkey, true);
            try
            {
                rkey.SetValue("EventMessageFile", exmsgfiletarget);
                rkey.SetValue("CategoryMessageFile", catmsgfiletarget);
                // With the 18 passed by the constructor, this writes 17.
                rkey.SetValue("CategoryCount", catMsgCount - 1);
                // set number of categories here!!=max+1
            }
            catch (Exception)
            {
                // do nothing
            }
            finally
            {
                rkey?.Close();
            }
        }
    }
}
