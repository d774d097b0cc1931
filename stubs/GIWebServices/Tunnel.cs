// Part of the stand-in server (stubs/GIWebServices): the Method1 tunnel that every service has.
// A caller with the right key, proof and number sends one of the service's status methods as
// encrypted parameter data and gets its status and out values back the same way.
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml;
using MeldeVik;

namespace GIWebServices
{
	public static class Tunnel
	{
		private const string m_strKey = "{17D84F50-C542-4EBD-A587-1E5A742585FA}";
		private const string m_strProof = "{C6B98675-D586-474D-8694-94E01A13C227}";
		private const string m_strProofKey = "{86AB0587-1A8B-4DC6-9227-04A91873CC04}";
		private const string m_strSchedulerKey = "{EF0D3B14-B82A-41FE-9672-12C2E033C757}";
		private const string m_strIdentifier = "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}";
		private const string m_strMethodKey = "{FA7B8EEF-2286-4635-B50F-BCA0C3A78C39}";

		public static eGI_STATUS_VALUE Call(object service, string strKey, string strParam1, int iParam2, string strParam3, out string strParam4)
		{
			strParam4 = null;
			if (strKey != m_strKey || (iParam2 & 2) == 0 || (iParam2 & (8 | 64)) != 0 || !Proven(strParam1))
				return eGI_STATUS_VALUE.GI_STATUS_FAILURE;

			XmlDocument call = new XmlDocument();
			call.LoadXml(GINetworkCommunications.Method2(strParam3, m_strProof, m_strMethodKey, m_strIdentifier));
			Dictionary<string, string> values = call.SelectNodes("Method/Param").Cast<XmlElement>()
				.ToDictionary(param => param.GetAttribute("name"), param => param.InnerText);
			MethodInfo method = service.GetType().GetMethods()
				.FirstOrDefault(m => m.Name == call.DocumentElement.GetAttribute("name") && m.ReturnType == typeof(eGI_STATUS_VALUE));
			if (method == null)
				return eGI_STATUS_VALUE.GI_STATUS_FAILURE;

			ParameterInfo[] parameters = method.GetParameters();
			object[] args = parameters.Select(p => p.IsOut ? null : Value(values[p.Name], p.ParameterType)).ToArray();
			object result = method.Invoke(service, args);

			XmlDocument returns = new XmlDocument();
			returns.AppendChild(returns.CreateElement("Returns"));
			AddReturn(returns, "Result", result.ToString());
			for (int i = 0; i < parameters.Length; i++)
			{
				if (parameters[i].IsOut)
					AddReturn(returns, parameters[i].Name, Convert.ToString(args[i], CultureInfo.InvariantCulture));
			}
			strParam4 = GINetworkCommunications.Method1(returns.OuterXml, m_strProof, m_strMethodKey, m_strIdentifier);
			return eGI_STATUS_VALUE.GI_STATUS_SUCCESS;
		}

		private static bool Proven(string strParam1)
		{
			try
			{
				return GINetworkCommunications.Method2(strParam1, m_strProofKey, m_strSchedulerKey, m_strIdentifier) == m_strProof;
			}
			catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentNullException)
			{
				return false;
			}
		}

		private static object Value(string strValue, Type type)
		{
			if (type.IsEnum)
				return Enum.Parse(type, strValue);
			return Convert.ChangeType(strValue, type, CultureInfo.InvariantCulture);
		}

		private static void AddReturn(XmlDocument returns, string strName, string strValue)
		{
			XmlElement param = returns.CreateElement("Param");
			param.SetAttribute("name", strName);
			param.InnerText = strValue;
			returns.DocumentElement.AppendChild(param);
		}
	}
}
