using System;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
namespace MeldeVik
{
	/// <summary>
	/// Used by the File Transfer Service to control access to the configurations transfer list.
	/// </summary>
	public class CGIMutex
	{
		/// <summary>
		/// When true, a registry value is used as the lock instead of the named system mutex.
		/// </summary>
		private bool m_bUseRegistryMutex = false;

		/// <summary>
		/// Registry section holding the registry lock values.
		/// </summary>
		private string m_strRegistryLocation = "Software\\SelviRia\\PellaRa\\";
		/// <summary>
		/// Name of global mutex.
		/// </summary>
		private string m_strMutexName = "Global\\NorveRia";
		/// <summary>
		/// System mutex protecting access to the transfer list.
		/// </summary>
		private Mutex m_FileTransferMutex;

		/// <summary>
		/// constructor of the CGIMutex class.  This class create the m_FileTransferMutex system object.
		/// </summary>
		public CGIMutex()
		{
			// The registry lock is never used because the flag is fixed at false; only the named
			// mutex path runs.
			if(!m_bUseRegistryMutex)
			{
				try
				{
					m_FileTransferMutex = Mutex.OpenExisting(m_strMutexName);
				}
				catch(WaitHandleCannotBeOpenedException)
				{
					bool bWasCreated = false;
					MutexSecurity mutexSecurity = new MutexSecurity();
					// "WD" is the Everyone group, so processes under other accounts, such as a
					// service and a user application, can open and wait on the mutex.
					MutexAccessRule mutexAccessRule = new MutexAccessRule(new SecurityIdentifier("WD"),
						MutexRights.Modify | MutexRights.Synchronize | MutexRights.ReadPermissions,
						AccessControlType.Allow);

					mutexSecurity.AddAccessRule(mutexAccessRule);
					// If another process creates the mutex between the open and this call, the
					// existing one is returned and this security is not applied.
					m_FileTransferMutex = new Mutex(false, m_strMutexName, out bWasCreated, mutexSecurity);
				}
			}
		}
		/// <summary>
		/// Same as the default constructor but with a caller-chosen mutex name.
		/// </summary>
		public CGIMutex(string strMutextName)
		{
			m_strMutexName = strMutextName;
			if(!m_bUseRegistryMutex)
			{
				try
				{
					m_FileTransferMutex = Mutex.OpenExisting(m_strMutexName);
				}
				catch(WaitHandleCannotBeOpenedException)
				{
					bool bWasCreated = false;

					MutexSecurity mutexSecurity = new MutexSecurity();
					MutexAccessRule mutexAccessRule = new MutexAccessRule(new SecurityIdentifier("WD"),
						MutexRights.Modify | MutexRights.Synchronize | MutexRights.ReadPermissions,
						AccessControlType.Allow);

					mutexSecurity.AddAccessRule(mutexAccessRule);
					m_FileTransferMutex = new Mutex(false, m_strMutexName, out bWasCreated, mutexSecurity);
				}
			}
		}
		
		/// <summary>
		/// Lock the m_FileTransferMutex.
		/// </summary>
		/// <returns> Boolean (true) if the object was locked.</returns>
		public bool WaitOne()  
		{
			if(m_bUseRegistryMutex)//if registry mutex
			{
				// The read, check and set are not atomic, so two processes can both see "0" and
				// both take the lock.
				RegistryKey rkMutex = Registry.LocalMachine.OpenSubKey(m_strRegistryLocation, true);
				bool bMutex = false;
				while(!bMutex)
				{
					// A missing value defaults to "0", which is treated as unlocked.
					string strMutexLock = (string)rkMutex.GetValue("GIMutex", "0");
					if(strMutexLock == "1")
					{
						DateTime dtLockTime = Convert.ToDateTime(rkMutex.GetValue("GIMutexLockDate", System.DateTime.Now));
						TimeSpan timeSpan = System.DateTime.Now.Subtract(dtLockTime);
						// A lock older than 10 seconds is taken to be abandoned and is taken over.
						if(timeSpan.TotalSeconds>10)
						{
							rkMutex.SetValue("GIMutex", "1");
							rkMutex.SetValue("GIMutexLockDate", System.DateTime.Now);
							rkMutex.Close();
							bMutex = true;
						}
						else
						{
							System.Threading.Thread.Sleep(100);
						}
					}
					else
					{
						rkMutex.SetValue("GIMutex", "1");
						rkMutex.SetValue("GIMutexLockDate", System.DateTime.Now);
						rkMutex.Close();
						bMutex = true;
					}
				}
			
				return bMutex;
			}
			else
				return m_FileTransferMutex.WaitOne();
		}

		/// <summary>
		/// Unlock the m_FileTransferMutex.
		/// </summary>
		public void ReleaseMutex()  
		{
			if(m_bUseRegistryMutex)
			{
				RegistryKey rkMutex = Registry.LocalMachine.OpenSubKey(m_strRegistryLocation, true);
				rkMutex.SetValue("GIMutex", "0");
				rkMutex.Close();
			}
			else
				m_FileTransferMutex.ReleaseMutex();
		}
	}
}
