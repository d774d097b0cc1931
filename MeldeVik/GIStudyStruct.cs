using System;

namespace MeldeVik
{
	/// <summary>
	/// One study configuration as read from its registry key. A struct, so a copy taken out of a
	/// list must be written back after a change.
	/// </summary>
	public struct GIStudyStruct
	{
		public string m_strName;
		public string m_strConfigurationGUID;
		public string m_strApplicationPath;
		public string m_strAccess;
		public string m_strDataWebServiceURL;
		public string m_strWebServiceURL;
		public string m_strFileTransferPath;
		public string m_strLastUser;
		public string m_strDBName;
		public bool m_bPingingEnabled;
		public int m_iPingInterval;
		public int m_iCurrentPing;
		public DateTime m_dtLastOnlineLogin;
		public int m_iNumberOfOfflineLoginLeft;

		/// <summary>
		/// The study name, which the launcher's sorted list shows.
		/// </summary>
		public override string ToString()
		{
			return m_strName;
		}
	}
}
