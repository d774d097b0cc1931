using System;
using System.IO;
using System.Linq;
using MeldeVik;
using Microsoft.Win32;
using Xunit;

namespace BackEnd.Tests
{
	/// <summary>
	/// The computer ping, as the service's ping timer runs it: the configurations are loaded, then
	/// each one with Access "4" and Ping "1" pings the stand-in server and acts on its answer.
	/// </summary>
	[Collection("server")]
	public class PingTests : IDisposable
	{
		private readonly GIServer m_server;
		private readonly string m_strFolder = GIServer.TempFolder();
		private readonly string m_strTransfer, m_strStudy;

		public PingTests(GIServer server)
		{
			m_server = server;
			m_strTransfer = Directory.CreateDirectory(Path.Combine(m_strFolder, "fts")).FullName;
			m_strStudy = Directory.CreateDirectory(Path.Combine(m_strFolder, "study", "Data", "Log")).Parent.Parent.FullName;
			ServiceRun.Configure(server, m_strTransfer, m_strStudy);
			Registry.LocalMachine.OpenSubKey(ServiceRun.ConfigurationsKey + GIServer.ConfigID, true).SetValue("Ping", "1");
		}

		public void Dispose()
		{
			m_server.Computer("TransferStatus=\"0\" GetFTSLog=\"0\" GetFileTransferXML=\"0\"");
			if (Directory.Exists(m_strFolder))
				Directory.Delete(m_strFolder, true);
		}

		private static void Ping()
		{
			CGIPinging pinging = new CGIPinging();
			pinging.LoadConfigurationList();
			pinging.Ping();
		}

		[Fact]
		public void TransferRequestUploadsTheQueueAndTheLastFiveMegabytesOfTheLog()
		{
			File.WriteAllText(Path.Combine(m_strTransfer, "FileTransfer.xml"), "<Scheduler><High /></Scheduler>");
			byte[] log = new byte[6 * 1024 * 1024];
			new Random(7).NextBytes(log);
			File.WriteAllBytes(Path.Combine(m_strTransfer, "FTSLog.txt"), log);
			m_server.Computer("TransferStatus=\"1\" GetFTSLog=\"1\" GetFileTransferXML=\"1\"");

			Ping();

			string strPrefix = "Log/" + Environment.MachineName + "_" + GIServer.ComputerKey + "_";
			Assert.Equal("<Scheduler><High /></Scheduler>", File.ReadAllText(m_server.ServerFile(strPrefix + "FileTransfer.xml")));
			Assert.True(log.Skip(1024 * 1024).SequenceEqual(File.ReadAllBytes(m_server.ServerFile(strPrefix + "FTSLog.txt"))));
			string strComputer = File.ReadAllText(m_server.ServerFile("Objects/GI_COMPUTER/" + GIServer.ComputerKey + ".xml"));
			Assert.Contains("TransferStatus=\"0\" GetFTSLog=\"0\" GetFileTransferXML=\"0\"", strComputer);
		}

		[Fact]
		public void ArchivedStopsThePingAndDeepCleanRemovesTheStudy()
		{
			m_server.Computer("TransferStatus=\"0\" Archived=\"1\"");
			Ping();
			RegistryKey study = Registry.LocalMachine.OpenSubKey(ServiceRun.ConfigurationsKey + GIServer.ConfigID, true);
			Assert.Equal("0", study.GetValue("Ping"));
			Assert.True(Directory.Exists(m_strStudy));

			study.SetValue("Ping", "1");
			m_server.Computer("TransferStatus=\"0\" DeepCleanClient=\"1\"");
			Ping();
			Assert.False(Directory.Exists(m_strStudy));
			Assert.Null(Registry.LocalMachine.OpenSubKey(ServiceRun.ConfigurationsKey + GIServer.ConfigID));
		}
	}
}
