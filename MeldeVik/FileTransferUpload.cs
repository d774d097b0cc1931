using System;
using System.Collections.Generic;
using System.Net; //For CookieContainer
using System.IO; //For File functions
using System.Security.Cryptography; //For MD5
using System.Collections; //For Arraylist
using System.Management;
using GIUpload;



namespace MeldeVik
{
    /// <summary>
    /// Three routes. With no remote file, the whole file is uploaded. With a size mismatch, the
    /// upload is resumed or done in full. With equal sizes, only the 1000 KB blocks with differing
    /// hashes are sent. Every successful route ends in a whole-file hash check.
    /// </summary>
    public class FileTransferUpload : FileTransferBase
    {
        

        #region Declarations and Definitions
       

        /// <summary>
        /// Upload a file to the upload web service, with progress and abort events
        /// </summary>
        //Remote folder and optional sub folder
        private GIEcgWebService.eFolder m_eFolder;
        public string m_strSubFolder = "";
        /// <summary>
        /// When true, every service call goes to the Sub variant with m_strSubFolder.
        /// </summary>
        public bool m_bSubFolder = false;
        /// <summary>
        /// Holds the remote hash only after ConfirmFileTransfer found it equal to the local one;
        /// the resumable Upload overload blanks it on entry.
        /// </summary>
        public string m_strConfirmedHashValue = "";
        #endregion Declarations and Definitions

