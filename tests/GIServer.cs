using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace BackEnd.Tests
{
	/// <summary>
	/// The stand-in server (stubs/GIWebServices) on a free loopback port, with one study whose
	/// data service is on the same port. Every test class of the "server" collection shares it.
	/// </summary>
	public sealed class GIServer : IDisposable
	{
		public const string ConfigID = "{5A8C2F31-7D4E-4B6A-9C1D-2E3F4A5B6C7D}";
		public const string StudyName = "Test Study";
		public const string ComputerKey = "{C0000000-0000-0000-0000-000000000001}";

		private readonly Process m_process;

		public GIServer()
		{
			DataFolder = TempFolder();
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			File.WriteAllText(Path.Combine(DataFolder, "Configurations.xml"),
				"<Configurations><Configuration strStudyName=\"" + StudyName + "\" strConfigurationID=\"" + ConfigID +
				"\" strDataWebServiceURL=\"" + DataWebServiceURL + "\" /></Configurations>");

			// This assembly runs from tests/bin/<configuration>/net48; the server is built beside it.
			string strOutput = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
			string strServer = Path.Combine(strOutput, "..", "..", "..", "..", "stubs", "GIWebServices", "bin",
				Path.GetFileName(Path.GetDirectoryName(strOutput)), "net10.0", "GIWebServices.dll");
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.GetFullPath(strServer) + "\" --urls http://127.0.0.1:" + Port + " --data \"" + DataFolder + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			m_process = Process.Start(start);
			m_process.OutputDataReceived += delegate { };
			m_process.BeginOutputReadLine();
			for (int i = 0; i < 300 && !m_process.HasExited; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", Port).Close();
					return;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
			Dispose();
			throw new InvalidOperationException("The stand-in server did not start");
		}

		public int Port { get; private set; }
		public string DataFolder { get; private set; }
		public string WebServiceURL { get { return "http://127.0.0.1:" + Port + "/GIWebServiceInstaller"; } }
		public string DataWebServiceURL { get { return "http://127.0.0.1:" + Port + "/GIData"; } }
		public string ConfigFolder { get { return Path.Combine(DataFolder, ConfigID); } }

		public string ServerFile(string strRelative)
		{
			return Path.Combine(ConfigFolder, strRelative);
		}

		/// <summary>
		/// This computer's GI_COMPUTER object on the server, with the given attributes besides its
		/// name and key.
		/// </summary>
		public void Computer(string strAttributes)
		{
			Directory.CreateDirectory(ServerFile("Objects/GI_COMPUTER"));
			File.WriteAllText(ServerFile("Objects/GI_COMPUTER/" + ComputerKey + ".xml"), "<Computer Name=\"" + Environment.MachineName +
				"\" ObjectKey=\"" + ComputerKey + "\" " + strAttributes + " />");
		}

		public static string TempFolder()
		{
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "backend-tests", Guid.NewGuid().ToString("N"))).FullName;
		}

		public void Dispose()
		{
			if (!m_process.HasExited)
			{
				m_process.Kill();
				m_process.WaitForExit();
			}
			Directory.Delete(DataFolder, true);
			ServiceRun.DeleteRegistry();
		}
	}

	[CollectionDefinition("server")]
	public class ServerCollection : ICollectionFixture<GIServer>
	{
	}
}
