// Part of the stand-in server (stubs/GIWebServices): the object service. Objects are XML files
// per configuration, type and key; a Load for writing and a Create hand out the lock key that
// Save and SaveReport ask for.
using System.ServiceModel;
using System.Xml;

namespace GIWebServices
{
	[ServiceContract(Namespace = "http://tempuri.org/")]
	public class GIObjectWebService
	{
		private readonly Store m_store;

		public GIObjectWebService(Store store)
		{
			m_store = store;
		}

		[OperationContract]
		public eGI_STATUS_VALUE Load(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, bool bReadOnly, out string strXMLData, out string strLockKey)
		{
			strXMLData = "";
			strLockKey = "";
			string strConfigID = m_store.ConfigID(strApplicationData);
			if (!m_store.InSession(strConfigID, strSessionToken))
				return eGI_STATUS_VALUE.GI_STATUS_FAILURE;
			string strPath = m_store.ObjectPath(strConfigID, eObjectType, strObjectKey);
			if (!File.Exists(strPath))
				return eGI_STATUS_VALUE.GI_STATUS_INVALID_OBJECT;
			strXMLData = File.ReadAllText(strPath);
			if (!bReadOnly)
				strLockKey = m_store.Lock(strConfigID, eObjectType, strObjectKey);
			return eGI_STATUS_VALUE.GI_STATUS_SUCCESS;
		}

		[OperationContract]
		public eGI_STATUS_VALUE Create(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strXMLData, out string strLockKey)
		{
			strLockKey = "";
			string strConfigID = m_store.ConfigID(strApplicationData);
			if (!m_store.InSession(strConfigID, strSessionToken))
				return eGI_STATUS_VALUE.GI_STATUS_FAILURE;
			string strPath = m_store.ObjectPath(strConfigID, eObjectType, strObjectKey);
			if (File.Exists(strPath))
				return eGI_STATUS_VALUE.GI_STATUS_OBJECT_ALLREADY_EXISTS;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(strXMLData);
			doc.Save(strPath);
			strLockKey = m_store.Lock(strConfigID, eObjectType, strObjectKey);
			return eGI_STATUS_VALUE.GI_STATUS_SUCCESS;
		}

		[OperationContract]
		public eGI_STATUS_VALUE Save(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strXMLData, string strLockKey)
		{
			return Update(strApplicationData, eObjectType, strObjectKey, strSessionToken, strLockKey, doc => doc.LoadXml(strXMLData));
		}

		[OperationContract]
		public eGI_STATUS_VALUE CreateReport(string strApplicationData, string strObjectKey, string strSessionToken, string strXMLData, out string strLockKey)
		{
			return Create(strApplicationData, eGI_OBJECT_TYPE.GI_REPORT, strObjectKey, strSessionToken, strXMLData, out strLockKey);
		}

		/// <summary>
		/// A root &lt;Report&gt; sets its attributes on the stored report; any other XML becomes
		/// the stored report's content.
		/// </summary>
		[OperationContract]
		public eGI_STATUS_VALUE SaveReport(string strApplicationData, string strObjectKey, string strSessionToken, string strXMLData, string strLockKey)
		{
			return Update(strApplicationData, eGI_OBJECT_TYPE.GI_REPORT, strObjectKey, strSessionToken, strLockKey, doc =>
			{
				XmlDocument given = new XmlDocument();
				try
				{
					given.LoadXml(strXMLData);
				}
				catch (XmlException)
				{
					given = null;
				}
				if (given == null || given.DocumentElement.Name != "Report")
				{
					doc.DocumentElement.InnerXml = strXMLData;
					return;
				}
				foreach (XmlAttribute attribute in given.DocumentElement.Attributes)
					doc.DocumentElement.SetAttribute(attribute.Name, attribute.Value);
			});
		}

		/// <summary>
		/// Finds the GI_COMPUTER object whose Name is strComputerName and answers with its XML and
		/// its Offline, Archived and DeepCleanClient attributes ("1" is true).
		/// </summary>
		[OperationContract]
		public eGI_STATUS_VALUE ComputerPing(string strApplicationData, string strComputerName, string strFTSLastError, int iFreeSpace, string strTimeZone, int iDeviceType, out string strXMLData, out bool bOffline, out bool bArchived, out bool bDeepCleanClient)
		{
			strXMLData = "";
			bOffline = bArchived = bDeepCleanClient = false;
			string strConfigID = m_store.ConfigID(strApplicationData);
			if (strConfigID == null)
				return eGI_STATUS_VALUE.GI_STATUS_FAILURE;
			string strFolder = Path.GetDirectoryName(m_store.ObjectPath(strConfigID, eGI_OBJECT_TYPE.GI_COMPUTER, "-"));
			foreach (string strPath in Directory.GetFiles(strFolder, "*.xml"))
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(strPath);
				if (string.Equals(doc.DocumentElement.GetAttribute("Name"), strComputerName, StringComparison.OrdinalIgnoreCase))
				{
					strXMLData = doc.OuterXml;
					bOffline = doc.DocumentElement.GetAttribute("Offline") == "1";
					bArchived = doc.DocumentElement.GetAttribute("Archived") == "1";
					bDeepCleanClient = doc.DocumentElement.GetAttribute("DeepCleanClient") == "1";
					return eGI_STATUS_VALUE.GI_STATUS_SUCCESS;
				}
			}
			return eGI_STATUS_VALUE.GI_STATUS_INVALID_OBJECT;
		}

		[OperationContract]
		public eGI_STATUS_VALUE Method1(string strKey, string strParam1, int iParam2, string strParam3, out string strParam4)
		{
			return Tunnel.Call(this, strKey, strParam1, iParam2, strParam3, out strParam4);
		}

		private eGI_STATUS_VALUE Update(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strLockKey, Action<XmlDocument> change)
		{
			string strConfigID = m_store.ConfigID(strApplicationData);
			if (!m_store.InSession(strConfigID, strSessionToken))
				return eGI_STATUS_VALUE.GI_STATUS_FAILURE;
			string strPath = m_store.ObjectPath(strConfigID, eObjectType, strObjectKey);
			if (!File.Exists(strPath))
				return eGI_STATUS_VALUE.GI_STATUS_INVALID_OBJECT;
			if (!m_store.HoldsLock(strConfigID, eObjectType, strObjectKey, strLockKey))
				return eGI_STATUS_VALUE.GI_STATUS_FAILURE;
			XmlDocument doc = new XmlDocument();
			doc.Load(strPath);
			change(doc);
			doc.Save(strPath);
			return eGI_STATUS_VALUE.GI_STATUS_SUCCESS;
		}
	}
}