        /// <summary>
        /// Upload local file to remote location.
        /// </summary>
        /// <param name="iStartOffset">starting point offset in bytes</param>
        /// <param name="bResume">true or false to resume</param>
        /// <returns></returns>
        public eTransferStatus Upload(long iStartOffset, bool bResume, GIEcgWebService.eFolder eFolder)
        {
            //Check if the file we are attempting to upload exists?
            try
            {
                m_strConfirmedHashValue = ""; //Blank
                eTransferStatus eReturn = eTransferStatus.Success;
                m_eFolder = eFolder;
                // The caller's start offset is kept unless the resume branch below replaces it.
                Offset = iStartOffset;
                // The bare file name is the remote key for every service call, so LocalFilePath
                // must be set before calling.
                LocalFileName = Path.GetFileName(LocalFilePath);


                //Test that Local File path exists? testing folders
                if (!File.Exists(LocalFilePath))
                {
                    // Failures are returned as eTransferStatus values, not thrown.
                    return eTransferStatus.LocalFileNotFound;
                }

              //Does file exists on remote system?
                bool bFileExists = false;
                if (this.m_bSubFolder)
                {
                    bFileExists = this.WebService.IsFileExistsSub(this.m_strApplicationData, LocalFileName, eFolder, this.m_strSubFolder);
                }
                else
                {
                    bFileExists = this.WebService.IsFileExists(this.m_strApplicationData, LocalFileName, eFolder);
                }


                //Yes it does - nice
                if (bFileExists)
                {
                    long RemoteFileSize = 0;
                    if (this.m_bSubFolder)
                    {
                        RemoteFileSize = this.WebService.GetFileSizeSub(this.m_strApplicationData, LocalFileName, eFolder, this.m_strSubFolder);
                    }
                    else
                    {
                        RemoteFileSize = this.WebService.GetFileSize(this.m_strApplicationData, LocalFileName, eFolder);
                    }
                    long LocalFileSize = new FileInfo(LocalFilePath).Length;

                    
                    //File Sizes differ
                    if (RemoteFileSize != LocalFileSize)
                    {
                        // A larger remote file is never resumed onto. Resume is forced off, so the
                        // remote file is created blank before sending.
                        if (RemoteFileSize > LocalFileSize)
                        {
                            Log("Remote file exists and is greater in size than local file - " + LocalFileName);
                            //Via design, we won't let remote file with a bigger size exists
                            bResume = false;
                            //Eg: .rtd file on client currently being appended, we don't want it to exceed the one on the aggregator, cant happen
                        }

                        //Resume, upload remainder of file from the position on the remote server
                        if (bResume)
                        {
                            //Resume where the remote file size has last been written

                            Log("Remote file exists, less size, resuming transfer - " + LocalFileName);

                            //Take 1000 off - re-send the last chunk if this sequence was interrupted
                            Offset = RemoteFileSize - 1000;

                            //Guard, Offset cant be negative
                            if (Offset < 0)
                            {
                                // A 50,000-byte remote file resumes at 49,000, re-sending the last
                                // 1000 bytes; a 600-byte one would give -400 and starts at 0.
                                Offset = 0;
                            }

                        }

                        
                        //Upload the entire file from start or partial
                        eReturn = UploadEntireFile(eFolder, bResume);
                        // Only a successful upload is followed by the hash check; Failed or
                        // Cancelled is returned as is.
                        if (eReturn == eTransferStatus.Success)
                        {
                            //Hash local
                            return ConfirmFileTransfer(eFolder);
                        }
                        return eReturn;
                        
                    }

                    //Else deep hash comparision -file size the same, compare 1000kb blocks
                    else
                    {
                        
                        //Determine if the remote file block is less 1000kb 
                        //or the last segment/block of bytes, must be width of 
                        //one ArrayList block.
                        //This method is relied on to get us some hashes back EVEN if they are not 1000 blocks:
                        //if the filesize is < 1000kb it will get ONE block returned
                        
                        int IntervalBlockSize = 1000;
                        // 1000 KB blocks are 1,024,000 bytes, the default ChunkSize. A
                        // 2,500,000-byte file yields 3 blocks, the last one short.
                        ArrayList remoteHashArray = new ArrayList();
                        if (this.m_bSubFolder)
                        {
                            remoteHashArray.AddRange(this.WebService.GetHashForFileSub(this.m_strApplicationData, LocalFileName, IntervalBlockSize, eFolder, this.m_strSubFolder));
                        }
                        else
                        {
                            remoteHashArray.AddRange(this.WebService.GetHashForFile(this.m_strApplicationData, LocalFileName, IntervalBlockSize, eFolder));
                        }
                        
                        //Get the local hash for the corresponding blocks
                        ArrayList LocalHashArray = new ArrayList();

                        // Same block size on both sides, so index i names the same byte range.
                        LocalHashArray = GetHashForFile(LocalFilePath, IntervalBlockSize);

                        //If Local file is < 1000kb - should return ONE block (1000kb is ok if it is bigger)
                        if (LocalHashArray.Count == remoteHashArray.Count)
                        {
                            Log("Sub Block Transfers, remote file and local file same size - " + LocalFileName);
                            //Now compare all blocks of data for size and hash properties
                            using (FileStream fstream = new FileStream(LocalFilePath, FileMode.Open, FileAccess.Read))
                            {
                                //Loop through each block - hash each block to determine
                                //if the local and remote are different - upload the block appropriately
                                for (int i = 0; i < LocalHashArray.Count; )
                                {
                                    try
                                    {
                                        // Checked before each block; the flag is cleared on return
                                        // so the next call starts uncancelled.
                                        if (this.m_bCancelProcess)
                                        {
                                            this.m_bCancelProcess = false;
                                            return eTransferStatus.Cancelled;
                                        }

                                        if (LocalHashArray[i].ToString() != remoteHashArray[i].ToString())
                                        {
                                            //Report block NUMBER only
                                            string strProgressInfo = LocalFileName + "-" + "Block: " + i.ToString();

                                            //Chunk is different, reset progress bar
                                            ReportProgress(-1, strProgressInfo);

                                            int iNumRead;
                                            // Block 2 starts at 2 * 1000 * 1024 = 2,048,000 bytes.
                                            long iFromPosition = (long)i * IntervalBlockSize * 1024;
                                            int iSize = IntervalBlockSize * 1024;

                                            byte[] chunk = new byte[iSize];
                                            // Seek per block, because skipped blocks break the
                                            // sequential read position.
                                            fstream.Seek(iFromPosition, SeekOrigin.Begin);

                                            iNumRead = fstream.Read(chunk, 0, iSize);
                                            //Fewer bytes read than requested
                                            if (iNumRead != chunk.Length)
                                            {
                                                //Resize to total bytes read
                                                iSize = iNumRead;
                                                // A short block is trimmed so chunk.Length is the
                                                // true byte count sent with it.
                                                byte[] resizeChunk = new byte[iNumRead];
                                                Array.Copy(chunk, resizeChunk, iNumRead);
                                                chunk = resizeChunk;
                                            }

                                            //Check we are not submitting 0 size chunk bytes
                                            if (chunk.Length == 0)
                                            {
                                                //Confirm transfer - 0 size chunk after while loop can happen in specail circumstances ONLY 
                                                return ConfirmFileTransfer(eFolder);
                                            }

                                            if (CompressedData)
                                            {
                                                //Compress chunk with gZipStream Compress
                                                MemoryStream ms = new MemoryStream();
                                                System.IO.Compression.GZipStream gzipChunk = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress, true);
                                                gzipChunk.Write(chunk, 0, chunk.Length);
                                                byte[] compressedData = new byte[ms.Length];
                                                // Closing the GZipStream flushes the final
                                                // compressed data and footer, so ToArray must come
                                                // after it; leaveOpen: true keeps ms readable after
                                                // the close.
                                                gzipChunk.Close();
                                                compressedData = ms.ToArray();

                                                if (this.m_bSubFolder)
                                                {
                                                    // The block's file position and uncompressed length
                                                    // are sent with the data; the compressed array's
                                                    // length differs from both.
                                                    WebService.AppendChunkSub(this.m_strApplicationData, LocalFileName, compressedData, iFromPosition, CompressedData, chunk.Length, eFolder, this.m_strSubFolder);
                                                }
                                                else
                                                {
                                                    WebService.AppendChunk(this.m_strApplicationData, LocalFileName, compressedData, iFromPosition, CompressedData, chunk.Length, eFolder);
                                                }
                                            }
                                            else
                                            {
                                                //Don't compress
                                                if (this.m_bSubFolder)
                                                {
                                                    WebService.AppendChunkSub(this.m_strApplicationData, LocalFileName, chunk, iFromPosition, CompressedData, chunk.Length, eFolder, this.m_strSubFolder);
                                                }
                                                else
                                                {
                                                    WebService.AppendChunk(this.m_strApplicationData, LocalFileName, chunk, iFromPosition, CompressedData, chunk.Length, eFolder);
                                                }
                                            }

                                        }
                                        // i advances whether the block was sent or matched.
                                        i++;

                                        string transferInfo = string.Format("Transfer Rate: {0}", TransferRate());
                                        ReportProgress((int)(((decimal)i / (decimal)LocalHashArray.Count) * 100), transferInfo);
                                    }
                                    catch (Exception ex)
                                    {

                                        Log("Exception sub blocks - " + ex.Message + " - " + LocalFileName);
                                        // No retry: blocks already sent stay written remotely, and
                                        // the result is Failed.
                                        fstream.Close();
                                        //Close input stream
                                        return eTransferStatus.Failed;
                                    }
                                }


                            }


                            //Finished and matched LOCAL and REMOTE
                            ReportProgress(100);
                            //Get Hash and confirm for final time
                            return ConfirmFileTransfer(eFolder);

                        }
                        else
                        {
                            Log( "sub blocks of different sizes - " + LocalFileName);
                            //Hashes have different sizes - chunks differ case. So upload entire file
                            eReturn = UploadEntireFile(eFolder, false);
                            if (eReturn == eTransferStatus.Success)
                            {
                                //Hash local if and only if successful
                                return ConfirmFileTransfer(eFolder);
                            }
                            return eReturn;
                        }
                    } //End file size matches compares inner blocks
                }
                else
                {
                    
                    //Upload entire file
                    eReturn = UploadEntireFile(eFolder, false);
                    if (eReturn == eTransferStatus.Success)
                    {
                        //Hash local if successful
                        return ConfirmFileTransfer(eFolder);
                      
                    }
                    return eReturn;
                         
                }
            }
            catch (Exception ex)
            {
                Log(string.Format("Upload Error - {0}", ex.Message));
                // Every exception, including service errors, ends here as Failed after logging;
                // nothing reaches the caller.
                return eTransferStatus.Failed;
            }

        }

