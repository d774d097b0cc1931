using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using MeldeVik;
using Microsoft.Win32;
using Xunit;

namespace BackEnd.Tests
{
	/// <summary>
	/// NorveRia.exe under mono-service, as a clinic computer runs it, with the installer's registry
	/// key in a folder of this test run and the test study configured against the stand-in server.
	/// </summary>
	public sealed class ServiceRun : IDisposable
	{
		public const string SchedulerKey = "{EF0D3B14-B82A-41FE-9672-12C2E033C757}";
		public const string SchedulerIdentifier = "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}";
		public const string ConfigurationsKey = @"Software\SelviRia\PellaRa\1.0\Configurations\";

		private static readonly string m_strRegistryFolder = GIServer.TempFolder();
		private readonly Process m_process;

		static ServiceRun()
		{
			// Read by Mono when the registry is first used, by this process and by the service.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", m_strRegistryFolder);
			Environment.SetEnvironmentVariable("MONO_IOMAP", "all");
		}

		public static void DeleteRegistry()
		{
			Directory.Delete(m_strRegistryFolder, true);
		}

		/// <summary>
		/// Makes the installer's key with FileTransferPath, and the study's configuration key.
		/// </summary>
		public static void Configure(GIServer server, string strTransferFolder, string strStudyFolder)
		{
			RegistryKey root = Registry.LocalMachine.CreateSubKey(@"Software\SelviRia\PellaRa");
			root.SetValue("FileTransferPath", strTransferFolder + Path.DirectorySeparatorChar);
			root.Close();
			RegistryKey study = Registry.LocalMachine.CreateSubKey(ConfigurationsKey + GIServer.ConfigID);
			study.SetValue("Name", GIServer.StudyName);
			study.SetValue("Path", strStudyFolder);
			study.SetValue("Access", "4");
			study.SetValue("WebServiceURL", server.WebServiceURL);
			study.SetValue("DataWebServiceURL", server.DataWebServiceURL);
			study.Close();
		}

		public ServiceRun()
		{
			string strService = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NorveRia.exe");
			ProcessStartInfo start = new ProcessStartInfo("mono-service", "--no-daemon -l:\"" + Path.Combine(m_strRegistryFolder, Guid.NewGuid().ToString("N")) + "\" \"" + strService + "\"");
			start.UseShellExecute = false;
			m_process = Process.Start(start);
		}

		/// <summary>
		/// Ends the service the way its host does, which runs OnStop.
		/// </summary>
		public void Stop()
		{
			if (m_process.HasExited)
				return;
			Process.Start("kill", m_process.Id.ToString()).WaitForExit();
			if (!m_process.WaitForExit(20000))
				m_process.Kill();
			m_process.WaitForExit();
		}

		public void Dispose()
		{
			Stop();
		}

		/// <summary>
		/// A queue entry with a version attribute: its content encrypted as the client writes it.
		/// </summary>
		public static string Versioned(string strElement, string strAttributes, string strContent)
		{
			return "<" + strElement + " version=\"1\" " + strAttributes + ">" +
				GINetworkCommunications.Method1(strContent, GIServer.ConfigID, SchedulerKey, SchedulerIdentifier) + "</" + strElement + ">";
		}

		/// <summary>
		/// Writes FileTransfer.xml with the entries of each queue.
		/// </summary>
		public static void Queue(string strTransferFolder, string strHigh, string strForeground, string strBackground)
		{
			File.WriteAllText(Path.Combine(strTransferFolder, "FileTransfer.xml"), "<Scheduler><High>" + strHigh + "</High><Foreground>" +
				strForeground + "</Foreground><Background>" + strBackground + "</Background></Scheduler>");
		}

		public static void WaitFor(Func<bool> condition, string strWhat)
		{
			for (int i = 0; i < 1200; i++)
			{
				if (condition())
					return;
				Thread.Sleep(100);
			}
			Assert.True(condition(), "Timed out waiting for " + strWhat);
		}
	}
}
