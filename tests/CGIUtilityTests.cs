using System;
using System.IO;
using MeldeVik;
using Xunit;
using ObjectStatus = MeldeVik.GIObjectWebService.eGI_STATUS_VALUE;
using ObjectType = MeldeVik.GIObjectWebService.eGI_OBJECT_TYPE;
using LockType = MeldeVik.GIRecordLockingWebService.eGI_OBJECT_TYPE;
using SessionStatus = MeldeVik.GISessionWebService.eGI_STATUS_VALUE;

namespace BackEnd.Tests
{
	[Collection("server")]
	public class CGIUtilityTests
	{
		private readonly GIServer m_server;

		public CGIUtilityTests(GIServer server)
		{
			m_server = server;
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ObjectsNeedTheSessionAndTheLockKeyTheServerHandedOut(bool bLegacy)
		{
			string url = m_server.WebServiceURL, config = GIServer.ConfigID, key = Guid.NewGuid().ToString("B");
			string token, lockKey, reloadKey, xml;
			Assert.Equal(SessionStatus.GI_STATUS_SUCCESS, CGIUtility.Logon(bLegacy, config, url, out token));

			Assert.Equal(ObjectStatus.GI_STATUS_SUCCESS, CGIUtility.Create(bLegacy, url, config, ObjectType.GI_PATIENT, key, token, "<Patient Name=\"A\" />", out lockKey));
			Assert.Equal(ObjectStatus.GI_STATUS_OBJECT_ALLREADY_EXISTS, CGIUtility.Create(bLegacy, url, config, ObjectType.GI_PATIENT, key, token, "<Patient />", out xml));
			Assert.Equal(ObjectStatus.GI_STATUS_SUCCESS, CGIUtility.Load(bLegacy, url, config, ObjectType.GI_PATIENT, key, token, false, out xml, out reloadKey));
			Assert.Contains("Name=\"A\"", xml);

			Assert.Equal(ObjectStatus.GI_STATUS_FAILURE, CGIUtility.Save(bLegacy, url, config, ObjectType.GI_PATIENT, key, token, "<Patient Name=\"B\" />", lockKey));
			Assert.Equal(ObjectStatus.GI_STATUS_SUCCESS, CGIUtility.Save(bLegacy, url, config, ObjectType.GI_PATIENT, key, token, "<Patient Name=\"B\" />", reloadKey));
			Assert.Equal(MeldeVik.GIRecordLockingWebService.eGI_STATUS_VALUE.GI_STATUS_SUCCESS,
				CGIUtility.UnlockObject(bLegacy, url, config, LockType.GI_PATIENT, key, token, reloadKey));
			Assert.Equal(ObjectStatus.GI_STATUS_FAILURE, CGIUtility.Save(bLegacy, url, config, ObjectType.GI_PATIENT, key, token, "<Patient Name=\"C\" />", reloadKey));

			Assert.Equal(SessionStatus.GI_STATUS_SUCCESS, CGIUtility.LogOff(bLegacy, config, token, url));
			Assert.Equal(ObjectStatus.GI_STATUS_FAILURE, CGIUtility.Load(bLegacy, url, config, ObjectType.GI_PATIENT, key, token, true, out xml, out reloadKey));

			// What one path created, the other path reads.
			Assert.Equal(SessionStatus.GI_STATUS_SUCCESS, CGIUtility.Logon(!bLegacy, config, url, out token));
			Assert.Equal(ObjectStatus.GI_STATUS_SUCCESS, CGIUtility.Load(!bLegacy, url, config, ObjectType.GI_PATIENT, key, token, true, out xml, out reloadKey));
			Assert.Contains("Name=\"B\"", xml);
			Assert.Equal(ObjectStatus.GI_STATUS_INVALID_OBJECT, CGIUtility.Load(!bLegacy, url, config, ObjectType.GI_REPORT, key, token, true, out xml, out reloadKey));
		}

		[Fact]
		public void UnknownConfigurationGetsNoSession()
		{
			string token;
			Assert.Equal(SessionStatus.GI_STATUS_FAILURE, CGIUtility.Logon(true, "{00000000-1111-2222-3333-444444444444}", m_server.WebServiceURL, out token));
			Assert.Equal(SessionStatus.GI_STATUS_FAILURE, CGIUtility.Logon(false, "{00000000-1111-2222-3333-444444444444}", m_server.WebServiceURL, out token));
		}

		[Fact]
		public void TunnelRefusesAWrongKeyProofOrNumber()
		{
			MeldeVik.GISessionWebService.GISessionWebService ws = new MeldeVik.GISessionWebService.GISessionWebService();
			ws.Url = m_server.WebServiceURL + "/GISessionWebService.asmx";
			string proof = GINetworkCommunications.Method1("{C6B98675-D586-474D-8694-94E01A13C227}", "{86AB0587-1A8B-4DC6-9227-04A91873CC04}",
				"{EF0D3B14-B82A-41FE-9672-12C2E033C757}", "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
			CXMLMethodParameters call = new CXMLMethodParameters("Logon", "{C6B98675-D586-474D-8694-94E01A13C227}", "{FA7B8EEF-2286-4635-B50F-BCA0C3A78C39}", "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
			call.Add("strApplicationData", CGIUtility.ApplicationData(GIServer.ConfigID));
			string key = "{17D84F50-C542-4EBD-A587-1E5A742585FA}", returns;

			Assert.Equal(SessionStatus.GI_STATUS_SUCCESS, ws.Method1(key, proof, 2, call.XMLParameterData, out returns));
			Assert.NotNull(returns);
			Assert.Equal(SessionStatus.GI_STATUS_FAILURE, ws.Method1("{17D84F50-C542-4EBD-A587-1E5A742585FB}", proof, 2, call.XMLParameterData, out returns));
			Assert.Null(returns);
			Assert.Equal(SessionStatus.GI_STATUS_FAILURE, ws.Method1(key, GINetworkCommunications.Method1("{C6B98675-D586-474D-8694-94E01A13C227}",
				"{86AB0587-1A8B-4DC6-9227-04A91873CC04}", "{EF0D3B14-B82A-41FE-9672-12C2E033C757}", "{EF0D3B14-B82A-41FE-9672-12C2E033C757}"), 2, call.XMLParameterData, out returns));
			Assert.Equal(SessionStatus.GI_STATUS_FAILURE, ws.Method1(key, proof, 0, call.XMLParameterData, out returns));
			Assert.Equal(SessionStatus.GI_STATUS_FAILURE, ws.Method1(key, proof, 2 | 8, call.XMLParameterData, out returns));
			Assert.Equal(SessionStatus.GI_STATUS_FAILURE, ws.Method1(key, proof, 2 | 64, call.XMLParameterData, out returns));
			Assert.Null(returns);
		}
	}
}
