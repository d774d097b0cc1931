/*
 * Wraps one computer record given as XML. The constructor parses it and keeps the root Computer
 * node, and the properties read and write that node's attributes in place. Save pushes the whole
 * edited document back to the web service in a fixed order: log on, load to take a lock, save,
 * then unlock and log off.
 */
using System;
using System.Xml;
namespace MeldeVik
{
	public class CGIComputer
	{
		private XmlNode  m_xmlNodeComputer;
		private string m_strComputerXMLData = "";
		private XmlDocument m_xmlDocComputer = new XmlDocument();

		public CGIComputer(string strComputerXMLData)
		{
			m_strComputerXMLData = strComputerXMLData;
			try
			{
				// A parse failure is swallowed and leaves the document empty, so the node lookup
				// below returns null and every property access then throws.
				m_xmlDocComputer.LoadXml(m_strComputerXMLData);
			}
			catch{}
			// A bare name selects only the document element, so the root element must be named
			// Computer.
			m_xmlNodeComputer = m_xmlDocComputer.SelectSingleNode("Computer");
		}

		public bool FTSLog
		{
			get
			{
				// Only the exact string "1" reads as true, so "0", "true" or an empty value all
				// read as false. The setter writes back only "1" or "0".
				return "1"==m_xmlNodeComputer.Attributes["GetFTSLog"].Value;
			}
			set
			{
				if(value)
					m_xmlNodeComputer.Attributes["GetFTSLog"].Value = "1";
				else
					m_xmlNodeComputer.Attributes["GetFTSLog"].Value = "0";
			}
		}

		public bool FileTransferXML
		{
			get
			{
				return "1"==m_xmlNodeComputer.Attributes["GetFileTransferXML"].Value;
			}
			set
			{
				if(value)
					m_xmlNodeComputer.Attributes["GetFileTransferXML"].Value = "1";
				else
					m_xmlNodeComputer.Attributes["GetFileTransferXML"].Value = "0";
			}
		}

		public int TransferStatus
		{
			get
			{
				// Convert.ToInt32 throws on a non-numeric attribute. The setter writes the plain
				// decimal string.
				return Convert.ToInt32(m_xmlNodeComputer.Attributes["TransferStatus"].Value);
			}
			set
			{
				m_xmlNodeComputer.Attributes["TransferStatus"].Value = value.ToString();
			}
		}

		public string Name
		{
			get
			{
				return m_xmlNodeComputer.Attributes["Name"].Value;
			}
		}

		public string ObjectKey
		{
			get
			{
				return m_xmlNodeComputer.Attributes["ObjectKey"].Value;
			}
		}

		/// <summary>
		/// Returns true only when logon, load and save all report success. Any failed step or any
		/// exception gives false, without saying which step failed.
		/// </summary>
		public bool Save(GIStudyStruct giStudy)
		{
			string strLockKey = "";
			string strSessionToken = "";
			try
			{
				string strObjectXML;
			
				//Logon
				if(CGIUtility.Logon(false, giStudy.m_strConfigurationGUID, giStudy.m_strWebServiceURL, out strSessionToken)  != GISessionWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
					return false;

				//Load the Computer XML
				if(CGIUtility.Load(false, giStudy.m_strWebServiceURL, giStudy.m_strConfigurationGUID,
					GIObjectWebService.eGI_OBJECT_TYPE.GI_COMPUTER, ObjectKey,
					strSessionToken,  false, out strObjectXML, out strLockKey) != GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
					return false;

				//Replace it with the local Computer XML
				strObjectXML = m_xmlDocComputer.InnerXml;

				// The server copy is loaded only to obtain the lock; the local XML overwrites it.
				if(CGIUtility.Save(false, giStudy.m_strWebServiceURL, 
								   giStudy.m_strConfigurationGUID, 
								   GIObjectWebService.eGI_OBJECT_TYPE.GI_COMPUTER, 
								   ObjectKey, 
								   strSessionToken, strObjectXML, 
								   strLockKey) != GIObjectWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS)
					return false;

				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				// Every way out after the logon releases the lock that Load handed out and the
				// session.
				try
				{
					if(!string.IsNullOrEmpty(strLockKey))
						CGIUtility.UnlockObject(false, giStudy.m_strWebServiceURL, giStudy.m_strConfigurationGUID, GIRecordLockingWebService.eGI_OBJECT_TYPE.GI_COMPUTER, ObjectKey, strSessionToken, strLockKey);
					if(!string.IsNullOrEmpty(strSessionToken))
						CGIUtility.LogOff(false, giStudy.m_strConfigurationGUID, strSessionToken, giStudy.m_strWebServiceURL);
				}
				catch
				{
				}
			}
		}
	}
}
