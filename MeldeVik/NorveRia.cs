/*
 * Polls an XML queue file once a second and works through its High, Foreground and Background
 * sections, where each entry is a report or file upload or download, a patient or report creation,
 * a notification or job request, a report update, or an audit, upload or login log sent to web
 * services whose URLs come from per-configuration registry keys. TransferCheck_Elapsed rebuilds an
 * in-memory list for one section at a time, TransferFiles runs the first entry by its root
 * element, and each handler removes its entry from the file under m_Mutex once it counts the work
 * as done, so entries whose work failed remain for a later tick. A higher section preempts a lower
 * one through request flags and the upload object's cancel flag, which the lower loops check
 * between steps. A separate five-second timer drives scheduled downloads from a second XML file
 * under m_MutexDownload, while ping and streaming helpers run on their own timers. Progress and
 * state go to a status notifier after each step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.ServiceProcess;
using System.IO;
using MeldeVik.GISessionWebService;
using MeldeVik.GIObjectWebService;
using MeldeVik.GIRecordLockingWebService;
using MeldeVik.GIAuditWebService;
using MeldeVik.GIEcgWebService;
using System.ComponentModel;
using System.Timers;
using System.Threading;
using Microsoft.Win32;
using System.Management;
using System.Diagnostics;
using System.IO.Compression;
using GIUpload;


namespace MeldeVik
{
    /// <summary>
    /// All timers are System.Timers.Timer instances with no synchronizing object, so their Elapsed
    /// handlers run on thread-pool threads and share the fields below; the two mutexes guard the
    /// queue files, a lock guards the download object, and a synchronized list tracks the
    /// TransferCheck ticks that are running.
    /// </summary>
    public class NorveRia : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// Number of consecutive repeats of m_strLastWrittenLogItem that Log has held back; it is
        /// appended to the next differing message and then reset to zero.
        /// </summary>
        private int m_iLogItemCount;

        // list to transfer
        private ArrayList m_alBackgroundTransferList = new ArrayList();
        // list to transfer
        private ArrayList m_alForegroundTransferList = new ArrayList();
        // list to transfer
        private ArrayList m_alHighTransferList = new ArrayList();

        // file transfer xml file
        private string m_strTransferFilePath = "";

        // file transfer download xml file
        private string m_strTransferDownloadFilePath = "";

        /// <summary>
        /// Data web service endpoint with "/GIDataWebService.asmx" appended, set by TransferReport,
        /// TransferReportUpdate, TransferFile, TransferSubject and AddReport from the entry's
        /// configuration key and read by SetupDownload and SetupUpload. It holds whatever the last
        /// of those handlers wrote, so it must be set for the current configuration before either
        /// setup method runs.
        /// </summary>
        private string m_strDataWebServiceURL = "";

        /// <summary>
        /// Main web service URL from the entry's configuration key; most queue handlers overwrite
        /// it before their Logon, Load, Save or log calls, and UpdateReportStatus reads the value
        /// TransferReport left here.
        /// </summary>
        private string m_strWebServiceURL = "";

        // local log file
        private string m_strLocalLogFile = "";

        /// <summary>
        /// Last message passed to Log, compared with each new message to count repeats instead of
        /// writing them again.
        /// </summary>
        private string m_strLastWrittenLogItem = "";

        // taskbar notify 
        private MeldeVikStatus fts = new MeldeVikStatus();
        /// <summary>
        /// Second notifier used only by the download progress handler, so download percentages
        /// don't disturb the upload byte counters kept in fts.
        /// </summary>
        private MeldeVikStatus ftsDownload = new MeldeVikStatus();
        // File transfer check
        private System.Timers.Timer TransferCheck = new System.Timers.Timer();
        // System ping
        private System.Timers.Timer timerPing = new System.Timers.Timer();
        /// <summary>
        /// Its configuration list is loaded once in OnStart, before the ping timer is enabled, and
        /// Ping then runs against that list each minute.
        /// </summary>
        private CGIPinging giPinging = new CGIPinging();
        // Streaming Momitoring
        private System.Timers.Timer timerStream = new System.Timers.Timer();
        /// <summary>
        /// Built in OnStart rather than here because it takes m_Mutex and the transfer file path,
        /// and neither is set until OnStart runs.
        /// </summary>
        private CGIStreaming giStreaming;
        // Schedule Download
        private System.Timers.Timer timerDownload = new System.Timers.Timer();

        // Cancel upload when high priority transfer arrives
        private bool m_bForegroundTransferRequest = false;
        /// <summary>
        /// Raised by the high loop while it waits for lower runs to end; the foreground and
        /// background loops and TransferReport check it between steps and return early when it is
        /// set.
        /// </summary>
        private bool m_bHighTransferRequest = false;

        /// <summary>
        /// Set while a tick is inside the background loop; later ticks see it and leave instead of
        /// starting a second background run, and the high and foreground loops wait for it to clear
        /// before transferring.
        /// </summary>
        private bool m_bBackgroundTransferInProgress = false;
        /// <summary>
        /// Same role for the foreground loop; only the high loop waits for this one to clear.
        /// </summary>
        private bool m_bForegroundTransferInProgress = false;
        /// <summary>
        /// Set while a tick runs the high loop, so any tick that starts meanwhile leaves at once
        /// instead of running the same high entries twice.
        /// </summary>
        private bool m_bHighTransferInProgress = false;

        // file transfer installation component download
        private FileTransferDownload m_FileTransferDownload = new FileTransferDownload();
        // file transfer installation component upload
        private FileTransferUpload m_FileTransferUpload = new FileTransferUpload();

        /// <summary>
        /// True from OnStart until OnStop; each queue loop in TransferCheck_Elapsed and the
        /// per-file loops of TransferReport and TransferFile check it and stop with the red status
        /// once it is false.
        /// </summary>
        private bool m_bFTSEnabled = false;

        /// <summary>
        /// Path of the verbose log, set only when the FTSVerbose registry value is true; LogVerbose
        /// returns without writing while it stays empty.
        /// </summary>
        private string m_strFTSVerboseLog = "";

        /// <summary>
        /// Guards each read, edit and save of the transfer queue file across the handlers, the list
        /// builders and AllFilesUploadedForReport; it is created with no argument in OnStart and
        /// also handed to CGIStreaming.
        /// </summary>
        private CGIMutex m_Mutex;
        /// <summary>
        /// Guards the scheduled-download file, used in timerDownload_Elapsed and
        /// SetupScheduledDownload around every edit of that file.
        /// </summary>
        private CGIMutex m_MutexDownload;
        /// <summary>
        /// Synchronized wrapper because TransferCheck ticks add and remove their GUIDs from
        /// different thread-pool threads; its count is written to the logs to show how many ticks
        /// are inside the handler at once.
        /// </summary>
        private ArrayList m_arrayTimerList = ArrayList.Synchronized(new ArrayList());

        /// <summary>
        /// Wires each timer and progress event once; intervals and Enabled are set only in OnStart,
        /// so no handler runs before the service starts.
        /// </summary>
        public NorveRia()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Handlers are attached here and not in OnStart, so starting the service again only
            // re-enables the timers and doesn't attach a second copy of each handler.
            TransferCheck.Elapsed += new ElapsedEventHandler(TransferCheck_Elapsed);
            timerPing.Elapsed += new ElapsedEventHandler(timerPing_Elapsed);
            timerDownload.Elapsed += new ElapsedEventHandler(this.timerDownload_Elapsed);
            timerStream.Elapsed += new ElapsedEventHandler(timerStream_Elapsed);

            // Process Changed for upload
            m_FileTransferUpload.ProgressChanged += new ProgressChangedEventHandler(m_FileTransferUpload_ProgressChanged);
            // Download progress goes to ftsDownload and upload progress to fts, so the two
            // displays never mix their values.
            m_FileTransferDownload.ProgressChanged += new ProgressChangedEventHandler(m_FileTransferDownload_ProgressChanged);

        }

        /// <summary>
        /// Prepares shared state before any timer fires: mutexes first, then file paths from the
        /// registry, then flags, then the timers, with CGIStreaming created only after the transfer
        /// path is known because it takes that path.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            m_Mutex = null;
            // A fresh guard replaces any earlier instance on each start.
            m_Mutex = new CGIMutex();

            m_MutexDownload = null;
            // The "Global\" prefix places the name in the machine-wide kernel object namespace, so
            // code in other sessions that uses the same name shares this lock on the
            // scheduled-download file.
            m_MutexDownload = new CGIMutex("Global\\NorveRiaDownload");

            m_bFTSEnabled = true;
            // Clears GUIDs that ticks of an earlier run may have left, so the count logged by
            // TransferCheck_Elapsed starts from zero.
            m_arrayTimerList.Clear();

            // Get registry info
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa", false);
            // The three paths are built by plain concatenation, so the stored folder must end with
            // a separator; "D:\Transfer\" gives "D:\Transfer\FileTransfer.xml". Without the value
            // the paths stay empty, File.Exists returns false for them, and the list builders and
            // the download timer find nothing to do.
            if (rk.GetValue("FileTransferPath") != null)
            {
                m_strTransferFilePath = ((string)rk.GetValue("FileTransferPath")) + "FileTransfer.xml";
                m_strTransferDownloadFilePath = ((string)rk.GetValue("FileTransferPath")) + "FileTransferDownload.xml";
                m_strLocalLogFile = ((string)rk.GetValue("FileTransferPath")) + "FTSLog.txt";
                // Convert.ToBoolean accepts a DWORD, where any non-zero value is true, or the
                // strings "True" and "False"; another string throws, and the exception leaves
                // OnStart.
                if ((rk.GetValue("FTSVerbose") != null) && Convert.ToBoolean(rk.GetValue("FTSVerbose")))
                {
                    m_strFTSVerboseLog = ((string)rk.GetValue("FileTransferPath")) + "FTSVerboseLog.txt";
                }
            }
            rk.Close();
            rk = null;

            // Resets the request and in-progress flags so a restart after OnStop doesn't begin
            // with a stale mark that would send every tick out early or make the high loop wait on
            // a run that no longer exists.
            m_bForegroundTransferRequest = false;
            m_bHighTransferRequest = false;

            m_bBackgroundTransferInProgress = false;
            m_bForegroundTransferInProgress = false;
            m_bHighTransferInProgress = false;

            // OnStop sets the cancel flag; clearing it here keeps the first upload after a restart
            // from being cancelled at once.
            m_FileTransferUpload.m_bCancelProcess = false;

            // Start transfer timer
            TransferCheck.Interval = 1000;
            // One-second poll; TransferCheck_Elapsed disables the timer on entry and re-enables it
            // on the paths where it is ready for another tick, so the real gap can be much longer
            // than a second.
            TransferCheck.Enabled = true;

            // Start ping timer
            giPinging.LoadConfigurationList();
            // One minute between pings, counted from when the previous ping finishes, because the
            // handler turns the timer off while it runs and setting Enabled again restarts the
            // interval.
            timerPing.Interval = 60000.0;
            timerPing.Enabled = true;

            // Start download timer
            timerDownload.Interval = 5000;
            // Five seconds between scheduled-download checks, again counted from the end of the
            // previous check.
            timerDownload.Enabled = true;

            // Start Streaming timer
            giStreaming = new CGIStreaming(m_Mutex,m_strTransferFilePath);
            // Five seconds between streaming checks, which receive m_Mutex and the transfer file
            // path through the constructor above.
            timerStream.Interval = 5000;
            timerStream.Enabled = true;

            fts.patientinfo = "";
            fts.total = 100;
            fts.value = 0;
            // The first status after start is an idle progress display with no colour and no text.
            fts.type = (int)eTimerType.Progress;
            fts.flash = 0;
            fts.color = (int)eTimerColor.None;
            try
            {
                // Notifier errors are swallowed here and around every other Fire call, so a
                // failing notifier never stops the service or a transfer.
                fts.Fire();
            }
            catch
            {
            }
            Log("***********FTS started*************");
        }
        /// <summary>
        /// Turning the timer off during Ping keeps calls from overlapping when a ping takes longer
        /// than the minute.
        /// </summary>
        private void timerPing_Elapsed(object sender, ElapsedEventArgs e)
        {
            timerPing.Enabled = false;
            giPinging.Ping();
            timerPing.Enabled = true;
        }

        /// <summary>
        /// Same pattern as the ping tick: only one InitiateStream call runs at a time, and the next
        /// is scheduled five seconds after it returns.
        /// </summary>
        private void timerStream_Elapsed(object sender, ElapsedEventArgs e)
        {
            timerStream.Enabled = false;
            giStreaming.InitiateStream();
            timerStream.Enabled = true;
        }
        /// <summary>
        /// Handles only scheduled downloads for the configuration of the first queued entry. If the
        /// ping answers that the study is archived, every queued download for that configuration is
        /// dropped and logged. Otherwise the first entry is decoded and downloaded. The timer is
        /// off while this runs, so ticks never overlap. Errors are swallowed so the timer always
        /// restarts.
        /// </summary>
        private void timerDownload_Elapsed(object sender, ElapsedEventArgs e)
        {
            timerDownload.Enabled = false;
            try
            {
                // Nothing is scheduled without the file; this early return has to re-enable the
                // timer itself because it skips the last line of the method.
                if (!System.IO.File.Exists(m_strTransferDownloadFilePath))
                {
                    timerDownload.Enabled = true;
                    return;
                }

                // This first read is done without m_MutexDownload; the archived branch and
                // SetupScheduledDownload load the file again under the mutex before editing it.
                XmlDocument doc = new XmlDocument();
                doc.Load(m_strTransferDownloadFilePath);

                XmlNode nd = doc.SelectSingleNode("Scheduler");
                XmlNode ndBack = nd.SelectSingleNode("Background");
                
                // Only the first child is looked at per tick, so each five-second tick handles at
                // most one download or one purge of a configuration.
                if (ndBack.ChildNodes.Count > 0)
                {
                    XmlNode ndChild = ndBack.ChildNodes[0];
                    string strConfigID = ndChild.Attributes["configid"].Value;

                    // The configuration key supplies the web service URL and installation folder
                    // that the ping below needs; an entry whose configuration has no key throws
                    // here and the tick ends in the catch.
                    RegistryKey regKey = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa\\1.0\\Configurations\\" + strConfigID, false);

                    string strWebServiceURL = (string)regKey.GetValue("WebServiceURL");
                    string strInstallationFolder = (string)regKey.GetValue("Path");
                    regKey.Close();

                    bool bOffline;
                    bool bArchived;
                    bool bDeepCleanClient;
                    string strComputerXMLData;

                    GIStudyStruct gistudy = new GIStudyStruct();
                    gistudy.m_strConfigurationGUID = strConfigID;
                    gistudy.m_strWebServiceURL = strWebServiceURL;
                    gistudy.m_strApplicationPath = strInstallationFolder;

                    // Of the ping results, only bArchived decides which branch runs.
                    CGIUtility.ComputerPing(gistudy, "",out strComputerXMLData, out bOffline, out bArchived, out bDeepCleanClient);
                    // The study is archived, so every queued download for this configuration is
                    // dropped without being fetched.
                    if (bArchived)
                    {
                        // The named mutex has the Global\ prefix, so the download queue file is
                        // shared across sessions. It is held from reading the file again, which
                        // picks up entries added during the ping, until Save.
                        m_MutexDownload.WaitOne();
                        try
                        {
                            doc.Load(m_strTransferDownloadFilePath);
                            ndBack = doc.SelectSingleNode("Scheduler").SelectSingleNode("Background");
                            List<XmlNode> ndDownload = new List<XmlNode>();

                            // Matches are collected first and removed in a second loop, because
                            // removing from ChildNodes while walking it by index would shift later
                            // nodes down and skip some of them.
                            for (int i = 0; i < ndBack.ChildNodes.Count; i++)
                            {
                                XmlNode ndFile = ndBack.ChildNodes[i];
                                string strConfigID2 = ndFile.Attributes["configid"].Value;
                                string strRemoteFileName2 = ndFile.Attributes["remotefilename"].Value;
                                if (strConfigID2.Equals(gistudy.m_strConfigurationGUID))
                                {
                                    ndDownload.Add(ndFile);
                                }
                            }

                            if (ndDownload.Count > 0)
                            {
                                for (int i = 0; i < ndDownload.Count; i++)
                                {
                                    ndBack.RemoveChild(ndDownload[i]);
                                    string strRemoteFileName = ndDownload[i].Attributes["remotefilename"].Value;
                                    Log(string.Format("Schedule Download Removed - {0} - Study Archived", strRemoteFileName));
                                }

                                // The file is written back only when at least one entry was
                                // dropped, so an unchanged file keeps its timestamp.
                                doc.Save(m_strTransferDownloadFilePath);
                            }
                        }
                        finally
                        {
                            m_MutexDownload.ReleaseMutex();
                        }

                    }
                    else
                    {

                        // The study is not archived: the first queued entry is decoded and
                        // downloaded. SetupScheduledDownload removes it or moves it to the end of
                        // the queue.
                        string strData = GINetworkCommunications.Method2(ndChild.InnerText, 
                            ndChild.Attributes["configid"].Value, 
                            "{EF0D3B14-B82A-41FE-9672-12C2E033C757}", 
                            "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");

                        // The result is parsed as a document whose "file" root's first child
                        // carries the remote file name and the local folder for the download.
                        XmlDocument fileTransfer = new XmlDocument();
                        fileTransfer.LoadXml(strData);

                        XmlNode ndFile = fileTransfer.SelectSingleNode("file").FirstChild;
                        string strRemoteFileName = ndFile.Attributes["remotefilename"].Value;
                        string strLocalFolder = ndFile.Attributes["localfilename"].Value;

                        Log(string.Format("Download scheduled - {0}", strRemoteFileName));

                        // Resume is off for scheduled downloads; on failure SetupScheduledDownload
                        // logs the error and moves the entry to the end itself, so only success is
                        // logged here.
                        if (SetupScheduledDownload(strConfigID, strRemoteFileName, strLocalFolder, false))
                        {
                            Log(string.Format("Download Completed - {0}", strRemoteFileName));
                        }
                    }
                }
            }
            catch
            {
            }
            // Reached after success and after a swallowed error alike, so the next check is always
            // scheduled unless the timer was re-enabled earlier.
            timerDownload.Enabled = true;
        }
        /// <summary>
        /// Timer tick that runs the three queues in strict order: High, then Foreground, then
        /// Background. A tick that finds a lower-priority run already active leaves it alone, and
        /// only a tick that finds nothing running, or whose higher entry failed, starts the
        /// background queue. The GUID of each tick is kept in m_arrayTimerList until that tick
        /// ends, so the list length shows how many ticks are inside this method at once.
        /// </summary>
        private void TransferCheck_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Holds a placeholder until the GUID exists, so the log lines in the catch and at the
            // end always have some text.
            string strTimer = "NeverShouldSeeThis";
            try
            {
                // Turned off first so no new tick starts while this one reads the queue; the
                // foreground and background loops turn it back on before each transfer so that
                // later ticks can run alongside them and raise higher-priority requests.
                TransferCheck.Enabled = false;

                strTimer = Guid.NewGuid().ToString();

                LogVerbose(strTimer + ", STARTED");

                m_arrayTimerList.Add(strTimer);

                // A tick that starts while the service is stopping only shows red, removes its
                // GUID and re-enables the timer.
                if (!m_bFTSEnabled)
                {
                    FTSOffTransferStatus();
                    LogVerbose(strTimer + ", ENDED-Off, count:" + m_arrayTimerList.Count.ToString());
                    m_arrayTimerList.Remove(strTimer);
                    TransferCheck.Enabled = true;
                    return;
                }

                // Another tick is running the high loop, so this one leaves without touching the
                // lower queues.
                if (m_bHighTransferInProgress)
                {
                    LogVerbose(strTimer + ", ENDED, count:" + m_arrayTimerList.Count.ToString());
                    m_arrayTimerList.Remove(strTimer);
                    return;
                }

                //check for high transfers first
                UpdateHighTransferList();
                if (m_alHighTransferList.Count > 0)
                {
                    // Set before waiting on lower runs, so ticks that start during the wait leave
                    // at the check above instead of entering this loop too.
                    m_bHighTransferInProgress = true;

                    // The loop runs until TransferFiles has removed every entry from the in-memory
                    // list, or an entry fails. A failed entry stays queued in the file for a later
                    // tick, and this tick goes on to the lower queues.
                    while (m_alHighTransferList.Count > 0)
                    {
                        LogVerbose(strTimer + ", HIGH TRANSFERS, " + m_alHighTransferList.Count.ToString());

                        Log("High transfers: " + m_alHighTransferList.Count.ToString());

                        // The status flashes when the earliest queued entry has waited a day or
                        // more, otherwise it shows green.
                        FireTransferStatus(((GITransferObject)m_alHighTransferList[0]).m_dtFileTransferDateTime);

                        // Setting the request first lets a running lower loop return after its
                        // current entry, and the cancel flag is set on the shared upload object;
                        // the wait polls every five seconds until both lower in-progress flags
                        // clear or the service stops. For example, a background tick inside
                        // TransferReport returns at its next per-file check, sees the request
                        // after TransferFiles, clears m_bBackgroundTransferInProgress and returns,
                        // and the next poll here moves on.
                        m_bHighTransferRequest = true;
                        while ((m_bBackgroundTransferInProgress || m_bForegroundTransferInProgress) && m_bFTSEnabled)
                        {
                            Log("High Priority - Cancel Requested");
                            m_FileTransferUpload.m_bCancelProcess = true;
                            System.Threading.Thread.Sleep(5000);
                        }
                        // Both are cleared before this loop's own transfer, so its upload isn't
                        // cancelled by the same flag and lower loops started later don't quit at
                        // once.
                        m_FileTransferUpload.m_bCancelProcess = false;
                        m_bHighTransferRequest = false;

                        // false, false makes each handler edit the High section of the file.
                        bool bSuccess = TransferFiles(m_alHighTransferList, false, false);
                        if (!m_bFTSEnabled)
                        {
                            FTSOffTransferStatus();
                            LogVerbose(strTimer + ", ENDED-Off, count:" + m_arrayTimerList.Count.ToString());
                            m_arrayTimerList.Remove(strTimer);
                            m_bHighTransferInProgress = false;
                            return;
                        }
                        if (bSuccess)
                        {
                            ClearTransferStatus();
                        }
                        else
                        {
                            break;
                        }
                        // Short pause between entries before the next one is sent.
                        System.Threading.Thread.Sleep(200);

                    }

                    // All high entries are done: the timer is re-enabled and the tick ends without
                    // looking at the lower queues, which the next tick handles.
                    if (m_alHighTransferList.Count == 0)
                    {
                        LogVerbose(strTimer + ", ENDED-Off, count:" + m_arrayTimerList.Count.ToString());
                        m_arrayTimerList.Remove(strTimer);
                        m_bHighTransferInProgress = false;
                        TransferCheck.Enabled = true;
                        return;
                    }
                }
                // Reached with no high entries or after a high failure; the flag is cleared before
                // the lower queues run so new ticks can run the high queue again.
                m_bHighTransferInProgress = false;

                // Another tick is already in the foreground loop, so this one leaves and lets the
                // next tick check again.
                if (m_bForegroundTransferInProgress)
                {
                    LogVerbose(strTimer + ", ENDED, count:" + m_arrayTimerList.Count.ToString());
                    m_arrayTimerList.Remove(strTimer);
                    TransferCheck.Enabled = true;
                    return;
                }

                //check for foreground transfers
                UpdateForegroundTransferList();
                if (m_alForegroundTransferList.Count > 0)
                {
                    m_bForegroundTransferInProgress = true;

                    while (m_alForegroundTransferList.Count > 0)
                    {
                        LogVerbose(strTimer + ", FOREGROUND TRANSFERS, " + m_alForegroundTransferList.Count.ToString());

                        Log("Foreground transfers: " + m_alForegroundTransferList.Count.ToString());

                        FireTransferStatus(((GITransferObject)m_alForegroundTransferList[0]).m_dtFileTransferDateTime);

                        m_bForegroundTransferRequest = true;
                        // Only a background run has to stop for foreground work; a running high
                        // loop would have sent this tick out at the first check.
                        while (m_bBackgroundTransferInProgress && m_bFTSEnabled)
                        {
                            Log("Middle Priority - Cancel Requested");
                            m_FileTransferUpload.m_bCancelProcess = true;
                            System.Threading.Thread.Sleep(5000);
                        }
                        m_FileTransferUpload.m_bCancelProcess = false;
                        m_bForegroundTransferRequest = false;

                        // Re-enabled before the transfer so new ticks can start during it; such a
                        // tick finds the foreground flag set, but it can still run the high queue
                        // and raise m_bHighTransferRequest, which this loop checks right after
                        // TransferFiles.
                        TransferCheck.Enabled = true;

                        // false, true makes each handler edit the Foreground section.
                        bool bSuccess = TransferFiles(m_alForegroundTransferList, false, true);

                        // A later tick wants to run high entries; this loop clears its flag and
                        // returns so that tick's wait can end, leaving the remaining foreground
                        // entries in the file for later.
                        if (m_bHighTransferRequest)
                        {
                            LogVerbose(strTimer + ", ENDED, count:" + m_arrayTimerList.Count.ToString());
                            m_arrayTimerList.Remove(strTimer);
                            m_bForegroundTransferInProgress = false;
                            return;
                        }
                        if (!m_bFTSEnabled)
                        {
                            FTSOffTransferStatus();
                            LogVerbose(strTimer + ", ENDED-Off, count:" + m_arrayTimerList.Count.ToString());
                            m_arrayTimerList.Remove(strTimer);
                            m_bForegroundTransferInProgress = false;
                            return;
                        }
                        if (bSuccess)
                        {
                            ClearTransferStatus();
                        }
                        else
                        {
                            // As in the high loop, a failed entry waits for a later tick and the
                            // background queue gets its turn.
                            break;
                        }
                        System.Threading.Thread.Sleep(200);
                    }
                    // The timer was re-enabled before the last transfer, so this return doesn't
                    // need to do it.
                    if (m_alForegroundTransferList.Count == 0)
                    {
                        LogVerbose(strTimer + ", ENDED, count:" + m_arrayTimerList.Count.ToString());
                        m_arrayTimerList.Remove(strTimer);
                        m_bForegroundTransferInProgress = false;
                        return;
                    }
                }
                m_bForegroundTransferInProgress = false;

                // A background loop is already running in another tick, so this one leaves.
                if (m_bBackgroundTransferInProgress)
                {
                    LogVerbose(strTimer + ", ENDED, count:" + m_arrayTimerList.Count.ToString());
                    m_arrayTimerList.Remove(strTimer);
                    TransferCheck.Enabled = true;
                    return;
                }

                // Only logged; the background queue is still read and run by this tick.
                if (m_arrayTimerList.Count > 1)
                {
                    LogVerbose(strTimer + ", Count too high, count:" + m_arrayTimerList.Count.ToString());
                    Log(strTimer + ", Count too high, count:" + m_arrayTimerList.Count.ToString());
                }

                UpdateBackgroundTransferList();
                if (m_alBackgroundTransferList.Count > 0)
                {
                    m_bBackgroundTransferInProgress = true;

                    while (m_alBackgroundTransferList.Count > 0)
                    {
                        LogVerbose(strTimer + ", BACKGROUND TRANSFERS, " + m_alBackgroundTransferList.Count.ToString());

                        Log("Background transfers: " + m_alBackgroundTransferList.Count.ToString());

                        FireTransferStatus(((GITransferObject)m_alBackgroundTransferList[0]).m_dtFileTransferDateTime);

                        // As in the foreground loop, later ticks may run during this transfer and
                        // raise higher-priority requests.
                        TransferCheck.Enabled = true;

                        // true, false makes each handler edit the Background section.
                        bool bSuccess = TransferFiles(m_alBackgroundTransferList, true, false);

                        // A higher queue has work; this loop ends so the waiting tick can proceed,
                        // and the unsent background entries stay in the file for a later tick.
                        if (m_bForegroundTransferRequest || m_bHighTransferRequest)
                        {
                            LogVerbose(strTimer + ", ENDED, count:" + m_arrayTimerList.Count.ToString());
                            m_arrayTimerList.Remove(strTimer);
                            m_bBackgroundTransferInProgress = false;
                            return;
                        }
                        if (!m_bFTSEnabled)
                        {
                            FTSOffTransferStatus();
                            LogVerbose(strTimer + ", ENDED-Off, count:" + m_arrayTimerList.Count.ToString());
                            m_arrayTimerList.Remove(strTimer);
                            m_bBackgroundTransferInProgress = false;
                            return;
                        }
                        // Unlike the higher loops, a failed background entry doesn't end the loop;
                        // it stays first in the list, so the same entry is tried again after 200
                        // ms until it succeeds, a request arrives or the service stops.
                        if (bSuccess)
                        {
                            ClearTransferStatus();
                        }
                        System.Threading.Thread.Sleep(200);
                    }
                    LogVerbose(strTimer + ", ENDED, count:" + m_arrayTimerList.Count.ToString());
                    m_arrayTimerList.Remove(strTimer);
                    m_bBackgroundTransferInProgress = false;
                    return;
                }
                else
                {
                    // Nothing is queued in any section, so the status returns to idle.
                    ClearTransferStatus();
                }
            }
            catch (Exception ex)
            {
                // Any error ends up here, after which the tick removes its GUID and re-enables the
                // timer below.
                Log("TransferCheck_Elapsed Error - " + ex.Message + ", count: " + m_arrayTimerList.Count.ToString());
            }
            LogVerbose(strTimer + ", ENDED, count:" + m_arrayTimerList.Count.ToString());
            m_arrayTimerList.Remove(strTimer);
            TransferCheck.Enabled = true;
        }
        /// <summary>
        /// Chooses the colour from the age of the given time: 24 hours or more flashes, anything
        /// less shows green. For example, an entry dated 08:00 yesterday seen at 09:00 today is 25
        /// hours old and flashes.
        /// </summary>
        private void FireTransferStatus(DateTime dtTransferTime)
        {
            try
            {
                TimeSpan span = DateTime.Now.Subtract(dtTransferTime);
                if (span.TotalHours >= 24)
                {
                    fts.color = (int)eTimerColor.Flashing;
                    fts.type = (int)eTimerType.VisualCounter;
                    fts.total = 100;
                    fts.value = 0;
                    fts.patientinfo = "";
                    fts.flash = 0;
                    fts.Fire();
                }
                else
                {
                    fts.color = (int)eTimerColor.Green;
                    fts.type = (int)eTimerType.VisualCounter;
                    fts.total = 100;
                    fts.value = 0;
                    fts.patientinfo = "";
                    fts.flash = 0;
                    fts.Fire();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Idle display with no colour, shown after an entry succeeds or when all queues are empty.
        /// </summary>
        private void ClearTransferStatus()
        {
            try
            {
                fts.color = (int)eTimerColor.None;
                fts.type = (int)eTimerType.VisualCounter;
                fts.total = 100;
                fts.value = 0;
                fts.patientinfo = "";
                fts.flash = 0;
                fts.Fire();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Red display used when the service is stopping or stopped, set by OnStop and by every
        /// loop that notices m_bFTSEnabled is false.
        /// </summary>
        private void FTSOffTransferStatus()
        {
            try
            {
                fts.color = (int)eTimerColor.Red;
                fts.type = (int)eTimerType.VisualCounter;
                fts.total = 100;
                fts.value = 0;
                fts.patientinfo = "";
                fts.flash = 0;
                fts.Fire();
            }
            catch
            {
            }
        }

        /// <summary>
        /// A message is written only when it differs from the previous one. Repeats of the previous
        /// message are counted, and the count is appended to the next written line after " --- ".
        /// </summary>
        private void Log(string strInfo)
        {
            try
            {
                // A repeat only increments the counter and writes nothing. For example, the
                // messages "A", "A", "A", "B" write "A", then "B --- 2".
                if (strInfo.Equals(m_strLastWrittenLogItem))
                {
                    m_iLogItemCount++;
                    m_strLastWrittenLogItem = strInfo;
                    return;
                }

                try
                {
                    FileInfo fi = new FileInfo(m_strLocalLogFile);
                    // A file over 100 MB (104,857,600 bytes) is deleted so the next write starts a
                    // new one; for a missing file Length throws, and that is ignored.
                    if (fi.Length > (1024*1024*100))
                    {
                        File.Delete(m_strLocalLogFile);
                    }
                }
                catch { }

                StreamWriter logFile = null;
                // The two constructors append to an existing file or create a new one.
                if (System.IO.File.Exists(m_strLocalLogFile))
                {
                    logFile = new StreamWriter(m_strLocalLogFile, true);
                }
                else
                {
                    logFile = new StreamWriter(m_strLocalLogFile);
                }

                string strCount = (m_iLogItemCount > 0) ? " --- " + m_iLogItemCount.ToString() : "";

                logFile.WriteLine(DateTime.Now.ToString() + " --- " + strInfo + strCount);
                m_iLogItemCount = 0;
                m_strLastWrittenLogItem = strInfo;

                // Each call opens and closes the file, so no handle stays open between messages.
                logFile.Flush();
                logFile.Close();
                logFile = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs only the first entry of the list, chosen by its root element name, and removes it
        /// from the in-memory list only on success, which is what moves the caller's loop forward.
        /// The flags pick the file section in every handler: true, false is Background; false, true
        /// is Foreground; false, false is High. An unknown root name leaves the result false and
        /// the entry in place.
        /// </summary>
        private bool TransferFiles(ArrayList alTransferList, bool bBackground, bool bForeground)
        {
            bool bSuccess = false;
            try
            {
                //get xml
                System.Xml.XmlDocument xmlDocTransfer = new System.Xml.XmlDocument();
                xmlDocTransfer.LoadXml(((GITransferObject)alTransferList[0]).m_strTransferXMLNode);

                switch (xmlDocTransfer.FirstChild.Name)
                {
                    case "report":
                        bSuccess = TransferReport(xmlDocTransfer, bBackground, bForeground);
                        break;
                    case "file":
                        bSuccess = TransferFile(xmlDocTransfer, bBackground, bForeground);
                        break;
                    case "patient":
                        bSuccess = TransferSubject(xmlDocTransfer, bBackground, bForeground);
                        break;
                    case "addreport":
                        bSuccess = AddReport(xmlDocTransfer, bBackground, bForeground);
                        break;
                    case "logaudit":
                        bSuccess = LogAudit(xmlDocTransfer, bBackground, bForeground);
                        break;
                    case "logupload":
                        bSuccess = LogUpload(xmlDocTransfer, bBackground, bForeground);
                        break;
                    case "loglogin":
                        bSuccess = LogLogin(xmlDocTransfer, bBackground, bForeground);
                        break;
                    case "notify":
                        bSuccess = TransferNotificationRequest(xmlDocTransfer, bBackground, bForeground);
                        break;
                    case "job":
                        bSuccess = TransferJobRequest(xmlDocTransfer, bBackground, bForeground);
                        break;
                    case "reportupdate":
                        bSuccess = TransferReportUpdate(xmlDocTransfer, bBackground, bForeground);
                        break;
                }
            }
            catch (Exception oError)
            {
                Log("Exception ---- " + oError.Message);
                // A handler exception returns false with the list untouched, so the entry stays
                // first for the caller.
                return bSuccess;
            }
            if (bSuccess)
            {
                //remove from list
                alTransferList.RemoveAt(0);
            }
            return bSuccess;
        }

        /// <summary>
        /// Works one report entry whose children are its files. Each finished child is removed from
        /// the queued report, so a later run resumes with the children still left; once none
        /// remain, the server status is updated and the whole report entry is removed. Returns true
        /// only in that last case.
        /// </summary>
        private bool TransferReport(System.Xml.XmlDocument xmlDocTransfer, bool bBackground, bool bForeground)
        {
            bool bSuccess = false;

            XmlNode ndTransferReport = null;
            bool bLegacy = true;
            // A version attribute means the entry's content is text passed through Method2 with
            // the configuration id before parsing; without it the XML is used as it stands, and
            // bLegacy records which form was seen for the later server calls.
            if (xmlDocTransfer.FirstChild.Attributes["version"] != null)
            {
                string strData = GINetworkCommunications.Method2(xmlDocTransfer.FirstChild.InnerXml,
                    xmlDocTransfer.FirstChild.Attributes["configid"].Value,
                    "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                    "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strData);
                ndTransferReport = doc.SelectSingleNode("report");

                bLegacy = false;
            }
            else
            {
                ndTransferReport = xmlDocTransfer.FirstChild;
                bLegacy = true;
            }

            XmlNodeList nlFile = ndTransferReport.ChildNodes;
            string strReportID = ndTransferReport.Attributes["reportid"].Value;
            string strConfigID = ndTransferReport.Attributes["configid"].Value;
            string strMarkAs = ndTransferReport.Attributes["markas"].Value;
            string strAction = ndTransferReport.Attributes["action"].Value;

            Log("Transferring report : " + strReportID);

            // Get registry info
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa\\1.0\\Configurations\\" + strConfigID);
            m_strDataWebServiceURL = (string)rk.GetValue("DataWebServiceURL") + "/GIDataWebService.asmx";
            m_strWebServiceURL = (string)rk.GetValue("WebServiceURL");
            rk.Close();

            // Checks before each file: a foreground request ends a background run, a high request
            // ends foreground and background runs, and a stop ends any run; children already
            // finished in this run stay removed from the file.
            for (int i = 0; i < nlFile.Count; i++)
            {
                if (bBackground && m_bForegroundTransferRequest)
                {
                    // If cancelling the background transfers because a foreground transfer was triggered, just return
                    return bSuccess;
                }
                if ((bForeground || bBackground) && m_bHighTransferRequest)
                {
                    // If cancelling the foreground and background transfers because a high priority transfer was triggered, just return
                    return bSuccess;
                }
                if (!m_bFTSEnabled)
                {
                    FTSOffTransferStatus();
                    return bSuccess;
                }

                //get data
                XmlNode ndFile = nlFile[i];
                string strRemoteFilename = ndFile.Attributes["remotefilename"].Value;
                string strLocalFolder = ndFile.Attributes["localfilename"].Value;
                string strPatientInfo = ndFile.Attributes["patientinfo"].Value;
                // startsize seeds fts.value, the running byte count that the upload progress
                // handler adds to as the file is sent.
                fts.value = Convert.ToInt32(ndFile.Attributes["startsize"].Value);

                // Resume defaults to true when the attribute is missing.
                bool bResume = true;
                if (ndFile.Attributes["resume"] != null)
                {
                    bResume = Convert.ToBoolean(ndFile.Attributes["resume"].Value);
                }

                // GetExtension keeps the dot, which Remove drops: "rec.ecg" gives "ecg". A name
                // without an extension gives an empty string that Remove throws on, and
                // TransferFiles logs that and returns false.
                string strFileType = System.IO.Path.GetExtension(strRemoteFilename);
                strFileType = strFileType.Remove(0, 1);

                eTransferStatus bTransferComplete = eTransferStatus.Success;

                if (strAction == "download")
                {
                    // Downloads have only two outcomes here: Success, or Failed when SetupDownload
                    // returns false.
                    if (!SetupDownload(strConfigID, strRemoteFilename, strLocalFolder, bResume))
                    {
                        bTransferComplete = eTransferStatus.Failed;
                    }
                }
                else
                {
                    //fire file transfer event
                    fts.patientinfo = "Uploading: " + strPatientInfo;
                    // total is the size of the whole report and size the size of this file; both
                    // come from the entry's attributes.
                    fts.progresspercentage = 0;
                    fts.total = Convert.ToInt64(ndFile.Attributes["totalsize"].Value);
                    fts.size = Convert.ToInt64(ndFile.Attributes["filesize"].Value);
                    fts.currentfileprogress = 0;
                    fts.type = (int)eTimerType.Progress;
                    fts.flash = 0;
                    try
                    {
                        fts.Fire();
                    }
                    catch
                    {
                    }

                    // A missing local file is not retried: the child is removed below and the
                    // report is marked as error.
                    if (!System.IO.File.Exists(System.IO.Path.Combine(strLocalFolder, strRemoteFilename)))
                    {
                        bTransferComplete = eTransferStatus.LocalFileNotFound;
                    }
                    else
                    {
                        bTransferComplete = SetupUpload(strConfigID, strRemoteFilename, strLocalFolder, bResume, eFolder.eData, "");
                        if (bTransferComplete == eTransferStatus.Success)
                        {
                            fts.progresspercentage = 100;
                            // Adds whatever part of the file the progress events haven't counted
                            // yet. For example, with size 1000 and events having counted 600,
                            // value grows by 400 and currentfileprogress becomes 1000.
                            fts.value += fts.size - fts.currentfileprogress;
                            fts.currentfileprogress = fts.size;
                            fts.type = (int)eTimerType.Progress;
                            fts.flash = 0;
                            try
                            {
                                fts.Fire();
                            }
                            catch
                            {
                            }
                        }
                    }
                }



                //update xml
                if ((bTransferComplete == eTransferStatus.Success) || (bTransferComplete == eTransferStatus.LocalFileNotFound))
                {
                    //remove from xml
                    try
                    {
                        // Held across load, edit and save so no other writer's change to the file
                        // is lost in between.
                        m_Mutex.WaitOne();

                        XmlDocument doc = new XmlDocument();
                        doc.Load(m_strTransferFilePath);

                        XmlNode nd = doc.SelectSingleNode("Scheduler");
                        XmlNode ndBack;
                        if (bBackground)
                        {
                            ndBack = nd.SelectSingleNode("Background");
                        }
                        else if (bForeground)
                        {
                            ndBack = nd.SelectSingleNode("Foreground");
                        }
                        else
                        {
                            ndBack = nd.SelectSingleNode("High");
                        }
                        // Finds the report by reportid; only the first match is changed.
                        for (int j = 0; j < ndBack.SelectNodes("report").Count; j++)
                        {
                            if (ndBack.SelectNodes("report")[j].Attributes["reportid"].Value == strReportID)
                            {
                                XmlNode ndFind = ndBack.SelectNodes("report")[j];
                                // Marked "error" both in the file and locally, so
                                // UpdateReportStatus skips the server save and the final audit
                                // reads "Error in upload".
                                if (bTransferComplete == eTransferStatus.LocalFileNotFound)
                                {
                                    //update status in host data
                                    ndFind.Attributes["markas"].Value = "error";
                                    strMarkAs = "error";
                                }

                                // In a versioned entry the children sit inside the node's text, so
                                // that text goes through Method2, the child is removed, and the
                                // result is written back through Method1 with the same
                                // configuration id and GUID strings.
                                if (ndFind.Attributes["version"] != null)
                                {
                                    string strData = GINetworkCommunications.Method2(ndFind.InnerText,
                                        ndFind.Attributes["configid"].Value,
                                        "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                                        "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
                                    XmlDocument reportdoc = new XmlDocument();
                                    reportdoc.LoadXml(strData);
                                    ndTransferReport = reportdoc.SelectSingleNode("report");

                                    for (int k = 0; k < ndTransferReport.ChildNodes.Count; k++)
                                    {
                                        // The first child whose element name equals the processed
                                        // file's name is removed, so children are told apart only
                                        // by their element names.
                                        if (ndFile.Name == ndTransferReport.ChildNodes[k].Name)
                                        {
                                            ndTransferReport.RemoveChild(ndTransferReport.ChildNodes[k]);
                                            break;
                                        }
                                    }

                                    ndFind.InnerText = GINetworkCommunications.Method1(ndTransferReport.OuterXml,
                                        ndFind.Attributes["configid"].Value,
                                        "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                                        "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
                                }
                                else
                                {
                                    for (int k = 0; k < ndFind.ChildNodes.Count; k++)
                                    {
                                        if (ndFile.Name == ndFind.ChildNodes[k].Name)
                                        {
                                            ndFind.RemoveChild(ndFind.ChildNodes[k]);
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                        }
                        doc.Save(m_strTransferFilePath);

                        // The outcome is sent to the server audit and written to the local log.
                        if (bTransferComplete == eTransferStatus.LocalFileNotFound)
                        {
                            string strAuditInfo = strFileType + " - local file not found";
                            AuditReportProgress(strConfigID, strReportID, strAuditInfo);

                            strAuditInfo = "Report ID: " + strReportID + " Patient Info: " + strPatientInfo + " - " + Path.GetFileName(strRemoteFilename) + " - local file not found";
                            Log(strAuditInfo);
                        }
                        else
                        {
                            // The hash confirmed by the upload object is included in both the
                            // audit and the log line.
                            string strAuditInfo = strFileType + " - " + m_FileTransferUpload.m_strConfirmedHashValue + " - checksum success";
                            AuditReportProgress(strConfigID, strReportID, strAuditInfo);

                            strAuditInfo = "Report ID: " + strReportID + " Patient Info: " + strPatientInfo + " - " + Path.GetFileName(strRemoteFilename) + " - " + m_FileTransferUpload.m_strConfirmedHashValue + " - checksum success";
                            Log(strAuditInfo);
                        }

                        // Released on both the success and the error path.
                        m_Mutex.ReleaseMutex();
                    }
                    catch
                    {
                        m_Mutex.ReleaseMutex();
                    }
                }
                else if (bTransferComplete == eTransferStatus.Failed)
                {
                    string strAuditInfo = strFileType + " - unknown error";
                    AuditReportProgress(strConfigID, strReportID, strAuditInfo);

                    strAuditInfo = "Report ID: " + strReportID + " Patient Info: " + strPatientInfo + " - " + Path.GetFileName(strRemoteFilename) + " - unknown error";
                    Log(strAuditInfo);
                    // Failed and HashFailed end the run with false; the report keeps this child
                    // and all remaining ones for a later tick.
                    return bSuccess;
                }
                else if (bTransferComplete == eTransferStatus.HashFailed)
                {
                    string strAuditInfo = strFileType + " - checksum failed";
                    AuditReportProgress(strConfigID, strReportID, strAuditInfo);

                    strAuditInfo = "Report ID: " + strReportID + " Patient Info: " + strPatientInfo + " - " + Path.GetFileName(strRemoteFilename) + " - checksum failed";
                    Log(strAuditInfo);
                    return bSuccess;
                }
                else if (bTransferComplete == eTransferStatus.Cancelled)
                {
                    // A cancelled file ends the run with no audit; the child stays in the report
                    // so it is sent again later.
                    return bSuccess;
                }
            }

            //if report has no more items to transfer
            if (AllFilesUploadedForReport(strReportID, bBackground, bForeground))
            {
                // If the status update fails the report stays in the file; a later run finds no
                // children, skips the file loop and retries only the update.
                if (UpdateReportStatus(bLegacy, strConfigID, strReportID, strMarkAs))
                {
                    // remove report from file transfer

                    try
                    {
                        m_Mutex.WaitOne();

                        XmlDocument doc = new XmlDocument();
                        doc.Load(m_strTransferFilePath);

                        XmlNode nd = doc.SelectSingleNode("Scheduler");
                        XmlNode ndBack;
                        if (bBackground)
                        {
                            ndBack = nd.SelectSingleNode("Background");
                        }
                        else if (bForeground)
                        {
                            ndBack = nd.SelectSingleNode("Foreground");
                        }
                        else
                        {
                            ndBack = nd.SelectSingleNode("High");
                        }
                        for (int j = 0; j < ndBack.SelectNodes("report").Count; j++)
                        {
                            if (ndBack.SelectNodes("report")[j].Attributes["reportid"].Value == strReportID)
                            {
                                ndBack.RemoveChild(ndBack.SelectNodes("report")[j]);
                                break;
                            }
                        }
                        doc.Save(m_strTransferFilePath);
                        m_Mutex.ReleaseMutex();

                        // The only place this method sets its result to true.
                        bSuccess = true;
                    }
                    catch
                    {
                        m_Mutex.ReleaseMutex();
                    }

                    // "none" sends no audit, "error" sends an error audit, and any other value
                    // sends "Upload Complete".
                    switch (strMarkAs)
                    {
                        case "error":
                            AuditReportProgress(strConfigID, strReportID, "Error in upload");
                            break;
                        case "none":
                            break;
                        default:
                            //audit successful file transfer event
                            AuditReportProgress(strConfigID, strReportID, "Upload Complete");
                            break;
                    }

                    //update report status takes time, so check for the end of the report before doing this
                    //fire file transfer event stop
                    fts.patientinfo = "";
                    fts.progresspercentage = 0;
                    fts.value = 0;
                    fts.type = (int)eTimerType.Progress;
                    fts.flash = 0;
                    try
                    {
                        fts.Fire();
                    }
                    catch
                    {
                    }
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// Replaces a server report's content with the Report element carried in the entry. The
        /// entry text always goes through Method2, the report is loaded to obtain a check-out,
        /// saved, unlocked and the session closed, and only then is the entry removed from the
        /// file. Server calls here use false for bLegacy.
        /// </summary>
        private bool TransferReportUpdate(System.Xml.XmlDocument xmlDocTransfer, bool bBackground, bool bForeground)
        {
            bool bSuccess = false;

            string strData = GINetworkCommunications.Method2(xmlDocTransfer.FirstChild.InnerXml,
                xmlDocTransfer.FirstChild.Attributes["configid"].Value,
                "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(strData);
            XmlNode ndReportUpdate = doc.SelectSingleNode("reportupdate");

            XmlNode ndReport = ndReportUpdate.SelectSingleNode("Report");
            string strReportID = ndReportUpdate.Attributes["reportid"].Value;
            string strConfigID = ndReportUpdate.Attributes["configid"].Value;
            string strAction = ndReportUpdate.Attributes["action"].Value;

            Log("Updating report : " + strReportID);

            // Get registry info
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa\\1.0\\Configurations\\" + strConfigID);
            m_strDataWebServiceURL = (string)rk.GetValue("DataWebServiceURL") + "/GIDataWebService.asmx";
            m_strWebServiceURL = (string)rk.GetValue("WebServiceURL");
            rk.Close();

            string strToken;
            // Without a session the method returns false and the entry stays for a later tick.
            if (CGIUtility.Logon(false, strConfigID, m_strWebServiceURL, out strToken) != GISessionWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
            {
                return bSuccess;
            }
            string strCheckOut;
            string strSubmitDocument;

            GIObjectWebService.eGI_STATUS_VALUE ret = CGIUtility.Load(false,m_strWebServiceURL,strConfigID,GIObjectWebService.eGI_OBJECT_TYPE.GI_REPORT,strReportID,strToken,
                false, out strSubmitDocument, out strCheckOut);
            if (ret != GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
            {
                // An invalid object is audited and then goes through the unlock and log-off below,
                // while any other failed load only logs off; both return false and keep the entry.
                if (ret == GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_INVALID_OBJECT)
                {
                    string strAuditInfo = "Report not found: INVALID OBJECT";
                    AuditReportProgress(strConfigID, strReportID, strAuditInfo);
                }
                else
                {
                    CGIUtility.LogOff(false,strConfigID,strToken,m_strWebServiceURL);
                    return false;
                }
            }

            if (ret != GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
            {
                CGIUtility.UnlockObject(false,m_strWebServiceURL,strConfigID,GIRecordLockingWebService.eGI_OBJECT_TYPE.GI_REPORT,strReportID,strToken,strCheckOut);
                CGIUtility.LogOff(false,strConfigID,strToken,m_strWebServiceURL);
                return bSuccess;
            }
            else
            {
                // report is successfully loaded

                string strClientData = ndReport.InnerXml;
                // The Report element's inner XML is sent as the new client data, using the
                // check-out returned by the load.
                GIObjectWebService.eGI_STATUS_VALUE retSave = CGIUtility.SaveReport(false,m_strWebServiceURL,strConfigID,strReportID,strToken,strClientData,strCheckOut);
                // The lock and the session are released whether or not the save worked.
                CGIUtility.UnlockObject(false,m_strWebServiceURL,strConfigID,GIRecordLockingWebService.eGI_OBJECT_TYPE.GI_REPORT,strReportID,strToken,strCheckOut);
                CGIUtility.LogOff(false,strConfigID,strToken,m_strWebServiceURL);
                // A failed save returns false after the lock and session were released, so the
                // entry stays.
                if (retSave != GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
                {
                    return bSuccess;
                }
            }

            // remove report update from transfer file

            try
            {
                m_Mutex.WaitOne();

                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(m_strTransferFilePath);

                XmlNode nd = xmldoc.SelectSingleNode("Scheduler");
                XmlNode ndBack;
                if (bBackground)
                {
                    ndBack = nd.SelectSingleNode("Background");
                }
                else if (bForeground)
                {
                    ndBack = nd.SelectSingleNode("Foreground");
                }
                else
                {
                    ndBack = nd.SelectSingleNode("High");
                }
                // The entry is found by reportid among the "reportupdate" nodes of the chosen
                // section.
                for (int j = 0; j < ndBack.SelectNodes("reportupdate").Count; j++)
                {
                    if (ndBack.SelectNodes("reportupdate")[j].Attributes["reportid"].Value == strReportID)
                    {
                        ndBack.RemoveChild(ndBack.SelectNodes("reportupdate")[j]);
                        break;
                    }
                }
                xmldoc.Save(m_strTransferFilePath);
                m_Mutex.ReleaseMutex();

                bSuccess = true;
            }
            catch
            {
                m_Mutex.ReleaseMutex();
            }

            return bSuccess;
        }

        /// <summary>
        /// Uploads or downloads each child of a file entry, with an optional copy after the
        /// transfer. A successful child removes the whole entry, matched by fileid, from the file;
        /// the returned value is that of the last child.
        /// </summary>
        private bool TransferFile(System.Xml.XmlDocument xmlDocTransfer, bool bBackground, bool bForeground)
        {
            bool bSuccess = false;

            XmlNode ndTransferFile = null;
            // Same version rule as TransferReport: versioned content goes through Method2 first,
            // otherwise the node is used as it stands.
            if (xmlDocTransfer.FirstChild.Attributes["version"] != null)
            {
                string strData = GINetworkCommunications.Method2(xmlDocTransfer.FirstChild.InnerXml,
                    xmlDocTransfer.FirstChild.Attributes["configid"].Value,
                    "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                    "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strData);
                ndTransferFile = doc.SelectSingleNode("file");
            }
            else
            {
                ndTransferFile = xmlDocTransfer.FirstChild;
            }

            XmlNodeList nl = ndTransferFile.ChildNodes;

            string strConfigID = ndTransferFile.Attributes["configid"].Value;
            string strAction = ndTransferFile.Attributes["action"].Value;
            string strFileID = ndTransferFile.Attributes["fileid"].Value;
            string strSubFolder = "";
            // folderkey is optional and becomes the upload sub folder when present.
            if (ndTransferFile.Attributes["folderkey"] != null)
            {
                strSubFolder = ndTransferFile.Attributes["folderkey"].Value;
            }

            // Get registry info
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa\\1.0\\Configurations\\" + strConfigID);
            m_strDataWebServiceURL = (string)rk.GetValue("DataWebServiceURL") + "/GIDataWebService.asmx";
            m_strWebServiceURL = (string)rk.GetValue("WebServiceURL");
            rk.Close();

            for (int i = 0; i < nl.Count; i++)
            {
                // Reset for each child, so only the last child's outcome is returned.
                bSuccess = false;

                if (!m_bFTSEnabled)
                {
                    FTSOffTransferStatus();
                    return bSuccess;
                }

                //get data
                XmlNode ndFile = nl[i];
                string strRemoteFilename = ndFile.Attributes["remotefilename"].Value;
                string strLocalFolder = ndFile.Attributes["localfilename"].Value;
                string strPatientInfo = ndFile.Attributes["patientinfo"].Value;

                bool bCopy = false;
                if (ndFile.Attributes["copy"] != null)
                {
                    // copy is optional and defaults to false.
                    bCopy = Convert.ToBoolean(ndFile.Attributes["copy"].Value);
                }

                string strFileType = System.IO.Path.GetExtension(strRemoteFilename);
                strFileType = strFileType.Remove(0, 1);

                eTransferStatus bTransferComplete = eTransferStatus.Success;

                if (strAction == "download")
                {
                    // Downloads here always resume.
                    if (!SetupDownload(strConfigID, strRemoteFilename, strLocalFolder, true))
                    {
                        bTransferComplete = eTransferStatus.Failed;
                    }
                }
                else
                {
                    //fire file transfer event
                    fts.patientinfo = "Uploading: " + strRemoteFilename ;
                    fts.progresspercentage = 0;
                    fts.total = Convert.ToInt64(ndFile.Attributes["totalsize"].Value);
                    fts.size = Convert.ToInt64(ndFile.Attributes["filesize"].Value);
                    fts.currentfileprogress = 0;
                    fts.type = (int)eTimerType.Progress;
                    fts.flash = 0;
                    try
                    {
                        fts.Fire();
                    }
                    catch
                    {
                    }

                    // Uploads here always resume and pass the optional sub folder.
                    bTransferComplete = SetupUpload(strConfigID, strRemoteFilename, strLocalFolder, true, eFolder.eData, strSubFolder);
                }

                // The copy runs only after a successful transfer, and its status replaces the
                // transfer status.
                if ((bTransferComplete == eTransferStatus.Success) && bCopy)
                {
                    bTransferComplete = SetupCopy(strConfigID,strRemoteFilename,eFolder.eData,eSecondaryFolder.eSubjectData);
                }

                // A missing local file is logged and treated as done, so the entry is removed like
                // a success.
                if ((bTransferComplete == eTransferStatus.Success)||(bTransferComplete == eTransferStatus.LocalFileNotFound))
                {

                    //update xml
                    if (bTransferComplete == eTransferStatus.LocalFileNotFound)
                    {
                        string strAuditInfo = "File not found: " + strRemoteFilename;
                        Log(strAuditInfo);
                    }

                    //remove from xml
                    try
                    {
                        m_Mutex.WaitOne();

                        XmlDocument doc = new XmlDocument();
                        doc.Load(m_strTransferFilePath);

                        XmlNode nd = doc.SelectSingleNode("Scheduler");
                        XmlNode ndBack;
                        if (bBackground)
                        {
                            ndBack = nd.SelectSingleNode("Background");
                        }
                        else if (bForeground)
                        {
                            ndBack = nd.SelectSingleNode("Foreground");
                        }
                        else
                        {
                            ndBack = nd.SelectSingleNode("High");
                        }
                        // Matched by fileid among the "file" nodes of the chosen section.
                        for (int j = 0; j < ndBack.SelectNodes("file").Count; j++)
                        {
                            if (ndBack.SelectNodes("file")[j].Attributes["fileid"].Value == strFileID)
                            {
                                ndBack.RemoveChild(ndBack.SelectNodes("file")[j]);
                                break;
                            }
                        }
                        doc.Save(m_strTransferFilePath);

                        m_Mutex.ReleaseMutex();

                        bSuccess = true;

                        //fire file transfer event stop
                        fts.patientinfo = "";
                        fts.progresspercentage = 0;
                        fts.type = (int)eTimerType.Progress;
                        fts.value = 0;
                        fts.flash = 0;
                        try
                        {
                            fts.Fire();
                        }
                        catch
                        {
                        }

                    }
                    catch
                    {
                        m_Mutex.ReleaseMutex();
                    }
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// Creates a patient object on the server from a local XML file named in the entry, then
        /// removes the entry. The fileid is the object key, and an object that already exists
        /// counts as success, so running the entry again after a partial run still clears it.
        /// </summary>
        private bool TransferSubject(XmlDocument xmlDocTransfer, bool bBackground, bool bForeground)
        {
            bool bSuccess = false;

            XmlNode ndTransferPatient = null;
            bool bLegacy = true;
            if (xmlDocTransfer.FirstChild.Attributes["version"] != null)
            {
                string strData = GINetworkCommunications.Method2(xmlDocTransfer.FirstChild.InnerXml,
                    xmlDocTransfer.FirstChild.Attributes["configid"].Value,
                    "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                    "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
                XmlDocument transferDoc = new XmlDocument();
                transferDoc.LoadXml(strData);
                ndTransferPatient = transferDoc.SelectSingleNode("patient");

                bLegacy = false;
            }
            else
            {
                ndTransferPatient = xmlDocTransfer.FirstChild;
                bLegacy = true;
            }

            XmlNode ndFile = ndTransferPatient;

            string strConfigID = ndFile.Attributes["configid"].Value;
            string strAction = ndFile.Attributes["action"].Value;
            string strFileID = ndFile.Attributes["fileid"].Value;
            string strFileName = ndFile.Attributes["filename"].Value;
            string strPatientInfo = ndFile.Attributes["patientinfo"].Value;
            string strSubFolder = "";
            if (ndFile.Attributes["folderkey"] != null)
            {
                strSubFolder = ndFile.Attributes["folderkey"].Value;
            }

            // The status shows the patient info while the object is created and is cleared at the
            // end.
            FireStatus("Uploading: " + strPatientInfo);

            // Get registry info
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa\\1.0\\Configurations\\" + strConfigID);
            m_strDataWebServiceURL = (string)rk.GetValue("DataWebServiceURL") + "/GIDataWebService.asmx";
            m_strWebServiceURL = (string)rk.GetValue("WebServiceURL");
            rk.Close();

            string strToken;
            // bLegacy picks the call form for Logon, Create, UnlockObject and LogOff alike.
            if (CGIUtility.Logon(bLegacy, strConfigID, m_strWebServiceURL, out strToken) != GISessionWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
            {
                return bSuccess;
            }

            XmlDocument doc = new XmlDocument();
            // A version attribute on the file's Patient element means its text goes through
            // Method2 before sending; otherwise the element's own XML is sent.
            doc.Load(strFileName);
            XmlNode ndPatient = doc.SelectSingleNode("Patient");
            string strXMLData = "";
            if (ndPatient.Attributes["version"] != null)
            {
                strXMLData = GINetworkCommunications.Method2(ndPatient.InnerText, strConfigID,
                    "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                    "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
            }
            else
            {
                strXMLData = doc.SelectSingleNode("Patient").OuterXml;
            }

            string strCheckOut;
            GIObjectWebService.eGI_STATUS_VALUE status = CGIUtility.Create(bLegacy, m_strWebServiceURL, strConfigID, GIObjectWebService.eGI_OBJECT_TYPE.GI_PATIENT, strFileID, strToken,
                strXMLData, out strCheckOut);
            // Both outcomes unlock with the check-out returned by Create and close the session
            // before the file edit.
            if ((status == GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS) || (status == GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_OBJECT_ALLREADY_EXISTS))
            {
                CGIUtility.UnlockObject(bLegacy, m_strWebServiceURL, strConfigID, GIRecordLockingWebService.eGI_OBJECT_TYPE.GI_PATIENT, strFileID, strToken,
                    strCheckOut);
                CGIUtility.LogOff(bLegacy,strConfigID,strToken,m_strWebServiceURL);

                try
                {
                    m_Mutex.WaitOne();

                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.Load(m_strTransferFilePath);

                    XmlNode nd = xmldoc.SelectSingleNode("Scheduler");
                    XmlNode ndBack;
                    if (bBackground)
                    {
                        ndBack = nd.SelectSingleNode("Background");
                    }
                    else if (bForeground)
                    {
                        ndBack = nd.SelectSingleNode("Foreground");
                    }
                    else
                    {
                        ndBack = nd.SelectSingleNode("High");
                    }
                    // Matched by fileid among the "patient" nodes of the chosen section.
                    for (int i = 0; i < ndBack.SelectNodes("patient").Count; i++)
                    {
                        if (ndBack.SelectNodes("patient")[i].Attributes["fileid"].Value == strFileID)
                        {
                            ndBack.RemoveChild(ndBack.SelectNodes("patient")[i]);
                            break;
                        }
                    }
                    xmldoc.Save(m_strTransferFilePath);

                    m_Mutex.ReleaseMutex();

                    bSuccess = true;

                    string strAuditInfo = "Patient: " + strPatientInfo + " added";
                    Log(strAuditInfo);

                }
                catch
                {
                    m_Mutex.ReleaseMutex();
                }
            }
            else
            {
                // Any other Create status keeps the entry, closes the session and clears the
                // status.
                CGIUtility.LogOff(bLegacy, strConfigID, strToken, m_strWebServiceURL);
                FireStatus("");
                return bSuccess;
            }
            FireStatus("");
            return bSuccess;
        }

        /// <summary>
        /// Same flow as TransferSubject for a report: reads the Report element from the local file,
        /// creates it with CreateReport keyed by fileid, treats an existing object as success,
        /// unlocks and logs off, then removes the "addreport" entry matched by fileid.
        /// </summary>
        private bool AddReport(System.Xml.XmlDocument xmlDocTransfer, bool bBackground, bool bForeground)
        {
            bool bSuccess = false;

            XmlNode ndTransferFile = null;
            bool bLegacy = true;
            if (xmlDocTransfer.FirstChild.Attributes["version"] != null)
            {
                string strData = GINetworkCommunications.Method2(xmlDocTransfer.FirstChild.InnerXml,
                    xmlDocTransfer.FirstChild.Attributes["configid"].Value,
                    "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                    "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
                XmlDocument transferDoc = new XmlDocument();
                transferDoc.LoadXml(strData);
                ndTransferFile = transferDoc.SelectSingleNode("addreport");

                bLegacy = false;
            }
            else
            {
                ndTransferFile = xmlDocTransfer.FirstChild;
                bLegacy = true;
            }

            XmlNode ndFile = ndTransferFile;

            string strConfigID = ndFile.Attributes["configid"].Value;
            string strAction = ndFile.Attributes["action"].Value;
            string strFileID = ndFile.Attributes["fileid"].Value;
            string strFileName = ndFile.Attributes["filename"].Value;
            string strPatientInfo = ndFile.Attributes["patientinfo"].Value;
            string strSubFolder = "";
            if (ndFile.Attributes["folderkey"] != null)
            {
                strSubFolder = ndFile.Attributes["folderkey"].Value;
            }

            FireStatus("Uploading: " + strPatientInfo);

            // Get registry info
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa\\1.0\\Configurations\\" + strConfigID);
            m_strDataWebServiceURL = (string)rk.GetValue("DataWebServiceURL") + "/GIDataWebService.asmx";
            m_strWebServiceURL = (string)rk.GetValue("WebServiceURL");
            rk.Close();

            string strToken;
            if (CGIUtility.Logon(bLegacy, strConfigID, m_strWebServiceURL, out strToken) != GISessionWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
            {
                return bSuccess;
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(strFileName);
            XmlNode ndReport = doc.SelectSingleNode("Report");
            string strXMLData = "";
            // Same rule as for patients: a versioned Report element sends its text through
            // Method2, otherwise its XML is sent.
            if (ndReport.Attributes["version"] != null)
            {
                strXMLData = GINetworkCommunications.Method2(ndReport.InnerText, strConfigID,
                    "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                    "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
            }
            else
            {
                strXMLData = doc.SelectSingleNode("Report").OuterXml;
            }

            string strCheckOut;
            GIObjectWebService.eGI_STATUS_VALUE status = CGIUtility.CreateReport(bLegacy, m_strWebServiceURL, strConfigID, strFileID, strToken,
                strXMLData, out strCheckOut);
            if ((status == GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS) || (status == GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_OBJECT_ALLREADY_EXISTS))
            {
                // The report is unlocked with the check-out from CreateReport before the session
                // is closed.
                CGIUtility.UnlockObject(bLegacy, m_strWebServiceURL, strConfigID, GIRecordLockingWebService.eGI_OBJECT_TYPE.GI_REPORT, strFileID, strToken,
                    strCheckOut);
                CGIUtility.LogOff(bLegacy, strConfigID, strToken, m_strWebServiceURL);

                try
                {
                    m_Mutex.WaitOne();

                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.Load(m_strTransferFilePath);

                    XmlNode nd = xmldoc.SelectSingleNode("Scheduler");
                    XmlNode ndBack;
                    if (bBackground)
                    {
                        ndBack = nd.SelectSingleNode("Background");
                    }
                    else if (bForeground)
                    {
                        ndBack = nd.SelectSingleNode("Foreground");
                    }
                    else
                    {
                        ndBack = nd.SelectSingleNode("High");
                    }
                    for (int i = 0; i < ndBack.SelectNodes("addreport").Count; i++)
                    {
                        if (ndBack.SelectNodes("addreport")[i].Attributes["fileid"].Value == strFileID)
                        {
                            ndBack.RemoveChild(ndBack.SelectNodes("addreport")[i]);
                            break;
                        }
                    }
                    xmldoc.Save(m_strTransferFilePath);

                    m_Mutex.ReleaseMutex();

                    bSuccess = true;

                    string strAuditInfo = "Report: " + strFileID + " Patient Info: " + strPatientInfo + " added";
                    Log(strAuditInfo);
                }
                catch
                {
                    m_Mutex.ReleaseMutex();
                }
            }
            else
            {
                // Any other status keeps the entry for a later tick and clears the status.
                CGIUtility.LogOff(bLegacy, strConfigID, strToken, m_strWebServiceURL);
                FireStatus("");
                return bSuccess;
            }

            FireStatus("");

            return bSuccess;
        }
        /// <summary>
        /// Shows a text beside an idle progress bar; an empty string clears the text.
        /// </summary>
        private void FireStatus(string strStatus)
        {
            fts.patientinfo = strStatus;
            fts.total = 100;
            fts.value = 0;
            fts.type = (int)eTimerType.Progress;
            fts.flash = 0;
            try
            {
                fts.Fire();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates a notification request object from the entry's NotificationRequest element,
        /// keyed by fileid, then removes the entry. Unlike patient and report creation, an object
        /// that already exists is not accepted as success here, so the entry stays.
        /// </summary>
        private bool TransferNotificationRequest(XmlDocument xmlDocTransfer, bool bBackground, bool bForeground)
        {
            bool bSuccess = false;

            XmlNode ndFile = null;

            bool bLegacy = true;
            if (xmlDocTransfer.FirstChild.Attributes["version"] != null)
            {
                string strData = GINetworkCommunications.Method2(xmlDocTransfer.FirstChild.InnerXml,
                    xmlDocTransfer.FirstChild.Attributes["configid"].Value,
                    "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                    "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strData);
                ndFile = doc.SelectSingleNode("notify");

                bLegacy = false;
            }
            else
            {
                ndFile = xmlDocTransfer.FirstChild;
                bLegacy = true;
            }

            string strConfigID = ndFile.Attributes["configid"].Value;
            string strFileID = ndFile.Attributes["fileid"].Value;

            // Get registry info
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa\\1.0\\Configurations\\" + strConfigID);
            // Only the main web service URL is read here; no data transfer takes place.
            m_strWebServiceURL = (string)rk.GetValue("WebServiceURL");
            rk.Close();


            string strToken;
            if (CGIUtility.Logon(bLegacy, strConfigID, m_strWebServiceURL, out strToken) != GISessionWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
            {
                return bSuccess;
            }

            string strXMLData = ndFile.SelectSingleNode("NotificationRequest").OuterXml;
            string strCheckOut;
            if (CGIUtility.Create(bLegacy, m_strWebServiceURL, strConfigID, GIObjectWebService.eGI_OBJECT_TYPE.GI_NOTIFICATION_REQUEST, strFileID, strToken,
                strXMLData, out strCheckOut) != GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
            {
                CGIUtility.LogOff(bLegacy, strConfigID, strToken, m_strWebServiceURL);
                return bSuccess;
            }

            // Unlock and log-off happen before the file edit, whatever that edit's outcome.
            CGIUtility.UnlockObject(bLegacy, m_strWebServiceURL, strConfigID, GIRecordLockingWebService.eGI_OBJECT_TYPE.GI_NOTIFICATION_REQUEST, strFileID, strToken,
                strCheckOut);
            CGIUtility.LogOff(bLegacy,strConfigID,strToken,m_strWebServiceURL);

            try
            {
                m_Mutex.WaitOne();

                XmlDocument doc = new XmlDocument();
                doc.Load(m_strTransferFilePath);

                XmlNode nd = doc.SelectSingleNode("Scheduler");
                XmlNode ndBack;
                if (bBackground)
                {
                    ndBack = nd.SelectSingleNode("Background");
                }
                else if (bForeground)
                {
                    ndBack = nd.SelectSingleNode("Foreground");
                }
                else
                {
                    ndBack = nd.SelectSingleNode("High");
                }
                // Matched by fileid among the "notify" nodes of the chosen section.
                for (int i = 0; i < ndBack.SelectNodes("notify").Count; i++)
                {
                    if (ndBack.SelectNodes("notify")[i].Attributes["fileid"].Value == strFileID)
                    {
                        ndBack.RemoveChild(ndBack.SelectNodes("notify")[i]);
                        break;
                    }
                }
                doc.Save(m_strTransferFilePath);

                string strRemote = "Notification transfer completed - " + strFileID;
                // The log line is written while m_Mutex is still held.
                Log(strRemote);

                bSuccess = true;

                m_Mutex.ReleaseMutex();
            }
            catch
            {
                m_Mutex.ReleaseMutex();
            }
            return bSuccess;
        }

        /// <summary>
        /// Same flow as TransferNotificationRequest with a job object built from the entry's Jobs
        /// element; only Success from Create lets the entry be removed.
        /// </summary>
        private bool TransferJobRequest(XmlDocument xmlDocTransfer, bool bBackground, bool bForeground)
        {
            bool bSuccess = false;

            XmlNode ndFile = null;

            bool bLegacy = true;
            if (xmlDocTransfer.FirstChild.Attributes["version"] != null)
            {
                string strData = GINetworkCommunications.Method2(xmlDocTransfer.FirstChild.InnerXml,
                    xmlDocTransfer.FirstChild.Attributes["configid"].Value,
                    "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                    "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strData);
                ndFile = doc.SelectSingleNode("job");

                bLegacy = false;
            }
            else
            {
                ndFile = xmlDocTransfer.FirstChild;
                bLegacy = true;
            }

            string strConfigID = ndFile.Attributes["configid"].Value;
            string strFileID = ndFile.Attributes["fileid"].Value;

            // Get registry info
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa\\1.0\\Configurations\\" + strConfigID);
            m_strWebServiceURL = (string)rk.GetValue("WebServiceURL");
            rk.Close();

            string strToken;
            if (CGIUtility.Logon(bLegacy, strConfigID, m_strWebServiceURL, out strToken) != GISessionWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
            {
                return bSuccess;
            }

            string strXMLData = ndFile.SelectSingleNode("Jobs").OuterXml;
            string strCheckOut;
            // Keyed by fileid, which is also the key used below to find the entry in the file.
            if (CGIUtility.Create(bLegacy, m_strWebServiceURL, strConfigID, GIObjectWebService.eGI_OBJECT_TYPE.GI_JOB, strFileID, strToken,
                strXMLData, out strCheckOut) != GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
            {
                CGIUtility.LogOff(bLegacy, strConfigID, strToken, m_strWebServiceURL);
                return bSuccess;
            }

            CGIUtility.UnlockObject(bLegacy, m_strWebServiceURL, strConfigID, GIRecordLockingWebService.eGI_OBJECT_TYPE.GI_JOB, strFileID, strToken,
                strCheckOut);
            CGIUtility.LogOff(bLegacy,strConfigID, strToken, m_strWebServiceURL);

            try
            {
                m_Mutex.WaitOne();

                XmlDocument doc = new XmlDocument();
                doc.Load(m_strTransferFilePath);

                XmlNode nd = doc.SelectSingleNode("Scheduler");
                XmlNode ndBack;
                if (bBackground)
                {
                    ndBack = nd.SelectSingleNode("Background");
                }
                else if (bForeground)
                {
                    ndBack = nd.SelectSingleNode("Foreground");
                }
                else
                {
                    ndBack = nd.SelectSingleNode("High");
                }
                for (int i = 0; i < ndBack.SelectNodes("job").Count; i++)
                {
                    if (ndBack.SelectNodes("job")[i].Attributes["fileid"].Value == strFileID)
                    {
                        ndBack.RemoveChild(ndBack.SelectNodes("job")[i]);
                        break;
                    }
                }
                doc.Save(m_strTransferFilePath);

                string strRemote = "Job transfer completed - " + strFileID;
                Log(strRemote);

                bSuccess = true;

                m_Mutex.ReleaseMutex();
            }
            catch
            {
                m_Mutex.ReleaseMutex();
            }
            return bSuccess;
        }

        /// <summary>
        /// Sends one audit event built from the entry's info element to the data web service and
        /// then removes the entry; the entry is removed once the call returns, and only an
        /// exception, which reaches TransferFiles, keeps it.
        /// </summary>
        private bool LogAudit(XmlDocument xmlDocTransfer, bool bBackground, bool bForeground)
        {

            bool bSuccess = false;

            XmlNode ndFile = null;

            bool bLegacy = true;
            if (xmlDocTransfer.FirstChild.Attributes["version"] != null)
            {
                string strData = GINetworkCommunications.Method2(xmlDocTransfer.FirstChild.InnerXml,
                    xmlDocTransfer.FirstChild.Attributes["configid"].Value,
                    "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                    "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strData);
                ndFile = doc.SelectSingleNode("logaudit");

                bLegacy = false;
            }
            else
            {
                ndFile = xmlDocTransfer.FirstChild;
                bLegacy = true;
            }

            string strConfigID = ndFile.Attributes["configid"].Value;
            string strAction = ndFile.Attributes["action"].Value;
            string strObjectKey = "";
            // objectkey is optional and falls back to fileid.
            if (ndFile.Attributes["objectkey"] != null)
            {
                strObjectKey = ndFile.Attributes["objectkey"].Value;
            }
            else
            {
                strObjectKey = ndFile.Attributes["fileid"].Value;
            }
            string strFileID = ndFile.Attributes["fileid"].Value;
            string strUser = ndFile.Attributes["user"].Value;
            string strFolder = ndFile.Attributes["folder"].Value;
            string strEventType = ndFile.Attributes["eventtype"].Value;
            string strSubFolder = "";
            if (ndFile.Attributes["folderkey"] != null)
            {
                strSubFolder = ndFile.Attributes["folderkey"].Value;
            }

            // Get registry info
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa\\1.0\\Configurations\\" + strConfigID);
            // The bare DataWebServiceURL is passed, without the ".asmx" suffix the transfer
            // handlers append.
            string strDataWebServiceURL = (string)rk.GetValue("DataWebServiceURL");
            rk.Close();

            // Only the inner XML of info is sent, not the element itself.
            string strXMLData = ndFile.SelectSingleNode("info").InnerXml;

            CGIUtility.LogAuditEvent(bLegacy, strDataWebServiceURL, strConfigID, strObjectKey, strEventType,
                strUser, strXMLData, eFolder.eAudit);

            try
            {
                m_Mutex.WaitOne();

                XmlDocument doc = new XmlDocument();
                doc.Load(m_strTransferFilePath);

                XmlNode nd = doc.SelectSingleNode("Scheduler");
                XmlNode ndBack;
                if (bBackground)
                {
                    ndBack = nd.SelectSingleNode("Background");
                }
                else if (bForeground)
                {
                    ndBack = nd.SelectSingleNode("Foreground");
                }
                else
                {
                    ndBack = nd.SelectSingleNode("High");
                }
                // The entry is found by fileid, not by the object key sent to the server.
                for (int i = 0; i < ndBack.SelectNodes("logaudit").Count; i++)
                {
                    if (ndBack.SelectNodes("logaudit")[i].Attributes["fileid"].Value == strFileID)
                    {
                        ndBack.RemoveChild(ndBack.SelectNodes("logaudit")[i]);
                        break;
                    }
                }
                doc.Save(m_strTransferFilePath);

                string strAuditInfo = "Audit transfer completed - " + strObjectKey;
                Log(strAuditInfo);

                bSuccess = true;

                m_Mutex.ReleaseMutex();
            }
            catch
            {
                m_Mutex.ReleaseMutex();
            }
            return bSuccess;
        }

        /// <summary>
        /// Sends recorder details read from the entry's attributes to the main web service, then
        /// removes the entry once the call returns.
        /// </summary>
        private bool LogUpload(System.Xml.XmlDocument xmlDocTransfer, bool bBackground, bool bForeground)
        {
            bool bSuccess = false;
            XmlNode ndFile = null;

            bool bLegacy = true;
            if (xmlDocTransfer.FirstChild.Attributes["version"] != null)
            {
                string strData = GINetworkCommunications.Method2(xmlDocTransfer.FirstChild.InnerXml,
                    xmlDocTransfer.FirstChild.Attributes["configid"].Value,
                    "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                    "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strData);
                ndFile = doc.SelectSingleNode("logupload");

                bLegacy = false;
            }
            else
            {
                ndFile = xmlDocTransfer.FirstChild;
                bLegacy = true;
            }

            string strConfigID = ndFile.Attributes["configid"].Value;
            string strFileID = ndFile.Attributes["fileid"].Value;

            // Get registry info
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa\\1.0\\Configurations\\" + strConfigID);
            m_strWebServiceURL = (string)rk.GetValue("WebServiceURL");
            rk.Close();

            string strRecorderSN = ndFile.Attributes["recorderSN"].Value;
            string strRecorderFirmware = ndFile.Attributes["recorderFirmware"].Value;
            string strUser = ndFile.Attributes["user"].Value;
            // Convert.ToInt32 throws on a missing or non-numeric value; TransferFiles then returns
            // false and the entry stays.
            int iChanCount = Convert.ToInt32(ndFile.Attributes["chanCount"].Value);
            int iSPS = Convert.ToInt32(ndFile.Attributes["sps"].Value);
            int iDurationMinute = Convert.ToInt32(ndFile.Attributes["durationMinute"].Value);
            int iInitType = Convert.ToInt32(ndFile.Attributes["initType"].Value);

            CGIUtility.LogUpload(bLegacy, m_strWebServiceURL, strConfigID, strUser, strRecorderSN, strRecorderFirmware, iChanCount,
                iSPS, iDurationMinute, iInitType);

            try
            {
                m_Mutex.WaitOne();

                XmlDocument doc = new XmlDocument();
                doc.Load(m_strTransferFilePath);

                XmlNode nd = doc.SelectSingleNode("Scheduler");
                XmlNode ndBack;
                if (bBackground)
                {
                    ndBack = nd.SelectSingleNode("Background");
                }
                else if (bForeground)
                {
                    ndBack = nd.SelectSingleNode("Foreground");
                }
                else
                {
                    ndBack = nd.SelectSingleNode("High");
                }
                for (int i = 0; i < ndBack.SelectNodes("logupload").Count; i++)
                {
                    if (ndBack.SelectNodes("logupload")[i].Attributes["fileid"].Value == strFileID)
                    {
                        ndBack.RemoveChild(ndBack.SelectNodes("logupload")[i]);
                        break;
                    }
                }
                doc.Save(m_strTransferFilePath);
                string strRemote = "Log Transfer Completed - " + strFileID;
                Log(strRemote);

                bSuccess = true;

                m_Mutex.ReleaseMutex();
            }
            catch
            {
                m_Mutex.ReleaseMutex();
            }
            return bSuccess;
        }
        /// <summary>
        /// Sends a login record for the entry's username, then removes the entry once the call
        /// returns.
        /// </summary>
        private bool LogLogin(XmlDocument xmlDocTransfer, bool bBackground, bool bForeground)
        {
            bool bSuccess = false;
            XmlNode ndFile = null;

            bool bLegacy = true;
            if (xmlDocTransfer.FirstChild.Attributes["version"] != null)
            {
                string strData = GINetworkCommunications.Method2(xmlDocTransfer.FirstChild.InnerXml,
                    xmlDocTransfer.FirstChild.Attributes["configid"].Value,
                    "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                    "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strData);
                ndFile = doc.SelectSingleNode("loglogin");

                bLegacy = false;
            }
            else
            {
                ndFile = xmlDocTransfer.FirstChild;
                bLegacy = true;
            }

            string strConfigID = ndFile.Attributes["configid"].Value;
            string strFileID = ndFile.Attributes["fileid"].Value;

            // Get registry info
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa\\1.0\\Configurations\\" + strConfigID);
            m_strWebServiceURL = (string)rk.GetValue("WebServiceURL");
            rk.Close();

            string strUsername = ndFile.Attributes["username"].Value;

            // Only the username from the entry is sent; the bLegacy form follows the entry's
            // version attribute.
            CGIUtility.LogLogin(bLegacy, m_strWebServiceURL, strConfigID, strUsername);

            try
            {
                m_Mutex.WaitOne();

                XmlDocument doc = new XmlDocument();
                doc.Load(m_strTransferFilePath);

                XmlNode nd = doc.SelectSingleNode("Scheduler");
                XmlNode ndBack;
                if (bBackground)
                {
                    ndBack = nd.SelectSingleNode("Background");
                }
                else if (bForeground)
                {
                    ndBack = nd.SelectSingleNode("Foreground");
                }
                else
                {
                    ndBack = nd.SelectSingleNode("High");
                }
                for (int i = 0; i < ndBack.SelectNodes("loglogin").Count; i++)
                {
                    if (ndBack.SelectNodes("loglogin")[i].Attributes["fileid"].Value == strFileID)
                    {
                        ndBack.RemoveChild(ndBack.SelectNodes("loglogin")[i]);
                        break;
                    }
                }
                doc.Save(m_strTransferFilePath);
                string strRemote = "Log Login Transfer Completed - " + strFileID;
                Log(strRemote);

                bSuccess = true;

                m_Mutex.ReleaseMutex();
            }
            catch
            {
                m_Mutex.ReleaseMutex();
            }
            return bSuccess;
        }



        /// <summary>
        /// Turns a percentage into bytes of the current file and adds only the growth since the
        /// last event to the running total. For example, with a 2,000,000-byte file, 25% adds
        /// 500,000 and a later 60% adds 700,000, leaving currentfileprogress at 1,200,000.
        /// </summary>
        private void m_FileTransferUpload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Out-of-range percentages are dropped without updating the display.
            if ((e.ProgressPercentage < 0) || (e.ProgressPercentage > 100))
            {
                return;
            }
            fts.progresspercentage = e.ProgressPercentage;
            fts.value += ((e.ProgressPercentage * fts.size / 100) - fts.currentfileprogress);
            fts.currentfileprogress = e.ProgressPercentage * fts.size / 100;
            fts.type = (int)eTimerType.Progress;
            // flash is 1 only during upload progress; the other status updates set it to 0.
            fts.flash = 1;
            try
            {
                fts.Fire();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows only the percentage on a countdown display; SetupScheduledDownload also calls it
        /// with 0 after each attempt to reset it.
        /// </summary>
        private void m_FileTransferDownload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if ((e.ProgressPercentage < 0) || (e.ProgressPercentage > 100))
            {
                return;
            }
            ftsDownload.progresspercentage = e.ProgressPercentage;
            ftsDownload.type = (int)eTimerType.FiniteCountdown;
            ftsDownload.flash = 0;
            try
            {
                ftsDownload.Fire();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns off the poll timer, sets the upload object's cancel flag and clears m_bFTSEnabled,
        /// which running loops and handlers check between steps so they end with the red status.
        /// </summary>
        protected override void OnStop()
        {
            Log("***********FTS STOPPED*************");
            TransferCheck.Enabled = false;
            m_FileTransferUpload.m_bCancelProcess = true;
            m_bFTSEnabled = false;
            FireStatus("FTS Stopped");
            FTSOffTransferStatus();
        }

        /// <summary>
        /// Configures the shared download object for one file and runs it, returning false only
        /// when Download throws. It uses m_strDataWebServiceURL, so the calling handler must have
        /// read its configuration first.
        /// </summary>
        private bool SetupDownload(string strConfigID, string strRemoteFilename, string strLocalFolder, bool bResume)
        {
            string strFilePath = System.IO.Path.Combine(strLocalFolder, strRemoteFilename);

            // The scheduled downloads use the same download object on their own timer, so
            // each download holds it from setup to end.
            lock (m_FileTransferDownload)
            {
                // setup download object
                m_FileTransferDownload.WebService.Url = m_strDataWebServiceURL;
                m_FileTransferDownload.CompressedData = true;
                m_FileTransferDownload.AutoSetChunkSize = false;
                // Chunks of 1,024,000 bytes with automatic sizing off.
                m_FileTransferDownload.ChunkSize = 1024000;
                m_FileTransferDownload.WebService.RequireMtom = true;

                m_FileTransferDownload.m_strApplicationData = CGIUtility.ApplicationData(strConfigID);
                m_FileTransferDownload.RemoteFileName = strRemoteFilename;
                m_FileTransferDownload.LocalSaveFolder = strLocalFolder;

                // Download

                try
                {
                    m_FileTransferDownload.Download(bResume);
                }
                catch (Exception ex)
                {
                    Log(string.Format("Setup Download Error - {0}", ex.Message));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Downloads into a staging folder, hashes the result and moves it to the local folder,
        /// then updates the scheduled-download file and the recording's hash file. It reads its own
        /// data URL from the registry and leaves m_strDataWebServiceURL alone, since it runs on the
        /// download timer beside the queue handlers.
        /// </summary>
        private bool SetupScheduledDownload(string strConfigID, string strRemoteFilename, string strLocalFolder, bool bResume)
        {
            string strFilePath = System.IO.Path.Combine(strLocalFolder, strRemoteFilename);

            bool bSuccess = true;

            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa\\1.0\\Configurations\\" + strConfigID);
            string strDataWebServiceURL = (string)rk.GetValue("DataWebServiceURL") + "/GIDataWebService.asmx";
            rk.Close();

            string strHash = "";
            lock (m_FileTransferDownload)
            {
                // setup download object

                m_FileTransferDownload.WebService.Url = strDataWebServiceURL;
                m_FileTransferDownload.CompressedData = true;
                m_FileTransferDownload.AutoSetChunkSize = false;
                m_FileTransferDownload.ChunkSize = 1024000;
                m_FileTransferDownload.WebService.RequireMtom = true;

                m_FileTransferDownload.m_strApplicationData = CGIUtility.ApplicationData(strConfigID);
                m_FileTransferDownload.RemoteFileName = strRemoteFilename;

                try
                {
                    // The staging folder replaces every "local" in the path, case-sensitively,
                    // with "FTSTransfers": "C:\data\local\" becomes "C:\data\FTSTransfers\". Paths
                    // below are joined by concatenation, so the folder must end with a separator.
                    string strSubFolder = strLocalFolder.Replace("local", "FTSTransfers");

                    // move the old file if it exists
                    if (System.IO.File.Exists(strLocalFolder + strRemoteFilename))
                    {
                        // delete old file if it existed.
                        if (System.IO.File.Exists(strSubFolder + strRemoteFilename))
                        {
                            // An older staged copy is deleted first because File.Move throws when
                            // the destination exists.
                            System.IO.File.Delete(strSubFolder + strRemoteFilename);
                        }

                        // Moving an existing local copy out of the way means the final move back
                        // into the local folder doesn't find a file at its destination.
                        System.IO.File.Move(strLocalFolder + strRemoteFilename, strSubFolder + strRemoteFilename);
                    }

                    m_FileTransferDownload.LocalSaveFolder = strSubFolder;

                    // Download
                    m_FileTransferDownload.Download(bResume);

                    // The hash is computed on the staged file before it moves.
                    strHash = FileTransferBase.CalcFileHash(strSubFolder + strRemoteFilename);

                    // move the file to the correct directory
                    System.IO.File.Move(strSubFolder + strRemoteFilename, strLocalFolder + strRemoteFilename);
                }
                catch (Exception ex)
                {
                    // Any error, including a failed move, sets bSuccess false; files stay wherever
                    // the error left them.
                    Log(string.Format("Setup Download Error - {0}", ex.Message));
                    bSuccess = false;
                }
            }

            // Resets the download display to 0 after each attempt, whether or not it worked.
            ProgressChangedEventArgs e = new ProgressChangedEventArgs(0, null);
            m_FileTransferDownload_ProgressChanged(this, e);

            // remove item
            m_MutexDownload.WaitOne();

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(m_strTransferDownloadFilePath);
                XmlNode nd = doc.SelectSingleNode("Scheduler");

                XmlNode ndDownload = nd.SelectSingleNode("Background");
                // Takes the first child, which is the one timerDownload_Elapsed picked unless the
                // file changed in between.
                XmlNode ndFile = ndDownload.ChildNodes[0];

                ndDownload.RemoveChild(ndFile);

                if (!bSuccess)
                {
                    // A failed entry goes to the end of the queue, so other entries get a turn
                    // before it is tried again.
                    ndDownload.AppendChild(ndFile);
                    Log(string.Format("Download rescheduled - {0}", strRemoteFilename));
                }
                else
                {
                    // Split on dots: "rec01.ecg" gives recording "rec01" and type "ecg", recorded
                    // in "rec01.hash" in the local folder; only the first two parts are used. A
                    // name without a dot throws at strRemotes[1]; the finally releases the mutex,
                    // the file is not saved, and timerDownload_Elapsed swallows the error, so the
                    // entry stays first.
                    string[] strRemotes = strRemoteFilename.Split('.');
                    string strRecording = strRemotes[0];
                    string strType = strRemotes[1];

                    string strHashFile = Path.Combine(strLocalFolder, strRecording + ".hash");
                    if (!System.IO.File.Exists(strHashFile))
                    {
                        // Close ends the still-open Hash element, leaving an empty root that the
                        // load below can read.
                        XmlTextWriter writer = new XmlTextWriter(strHashFile, System.Text.Encoding.UTF8);
                        writer.Formatting = System.Xml.Formatting.Indented;
                        writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                        writer.WriteStartElement("Hash");
                        writer.Close();

                    }
                    XmlDocument hashDoc = new XmlDocument();
                    hashDoc.Load(strHashFile);
                    XmlNode ndHash = hashDoc.SelectSingleNode("Hash");
                    // The type becomes an element name, so it has to be a valid XML name.
                    XmlNode ndType = ndHash.SelectSingleNode(strType);
                    if (ndType != null)
                    {
                        // An existing "sig" entry keeps its first hash and time; entries of other
                        // types are overwritten with the new hash and the current time.
                        if (!strType.Equals("sig"))
                        {
                            ndType.Attributes["hash"].Value = strHash;
                            ndType.Attributes["dt"].Value = DateTime.Now.ToString();
                        }
                    }
                    else
                    {
                        XmlElement childNode = hashDoc.CreateElement(strType);
                        childNode.Attributes.Append(hashDoc.CreateAttribute("hash"));
                        childNode.Attributes["hash"].Value = strHash;
                        childNode.Attributes.Append(hashDoc.CreateAttribute("dt"));
                        childNode.Attributes["dt"].Value = DateTime.Now.ToString();

                        ndHash.AppendChild(childNode);
                    }
                    hashDoc.Save(strHashFile);
                }

                // Saved on both branches, so the entry is either gone or moved to the end.
                doc.Save(m_strTransferDownloadFilePath);
            }
            finally
            {
                m_MutexDownload.ReleaseMutex();
            }

            return bSuccess;
        }

        /// <summary>
        /// Configures the shared upload object for one file and returns its upload status, or
        /// Failed when setup or the upload throws. It reads m_strDataWebServiceURL, so the handler
        /// must have set it for this configuration.
        /// </summary>
        private eTransferStatus SetupUpload(string strConfigID, string strRemoteFilename, string strLocalFolder, bool bResume, eFolder eFolder, string strSubFolder)
        {
            string strFilePath = System.IO.Path.Combine(strLocalFolder, strRemoteFilename);

            // setup upload object
            m_FileTransferUpload.WebService.Url = m_strDataWebServiceURL;
            m_FileTransferUpload.CompressedData = true;
            m_FileTransferUpload.AutoSetChunkSize = false;
            // Chunks of 1,024,000 bytes with automatic sizing off, as for downloads.
            m_FileTransferUpload.ChunkSize = 1024000; // 1 MB
            m_FileTransferUpload.WebService.RequireMtom = true;

            m_FileTransferUpload.m_strApplicationData = CGIUtility.ApplicationData(strConfigID);
            m_FileTransferUpload.LocalFilePath = strFilePath;
            try
            {
                // The sub folder fields are set or cleared on every call because the upload object
                // is shared and keeps the values from the previous file.
                if (strSubFolder != "")
                {
                    m_FileTransferUpload.m_bSubFolder = true;
                    m_FileTransferUpload.m_strSubFolder = strSubFolder;
                }
                else
                {
                    m_FileTransferUpload.m_bSubFolder = false;
                    m_FileTransferUpload.m_strSubFolder = "";
                }

                m_FileTransferUpload.m_strLocalLogFile = m_strLocalLogFile;

                // transfer file
                return m_FileTransferUpload.Upload(0, bResume, eFolder);
            }
            catch (System.Exception ex)
            {
                Log(string.Format("Setup Upload Error - {0}", ex.Message));
                return eTransferStatus.Failed;
            }
        }
        /// <summary>
        /// Sets only the application data for this configuration, then passes the remote name and
        /// both folders to Copy and returns its status; exceptions are not caught here and reach
        /// TransferFiles.
        /// </summary>
        private eTransferStatus SetupCopy(string strConfigID, string strRemoteFilename, eFolder eFolder, eSecondaryFolder eSecondaryFolder)
        {
            m_FileTransferUpload.m_strApplicationData = CGIUtility.ApplicationData(strConfigID);

            // transfer file
            return m_FileTransferUpload.Copy(strRemoteFilename, eFolder, eSecondaryFolder);
        }

        /// <summary>
        /// Writes a report type that follows markas under a check-out from Load: "snippet" gives 4,
        /// "saving" 11, "pending" 13, and any other value 2, so "none" also writes 2. Returns true
        /// when the type is written or the report is unknown, false on any other failure.
        /// </summary>
        private bool UpdateReportStatus(bool bLegacy,string strConfigID, string strReportID, string strMarkAs)
        {
            try
            {
                // "error" skips the server entirely and reports success so the caller removes the
                // report from the queue.
                if (strMarkAs == "error")
                {
                    //return successful so that we remove from list
                    return true;
                }

                string strToken;
                if (CGIUtility.Logon(bLegacy,strConfigID, m_strWebServiceURL, out strToken) != GISessionWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
                {
                    return false;
                }

                string strSubmitDocument;
                string strCheckOut;

                GIObjectWebService.eGI_STATUS_VALUE status1 = CGIUtility.Load(bLegacy,m_strWebServiceURL, strConfigID, GIObjectWebService.eGI_OBJECT_TYPE.GI_REPORT, strReportID, strToken,
                    false, out strSubmitDocument, out strCheckOut);
                if (status1 != GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
                {
                    // An unknown report is audited and the save is skipped; status stays Success,
                    // so the method unlocks, logs off and returns true, and the report leaves the
                    // queue.
                    if (status1 == GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_INVALID_OBJECT)
                    {
                        string strAuditInfo = "Report not found: INVALID OBJECT";
                        AuditReportProgress(strConfigID, strReportID, strAuditInfo);
                    }
                    else
                    {
                        CGIUtility.LogOff(bLegacy,strConfigID,strToken,m_strWebServiceURL);
                        return false;
                    }
                }

                GIObjectWebService.eGI_STATUS_VALUE status = GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS;

                if (status1 == GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
                {
                    string strClientData = "<Report ReportType=\"2\" />";
                    if (strMarkAs == "snippet")
                    {
                        strClientData = "<Report ReportType=\"4\" />";
                    }
                    if (strMarkAs == "saving")
                    {
                        strClientData = "<Report ReportType=\"11\" />";
                    }
                    if (strMarkAs == "pending")
                    {
                        strClientData = "<Report ReportType=\"13\" />";
                    }

                    status = CGIUtility.SaveReport(bLegacy,m_strWebServiceURL, strConfigID, strReportID, strToken,
                        strClientData, strCheckOut);
                    if (status != GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
                    {
                        CGIUtility.UnlockObject(bLegacy,m_strWebServiceURL, strConfigID, GIRecordLockingWebService.eGI_OBJECT_TYPE.GI_REPORT, strReportID, strToken,
                            strCheckOut);
                        CGIUtility.LogOff(bLegacy,strConfigID,strToken,m_strWebServiceURL);
                        return false;
                    }
                }

                CGIUtility.UnlockObject(bLegacy,m_strWebServiceURL, strConfigID, GIRecordLockingWebService.eGI_OBJECT_TYPE.GI_REPORT, strReportID, strToken,
                    strCheckOut);
                CGIUtility.LogOff(bLegacy,strConfigID,strToken,m_strWebServiceURL);
                return true;
            }
            catch (Exception ex)
            {
                Log(string.Format("Update Report Status Error - {0}", ex.Message));
                return false;
            }
        }
        /// <summary>
        /// Rebuilds the background list from the file on each call. A future-dated upload counts as
        /// due now, a future-dated download is skipped until its time, and an entry whose datetime
        /// or action can't be read is kept with the current time. For example, an upload dated
        /// tomorrow 06:00 is listed now, while a download with that date is left out.
        /// </summary>
        private void UpdateBackgroundTransferList()
        {
            m_alBackgroundTransferList.Clear();

            try
            {
                m_Mutex.WaitOne();

                //check if file transfer file exists
                if (!System.IO.File.Exists(m_strTransferFilePath) || (m_strTransferFilePath == ""))
                {
                    //return if file does not exist
                    m_Mutex.ReleaseMutex();
                    return;
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(m_strTransferFilePath);

                XmlNode nd = doc.SelectSingleNode("Scheduler");
                XmlNode ndBack = nd.SelectSingleNode("Background");
                if (ndBack == null)
                {
                    m_Mutex.ReleaseMutex();
                    return;
                }

                for (int i = 0; i < ndBack.ChildNodes.Count; i++)
                {
                    // Fix for background actions - ignore actions setup as upload after the current date - ready to upload, not wait for another day
                    DateTime dt = DateTime.Now;
                    try
                    {
                        // Convert.ToDateTime parses with the current culture.
                        dt = Convert.ToDateTime(ndBack.ChildNodes[i].Attributes["datetime"].Value);
                        if ((dt > DateTime.Now) && (ndBack.ChildNodes[i].Attributes["action"].Value == "upload"))
                        {
                            dt = DateTime.Now;
                        }
                        if ((ndBack.ChildNodes[i].Attributes["action"].Value == "download") && (dt > DateTime.Now))
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    // Each list item keeps the full entry XML, which TransferFiles parses again
                    // when the entry comes first.
                    m_alBackgroundTransferList.Add(new GITransferObject(ndBack.ChildNodes[i].OuterXml, dt));
                }
                m_Mutex.ReleaseMutex();
            }
            catch
            {
                m_Mutex.ReleaseMutex();
            }

            // sort list in ascending order by time
            m_alBackgroundTransferList.Sort(new GITransferObjectComparer());

        }
        /// <summary>
        /// Same date rules as the background list, applied to the Foreground section.
        /// </summary>
        private void UpdateForegroundTransferList()
        {
            m_alForegroundTransferList.Clear();

            try
            {
                m_Mutex.WaitOne();

                //check if file transfer file exists
                if (!System.IO.File.Exists(m_strTransferFilePath) || (m_strTransferFilePath == ""))
                {
                    //return if file does not exist
                    m_Mutex.ReleaseMutex();
                    return;
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(m_strTransferFilePath);

                XmlNode nd = doc.SelectSingleNode("Scheduler");
                XmlNode ndFore = nd.SelectSingleNode("Foreground");
                if (ndFore == null)
                {
                    m_Mutex.ReleaseMutex();
                    return;
                }

                for (int i = 0; i < ndFore.ChildNodes.Count; i++)
                {
                    // Fix for foreground actions - ignore actions setup as upload after the current date - ready to upload, not wait for another day
                    DateTime dt = DateTime.Now;
                    try
                    {
                        dt = Convert.ToDateTime(ndFore.ChildNodes[i].Attributes["datetime"].Value);
                        if ((dt > DateTime.Now) && (ndFore.ChildNodes[i].Attributes["action"].Value == "upload"))
                        {
                            dt = DateTime.Now;
                        }
                        if ((ndFore.ChildNodes[i].Attributes["action"].Value == "download") && (dt > DateTime.Now))
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    m_alForegroundTransferList.Add(new GITransferObject(ndFore.ChildNodes[i].OuterXml, dt));
                }

                m_Mutex.ReleaseMutex();
            }
            catch
            {
                m_Mutex.ReleaseMutex();
            }

            // sort list in ascending order by time
            m_alForegroundTransferList.Sort(new GITransferObjectComparer());

        }
        /// <summary>
        /// Same date rules as the background list, applied to the High section.
        /// </summary>
        private void UpdateHighTransferList()
        {
            m_alHighTransferList.Clear();

            try
            {
                m_Mutex.WaitOne();

                //check if file transfer file exists
                if (!System.IO.File.Exists(m_strTransferFilePath) || (m_strTransferFilePath == ""))
                {
                    //return if file does not exist
                    m_Mutex.ReleaseMutex();
                    return;
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(m_strTransferFilePath);

                XmlNode nd = doc.SelectSingleNode("Scheduler");
                XmlNode ndHigh = nd.SelectSingleNode("High");
                if (ndHigh == null)
                {
                    m_Mutex.ReleaseMutex();
                    return;
                }

                for (int i = 0; i < ndHigh.ChildNodes.Count; i++)
                {
                    // Fix for high transfers - ignore actions setup as upload after the current date - ready to upload, not wait for another day
                    DateTime dt = DateTime.Now;
                    try
                    {
                        dt = Convert.ToDateTime(ndHigh.ChildNodes[i].Attributes["datetime"].Value);
                        if ((dt > DateTime.Now) && (ndHigh.ChildNodes[i].Attributes["action"].Value == "upload"))
                        {
                            dt = DateTime.Now;
                        }
                        if ((ndHigh.ChildNodes[i].Attributes["action"].Value == "download") && (dt > DateTime.Now))
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }
                    m_alHighTransferList.Add(new GITransferObject(ndHigh.ChildNodes[i].OuterXml, dt));
                }

                m_Mutex.ReleaseMutex();
            }
            catch
            {
                m_Mutex.ReleaseMutex();
            }

            // sort list in ascending order by time
            m_alHighTransferList.Sort(new GITransferObjectComparer());

        }

        /// <summary>
        /// Looks up the first report entry with this id in the section chosen by the flags and
        /// returns true only when it has no children, passing versioned entries through Method2
        /// first. A missing report or any error gives false.
        /// </summary>
        private bool AllFilesUploadedForReport(string strReportID, bool bBackground, bool bForeground)
        {
            try
            {
                m_Mutex.WaitOne();

                XmlDocument doc = new XmlDocument();
                doc.Load(m_strTransferFilePath);

                XmlNode nd = doc.SelectSingleNode("Scheduler");
                XmlNode ndBack;
                if (bBackground)
                {
                    ndBack = nd.SelectSingleNode("Background");
                }
                else if (bForeground)
                {
                    ndBack = nd.SelectSingleNode("Foreground");
                }
                else
                {
                    ndBack = nd.SelectSingleNode("High");
                }

                for (int i = 0; i < ndBack.SelectNodes("report").Count; i++)
                {
                    if (ndBack.SelectNodes("report")[i].Attributes["reportid"].Value == strReportID)
                    {
                        if (ndBack.SelectNodes("report")[i].Attributes["version"] != null)
                        {
                            string strData = GINetworkCommunications.Method2(ndBack.SelectNodes("report")[i].InnerXml,
                                ndBack.SelectNodes("report")[i].Attributes["configid"].Value,
                                "{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
                                "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
                            XmlDocument reportdoc = new XmlDocument();
                            reportdoc.LoadXml(strData);
                            if (reportdoc.SelectSingleNode("report").ChildNodes.Count == 0)
                            {
                                m_Mutex.ReleaseMutex();
                                return true;
                            }
                        }
                        else
                        {
                            if (ndBack.SelectNodes("report")[i].ChildNodes.Count == 0)
                            {
                                m_Mutex.ReleaseMutex();
                                return true;
                            }
                        }
                        m_Mutex.ReleaseMutex();
                        return false;
                    }
                }

                m_Mutex.ReleaseMutex();
            }
            catch
            {
                m_Mutex.ReleaseMutex();
            }

            return false;
        }

        /// <summary>
        /// Writes every call with a millisecond timestamp, without the repeat counting that Log
        /// does.
        /// </summary>
        private void LogVerbose(string strInfo)
        {
            try
            {
                if (m_strFTSVerboseLog == "")
                {
                    return;
                }

                StreamWriter logFile = null;
                if (System.IO.File.Exists(m_strFTSVerboseLog))
                {
                    logFile = new StreamWriter(m_strFTSVerboseLog, true);
                }
                else
                {
                    logFile = new StreamWriter(m_strFTSVerboseLog);
                }

                logFile.WriteLine(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss:fff") + " --- " + strInfo);

                logFile.Flush();
                logFile.Close();
                logFile = null;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Builds one Item element with the "FTS" user id, time, event text, machine name and
        /// standard time zone name, and sends it as a "REP" audit event for the report. Errors are
        /// logged and not thrown, so an audit failure never changes a transfer's result.
        /// </summary>
        private void AuditReportProgress(string strConfigID, string strReportID, string strEventInfo)
        {
            try
            {
                // Get registry info
                RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\SelviRia\\PellaRa\\1.0\\Configurations\\" + strConfigID);
                string strDataWebServiceURL = (string)rk.GetValue("DataWebServiceURL");
                rk.Close();

                XmlDocument xmlDoc = new XmlDocument();

                XmlElement childNode = xmlDoc.CreateElement("Item");
                childNode.Attributes.Append(xmlDoc.CreateAttribute("userid"));
                childNode.Attributes["userid"].Value = "FTS";
                childNode.Attributes.Append(xmlDoc.CreateAttribute("dt"));
                childNode.Attributes["dt"].Value = DateTime.Now.ToString();
                childNode.Attributes.Append(xmlDoc.CreateAttribute("eventinfo"));
                childNode.Attributes["eventinfo"].Value = strEventInfo;

                childNode.Attributes.Append(xmlDoc.CreateAttribute("machine"));
                childNode.Attributes["machine"].Value = Environment.MachineName;

                childNode.Attributes.Append(xmlDoc.CreateAttribute("dtZone"));
                // StandardName is used even while daylight time is in effect.
                childNode.Attributes["dtZone"].Value = TimeZone.CurrentTimeZone.StandardName;

                string strXMLData = childNode.OuterXml;

                // The report id is wrapped in braces by StringToGUID, and the bare data URL is
                // used without a suffix.
                CGIUtility.LogAuditEvent(false,strDataWebServiceURL, strConfigID, StringToGUID(strReportID), "REP", "FTS",
                    strXMLData, eFolder.eAudit);
            }
            catch(Exception ex)
            {
                Log(string.Format("Audit Report Progress Error - {0}", ex.Message));
            }

        }
        /// <summary>
        /// Strips every leading and trailing brace, then adds one pair: "abc", "{abc}" and
        /// "{{abc}}" all give "{abc}", and an empty string gives "{}".
        /// </summary>
        public string StringToGUID(string strGUID)
        {
            char[] trimGUID = { '{', '}' };
            strGUID = strGUID.Trim(trimGUID);
            return "{" + strGUID + "}";
        }
        /// <summary>
        /// Starts from a non-negative random number, sets bit 1 and clears bits 3 and 6. For
        /// example, 77 (1001101) becomes 79, then 71, then 7. The generator is seeded from
        /// TickCount on each read, so reads within the same tick give the same value.
        /// </summary>
        public static int NetworkCommunicationsNumber
        {
            get { return (new Random(Environment.TickCount).Next() | 2) & ~8 & ~64; }
        }


        #region Component Designer generated code


        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Gives the service the name it is registered and started under.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "NorveRia";
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
