// Part of the stand-in server (stubs/GIWebServices): the configuration service, which lists the
// studies of Configurations.xml.
using System.ServiceModel;
using System.Xml;

namespace GIWebServices
{
	[ServiceContract(Namespace = "http://tempuri.org/")]
	public class GIConfigurationWebService
	{
		private readonly Store m_store;

		public GIConfigurationWebService(Store store)
		{
			m_store = store;
		}

		[OperationContract]
		public ConfigurationObject[] GetConfiguration()
		{
			return m_store.Configurations().DocumentElement.ChildNodes.OfType<XmlElement>().Select(study => new ConfigurationObject
			{
				strStudyName = study.GetAttribute("strStudyName"),
				strConfigurationID = study.GetAttribute("strConfigurationID"),
				strDataWebServiceURL = study.GetAttribute("strDataWebServiceURL")
			}).ToArray();
		}

		/// <summary>
		/// GetConfiguration as the tunnel carries it: the Configurations document itself.
		/// </summary>
		public eGI_STATUS_VALUE GetConfiguration(out string strXMLData)
		{
			strXMLData = m_store.Configurations().DocumentElement.OuterXml;
			return eGI_STATUS_VALUE.GI_STATUS_SUCCESS;
		}

		[OperationContract]
		public eGI_STATUS_VALUE Method1(string strKey, string strParam1, int iParam2, string strParam3, out string strParam4)
		{
			return Tunnel.Call(this, strKey, strParam1, iParam2, strParam3, out strParam4);
		}
	}
}
