// Part of the stand-in server (stubs/GIWebServices): the record locking service, which releases
// the lock that a Load or Create handed out.
using System.ServiceModel;

namespace GIWebServices
{
	[ServiceContract(Namespace = "http://tempuri.org/")]
	public class GIRecordLockingWebService
	{
		private readonly Store m_store;

		public GIRecordLockingWebService(Store store)
		{
			m_store = store;
		}

		[OperationContract]
		public eGI_STATUS_VALUE UnlockObject(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strLockKey)
		{
			string strConfigID = m_store.ConfigID(strApplicationData);
			if (m_store.InSession(strConfigID, strSessionToken) && m_store.Unlock(strConfigID, eObjectType, strObjectKey, strLockKey))
				return eGI_STATUS_VALUE.GI_STATUS_SUCCESS;
			return eGI_STATUS_VALUE.GI_STATUS_FAILURE;
		}

		[OperationContract]
		public eGI_STATUS_VALUE Method1(string strKey, string strParam1, int iParam2, string strParam3, out string strParam4)
		{
			return Tunnel.Call(this, strKey, strParam1, iParam2, strParam3, out strParam4);
		}
	}
}
