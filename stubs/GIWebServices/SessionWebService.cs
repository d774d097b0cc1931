// Part of the stand-in server (stubs/GIWebServices): the session service, which hands out the
// tokens that the object and record locking services ask for.
using System.ServiceModel;

namespace GIWebServices
{
	[ServiceContract(Namespace = "http://tempuri.org/")]
	public class GISessionWebService
	{
		private readonly Store m_store;

		public GISessionWebService(Store store)
		{
			m_store = store;
		}

		[OperationContract]
		public eGI_STATUS_VALUE Logon(string strApplicationData, out string strSessionToken)
		{
			strSessionToken = "";
			string strConfigID = m_store.ConfigID(strApplicationData);
			if (strConfigID == null)
				return eGI_STATUS_VALUE.GI_STATUS_FAILURE;
			strSessionToken = m_store.Logon(strConfigID);
			return eGI_STATUS_VALUE.GI_STATUS_SUCCESS;
		}

		[OperationContract]
		public eGI_STATUS_VALUE LogOff(string strApplicationData, string strSessionToken)
		{
			return m_store.LogOff(m_store.ConfigID(strApplicationData), strSessionToken) ? eGI_STATUS_VALUE.GI_STATUS_SUCCESS : eGI_STATUS_VALUE.GI_STATUS_FAILURE;
		}

		[OperationContract]
		public eGI_STATUS_VALUE Method1(string strKey, string strParam1, int iParam2, string strParam3, out string strParam4)
		{
			return Tunnel.Call(this, strKey, strParam1, iParam2, strParam3, out strParam4);
		}
	}
}
