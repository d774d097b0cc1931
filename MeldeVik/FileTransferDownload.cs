using System;
using System.Collections.Generic;
using System.Net; //For CookieContainer
using System.IO; //For File functions
using System.Security.Cryptography; //For MD5
using System.Collections; //For ArrayList
using System.IO.Compression; //For Decompress GZipStream object

namespace MeldeVik
{
    /// <summary>
    /// Downloads RemoteFileName into LocalSaveFolder. When the sizes differ, it streams the rest or
    /// the whole file. When they are equal, it checks the whole-file hash, then patches only the 16
    /// KB blocks whose hashes differ.
    /// </summary>
    public class FileTransferDownload : FileTransferBase
    {
        #region Declarations and Definitions
        

        /// <summary>
        /// Download a file from the data web service, with progress and abort events
        /// </summary>
        
        //remote filename and local folder to save to
        public string RemoteFileName;
        public string LocalSaveFolder;

        //private getters and setters
        private long m_lRemoteFileSize;
        private string m_strFileSizeDescription;

        #endregion Declarations and Definitions

        /// <summary>
        /// Download the remote file into the local save folder
        /// </summary>
        /// <param name="bResume">Pass in TRUE to resume a download, transfer rest of bytes only</param>
        public void Download(bool bResume)
        {
            try
            {
                //Start off the first chunk and resume download if possible
                Offset = 0;

                //local file path (save here)
                LocalFilePath = LocalSaveFolder.TrimEnd('\\') + "\\" + RemoteFileName;

                //Get remote file size
                m_lRemoteFileSize = this.WebService.GetFileSize(m_strApplicationData, RemoteFileName, GIEcgWebService.eFolder.eData);
                m_strFileSizeDescription = CalcFileSize(m_lRemoteFileSize);

                // Stays 0 when there is no local file, so any non-empty remote file takes the
                // streaming path.
                long localSize = 0;
                if (File.Exists(LocalFilePath))
                    localSize = new FileInfo(LocalFilePath).Length;
                    

                //Try resume a download
                if (File.Exists(LocalFilePath) & bResume)
                {
                    //Stop
                    if (localSize == m_lRemoteFileSize) return;
                    //Resume from offset position; a local file longer than the remote one is
                    //rewritten from the start
                    Offset = (localSize < m_lRemoteFileSize) ? localSize : 0;
                }


                // Checked whether or not resuming. Without bResume, Offset stays 0 and the file is
                // rewritten from the start.
                if (localSize != m_lRemoteFileSize)
                {

                    //Large file save entire file with writebuffer
                    DownloadEntireFile();

                }
                else
                {
                    // Sizes are the same - before we stop 100%, compare file hashs first to check everything is ok. 
                    if (File.Exists(LocalFilePath))
                    {
                        // Same size: compare whole-file hashes first; a match means nothing is
                        // transferred.
                        this.ReportProgress(0, "Comparing Hash...");
                        string LocalFileHashCode = CalcFileHash(LocalFilePath);
                        string RemoteFileHashCode = WebService.CheckFileHash(m_strApplicationData, RemoteFileName, GIEcgWebService.eFolder.eData);

                        if (LocalFileHashCode == RemoteFileHashCode)
                        {
                            ReportProgress(100);
                            return;
                        }
                    }


                    //Continue downloading blocks of data
                    if (File.Exists(LocalFilePath))
                    {
                        //Get the hash of each 16kb block from the remote service -  we want to determine
                        //if these chunks are different to the local hash for each block
                        int IntervalBlockSize = 16;
                        // Both sides use the same 16 KB blocks, so index i names the same byte
                        // range locally and remotely.
                        ArrayList remoteHashArray = new ArrayList();
                        remoteHashArray.AddRange(WebService.GetHashForFile(m_strApplicationData, RemoteFileName, IntervalBlockSize, GIEcgWebService.eFolder.eData));
                        //Get the local hash for the corresponding blocks
                        ArrayList localHashArray = new ArrayList();
                        localHashArray = GetHashForFile(LocalFilePath, IntervalBlockSize);

                        // Differing counts cannot be matched block for block, so the whole file is
                        // fetched instead.
                        if (localHashArray.Count == remoteHashArray.Count)
                        {
                            //Now compare all blocks of data for size and hash properties - downloading 
                            //any blocks that differ to our local file in the correct position to relfect the
                            //remote file
                            using (FileStream fstream = new FileStream(LocalFilePath, FileMode.OpenOrCreate, FileAccess.Write))
                            {
                                // i advances only after a block is handled. Any exception leaves
                                // the loop through the throw below, so no block is retried.
                                for (int i = 0; i < localHashArray.Count; )
                                {
                                    try
                                    {
                                        if (localHashArray[i].ToString() != remoteHashArray[i].ToString())
                                        {
                                            //Report block NUMBER only
                                            string strProgressInfo = RemoteFileName + "-" + "Block: " + i.ToString();
                                            //Chunk is different, reset progress bar
                                            ReportProgress(-1, strProgressInfo);

                                            int iChunkRead = 0;
                                            // Block 3 starts at 3 * 16 * 1024 = 49,152 bytes.
                                            long iFromPosition = (long)i * IntervalBlockSize * 1024;
                                            int iSize = IntervalBlockSize * 1024;

                                            // iChunkRead receives the service's byte count; the
                                            // compressed path writes exactly that many bytes.
                                            byte[] chunk = WebService.DownloadChunk(m_strApplicationData, RemoteFileName, iFromPosition, iSize, CompressedData, GIEcgWebService.eFolder.eData, out iChunkRead);

                                            if (CompressedData)
                                            {
                                                //Decompress chunk with Decompress
                                                GZipStream gzipChunk = new System.IO.Compression.GZipStream(new MemoryStream(chunk), System.IO.Compression.CompressionMode.Decompress, true);

                                                byte[] chunk2 = null;
                                                // The 100 spare bytes let ReadAllBytesFromStream
                                                // make its final 100-byte read, which returns 0,
                                                // without running past the buffer. The decompressed
                                                // block must not exceed iSize.
                                                chunk2 = new byte[iSize + 100];
                                                ReadAllBytesFromStream(gzipChunk, chunk2);
                                                gzipChunk.Close();
                                                // Writing at the block's own position leaves the
                                                // unchanged blocks on disk untouched.
                                                fstream.Seek(iFromPosition, SeekOrigin.Begin);
                                                fstream.Write(chunk2, 0, iChunkRead);
                                            }
                                            else
                                            {
                                                fstream.Seek(iFromPosition, SeekOrigin.Begin);
                                                fstream.Write(chunk, 0, chunk.Length);
                                            }
                                        }
                                        i++;

                                        string transferInfo = string.Format("Transfer Rate: {0}", TransferRate());
                                        // Progress here counts blocks checked, not bytes.
                                        ReportProgress((int)(((decimal)i / (decimal)localHashArray.Count) * 100), transferInfo);
                                    }
                                    catch (Exception ex)
                                    {
                                        fstream.Close();
                                        // This message is wrapped again by the outer catch, so
                                        // callers see it inside the outer exception's text.
                                        throw new Exception("Error occurred during download, too many retries.\r\n" + ex.Message);
                                    }
                                }
                            }
                            ReportProgress(100);
                        }
                        else
                        {
                            //Hashes differ strongly - reload entire file
                            DownloadEntireFile();
                        }
                    }
                    else
                    {
                       //No local file - get entire file
                        DownloadEntireFile();
                    }
                }

            }
            catch (Exception ex)
            {
                //Wrap any error that occurred during the download
                throw new Exception(string.Format("Error occured during download - {0}", ex.ToString()));
            }
        }


