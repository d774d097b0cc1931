using System;
using System.Collections.Generic;
using System.Xml;

namespace MeldeVik
{
	/// <summary>
	/// What a Method1 tunnel call hands back: &lt;Returns&gt;&lt;Param name="..."&gt;value&lt;/Param&gt;...&lt;/Returns&gt;
	/// decrypted with GINetworkCommunications.Method2 under the three keys. "Result" holds the
	/// method's status, and each out value stands under its parameter name.
	/// </summary>
	public class CXMLMethodReturns
	{
		public Dictionary<string, string> Pair = new Dictionary<string, string>();

		public CXMLMethodReturns(string strXMLReturnData, string strKey1, string strKey2, string strKey3)
		{
			XmlDocument xmlDocReturns = new XmlDocument();
			xmlDocReturns.LoadXml(GINetworkCommunications.Method2(strXMLReturnData, strKey1, strKey2, strKey3));
			foreach (XmlNode xmlParam in xmlDocReturns.SelectSingleNode("Returns").SelectNodes("Param"))
			{
				Pair[xmlParam.Attributes["name"].Value] = xmlParam.InnerText;
			}
		}
	}
}