        /// <summary>
        /// Success means only that CopyFile did not throw.
        /// </summary>
        public eTransferStatus Copy(string strRemoteFileName, GIEcgWebService.eFolder eFolder, GIEcgWebService.eSecondaryFolder eSecondaryFolder)
        {
            try
            {
                this.WebService.CopyFile(this.m_strApplicationData, strRemoteFileName, eFolder, eSecondaryFolder);
            }
            catch (Exception ex)
            {
                Log(string.Format("Copy Error - {0}", ex.Message));
                return eTransferStatus.Failed;
            }
            return eTransferStatus.Success;
        }

        /// <summary>
        /// Confirms this file hash are equal to server file hash
        /// </summary>
        private eTransferStatus ConfirmFileTransfer(GIEcgWebService.eFolder eFolder)
        {
            // Compares the whole local file's hash with the service's hash for the same name.
            // HashFailed means both were read and differ; Failed means one could not be obtained.
            try
            {
                //Get the File Hash locally
                string LocalFileHashCode = CalcFileHash(LocalFilePath);

                string RemoteFileHashCode = "";
                
                if (this.m_bSubFolder)
                {
                    //Get the remote file hash on the server
                    RemoteFileHashCode = this.WebService.CheckFileHashSub(this.m_strApplicationData, LocalFileName, eFolder, this.m_strSubFolder);
                }
                else
                {
                    //Get the remote file hash on the server
                    RemoteFileHashCode = this.WebService.CheckFileHash(this.m_strApplicationData, LocalFileName, eFolder); 
                }

                //And compare to local hash values
                if (LocalFileHashCode != RemoteFileHashCode)
                {
                    // Both hashes are logged so a mismatch can be traced per file.
                    Log("local hash: " + LocalFileHashCode + " remote hash: " + RemoteFileHashCode + " - " + LocalFileName);
                    return eTransferStatus.HashFailed;
                }
                else
                {
                    // Stored only on a match.
                    this.m_strConfirmedHashValue = RemoteFileHashCode;
                }
                return eTransferStatus.Success;
            }
            catch (Exception ex)
            {
                //Show an exception
                Log(string.Format("ConfirmFileTransfer Error - {0}", ex.Message));
                return eTransferStatus.Failed;
            }

        }