        /// <summary>
        /// Download entire file and write out to disk, if interrupted, nothing get saved
        /// saves re-writing out EACH CHUNK to all different positions in file, which means lots
        /// of I/O ...
        /// </summary>    
        private void DownloadEntireFile()
        {
            //If 0 offset and file exists, just create a blank file
            //ready to write the data to it
            if (Offset == 0 && File.Exists(LocalFilePath))
            {
                // An existing file is truncated first; OpenOrCreate alone would keep old trailing
                // bytes if the remote file is shorter.
                FileStream temp = File.Create(LocalFilePath);
                temp.Close();
            }
            //Write out each chunk as its transferred, else we'll max out the heap

            using (FileStream fstream = new FileStream(LocalFilePath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                // When resuming, writing continues after the bytes already on disk.
                fstream.Seek(Offset, System.IO.SeekOrigin.Begin);
                // Cancellation is checked once per chunk; a stop leaves the partial file for a
                // later resume.
                while (Offset < m_lRemoteFileSize && !m_bCancelProcess)
                {
                    //TRY - fails to either a) meta download or b) failure read block of binary 
                    try
                    {
                        int iCurrent = 0;
                        // The timing brackets only the service call, so TransferRate excludes
                        // decompression and disk time.
                        StartTime = DateTime.Now;
                    
                        byte[] chunk = WebService.DownloadChunk(m_strApplicationData, RemoteFileName, Offset, this.ChunkSize, CompressedData, GIEcgWebService.eFolder.eData, out iCurrent);
                    
                        EndTime = DateTime.Now;
                     
                        if (CompressedData)
                        {
                            //Decompress chunk
                            GZipStream gzipChunk = new System.IO.Compression.GZipStream(new MemoryStream(chunk), CompressionMode.Decompress, true);

                            byte[] chunk2 = null;
                            //Allow for a few more bytes
                            chunk2 = new byte[ChunkSize + 100];
                            ReadAllBytesFromStream(gzipChunk, chunk2);
                            gzipChunk.Close();

                            fstream.Write(chunk2, 0, iCurrent);
                            // Offset moves by the service's count, which is also where the next
                            // chunk starts.
                            Offset += iCurrent;

                        }
                        else
                        {
                            
                            fstream.Write(chunk, 0, chunk.Length);
                            Offset += chunk.Length;
                          
                        }
                        
                    }
                    catch (Exception ex)
                    {
                        fstream.Close();
                        throw new Exception(string.Format("Error occurred during download, too many retries. - {0}", ex.Message));
                    }
                    //Pass the feedback the offset and the remote file size
                    string progressInfo = string.Format("Transferred {0} / {1} at {2}", CalcFileSize(Offset), m_strFileSizeDescription, TransferRate());
                    // Decimal division keeps the fraction: 512,000 of 2,048,000 bytes reports 25.
                    ReportProgress((int)(((decimal)Offset / (decimal)m_lRemoteFileSize) * 100), progressInfo);
                }

            }

        }

        /// <summary>
        /// Reads in 100-byte steps until Read returns 0. The buffer must be at least 100 bytes
        /// longer than the stream's content, since each Read asks for 100 bytes at the current
        /// offset.
        /// </summary>
        public static int ReadAllBytesFromStream(Stream stream, byte[] buffer)
        {
            //Use this method is used to read all bytes from a stream
            int offset = 0, totalRead = 0;
            for (; ; )
            {
                int read = stream.Read(buffer, offset, 100);
                if (read == 0)
                    break;
                offset += read;
                totalRead += read;
            }
            return totalRead;
            
        }
    } //End class
} // End namespace
