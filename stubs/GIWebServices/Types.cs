// Part of the stand-in server (stubs/GIWebServices): the values its services exchange, by the
// names that the clients' web references use.
namespace GIWebServices
{
	public enum eGI_STATUS_VALUE
	{
		GI_STATUS_SUCCESS,
		GI_STATUS_FAILURE,
		GI_STATUS_INVALID_OBJECT,
		GI_STATUS_OBJECT_ALLREADY_EXISTS
	}

	public enum eGI_OBJECT_TYPE
	{
		GI_COMPUTER,
		GI_PATIENT,
		GI_REPORT,
		GI_NOTIFICATION_REQUEST,
		GI_JOB
	}

	public enum eFolder
	{
		eData,
		eLog,
		eAudit,
		eApp,
		ePlugins
	}

	public enum eSecondaryFolder
	{
		eSubjectData
	}

	public class ConfigurationObject
	{
		public string strStudyName;
		public string strConfigurationID;
		public string strDataWebServiceURL;
	}
}