        /// <summary>
        /// Sends from Offset to end of file in ChunkSize pieces, so Offset must already be set.
        /// Without bResume, the remote file is created blank before the first chunk.
        /// </summary>
        private eTransferStatus UploadEntireFile(GIEcgWebService.eFolder eFolder, bool bResume)
        {

            //Create 'blank' file in Live folder if NOT resuming
            if (!bResume)
            {
                if (this.m_bSubFolder)
                {
                    WebService.CreateNewFileSub(this.m_strApplicationData, LocalFileName, eFolder, this.m_strSubFolder);
                }
                else
                {
                    WebService.CreateNewFile(this.m_strApplicationData, LocalFileName, eFolder);
                }
            }
            //Get file length - size
            long iFileLength = new FileInfo(LocalFilePath).Length;
            string strFileLength = CalcFileSize(iFileLength);

            //Buffered transfer - send chunksize 
            //Read a chunk of the file, attempt to write it out, if we do not have write access this will error out
            //First chunk then must open local file stream in Write mode
            //so we can write out to it if a download occurs first - otherwise save to temp file and COPY OVER
            byte[] chunk = new byte[ChunkSize];
            using (FileStream fstream = new FileStream(LocalFilePath, FileMode.Open, FileAccess.Read))
            {
                // Cancellation is honoured before the first read and before each chunk; the flag
                // is reset on the way out.
                if (this.m_bCancelProcess)
                {
                    this.m_bCancelProcess = false;
                    return eTransferStatus.Cancelled;
                }
                //Byte to read to start from
                fstream.Position = Offset;

                //Bytes read per pass
                int iCurrent;
                do
                {
                    if (this.m_bCancelProcess)
                    {
                        this.m_bCancelProcess = false;
                        return eTransferStatus.Cancelled;
                    }

                    // A short read marks the end of the file. The guard below shrinks chunk to the
                    // bytes read; ChunkSize stays as set for the next upload.
                    iCurrent = fstream.Read(chunk, 0, chunk.Length);
                    //Guard condition - return less bytes
                    if (iCurrent != chunk.Length)
                    {
                        //Resize to total bytes read
                        byte[] resizeChunk = new byte[iCurrent];
                        Array.Copy(chunk, resizeChunk, iCurrent);
                        chunk = resizeChunk;
                    }

                    //Check we are not submitting 0 size chunk bytes
                    if (chunk.Length == 0)
                    {
                        //Confirm transfer - 0 size chunk after while loop can happen in specail circumstances ONLY 
                        return eTransferStatus.Success;
                    }
                    try
                    {
                        // Timing around each service call excludes compression, so TransferRate
                        // reflects the call alone.
                        if (CompressedData)
                        {
                            //Compress chunk with gZipStream Compress
                            MemoryStream ms = new MemoryStream();
                            //Process bytes - move from memory and pass to zip
                            var gzipChunk = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress, true);
                            //Write the output to this nice MEMORY STREAM
                            gzipChunk.Write(chunk, 0, chunk.Length);
                            //Get the compressed bytes
                            byte[] compressedData = new byte[ms.Length];
                            // Close before ToArray, as in the block path, so the compressed data
                            // is complete.
                            gzipChunk.Close();
                            compressedData = ms.ToArray();
                            //Pass over the web service
                            StartTime = DateTime.Now;
                            if (this.m_bSubFolder)
                            {
                                // Offset and chunk.Length are in uncompressed bytes; the
                                // compressed array's length is not what is passed as the length.
                                WebService.AppendChunkSub(this.m_strApplicationData, LocalFileName, compressedData, Offset, CompressedData, chunk.Length, eFolder, this.m_strSubFolder);
                            }
                            else
                            {
                                WebService.AppendChunk(this.m_strApplicationData, LocalFileName, compressedData, Offset, CompressedData, chunk.Length, eFolder);
                            }
                            EndTime = DateTime.Now;
                        }
                        else
                        {
                            StartTime = DateTime.Now;
                            if (this.m_bSubFolder)
                            {
                                WebService.AppendChunkSub(this.m_strApplicationData, LocalFileName, chunk, Offset, CompressedData, chunk.Length, eFolder, this.m_strSubFolder);
                            }
                            else
                            {
                                WebService.AppendChunk(this.m_strApplicationData, LocalFileName, chunk, Offset, CompressedData, chunk.Length, eFolder);
                            }
                            EndTime = DateTime.Now;
                        }

                        //Bytes have been transferred
                        Offset += iCurrent;

                        // 3,072,000 of 10,240,000 bytes reports 30.
                        string transferInfo = string.Format("Transferred {0} / {1} at {2}", CalcFileSize(Offset), strFileLength, TransferRate());
                        //Send back percentage complete, current downloaded fle size and msec/sec
                        ReportProgress((int)(((decimal)Offset / (decimal)iFileLength) * 100), transferInfo);
                    }
                    catch (Exception ex)
                    {
                        Log(string.Format("Upload Entire File Error - {0}", ex.Message));
                        // A failed chunk leaves the remote file holding everything sent before it;
                        // a later Upload with bResume restarts 1000 bytes before the remote size.
                        fstream.Close();
                        //Close input stream
                        return eTransferStatus.Failed;
                    }

                }
                while (iCurrent > 0);

            }

