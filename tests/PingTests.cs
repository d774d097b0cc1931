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
		private const string ComputerKey = "{C0000000-0000-0000-0000-000000000001}";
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
			Computer("TransferStatus=\"0\" GetFTSLog=\"0\" GetFileTransferXML=\"0\"");
			if (Directory.Exists(m_strFolder))
				Directory.Delete(m_strFolder, true);
		}

		private string ServerFile(string strRelative)
		{
			return Path.Combine(m_server.ConfigFolder, strRelative);
		}

		private void Computer(string strAttributes)
		{
			Directory.CreateDirectory(ServerFile("Objects/GI_COMPUTER"));
			File.WriteAllText(ServerFile("Objects/GI_COMPUTER/" + ComputerKey + ".xml"), "<Computer Name=\"" + Environment.MachineName +
				"\" ObjectKey=\"" + ComputerKey + "\" " + strAttributes + " />");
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
			Computer("TransferStatus=\"1\" GetFTSLog=\"1\" GetFileTransferXML=\"1\"");

			Ping();

			string strPrefix = "Log/" + Environment.MachineName + "_" + ComputerKey + "_";
			Assert.Equal("<Scheduler><High /></Scheduler>", File.ReadAllText(ServerFile(strPrefix + "FileTransfer.xml")));
			Assert.True(log.Skip(1024 * 1024).SequenceEqual(File.ReadAllBytes(ServerFile(strPrefix + "FTSLog.txt"))));
			string strComputer = File.ReadAllText(ServerFile("Objects/GI_COMPUTER/" + ComputerKey + ".xml"));
			Assert.Contains("TransferStatus=\"0\" GetFTSLog=\"0\" GetFileTransferXML=\"0\"", strComputer);
		}

		[Fact]
		public void ArchivedStopsThePingAndDeepCleanRemovesTheStudy()
		{
			Computer("TransferStatus=\"0\" Archived=\"1\"");
			Ping();
			RegistryKey study = Registry.LocalMachine.OpenSubKey(ServiceRun.ConfigurationsKey + GIServer.ConfigID, true);
			Assert.Equal("0", study.GetValue("Ping"));
			Assert.True(Directory.Exists(m_strStudy));

			study.SetValue("Ping", "1");
			Computer("TransferStatus=\"0\" DeepCleanClient=\"1\"");
			Ping();
			Assert.False(Directory.Exists(m_strStudy));
			Assert.Null(Registry.LocalMachine.OpenSubKey(ServiceRun.ConfigurationsKey + GIServer.ConfigID));
		}
	}
}
