// Part of the stand-in server (stubs/GIWebServices): the audit service, which keeps a record of
// each recorder upload and each login in the configuration's folder.
using System.ServiceModel;
using System.Xml.Linq;

namespace GIWebServices
{
	[ServiceContract(Namespace = "http://tempuri.org/")]
	public class GIAuditWebService
	{
		private readonly Store m_store;

		public GIAuditWebService(Store store)
		{
			m_store = store;
		}

		[OperationContract]
		public eGI_STATUS_VALUE LogUpload(string strApplicationData, string strUser, string strRecorderSN, string strRecorderFirmware, int iChanCount, int iSPS, int iDurationMinute, int iInitType)
		{
			return Record(strApplicationData, new XElement("LogUpload", new XAttribute("strUser", strUser), new XAttribute("strRecorderSN", strRecorderSN),
				new XAttribute("strRecorderFirmware", strRecorderFirmware), new XAttribute("iChanCount", iChanCount), new XAttribute("iSPS", iSPS),
				new XAttribute("iDurationMinute", iDurationMinute), new XAttribute("iInitType", iInitType)));
		}

		[OperationContract]
		public eGI_STATUS_VALUE LogLogin(string strApplicationData, string strUsername)
		{
			return Record(strApplicationData, new XElement("LogLogin", new XAttribute("strUsername", strUsername)));
		}

		[OperationContract]
		public eGI_STATUS_VALUE Method1(string strKey, string strParam1, int iParam2, string strParam3, out string strParam4)
		{
			return Tunnel.Call(this, strKey, strParam1, iParam2, strParam3, out strParam4);
		}

		private eGI_STATUS_VALUE Record(string strApplicationData, XElement record)
		{
			string strConfigID = m_store.ConfigID(strApplicationData);
			if (strConfigID == null)
				return eGI_STATUS_VALUE.GI_STATUS_FAILURE;
			m_store.Append(m_store.ConfigFolder(strConfigID), record.Name + ".log", record);
			return eGI_STATUS_VALUE.GI_STATUS_SUCCESS;
		}
	}
}