            return eTransferStatus.Success;
        }

        /// <summary>
        /// Upload a portion of a local file to a remote location
        /// </summary>
        /// <param name="lStartOffset">Where to start calculating the hash on the remote end</param>
        /// <param name="lEndOffset">Where to end calculating the hash on the remote end</param>
        /// <param name="eFolder"></param>
        /// <returns></returns>
        public eTransferStatus Upload(long lStartOffset, long lEndOffset, GIEcgWebService.eFolder eFolder)
        {
            //Check if the file we are attempting to upload exists?
            try
            {
                // Range upload: bytes from lStartOffset up to but not including lEndOffset go in
                // one compressed call. They are checked against the service's hash for the same
                // offsets. For example, 4096 to 12288 sends 8192 bytes.
                string strLocalFileHashCode = "";
                string strRemoteFileHashCode = "";
                m_eFolder = eFolder;
                LocalFileName = Path.GetFileName(LocalFilePath);


                //Test that Local File path exists? testing folders
                if (!File.Exists(LocalFilePath))
                {
                    return eTransferStatus.LocalFileNotFound;
                }

                //Create 'blank' file in remote folder when starting from the beginning
                if (lStartOffset == 0)
                {
                    // A range starting at 0 begins a new remote file; later ranges are sent with
                    // their own start offsets.
                    if (this.m_bSubFolder)
                    {
                        WebService.CreateNewFileSub(this.m_strApplicationData, LocalFileName, eFolder, this.m_strSubFolder);
                    }
                    else
                    {
                        WebService.CreateNewFile(this.m_strApplicationData, LocalFileName, eFolder);
                    }
                }


                long lBytesToWrite = lEndOffset - lStartOffset;
                // This runs after the create step, so a range of 0 to 0 still leaves an empty
                // remote file.
                if (lBytesToWrite <= 0)
                {
                    //Success to write 0 bytes
                    return eTransferStatus.Success;
                }


                //Buffer for the requested range
                byte[] chunk = new byte[lBytesToWrite];

                // FileShare.ReadWrite lets this read a file that another writer still has open.
                using (FileStream fstream = new FileStream(LocalFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {

                    //Byte to read to start from
                    fstream.Position = lStartOffset;
                    //Read in chunk
                    fstream.Read(chunk, 0, (int)lBytesToWrite);
                    MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                    // Hashed in the same hyphenated hex form as CalcFileHash, over exactly the
                    // bytes sent.
                    strLocalFileHashCode = BitConverter.ToString(md5.ComputeHash(chunk));

                    try
                    {
                        //Compress chunk with gZipStream Compress
                        MemoryStream ms = new MemoryStream();
                        //Process bytes - move from memory and pass to zip
                        var gzipChunk = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress, true);
                        //Write the output to this nice MEMORY STREAM
                        gzipChunk.Write(chunk, 0, chunk.Length);
                        //Get the compressed bytes
                        byte[] compressedData = new byte[ms.Length];
                        gzipChunk.Close();
                        compressedData = ms.ToArray();
                        //Pass over the web service
                        if (this.m_bSubFolder)
                        {
                            WebService.AppendChunkSub(this.m_strApplicationData, LocalFileName, compressedData, lStartOffset, true, chunk.Length, eFolder, this.m_strSubFolder);
                        }
                        else
                        {
                            WebService.AppendChunk(this.m_strApplicationData, LocalFileName, compressedData, lStartOffset, true, chunk.Length, eFolder);
                        }

                        //Confirm
                        strRemoteFileHashCode = this.WebService.GetHashForFileBlock(this.m_strApplicationData, LocalFileName, (int)lStartOffset, (int)lEndOffset, eFolder);
                        // HashFailed means the bytes were sent but the remote range hashes
                        // differently.
                        if (strLocalFileHashCode != strRemoteFileHashCode)
                        {
                            return eTransferStatus.HashFailed;
                        }
                        else
                        {
                            return eTransferStatus.Success;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log(string.Format("Upload Entire File Error - {0}", ex.Message));
                        // Errors while sending or confirming end here as Failed; the outer catch
                        // covers the create step and the read.
                        fstream.Close();
                        //Close input stream
                        return eTransferStatus.Failed;
                    }

                }
            }
            catch (Exception ex)
            {
                Log(string.Format("Upload Error - {0}", ex.Message));
                return eTransferStatus.Failed;
            }
        }
    } //End class
} //End namespace
