// Part of the stand-in server (stubs/GIWebServices): what its services share. The data folder
// holds Configurations.xml and, per configuration, a folder with the objects, files and records.
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace GIWebServices
{
	public class Store
	{
		private readonly Dictionary<string, string> m_sessions = new Dictionary<string, string>();
		private readonly Dictionary<string, string> m_locks = new Dictionary<string, string>();

		public Store(string strDataFolder)
		{
			DataFolder = Path.GetFullPath(strDataFolder);
		}

		public string DataFolder { get; }

		public XmlDocument Configurations()
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(DataFolder, "Configurations.xml"));
			return doc;
		}

		/// <summary>
		/// The configuration that strApplicationData names, as Configurations.xml spells it (a
		/// registry may hand out its id in lower case), or null when it cannot be read or names no
		/// configuration there.
		/// </summary>
		public string ConfigID(string strApplicationData)
		{
			string strText;
			try
			{
				PasswordDeriveBytes pdb = new PasswordDeriveBytes("PASSWORD_PLACEHOLDER", new byte[13]);
				using Aes aes = Aes.Create();
				aes.Key = pdb.GetBytes(32);
				aes.IV = pdb.GetBytes(16);
				byte[] cipher = Convert.FromBase64String(strApplicationData ?? "");
				strText = Encoding.Unicode.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
			}
			catch (Exception e) when (e is FormatException || e is CryptographicException)
			{
				return null;
			}
			string strConfigID = strText.Substring(strText.IndexOf(';') + 1);
			foreach (XmlElement study in Configurations().DocumentElement.ChildNodes.OfType<XmlElement>())
			{
				if (string.Equals(study.GetAttribute("strConfigurationID"), strConfigID, StringComparison.OrdinalIgnoreCase))
					return study.GetAttribute("strConfigurationID");
			}
			return null;
		}

		public string ConfigFolder(string strConfigID)
		{
			return Directory.CreateDirectory(Path.Combine(DataFolder, strConfigID)).FullName;
		}

		public string Logon(string strConfigID)
		{
			string strToken = Guid.NewGuid().ToString("B");
			lock (m_sessions)
				m_sessions[strToken] = strConfigID;
			return strToken;
		}

		public bool InSession(string strConfigID, string strToken)
		{
			lock (m_sessions)
				return strConfigID != null && strToken != null && m_sessions.TryGetValue(strToken, out string strOwner) && strOwner == strConfigID;
		}

		public bool LogOff(string strConfigID, string strToken)
		{
			lock (m_sessions)
				return InSession(strConfigID, strToken) && m_sessions.Remove(strToken);
		}

		/// <summary>
		/// Takes the object's lock and hands out its new key; a key handed out before stops
		/// counting.
		/// </summary>
		public string Lock(string strConfigID, eGI_OBJECT_TYPE eObjectType, string strObjectKey)
		{
			string strLockKey = Guid.NewGuid().ToString("B");
			lock (m_locks)
				m_locks[LockName(strConfigID, eObjectType, strObjectKey)] = strLockKey;
			return strLockKey;
		}

		public bool HoldsLock(string strConfigID, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strLockKey)
		{
			lock (m_locks)
				return m_locks.TryGetValue(LockName(strConfigID, eObjectType, strObjectKey), out string strHeld) && strHeld == strLockKey;
		}

		public bool Unlock(string strConfigID, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strLockKey)
		{
			lock (m_locks)
				return HoldsLock(strConfigID, eObjectType, strObjectKey, strLockKey) && m_locks.Remove(LockName(strConfigID, eObjectType, strObjectKey));
		}

		private static string LockName(string strConfigID, eGI_OBJECT_TYPE eObjectType, string strObjectKey)
		{
			return strConfigID + "/" + eObjectType + "/" + strObjectKey;
		}

		public string ObjectPath(string strConfigID, eGI_OBJECT_TYPE eObjectType, string strObjectKey)
		{
			string strFolder = Directory.CreateDirectory(Path.Combine(ConfigFolder(strConfigID), "Objects", eObjectType.ToString())).FullName;
			return Path.Combine(strFolder, strObjectKey + ".xml");
		}

		/// <summary>
		/// Appends one record, an element per line, to strFileName in strFolder.
		/// </summary>
		public void Append(string strFolder, string strFileName, XElement record)
		{
			lock (m_locks)
				File.AppendAllText(Path.Combine(Directory.CreateDirectory(strFolder).FullName, strFileName), record.ToString(SaveOptions.DisableFormatting) + Environment.NewLine);
		}
	}
}
