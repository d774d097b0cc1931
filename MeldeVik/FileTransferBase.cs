using System;
using System.Management; //Needs Management assembly & Using statement
using System.IO;
using System.ComponentModel;
using System.Net; //For CookieContainer
using System.Security.Cryptography; //For MD5
using System.Collections; //For ArrayList
using System.Threading; //For Thread


namespace MeldeVik
{
    /// <summary>
    /// File transfer to and from PC to device - alternate logic and methods can be implimented
    /// </summary>
    public class FileTransferBase
    {

        #region Declarations and Definitions
        /// <summary>
        /// File transfer base class
        /// </summary>

        //Download data web service
        protected GIEcgWebService.GIDataWebServiceWse ws;
        //File Offset that we will be transferred
        protected long Offset;
        //local filename
        protected string LocalFileName;

        //Start time and End Time of files being transfer - use to calculate transfer rate
        protected DateTime StartTime;
        /// <summary>
        /// Set after each chunk's service call; with StartTime it spans one chunk, not the whole
        /// file, and TransferRate relies on both.
        /// </summary>
        protected DateTime EndTime;

        //Hash thread to compare local data hash with remote data hash
        protected Thread HashThread;

        //Local file hash
        public string LocalFileHash;
        //Remote file hash
        public string RemoteFileHash;
        //Local file path
        public string LocalFilePath;

        //Data service cookies
        private CookieContainer cookies = new CookieContainer();

        //When true, cancel any file transfers - will be set to false when transfers
        //are cancelled, just in cast the application wants to start transferring again
        public bool m_bCancelProcess = false;



        #region Events and public properties
        //Chunk size changed event
        public event EventHandler ChunkSizeChanged;
        //Any feedback regarding the transfer process (progress, file size, chunk size etc.)
        public event ProgressChangedEventHandler ProgressChanged;

        //Adjust chunk size automatically to increase transfer rate
        public bool AutoSetChunkSize = true;
        //chunk size 1000 KB
        public int ChunkSize = 1024 * 1000;
        //Perform chunk size check every 15 chunks transferred
        public int ChunkSizeSampleInterval = 15;
        //Include hash verification after all chunks transferred
        public bool IncludeHashVerification = true;
        //Aim for this duration in ms per upload or download of a chunk
        //In a constrained WAN connection where the transfer speeds are low, this
        //duration should be increased, else the chunk size auto increase will continuously
        //keep growing in size until it has reached the MAX CHUNK SIZE
        public int PreferredTransferDuration = 800;

       

        //Compress chunk data with GZip before transfer
        public bool CompressedData = true;
        //Max request length in KB
        public long MaxRequestLength = 4096;

        /// <summary>
        /// Passed as the first argument of every service call in the derived classes.
        /// </summary>
        public string m_strApplicationData = "";
        #endregion

        //Debug Log
        public string m_strLocalLogFile = "";


        #region Properties
        //Web Service
        public GIEcgWebService.GIDataWebServiceWse WebService
        {
            get
            {
                // The proxy is built once, on first access, and reused, so every call from this
                // instance shares the same credentials and cookie container.
                if (ws == null)
                {
                    //Create web service
                    ws = new GIEcgWebService.GIDataWebServiceWse();
                    //Login
                    ws.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    // Cookies the service sets on one call are sent back on the next, because this
                    // container lives as long as the instance.
                    ws.CookieContainer = cookies;
                    
                }
                return ws;
            }
            
        }
        #endregion



        /// <summary>
        /// Progress feedback events
        /// </summary>
        /// <param name="iPercentageProgress">% progress: 0-100%</param>
        /// <param name="strProgressInfo">Info regarding the transfer</param>
        protected void ReportProgress(int iPercentageProgress, string strProgressInfo)
        {
            //Call Progress Changed event handler: pass strings to parent
            ProgressChangedEventArgs eventArgs = new ProgressChangedEventArgs(iPercentageProgress, strProgressInfo);
            // Raised only when a handler is subscribed; with none, the report is dropped.
            if (this.ProgressChanged != null)
            {
                this.ProgressChanged(this, eventArgs);
            }
        }

        /// <summary>
        /// Progress feedback events
        /// </summary>
        /// <param name="iPercentageProgress">% progress: 0-100%</param>
        protected void ReportProgress(int iPercentageProgress)
        {
            //Call Progress Changed event handler: pass strings to parent
            ProgressChangedEventArgs eventArgs = new ProgressChangedEventArgs(iPercentageProgress, null);
            if (this.ProgressChanged != null)
            {
                this.ProgressChanged(this, eventArgs);
            }
        }


        /// <summary>
        /// Calculate the file size described in Kb, Mb and Gb
        /// </summary>
        /// <param name="numBytes">file size in bytes</param>
        /// <returns>string desribing file size in Kb, Mb or Gb</returns>
        public static string CalcFileSize(long numBytes)
        {
            
            string strReturn = string.Empty;

            // Thresholds are strict: exactly 1,048,576 bytes is not above the Mb bound, so it
            // prints as "1024 Kb", not "1.00 Mb".
            if (numBytes > (1024L * 1024 * 1024))
            {
                strReturn = string.Format("{0:0.00} Gb", numBytes / (1024.0 * 1024 * 1024));
            }
            else if (numBytes > (1024L * 1024))
            {
                strReturn = string.Format("{0:0.00} Mb", numBytes / (1024.0 * 1024));
            }
            else
            {
                // Kb has no decimals, so 300 bytes (0.29 Kb) formats as "0 Kb", which the check
                // below replaces.
                strReturn = string.Format("{0:0} Kb", numBytes / 1024.0);
            }
            //display 1 Kb at least
            if (strReturn == "0 Kb")
            {
                // Zero bytes and other tiny sizes are shown as "1 Kb", never "0 Kb".
                strReturn = "1 Kb";
            }
            return strReturn;
        }

