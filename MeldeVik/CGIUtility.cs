using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MeldeVik
{
	/// <summary>
	/// The server calls that the service's jobs make. With bLegacy true each one calls its web
	/// method directly; with false it sends the same call through that web service's Method1
	/// tunnel, as versioned queue entries do. Either way the server answers with its status.
	/// </summary>
	public static class CGIUtility
	{
		// The tunnel's caller key, and the text and keys of its proof of origin.
		private const string m_strTunnelKey = "{17D84F50-C542-4EBD-A587-1E5A742585FA}";
		private const string m_strTunnelProof = "{C6B98675-D586-474D-8694-94E01A13C227}";
		private const string m_strTunnelProofKey = "{86AB0587-1A8B-4DC6-9227-04A91873CC04}";
		private const string m_strSchedulerKey = "{EF0D3B14-B82A-41FE-9672-12C2E033C757}";
		private const string m_strSchedulerIdentifier = "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}";
		// Keys of the parameter and return data that the tunnel carries.
		private const string m_strMethodKey = "{FA7B8EEF-2286-4635-B50F-BCA0C3A78C39}";

		private delegate T Method1Handler<T>(string strKey, string strParam1, int iParam2, string strParam3, out string strParam4);

		public static GISessionWebService.eGI_STATUS_VALUE Logon(bool bLegacy, string strConfigID, string strWebServiceURL, out string strSessionToken)
		{
			GISessionWebService.GISessionWebService ws = new GISessionWebService.GISessionWebService();
			ws.Url = strWebServiceURL + "/GISessionWebService.asmx";
			if (bLegacy)
			{
				return ws.Logon(ApplicationData(strConfigID), out strSessionToken);
			}

			CXMLMethodReturns oReturns = Tunnel<GISessionWebService.eGI_STATUS_VALUE>(ws.Method1, Parameters("Logon", strConfigID));
			strSessionToken = Value(oReturns, "strSessionToken");
			return Status<GISessionWebService.eGI_STATUS_VALUE>(oReturns);
		}

		public static GISessionWebService.eGI_STATUS_VALUE LogOff(bool bLegacy, string strConfigID, string strSessionToken, string strWebServiceURL)
		{
			GISessionWebService.GISessionWebService ws = new GISessionWebService.GISessionWebService();
			ws.Url = strWebServiceURL + "/GISessionWebService.asmx";
			if (bLegacy)
			{
				return ws.LogOff(ApplicationData(strConfigID), strSessionToken);
			}

			CXMLMethodParameters oParameters = Parameters("LogOff", strConfigID);
			oParameters.Add("strSessionToken", strSessionToken);
			return Status<GISessionWebService.eGI_STATUS_VALUE>(Tunnel<GISessionWebService.eGI_STATUS_VALUE>(ws.Method1, oParameters));
		}

		public static GIObjectWebService.eGI_STATUS_VALUE Load(bool bLegacy, string strWebServiceURL, string strConfigID,
			GIObjectWebService.eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, bool bReadOnly,
			out string strXMLData, out string strLockKey)
		{
			GIObjectWebService.GIObjectWebService ws = ObjectWebService(strWebServiceURL);
			if (bLegacy)
			{
				return ws.Load(ApplicationData(strConfigID), eObjectType, strObjectKey, strSessionToken, bReadOnly, out strXMLData, out strLockKey);
			}

			CXMLMethodParameters oParameters = Parameters("Load", strConfigID);
			oParameters.Add("eObjectType", eObjectType.ToString());
			oParameters.Add("strObjectKey", strObjectKey);
			oParameters.Add("strSessionToken", strSessionToken);
			oParameters.Add("bReadOnly", bReadOnly.ToString());
			CXMLMethodReturns oReturns = Tunnel<GIObjectWebService.eGI_STATUS_VALUE>(ws.Method1, oParameters);
			strXMLData = Value(oReturns, "strXMLData");
			strLockKey = Value(oReturns, "strLockKey");
			return Status<GIObjectWebService.eGI_STATUS_VALUE>(oReturns);
		}

		public static GIObjectWebService.eGI_STATUS_VALUE Save(bool bLegacy, string strWebServiceURL, string strConfigID,
			GIObjectWebService.eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strXMLData, string strLockKey)
		{
			GIObjectWebService.GIObjectWebService ws = ObjectWebService(strWebServiceURL);
			if (bLegacy)
			{
				return ws.Save(ApplicationData(strConfigID), eObjectType, strObjectKey, strSessionToken, strXMLData, strLockKey);
			}

			CXMLMethodParameters oParameters = Parameters("Save", strConfigID);
			oParameters.Add("eObjectType", eObjectType.ToString());
			oParameters.Add("strObjectKey", strObjectKey);
			oParameters.Add("strSessionToken", strSessionToken);
			oParameters.Add("strXMLData", strXMLData);
			oParameters.Add("strLockKey", strLockKey);
			return Status<GIObjectWebService.eGI_STATUS_VALUE>(Tunnel<GIObjectWebService.eGI_STATUS_VALUE>(ws.Method1, oParameters));
		}

		public static GIObjectWebService.eGI_STATUS_VALUE Create(bool bLegacy, string strWebServiceURL, string strConfigID,
			GIObjectWebService.eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strXMLData, out string strLockKey)
		{
			GIObjectWebService.GIObjectWebService ws = ObjectWebService(strWebServiceURL);
			if (bLegacy)
			{
				return ws.Create(ApplicationData(strConfigID), eObjectType, strObjectKey, strSessionToken, strXMLData, out strLockKey);
			}

			CXMLMethodParameters oParameters = Parameters("Create", strConfigID);
			oParameters.Add("eObjectType", eObjectType.ToString());
			oParameters.Add("strObjectKey", strObjectKey);
			oParameters.Add("strSessionToken", strSessionToken);
			oParameters.Add("strXMLData", strXMLData);
			CXMLMethodReturns oReturns = Tunnel<GIObjectWebService.eGI_STATUS_VALUE>(ws.Method1, oParameters);
			strLockKey = Value(oReturns, "strLockKey");
			return Status<GIObjectWebService.eGI_STATUS_VALUE>(oReturns);
		}

		public static GIObjectWebService.eGI_STATUS_VALUE CreateReport(bool bLegacy, string strWebServiceURL, string strConfigID,
			string strObjectKey, string strSessionToken, string strXMLData, out string strLockKey)
		{
			GIObjectWebService.GIObjectWebService ws = ObjectWebService(strWebServiceURL);
			if (bLegacy)
			{
				return ws.CreateReport(ApplicationData(strConfigID), strObjectKey, strSessionToken, strXMLData, out strLockKey);
			}

			CXMLMethodParameters oParameters = Parameters("CreateReport", strConfigID);
			oParameters.Add("strObjectKey", strObjectKey);
			oParameters.Add("strSessionToken", strSessionToken);
			oParameters.Add("strXMLData", strXMLData);
			CXMLMethodReturns oReturns = Tunnel<GIObjectWebService.eGI_STATUS_VALUE>(ws.Method1, oParameters);
			strLockKey = Value(oReturns, "strLockKey");
			return Status<GIObjectWebService.eGI_STATUS_VALUE>(oReturns);
		}

		public static GIObjectWebService.eGI_STATUS_VALUE SaveReport(bool bLegacy, string strWebServiceURL, string strConfigID,
			string strObjectKey, string strSessionToken, string strXMLData, string strLockKey)
		{
			GIObjectWebService.GIObjectWebService ws = ObjectWebService(strWebServiceURL);
			if (bLegacy)
			{
				return ws.SaveReport(ApplicationData(strConfigID), strObjectKey, strSessionToken, strXMLData, strLockKey);
			}

			CXMLMethodParameters oParameters = Parameters("SaveReport", strConfigID);
			oParameters.Add("strObjectKey", strObjectKey);
			oParameters.Add("strSessionToken", strSessionToken);
			oParameters.Add("strXMLData", strXMLData);
			oParameters.Add("strLockKey", strLockKey);
			return Status<GIObjectWebService.eGI_STATUS_VALUE>(Tunnel<GIObjectWebService.eGI_STATUS_VALUE>(ws.Method1, oParameters));
		}

		public static GIRecordLockingWebService.eGI_STATUS_VALUE UnlockObject(bool bLegacy, string strWebServiceURL, string strConfigID,
			GIRecordLockingWebService.eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strLockKey)
		{
			GIRecordLockingWebService.GIRecordLockingWebService ws = new GIRecordLockingWebService.GIRecordLockingWebService();
			ws.Url = strWebServiceURL + "/GIRecordLockingWebService.asmx";
			if (bLegacy)
			{
				return ws.UnlockObject(ApplicationData(strConfigID), eObjectType, strObjectKey, strSessionToken, strLockKey);
			}

			CXMLMethodParameters oParameters = Parameters("UnlockObject", strConfigID);
			oParameters.Add("eObjectType", eObjectType.ToString());
			oParameters.Add("strObjectKey", strObjectKey);
			oParameters.Add("strSessionToken", strSessionToken);
			oParameters.Add("strLockKey", strLockKey);
			return Status<GIRecordLockingWebService.eGI_STATUS_VALUE>(Tunnel<GIRecordLockingWebService.eGI_STATUS_VALUE>(ws.Method1, oParameters));
		}

		/// <summary>
		/// strDataWebServiceURL is the configuration's DataWebServiceURL as stored, without the
		/// service's file name.
		/// </summary>
		public static GIEcgWebService.eGI_STATUS_VALUE LogAuditEvent(bool bLegacy, string strDataWebServiceURL, string strConfigID,
			string strObjectKey, string strEventType, string strUser, string strXMLData, GIEcgWebService.eFolder eFolder)
		{
			GIEcgWebService.GIDataWebServiceWse ws = new GIEcgWebService.GIDataWebServiceWse();
			ws.Url = strDataWebServiceURL + "/GIDataWebService.asmx";
			if (bLegacy)
			{
				return ws.LogAuditEvent(ApplicationData(strConfigID), strObjectKey, strEventType, strUser, strXMLData, eFolder);
			}

			CXMLMethodParameters oParameters = Parameters("LogAuditEvent", strConfigID);
			oParameters.Add("strObjectKey", strObjectKey);
			oParameters.Add("strEventType", strEventType);
			oParameters.Add("strUser", strUser);
			oParameters.Add("strXMLData", strXMLData);
			oParameters.Add("eFolder", eFolder.ToString());
			return Status<GIEcgWebService.eGI_STATUS_VALUE>(Tunnel<GIEcgWebService.eGI_STATUS_VALUE>(ws.Method1, oParameters));
		}

		public static GIAuditWebService.eGI_STATUS_VALUE LogUpload(bool bLegacy, string strWebServiceURL, string strConfigID, string strUser,
			string strRecorderSN, string strRecorderFirmware, int iChanCount, int iSPS, int iDurationMinute, int iInitType)
		{
			GIAuditWebService.GIAuditWebService ws = new GIAuditWebService.GIAuditWebService();
			ws.Url = strWebServiceURL + "/GIAuditWebService.asmx";
			if (bLegacy)
			{
				return ws.LogUpload(ApplicationData(strConfigID), strUser, strRecorderSN, strRecorderFirmware, iChanCount, iSPS, iDurationMinute, iInitType);
			}

			CXMLMethodParameters oParameters = Parameters("LogUpload", strConfigID);
			oParameters.Add("strUser", strUser);
			oParameters.Add("strRecorderSN", strRecorderSN);
			oParameters.Add("strRecorderFirmware", strRecorderFirmware);
			oParameters.Add("iChanCount", iChanCount.ToString());
			oParameters.Add("iSPS", iSPS.ToString());
			oParameters.Add("iDurationMinute", iDurationMinute.ToString());
			oParameters.Add("iInitType", iInitType.ToString());
			return Status<GIAuditWebService.eGI_STATUS_VALUE>(Tunnel<GIAuditWebService.eGI_STATUS_VALUE>(ws.Method1, oParameters));
		}

		public static GIAuditWebService.eGI_STATUS_VALUE LogLogin(bool bLegacy, string strWebServiceURL, string strConfigID, string strUsername)
		{
			GIAuditWebService.GIAuditWebService ws = new GIAuditWebService.GIAuditWebService();
			ws.Url = strWebServiceURL + "/GIAuditWebService.asmx";
			if (bLegacy)
			{
				return ws.LogLogin(ApplicationData(strConfigID), strUsername);
			}

			CXMLMethodParameters oParameters = Parameters("LogLogin", strConfigID);
			oParameters.Add("strUsername", strUsername);
			return Status<GIAuditWebService.eGI_STATUS_VALUE>(Tunnel<GIAuditWebService.eGI_STATUS_VALUE>(ws.Method1, oParameters));
		}

		/// <summary>
		/// Tells the server that this computer is alive: its name, the last error, the free space in
		/// MB on the study folder's drive, its standard time zone and device type 0. The server
		/// answers with the computer's XML and its offline, archived and deep-clean flags.
		/// </summary>
		public static GIObjectWebService.eGI_STATUS_VALUE ComputerPing(GIStudyStruct giStudy, string strFTSLastError, out string strXMLData,
			out bool bOffline, out bool bArchived, out bool bDeepCleanClient)
		{
			GIObjectWebService.GIObjectWebService ws = ObjectWebService(giStudy.m_strWebServiceURL);
			DriveInfo driveInfo = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(giStudy.m_strApplicationPath)));
			int iFreeSpace = (int)(driveInfo.AvailableFreeSpace / (1024 * 1024));
			return ws.ComputerPing(ApplicationData(giStudy.m_strConfigurationGUID), Environment.MachineName, strFTSLastError, iFreeSpace,
				TimeZone.CurrentTimeZone.StandardName, 0, out strXMLData, out bOffline, out bArchived, out bDeepCleanClient);
		}

		/// <summary>
		/// The first argument of every server call: the configuration, encrypted under the
		/// application's password.
		/// </summary>
		public static string ApplicationData(string strConfigID)
		{
			byte[] clearData = Encoding.Unicode.GetBytes("{00000000-0000-0000-0000-000000000000};" + strConfigID);
			PasswordDeriveBytes pdb = new PasswordDeriveBytes("PASSWORD_PLACEHOLDER", new byte[13]);
			Rijndael alg = Rijndael.Create();
			alg.Key = pdb.GetBytes(32);
			alg.IV = pdb.GetBytes(16);

			MemoryStream ms = new MemoryStream();
			CryptoStream encStream = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
			encStream.Write(clearData, 0, clearData.Length);
			encStream.Close();
			return Convert.ToBase64String(ms.ToArray());
		}

		private static GIObjectWebService.GIObjectWebService ObjectWebService(string strWebServiceURL)
		{
			GIObjectWebService.GIObjectWebService ws = new GIObjectWebService.GIObjectWebService();
			ws.Url = strWebServiceURL + "/GIObjectWebService.asmx";
			return ws;
		}

		private static CXMLMethodParameters Parameters(string strMethodName, string strConfigID)
		{
			CXMLMethodParameters oParameters = new CXMLMethodParameters(strMethodName, m_strTunnelProof, m_strMethodKey, m_strSchedulerIdentifier);
			oParameters.Add("strApplicationData", ApplicationData(strConfigID));
			return oParameters;
		}

		/// <summary>
		/// Sends the call through Method1; null when the service refused it and sent no returns.
		/// </summary>
		private static CXMLMethodReturns Tunnel<T>(Method1Handler<T> method1, CXMLMethodParameters oParameters)
		{
			string strReturns;
			method1(m_strTunnelKey,
				GINetworkCommunications.Method1(m_strTunnelProof, m_strTunnelProofKey, m_strSchedulerKey, m_strSchedulerIdentifier),
				NorveRia.NetworkCommunicationsNumber, oParameters.XMLParameterData, out strReturns);
			if (string.IsNullOrEmpty(strReturns))
			{
				return null;
			}
			return new CXMLMethodReturns(strReturns, m_strTunnelProof, m_strMethodKey, m_strSchedulerIdentifier);
		}

		private static T Status<T>(CXMLMethodReturns oReturns)
		{
			return (T)Enum.Parse(typeof(T), (oReturns == null) ? "GI_STATUS_FAILURE" : oReturns.Pair["Result"]);
		}

		private static string Value(CXMLMethodReturns oReturns, string strName)
		{
			return (oReturns == null) ? "" : oReturns.Pair[strName];
		}
	}
}
