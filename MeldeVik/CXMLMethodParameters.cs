using System;
using System.Xml;

namespace MeldeVik
{
	/// <summary>
	/// The call that a web service's Method1 tunnel carries: the method name and its named
	/// parameters, as &lt;Method name="..."&gt;&lt;Param name="..."&gt;value&lt;/Param&gt;...&lt;/Method&gt;
	/// encrypted with GINetworkCommunications.Method1 under the three keys.
	/// </summary>
	public class CXMLMethodParameters
	{
		private XmlDocument m_xmlDocMethod = new XmlDocument();
		private string m_strKey1;
		private string m_strKey2;
		private string m_strKey3;

		public CXMLMethodParameters(string strMethodName, string strKey1, string strKey2, string strKey3)
		{
			m_strKey1 = strKey1;
			m_strKey2 = strKey2;
			m_strKey3 = strKey3;
			XmlElement xmlMethod = m_xmlDocMethod.CreateElement("Method");
			xmlMethod.SetAttribute("name", strMethodName);
			m_xmlDocMethod.AppendChild(xmlMethod);
		}

		public void Add(string strName, string strValue)
		{
			XmlElement xmlParam = m_xmlDocMethod.CreateElement("Param");
			xmlParam.SetAttribute("name", strName);
			xmlParam.InnerText = strValue;
			m_xmlDocMethod.DocumentElement.AppendChild(xmlParam);
		}

		public string XMLParameterData
		{
			get
			{
				return GINetworkCommunications.Method1(m_xmlDocMethod.OuterXml, m_strKey1, m_strKey2, m_strKey3);
			}
		}
	}
}
