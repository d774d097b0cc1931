using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using MeldeVik;
using Xunit;

namespace BackEnd.Tests
{
	public class TunnelDataTests
	{
		const string Key1 = "{C6B98675-D586-474D-8694-94E01A13C227}";
		const string Key2 = "{FA7B8EEF-2286-4635-B50F-BCA0C3A78C39}";
		const string Key3 = "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}";

		[Fact]
		public void ParametersEncryptTheMethodCallWithItsNamedValues()
		{
			CXMLMethodParameters parameters = new CXMLMethodParameters("Load", Key1, Key2, Key3);
			parameters.Add("strObjectKey", "a<b & \"c\"");
			parameters.Add("bReadOnly", "True");

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(GINetworkCommunications.Method2(parameters.XMLParameterData, Key1, Key2, Key3));

			Assert.Equal("Load", doc.DocumentElement.GetAttribute("name"));
			XmlNodeList values = doc.SelectNodes("Method/Param");
			Assert.Equal(2, values.Count);
			Assert.Equal("strObjectKey", values[0].Attributes["name"].Value);
			Assert.Equal("a<b & \"c\"", values[0].InnerText);
			Assert.Equal("True", values[1].InnerText);
		}

		[Fact]
		public void ReturnsReadEachValueByName()
		{
			string xml = "<Returns><Param name=\"Result\">GI_STATUS_SUCCESS</Param><Param name=\"strXMLData\">&lt;Configurations /&gt;</Param></Returns>";
			CXMLMethodReturns returns = new CXMLMethodReturns(GINetworkCommunications.Method1(xml, Key1, Key2, Key3), Key1, Key2, Key3);

			Assert.Equal("GI_STATUS_SUCCESS", returns.Pair["Result"]);
			Assert.Equal("<Configurations />", returns.Pair["strXMLData"]);
		}

		[Fact]
		public void ReturnsUnderOtherKeysAreRefused()
		{
			string data = GINetworkCommunications.Method1("<Returns />", Key1, Key2, Key3);
			Assert.ThrowsAny<Exception>(() => new CXMLMethodReturns(data, Key2, Key1, Key3));
		}

		[Fact]
		public void ApplicationDataCarriesTheConfigurationUnderThePassword()
		{
			string data = CGIUtility.ApplicationData("{11111111-2222-3333-4444-555555555555}");

			PasswordDeriveBytes pdb = new PasswordDeriveBytes("PASSWORD_PLACEHOLDER", new byte[13]);
			Rijndael alg = Rijndael.Create();
			alg.Key = pdb.GetBytes(32);
			alg.IV = pdb.GetBytes(16);
			byte[] cipher = Convert.FromBase64String(data);
			byte[] clear = alg.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length);

			Assert.Equal("{00000000-0000-0000-0000-000000000000};{11111111-2222-3333-4444-555555555555}", Encoding.Unicode.GetString(clear));
		}

		[Fact]
		public void TunnelNumberSetsBitTwoAndClearsEightAndSixtyFour()
		{
			for (int i = 0; i < 50; i++)
			{
				int number = NorveRia.NetworkCommunicationsNumber;
				Assert.Equal(2, number & 2);
				Assert.Equal(0, number & (8 | 64));
			}
		}
	}
}