        /// <summary>
        /// Calc the file hash of a file, used for file verification (confirm local is the same as the remote file))
        /// </summary>
        /// <param name="FilePath">file path of a file</param>
        /// <returns></returns>
        public static string CalcFileHash(string FilePath)
        {
            //Instantize algorithm
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            //Array of bytes that holds hash value
            byte[] ChunkHash;
            using (FileStream fstream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 4))
            {
                // ComputeHash reads the stream to its end. BitConverter.ToString gives uppercase
                // hex pairs joined by hyphens; hashes are compared as plain strings, so the
                // service must return the same text form.
                ChunkHash = md5.ComputeHash(fstream);
            }
            
            //Return the source block of data - the hash string
            return BitConverter.ToString(ChunkHash);
            
        }


        /// <summary>
        /// Attempt to auto-set the chunk size
        /// </summary>
        protected void CalcAndSetChunkSize()
        {
            //Difference in MS between these 2
            double dTimeDiff = DateTime.Now.Subtract(StartTime).TotalMilliseconds;
            //Apply rule of 3
            double newChunkSize = ChunkSize / dTimeDiff * this.PreferredTransferDuration;
            //If newChunkSize exceeds MaxRequestLength (in KB), we reset it to this and keep it.
            this.ChunkSize = (int)Math.Min(this.MaxRequestLength * 1024, Math.Max(4 * 1024, newChunkSize));

            // ChunkSize now holds the scaled value. For example, 1,024,000 bytes taking 1600 ms
            // against an 800 ms target gives 512,000, which is then clamped to at least 4 Kb and
            // at most MaxRequestLength. " (max)" is added only when the clamp hit
            // MaxRequestLength.
            string strSizeAdjustInfo = string.Format("Chunk size: {0}{1}", CalcFileSize(ChunkSize), this.ChunkSize == this.MaxRequestLength * 1024 ? " (max)" : "");
            //Chunk Size Changed event
            if (this.ChunkSizeChanged != null)
            {
                // The sender is the description string, not this object, so handlers must read the
                // text from sender.
                this.ChunkSizeChanged(strSizeAdjustInfo, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Generate a hash string for each chunkSizeInKb-chunk of the file.
        /// </summary>
        /// <param name="Filename">full path of the file to hash</param>
        /// <param name="iBlockSizeInKB">size of bytes to read </param>
        /// <returns></returns>
        public ArrayList GetHashForFile(string Filename, int iBlockSizeInKB)
        {
            // One entry per read pass, in file order, each over the bytes that pass read. A 40 KB
            // file at 16 KB blocks gives 3 entries, and an empty file gives none. Index i always
            // means the block starting at i * block size.
            var hashcodesString = new ArrayList();
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] ChunkHash;
            using (FileStream fstream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.Read, 1024 * 4))
            {
                int iBlockSizeInBytes = iBlockSizeInKB * 1024;
                byte[] chunk = new byte[iBlockSizeInBytes];
                int iRead;

                //Read in a chunk of data
                while ((iRead = fstream.Read(chunk, 0, iBlockSizeInBytes)) > 0)
                {
                    ChunkHash = md5.ComputeHash(chunk, 0, iRead);
                    //Add this hash string onto the hashcodesString list
                    hashcodesString.Add(BitConverter.ToString(ChunkHash));
                }
            }
            return hashcodesString;
        }

        /// <summary>
        /// Return rate of transfer of chunk in Kb/sec, Mb/sec or Gb/sec
        /// </summary>
        /// <returns></returns>
        protected string TransferRate()
        {
            //Work out the diff
            Int64 i64Duration = this.EndTime.Ticks - this.StartTime.Ticks;
            //Set up a timespan
            TimeSpan t = new TimeSpan(i64Duration);
            //Give me the time taken in seconds
            double dSeconds = t.TotalSeconds;
            // Uses the requested ChunkSize, not the bytes actually moved. 1,024,000 bytes over 0.5
            // s is 2,048,000 B/s, shown as "1.95 Mb/s".
            double transferRate = (double)ChunkSize / dSeconds;
            string strTransferInfo;

            //Is it Gb?
            if (transferRate > (1024 * 1024 * 1024))
            {
                //Gb
                strTransferInfo = string.Format("{0:0.00} Gb/s", transferRate / (1024.0 * 1024 * 1024));
            }
            //Is it Mb?
            else if (transferRate > (1024 * 1024))
            {
                //Mb
                strTransferInfo = string.Format("{0:0.00} Mb/s", transferRate / (1024.0 * 1024));
            }
            else
            {
                //Kb
                strTransferInfo = string.Format("{0:0} Kb/s", transferRate / 1024.0);
            }
            return strTransferInfo;
        }

        //Log info - helpful when debugging
        protected void Log(string strInfo)
        {
            // An empty path turns logging off without touching the disk.
            if (this.m_strLocalLogFile == "")
            {
                return;
            }
            // Any logging failure is swallowed so it never interrupts a transfer.
            try
            {
                
                
                StreamWriter SW;
                SW = null;
                if(File.Exists(this.m_strLocalLogFile))
                {
                    SW = new StreamWriter(this.m_strLocalLogFile, true);

                }
                else
                {
                    SW = new StreamWriter(this.m_strLocalLogFile);
                }

                // Each line is prefixed with local time in the current culture's format.
                SW.WriteLine(DateTime.Now.ToString() + " --- " + strInfo);
                
                SW.Flush();
                SW.Close();
                SW = null;
            }
            catch { }
        }


        #endregion Declarations and Definitions
    }
}
