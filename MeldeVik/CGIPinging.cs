/*
 * Polls the server for the registry configurations that have pinging switched on and access level
 * "4", and acts on each reply. LoadConfigurationList builds the list of study entries, each with
 * its own countdown. Ping is called repeatedly: it advances each countdown, pings the entries
 * whose turn has come and rebuilds the list every sixteen calls. A reply can start an upload of
 * log files, switch pinging off, or remove the configuration's folder and registry key.
 */
using System;
using System.Collections;
using System.IO;
using GIUpload;
using Microsoft.Win32;

namespace MeldeVik
{
	public class CGIPinging
	{
		private ArrayList m_arrayStudyList = new ArrayList();
		/// <summary>
		/// Counts Ping calls since the last rebuild; Ping uses it to decide when to call
		/// LoadConfigurationList again.
		/// </summary>
		private int m_iTotalPings=0;

		public CGIPinging()
		{
		}

		public void LoadConfigurationList()
		{
			try
			{
				//Reset the total study array
				m_arrayStudyList.Clear();
				string strFileTransferPath = "";
				RegistryKey rootKey = Registry.LocalMachine.OpenSubKey(@"Software\SelviRia\PellaRa\");
				if(rootKey != null)
				{
					strFileTransferPath = (string) rootKey.GetValue("FileTransferPath");
					rootKey.Close();
				}

				string strRootPath = @"Software\SelviRia\PellaRa\1.0\Configurations\";
				rootKey = Registry.LocalMachine.OpenSubKey(strRootPath);

				if (rootKey != null)
				{
					//Get the sub-key names (the configuration guid's)
					string [] configurationGUIDs = rootKey.GetSubKeyNames();

					for(int j=0; j < configurationGUIDs.Length; j++)
					{							
						try
						{
							//Create a giStudy structure containing all the sub-key values
							GIStudyStruct giStudy;
							giStudy = new GIStudyStruct();

							//Get the configuration subkey 
							RegistryKey rkConfiguration = rootKey.OpenSubKey(configurationGUIDs[j]);
							// A configuration key without a Name value is skipped. A subkey that
							// cannot be opened throws here, and the catch below drops it.
							if(rkConfiguration.GetValue("Name") != null)
							{
								giStudy.m_strName = (string) rkConfiguration.GetValue("Name");	
								giStudy.m_strApplicationPath = (string) rkConfiguration.GetValue("Path");	
								giStudy.m_strAccess = (string) rkConfiguration.GetValue("Access");	
								giStudy.m_strConfigurationGUID = configurationGUIDs[j];
								giStudy.m_strDataWebServiceURL = (string) rkConfiguration.GetValue("DataWebServiceURL");	
								giStudy.m_strWebServiceURL = (string) rkConfiguration.GetValue("WebServiceURL");	
								giStudy.m_bPingingEnabled = ((string) rkConfiguration.GetValue("Ping", "0")=="1");
								giStudy.m_strFileTransferPath = strFileTransferPath;
								// Entries failing this test are left out, so a configuration whose
								// Ping value was set to "0" drops out at the next reload.
								if(giStudy.m_strAccess == "4" && giStudy.m_bPingingEnabled)
								{
									giStudy.m_iPingInterval = 0;
									giStudy.m_iCurrentPing = 0;									
									if(rkConfiguration.GetValue("PingInterval") != null)
									{
										// The value is treated as seconds and turned into a number
										// of calls between pings. For example, 300 gives 300/60 =
										// 5, minus 1 = 4, so the entry is pinged on every fifth
										// Ping call. Any value below 120 ends at 0, meaning every
										// call, and so does a missing value.
										giStudy.m_iPingInterval = Convert.ToInt32(rkConfiguration.GetValue("PingInterval", "60"))/60;
										giStudy.m_iPingInterval--;
										if(giStudy.m_iPingInterval < 0)
											giStudy.m_iPingInterval = 0;
									}
									m_arrayStudyList.Add(giStudy);
								}
							}											
							rkConfiguration.Close();
						}
						catch
						{
						}
					}										
					rootKey.Close();
				}
			}
			catch
			{
			}
		}

		public void Ping()
		{					
			//Must reload Configurations Periodically to catch Delete Configuration Requests
			//15 minutes
			if(m_iTotalPings > 15)
			{
				// The first rebuild happens on the seventeenth call and then on every sixteenth,
				// and each rebuild restarts every countdown at zero.
				LoadConfigurationList();
				m_iTotalPings = 0;
			}
			for(int i=0; i < m_arrayStudyList.Count; i++)
			{			
				// Each entry has its own try, so a failure skips that entry for this pass without
				// stopping the others, and its countdown is not advanced.
				try
				{
					GIStudyStruct giStudy = (GIStudyStruct)m_arrayStudyList[i];

					string strComputerXMLData = "";
					// With interval 4 the counter runs 0, 1, 2, 3, 4. The ping fires on the call
					// that finds 4, and afterwards the counter wraps back to 0.
					if(giStudy.m_iCurrentPing == giStudy.m_iPingInterval)
					{
						bool bOffline;						
						bool bDisablePing;						
						bool bRemoveComputer;
						CGIUtility.ComputerPing(giStudy, "", out strComputerXMLData,
							out bOffline, out bDisablePing, out bRemoveComputer);
						
						if(!strComputerXMLData.Equals(""))
						{
							ProcessRequest(giStudy, strComputerXMLData);
						}
					

						// Only the registry changes here. The entry stays in the list and keeps
						// being pinged until the next reload leaves it out.
						if(bDisablePing)
						{
							RegistryKey rkConfigurations, rkConfiguration;
							rkConfigurations = Registry.LocalMachine.OpenSubKey(@"Software\SelviRia\PellaRa\1.0\Configurations\");
							rkConfiguration = rkConfigurations.OpenSubKey(giStudy.m_strConfigurationGUID, true);
							rkConfiguration.SetValue("Ping", "0");					
							rkConfiguration.Close();
							rkConfigurations.Close();
						}
						if(bRemoveComputer)
						{
							// The folder is deleted before the registry key, so an exception here
							// leaves both the key and the list entry in place.
							Directory.Delete(giStudy.m_strApplicationPath, true);
							RegistryKey rkConfigurations;
							rkConfigurations = Registry.LocalMachine.OpenSubKey(@"Software\SelviRia\PellaRa\1.0\Configurations\", true);
							rkConfigurations.DeleteSubKey(giStudy.m_strConfigurationGUID);
							rkConfigurations.Close();
							// Removing shifts later entries down, so the index steps back to reach
							// the next entry on this pass.
							m_arrayStudyList.Remove(giStudy);
							i--;
							continue;
						}
					}
					
					giStudy.m_iCurrentPing++;
					if(giStudy.m_iCurrentPing>giStudy.m_iPingInterval)
						giStudy.m_iCurrentPing = 0;
					// Storing the entry back keeps the advanced counter in the list.
					m_arrayStudyList[i] = giStudy;
				}
				catch{
				}
			}
			m_iTotalPings++;
		}

		/// <summary>
		/// A status of 1 or 2 means a transfer is requested. The record is saved as 2 before any
		/// upload, and as 0 with both flags cleared afterwards. An exception while copying stops
		/// before the final save, so a later reply still shows 2 and the request is handled again.
		/// </summary>
		private void ProcessRequest(GIStudyStruct giStudy, string strComputerXMLData)
		{
			CGIComputer giComputer = new CGIComputer(strComputerXMLData);
			//check for a transfer request
			if(giComputer.TransferStatus == 1 || giComputer.TransferStatus == 2)
			{
				giComputer.TransferStatus = 2;
				giComputer.Save(giStudy);
				if(giComputer.FileTransferXML)
				{
					string strLocalFilePath = Path.Combine(giStudy.m_strFileTransferPath, "FileTransfer.xml");

					//Create filename
					string strFileName = giComputer.Name + "_" + giComputer.ObjectKey + "_FileTransfer.xml";
					string strMirrorPath = Path.Combine(giStudy.m_strApplicationPath, @"Data\Log");
					string strMirrorFilePath = GetPathInFolder(strMirrorPath, strFileName);

					//Copy to the local app data\log folder
					File.Copy(strLocalFilePath, strMirrorFilePath, true);
				
					//Upload from the local app data\log folder
					SetupUpload(giStudy, strFileName, strMirrorPath, GIEcgWebService.eFolder.eLog);
					
					//Reset the flag in the computer xml struct
					giComputer.FileTransferXML = false;
				}

				if(giComputer.FTSLog)
				{
					string strLocalFilePath = Path.Combine(giStudy.m_strFileTransferPath, "FTSLog.txt");

					//Create filename
					string strFileName = giComputer.Name + "_" + giComputer.ObjectKey + "_FTSLog.txt";
					string strMirrorPath = Path.Combine(giStudy.m_strApplicationPath, @"Data\Log");
					string strMirrorFilePath = GetPathInFolder(strMirrorPath, strFileName);

					//limit to 5meg
					int iMaxSize = 1024*1024*5;
					using(FileStream fOriginal = new FileStream(strLocalFilePath, FileMode.Open, FileAccess.Read))
					{
						// Logs over 5 MB (5,242,880 bytes) keep only their last 5 MB, because the
						// read starts that many bytes before the end. An 8 MB log therefore yields
						// its final 5 MB, and only the bytes actually read are written.
						if(fOriginal.Length > iMaxSize)
						{
							using(FileStream fMirror = new FileStream(strMirrorFilePath, FileMode.Create, FileAccess.ReadWrite))
							{
								fOriginal.Seek(iMaxSize * -1, SeekOrigin.End);
								byte[] byteBuffer = new byte[iMaxSize];
								int iCount = fOriginal.Read(byteBuffer, 0, iMaxSize);
								fMirror.Write(byteBuffer, 0, iCount);
								fMirror.Flush();
								fMirror.Close();
								fOriginal.Close();
							}
						}
						else
						{
							//Copy to the local app data\log folder
							File.Copy(strLocalFilePath, strMirrorFilePath, true);
						}
					}

					//Upload from the local app data\log folder
					SetupUpload(giStudy, strFileName, strMirrorPath, GIEcgWebService.eFolder.eLog);

					//Reset the flag in the computer xml struct
					giComputer.FTSLog = false;
				}

				giComputer.TransferStatus = 0;
				giComputer.Save(giStudy);
			}
		}

		//Combines a folder and file name, requiring the result to stay inside the folder
		private static string GetPathInFolder(string strFolder, string strFileName)
		{
			// The folder's full path gets exactly one trailing separator, so a sibling folder such
			// as Data\LogOld cannot pass the prefix test.
			string strFolderFull = Path.GetFullPath(strFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string strFilePath = Path.Combine(strFolder, strFileName);
			// A name with .. or a rooted path resolves outside the folder and throws. For example,
			// with folder C:\App\Data\Log the name ..\x.xml resolves to C:\App\Data\x.xml and
			// fails the check.
			if(!Path.GetFullPath(strFilePath).StartsWith(strFolderFull, StringComparison.OrdinalIgnoreCase))
				throw new UnauthorizedAccessException("File name is outside the log folder.");
			return strFilePath;
		}

		//Sets up File Upload
		private eTransferStatus SetupUpload(GIStudyStruct giStudy, string strRemoteFilename, 
			string strLocalFolder, GIEcgWebService.eFolder eFolder)
		{	
			string strLocalFilePath = Path.Combine(strLocalFolder, strRemoteFilename);

			FileTransferUpload fileTransfer = new FileTransferUpload();
			fileTransfer.WebService.Url = giStudy.m_strDataWebServiceURL + "/GIDataWebService.asmx";
			
			//allow data compression
			fileTransfer.CompressedData = true;

			//Do not adapt the chunk size to network throughput
			fileTransfer.AutoSetChunkSize = false;  

			//Just set the maximum chunk size
			fileTransfer.ChunkSize = 1024000;  
			fileTransfer.WebService.RequireMtom = true;
			fileTransfer.m_strApplicationData = CGIUtility.ApplicationData(giStudy.m_strConfigurationGUID);
			fileTransfer.LocalFilePath = strLocalFilePath;
			try
			{
				fileTransfer.m_bSubFolder = false;
				fileTransfer.m_strSubFolder = "";

				// Any exception from the upload becomes a Failed status instead of reaching
				// ProcessRequest.
				return fileTransfer.Upload(0, false, eFolder);
			}
			catch
			{
				return eTransferStatus.Failed;
			}
		}
	}
}
