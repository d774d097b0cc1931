using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Threading;
using GIUpload;
using Microsoft.Win32;

namespace MeldeVik
{
	/// <summary>
	/// Uploads a recording file to the data web service while it is being written.
	/// </summary>
	public class CGIStreaming
	{
		private CGIMutex m_Mutex;
		/// <summary>
		/// Written by both the caller and the worker thread without a lock.
		/// </summary>
		private bool m_bStreaming;               //True indicates that transfer is ongoing
		private Thread m_StreamThread;             //background thread to check for uploads
		private long m_lStreamOffset = 0;
		private ArrayList m_alStreamTransferList = new ArrayList();
		private string m_strTransferFilePath="";
		private string m_strReportID = "";
		private string m_strConfigID = "";
		private string m_strEcgIdentifier = "";
		private bool m_bStreamThread = true;          //Stop and start thread
		private FileTransferUpload m_FileTransferUpload = new FileTransferUpload();
		private string m_strDataWebServiceURL = "";
		private string m_strStreamFilePath = "";

		public CGIStreaming(CGIMutex giMutex, string strTransferFilePath)
		{
			m_Mutex = giMutex;
			m_strTransferFilePath = strTransferFilePath;
		}

		/// <summary>
		/// Starts a worker for the first stream entry in the transfer list; a new report ID stops
		/// the current worker first, and an empty list stops it.
		/// </summary>
		public void InitiateStream()
		{
			try
			{
				//Read the transfer xml file
				UpdateStreamTransferList();
				if(m_alStreamTransferList.Count > 0)
				{
					XmlDocument xmlTransfer = new XmlDocument();
					xmlTransfer.LoadXml(((GITransferObject) m_alStreamTransferList[0]).m_strTransferXMLNode);

					// Only a first entry named "stream" is handled; other entry types are ignored
					// here.
					if(xmlTransfer.FirstChild.Name == "stream")
					{
						//Decrypt xml string
						string strDecryptXMLString = GINetworkCommunications.Method2(
							xmlTransfer.FirstChild.InnerXml, xmlTransfer.FirstChild.Attributes["configid"].Value,
							"{EF0D3B14-B82A-41FE-9672-12C2E033C757}",
							"{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");	

						XmlDocument xmlParse = new XmlDocument();
						xmlParse.LoadXml(strDecryptXMLString);
						XmlNode xmlStream = xmlParse.SelectSingleNode("stream");
						string strReportID = xmlStream.Attributes["reportid"].Value;
						string strConfigID = xmlStream.Attributes["configid"].Value;
						string strEcgIdentifier = xmlStream.Attributes["ecgidentifier"].Value;

						//Get data webservice
						RegistryKey rkConfiguration = Registry.LocalMachine.OpenSubKey(@"Software\SelviRia\PellaRa\1.0\Configurations\" + strConfigID);
						string strDataWebServiceURL = (string) rkConfiguration.GetValue("DataWebServiceURL") + "/GIDataWebService.asmx";
						string strFilePath = (string) rkConfiguration.GetValue("Path") + "\\Data\\Local";
						rkConfiguration.Close();
						string strStreamFilePath = Path.Combine(strFilePath, strEcgIdentifier + ".dat");

						//check for completed stream is still open
						if(m_bStreaming)
						{
							//Since the report id has not changed, this is the same stream that we have open
							if(strReportID == m_strReportID)
								return;
							else
								//Stop the stream, download missing info, close streaming and start next
								StopStreaming();
						}
							
						// The new stream's fields are set only after the old worker has joined,
						// because the worker reads them.
						m_strReportID = strReportID;
						m_strConfigID = strConfigID;
						m_strEcgIdentifier = strEcgIdentifier;
						m_strDataWebServiceURL = strDataWebServiceURL;
						m_strStreamFilePath = strStreamFilePath;
							
						m_bStreaming = true;
						m_bStreamThread = true;
									
						// A new stream always uploads from the start of the file.
						m_lStreamOffset = 0;
						m_StreamThread = new Thread(new System.Threading.ThreadStart(Stream));
						m_StreamThread.IsBackground = true;
						m_StreamThread.Priority = ThreadPriority.Normal;

						m_StreamThread.Start();
					}
				}
				else
				{
					//Stop the stream, download missing info, close streaming and start next
					if(m_bStreaming)
						StopStreaming();
				}

			}
			catch
			{
			}
		}


		// This method represents the worker thread that checks for file uploads
		private void Stream()
		{
			try
			{
				// Wait for termination command
				while( m_bStreamThread )
				{
					// The recording may not exist yet, so the worker polls until it appears.
					if(File.Exists(m_strStreamFilePath) == false)
					{
						System.Threading.Thread.Sleep(100);
						continue;
					}

					FileInfo finfo = new FileInfo(m_strStreamFilePath);
					long lPreviousLength = finfo.Length;
					// Waits for the file to grow past what has already been sent.
					if(lPreviousLength <= m_lStreamOffset)
					{
						System.Threading.Thread.Sleep(500);
						continue;
					}

					m_FileTransferUpload.WebService.Url = m_strDataWebServiceURL;

					//allow data compression
					m_FileTransferUpload.CompressedData = true;

					//Do not adapt the chunk size to network throughput
					m_FileTransferUpload.AutoSetChunkSize = false;  

					//Just set the maximum chunk size
					m_FileTransferUpload.ChunkSize = 1024000;  
					m_FileTransferUpload.WebService.RequireMtom = true;
					m_FileTransferUpload.m_strApplicationData = CGIUtility.ApplicationData(m_strConfigID);
					m_FileTransferUpload.LocalFilePath = m_strStreamFilePath;
					try
					{
						m_FileTransferUpload.m_bSubFolder = false;
						m_FileTransferUpload.m_strSubFolder = "";

						// Sends only the bytes between the last uploaded offset and the length
						// seen before the upload; a failed upload retries the same range.
						if(m_FileTransferUpload.Upload(m_lStreamOffset, lPreviousLength, 
							GIEcgWebService.eFolder.eData) != eTransferStatus.Completed)
						{
							System.Threading.Thread.Sleep(5);
							continue;
						}
					}
					catch
					{
						System.Threading.Thread.Sleep(10);
						continue;
					}

					// The offset moves only after a completed upload, so no range is skipped.
					m_lStreamOffset = lPreviousLength;
					System.Threading.Thread.Sleep(10);
				}
				m_bStreaming = false;
			}
			catch
			{
				// A worker that dies clears the flag, so the next call starts the stream again.
				m_bStreaming = false;
			}
		}

		
		/// <summary>
		/// Stop the streaming
		/// </summary>
		private void StopStreaming()
		{
			// Join blocks until the worker sees the flag and finishes any upload in progress.
			if(m_bStreaming)
			{
				m_bStreamThread = false;
				if(m_StreamThread != null)
					m_StreamThread.Join();
				
				
			}
		}

		//Get all the pending transfers from the list
		private void UpdateStreamTransferList()
		{
			// Cleared before taking the lock, so a failure leaves an empty list and InitiateStream
			// treats it as no stream.
			m_alStreamTransferList.Clear();
			try
			{
				m_Mutex.WaitOne();

				//Ensure we can actually access the file!
				if((File.Exists(m_strTransferFilePath) == false) || (m_strTransferFilePath == ""))
				{
					m_Mutex.ReleaseMutex();	
					return;				
				}

				//Get the nodes from this Scheduler type
				XmlDocument xmlListFile = new XmlDocument();	
				xmlListFile.Load(m_strTransferFilePath);	
				
				//Get the scheduler node from the list file							
				XmlNode xmlNodeSchedulerType = xmlListFile.SelectSingleNode("Scheduler").SelectSingleNode("Stream");
		
				if(xmlNodeSchedulerType == null)
				{
					m_Mutex.ReleaseMutex();
					return;
				}

				for(int j=0; j < xmlNodeSchedulerType.ChildNodes.Count; j++)
				{
					// Each entry is stamped with the read time, not a time from the file.
					DateTime dtTransfer = System.DateTime.Now;
					m_alStreamTransferList.Add(new GITransferObject(xmlNodeSchedulerType.ChildNodes[j].OuterXml, dtTransfer));
				}
				m_Mutex.ReleaseMutex();
			}
			catch
			{
				// If WaitOne itself threw, this release is called without owning the mutex and
				// throws in turn.
				m_Mutex.ReleaseMutex();	
			}
		}
	}
}
