using System;
using System.IO;
using System.Linq;
using System.Xml;
using MeldeVik;
using Xunit;

namespace BackEnd.Tests
{
	/// <summary>
	/// The service's jobs, each from a start of NorveRia.exe under mono-service against the
	/// stand-in server, with entries queued the way the client application writes them.
	/// </summary>
	[Collection("server")]
	public class ServiceJobTests : IDisposable
	{
		private readonly GIServer m_server;
		private readonly string m_strFolder = GIServer.TempFolder();
		private readonly string m_strTransfer, m_strStudy, m_strLocal;
		private readonly string m_strRun = Guid.NewGuid().ToString("N").Substring(0, 8);

		public ServiceJobTests(GIServer server)
		{
			m_server = server;
			m_strTransfer = Directory.CreateDirectory(Path.Combine(m_strFolder, "fts")).FullName;
			m_strStudy = Directory.CreateDirectory(Path.Combine(m_strFolder, "study")).FullName;
			m_strLocal = Directory.CreateDirectory(Path.Combine(m_strStudy, "Data", "local")).FullName;
			Directory.CreateDirectory(Path.Combine(m_strStudy, "Data", "FTSTransfers"));
			ServiceRun.Configure(server, m_strTransfer, m_strStudy);
		}

		public void Dispose()
		{
			Directory.Delete(m_strFolder, true);
		}

		private string Id(string strName)
		{
			return "{" + strName + "-" + m_strRun + "}";
		}

		private string ServerText(string strRelative)
		{
			return File.Exists(m_server.ServerFile(strRelative)) ? File.ReadAllText(m_server.ServerFile(strRelative)) : "";
		}

		private byte[] LocalFile(string strName, int iLength)
		{
			byte[] content = new byte[iLength];
			new Random(iLength).NextBytes(content);
			File.WriteAllBytes(Path.Combine(m_strLocal, strName), content);
			return content;
		}

		private void ServerObject(string strType, string strKey, string strXml)
		{
			Directory.CreateDirectory(m_server.ServerFile("Objects/" + strType));
			File.WriteAllText(m_server.ServerFile("Objects/" + strType + "/" + strKey + ".xml"), strXml);
		}

		private bool QueueEmpty(string strQueue)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(Path.Combine(m_strTransfer, strQueue));
			}
			catch (XmlException)
			{
				// Read while the service was saving it.
				return false;
			}
			return doc.SelectNodes("Scheduler/*/*").Count == 0;
		}

		private string Entry(bool bVersioned, string strElement, string strAttributes, string strChildren)
		{
			string strPlain = "<" + strElement + " configid=\"" + GIServer.ConfigID + "\" " + strAttributes + ">" + strChildren + "</" + strElement + ">";
			return bVersioned ? ServiceRun.Versioned(strElement, "configid=\"" + GIServer.ConfigID + "\" " + strAttributes, strPlain) : strPlain;
		}

		[Fact]
		public void StartAndStopAreLogged()
		{
			string strLog = Path.Combine(m_strTransfer, "FTSLog.txt");
			using (ServiceRun service = new ServiceRun())
			{
				ServiceRun.WaitFor(() => File.Exists(strLog) && File.ReadAllText(strLog).Contains("FTS started"), "the start");
				service.Stop();
			}
			Assert.Contains("FTS STOPPED", File.ReadAllText(strLog));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void EveryEntryKindReachesTheServer(bool bVersioned)
		{
			string strReport = Id("R"), strMissing = Id("M"), strUpdated = Id("U"), strSub = Id("S"), strDate = "datetime=\"2026-01-01 10:00:";
			byte[] recording = LocalFile(m_strRun + ".ecg", 1500000);
			byte[] document = LocalFile(m_strRun + ".pdf", 5000);
			File.WriteAllText(Path.Combine(m_strLocal, "patient.xml"), "<Patient Name=\"" + m_strRun + "\" />");
			File.WriteAllText(Path.Combine(m_strLocal, "report.xml"), "<Report ReportType=\"1\"><Data /></Report>");
			ServerObject("GI_REPORT", strMissing, "<Report ReportType=\"1\" />");
			ServerObject("GI_REPORT", strUpdated, "<Report ReportType=\"1\"><Old /></Report>");
			Directory.CreateDirectory(m_server.ServerFile("Data"));
			File.WriteAllText(m_server.ServerFile("Data/" + m_strRun + ".sig"), "report download");
			File.WriteAllText(m_server.ServerFile("Data/" + m_strRun + ".txt"), "file download");
			string strFile = " localfilename=\"" + m_strLocal + "\" patientinfo=\"Doe\" startsize=\"0\" totalsize=\"10\" filesize=\"10\" ";

			ServiceRun.Queue(m_strTransfer, "", string.Join("",
				Entry(bVersioned, "patient", "action=\"upload\" fileid=\"" + Id("P") + "\" filename=\"" + Path.Combine(m_strLocal, "patient.xml") + "\" patientinfo=\"Doe\" " + strDate + "01\"", ""),
				Entry(bVersioned, "addreport", "action=\"upload\" fileid=\"" + strReport + "\" filename=\"" + Path.Combine(m_strLocal, "report.xml") + "\" patientinfo=\"Doe\" " + strDate + "02\"", ""),
				Entry(bVersioned, "report", "reportid=\"" + strReport + "\" markas=\"snippet\" action=\"upload\" " + strDate + "03\"",
					"<ecg remotefilename=\"" + m_strRun + ".ecg\"" + strFile + "/>"),
				Entry(bVersioned, "report", "reportid=\"" + strMissing + "\" markas=\"full\" action=\"upload\" " + strDate + "04\"",
					"<ecg remotefilename=\"" + m_strRun + "-gone.ecg\"" + strFile + "/>"),
				Entry(bVersioned, "report", "reportid=\"" + Id("D") + "\" markas=\"none\" action=\"download\" " + strDate + "05\"",
					"<sig remotefilename=\"" + m_strRun + ".sig\"" + strFile + "/>"),
				Entry(bVersioned, "file", "action=\"upload\" fileid=\"" + Id("F1") + "\" folderkey=\"" + strSub + "\" " + strDate + "06\"",
					"<doc remotefilename=\"" + m_strRun + ".pdf\"" + strFile + "/>"),
				Entry(bVersioned, "file", "action=\"upload\" fileid=\"" + Id("F2") + "\" " + strDate + "07\"",
					"<doc remotefilename=\"" + m_strRun + ".pdf\"" + strFile + "copy=\"true\" />"),
				Entry(bVersioned, "file", "action=\"download\" fileid=\"" + Id("F3") + "\" " + strDate + "08\"",
					"<doc remotefilename=\"" + m_strRun + ".txt\"" + strFile + "/>"),
				Entry(bVersioned, "notify", "action=\"upload\" fileid=\"" + Id("N") + "\" " + strDate + "09\"", "<NotificationRequest />"),
				Entry(bVersioned, "job", "action=\"upload\" fileid=\"" + Id("J") + "\" " + strDate + "10\"", "<Jobs />"),
				Entry(bVersioned, "logaudit", "action=\"upload\" fileid=\"" + Id("A") + "\" user=\"doc\" folder=\"audit\" eventtype=\"VIEW-" + m_strRun + "\" " + strDate + "11\"", "<info><Item /></info>"),
				Entry(bVersioned, "logupload", "action=\"upload\" fileid=\"" + Id("L") + "\" recorderSN=\"SN-" + m_strRun + "\" recorderFirmware=\"2\" user=\"doc\" chanCount=\"3\" sps=\"256\" durationMinute=\"60\" initType=\"1\" " + strDate + "12\"", ""),
				Entry(bVersioned, "loglogin", "action=\"upload\" fileid=\"" + Id("G") + "\" username=\"user-" + m_strRun + "\" " + strDate + "13\"", ""),
				ServiceRun.Versioned("reportupdate", "configid=\"" + GIServer.ConfigID + "\" reportid=\"" + strUpdated + "\" " + strDate + "14\"",
					"<reportupdate configid=\"" + GIServer.ConfigID + "\" reportid=\"" + strUpdated + "\" action=\"upload\"><Report><New /></Report></reportupdate>")), "");

			using (new ServiceRun())
				ServiceRun.WaitFor(() => QueueEmpty("FileTransfer.xml"), "the queue to empty");

			Assert.Contains(m_strRun, ServerText("Objects/GI_PATIENT/" + Id("P") + ".xml"));
			Assert.Contains("ReportType=\"4\"", ServerText("Objects/GI_REPORT/" + strReport + ".xml"));
			Assert.Contains("ReportType=\"1\"", ServerText("Objects/GI_REPORT/" + strMissing + ".xml"));
			Assert.Contains("<New />", ServerText("Objects/GI_REPORT/" + strUpdated + ".xml"));
			Assert.DoesNotContain("<Old />", ServerText("Objects/GI_REPORT/" + strUpdated + ".xml"));
			Assert.True(File.Exists(m_server.ServerFile("Objects/GI_NOTIFICATION_REQUEST/" + Id("N") + ".xml")));
			Assert.True(File.Exists(m_server.ServerFile("Objects/GI_JOB/" + Id("J") + ".xml")));
			Assert.Equal(recording, File.ReadAllBytes(m_server.ServerFile("Data/" + m_strRun + ".ecg")));
			Assert.Equal(document, File.ReadAllBytes(m_server.ServerFile("Data/" + strSub + "/" + m_strRun + ".pdf")));
			Assert.Equal(document, File.ReadAllBytes(m_server.ServerFile("SubjectData/" + m_strRun + ".pdf")));
			Assert.Equal("report download", File.ReadAllText(Path.Combine(m_strLocal, m_strRun + ".sig")));
			Assert.Equal("file download", File.ReadAllText(Path.Combine(m_strLocal, m_strRun + ".txt")));

			string strAudit = ServerText("Audit/LogAuditEvent.log");
			Assert.Contains("strEventType=\"VIEW-" + m_strRun + "\"", strAudit);
			Assert.Contains("ecg - " + FileTransferBase.CalcFileHash(Path.Combine(m_strLocal, m_strRun + ".ecg")) + " - checksum success", strAudit);
			Assert.Contains(strReport + "\" strEventType=\"REP\" strUser=\"FTS\">&lt;Item userid=\"FTS\" dt=", strAudit);
			Assert.Contains("eventinfo=\"Upload Complete\"", strAudit);
			Assert.Contains("eventinfo=\"ecg - local file not found\"", strAudit);
			Assert.Contains("eventinfo=\"Error in upload\"", strAudit);
			Assert.Contains("SN-" + m_strRun, ServerText("LogUpload.log"));
			Assert.Contains("user-" + m_strRun, ServerText("LogLogin.log"));
		}

		[Fact]
		public void HigherQueuesRunFirst()
		{
			string strDate = "datetime=\"2026-01-01 10:00:00\"";
			ServiceRun.Queue(m_strTransfer,
				Entry(false, "logaudit", "action=\"upload\" fileid=\"" + Id("H") + "\" user=\"u\" folder=\"a\" eventtype=\"E\" " + strDate, "<info />"),
				Entry(false, "logaudit", "action=\"upload\" fileid=\"" + Id("F") + "\" user=\"u\" folder=\"a\" eventtype=\"E\" " + strDate, "<info />"),
				Entry(false, "logaudit", "action=\"upload\" fileid=\"" + Id("B") + "\" user=\"u\" folder=\"a\" eventtype=\"E\" " + strDate, "<info />"));

			using (new ServiceRun())
				ServiceRun.WaitFor(() => QueueEmpty("FileTransfer.xml"), "the queue to empty");

			string strAudit = ServerText("Audit/LogAuditEvent.log");
			Assert.True(strAudit.IndexOf(Id("H")) < strAudit.IndexOf(Id("F")));
			Assert.True(strAudit.IndexOf(Id("F")) < strAudit.IndexOf(Id("B")));
		}

		[Fact]
		public void FailingHighEntryStaysQueuedWhileLowerQueuesRun()
		{
			ServiceRun.Queue(m_strTransfer, Entry(false, "report", "reportid=\"" + Id("R") + "\" markas=\"none\" action=\"download\" datetime=\"2026-01-01 10:00:00\"",
					"<sig remotefilename=\"" + m_strRun + "-absent.sig\" localfilename=\"" + m_strLocal + "\" patientinfo=\"Doe\" startsize=\"0\" totalsize=\"1\" filesize=\"1\" />"),
				Entry(false, "logaudit", "action=\"upload\" fileid=\"" + Id("F") + "\" user=\"u\" folder=\"a\" eventtype=\"E\" datetime=\"2026-01-01 10:00:00\"", "<info />"), "");

			using (new ServiceRun())
				ServiceRun.WaitFor(() => ServerText("Audit/LogAuditEvent.log").Contains(Id("F")), "the foreground entry");

			Assert.Contains("eventinfo=\"sig - unknown error\"", File.ReadAllLines(m_server.ServerFile("Audit/LogAuditEvent.log")).First(strLine => strLine.Contains(Id("R"))));
			Assert.Contains(Id("R"), File.ReadAllText(Path.Combine(m_strTransfer, "FileTransfer.xml")));
		}

		[Fact]
		public void HighEntryCancelsARunningBackgroundUpload()
		{
			LocalFile(m_strRun + ".big", 100000000);
			Directory.CreateDirectory(m_server.ServerFile("Data"));
			File.WriteAllText(m_server.ServerFile("Data/" + m_strRun + ".urgent"), "urgent");
			string strFile = " localfilename=\"" + m_strLocal + "\" patientinfo=\"Doe\" startsize=\"0\" totalsize=\"10\" filesize=\"10\" ";
			string strBackground = Entry(false, "file", "action=\"upload\" fileid=\"" + Id("B") + "\" datetime=\"2026-01-01 10:00:00\"", "<doc remotefilename=\"" + m_strRun + ".big\"" + strFile + "/>");
			ServiceRun.Queue(m_strTransfer, "", "", strBackground);
			string strServerBig = m_server.ServerFile("Data/" + m_strRun + ".big");

			using (new ServiceRun())
			{
				ServiceRun.WaitFor(() => File.Exists(strServerBig) && new FileInfo(strServerBig).Length > 0, "the upload to begin");
				// The service writes its queue only after a file, so an entry added during the upload stays.
				ServiceRun.Queue(m_strTransfer, Entry(false, "file", "action=\"download\" fileid=\"" + Id("H") + "\" datetime=\"2026-01-01 10:00:00\"",
					"<doc remotefilename=\"" + m_strRun + ".urgent\"" + strFile + "/>"), "", strBackground);
				ServiceRun.WaitFor(() => File.Exists(Path.Combine(m_strLocal, m_strRun + ".urgent")), "the high entry");
				Assert.True(new FileInfo(strServerBig).Length < 100000000);
				ServiceRun.WaitFor(() => QueueEmpty("FileTransfer.xml"), "the queue to empty");
			}
			Assert.Contains("High Priority - Cancel Requested", File.ReadAllText(Path.Combine(m_strTransfer, "FTSLog.txt")));
			Assert.Equal(FileTransferBase.CalcFileHash(Path.Combine(m_strLocal, m_strRun + ".big")), FileTransferBase.CalcFileHash(strServerBig));
		}

		[Fact]
		public void HashFailureKeepsTheEntryUntilItsFileIsConfirmed()
		{
			byte[] content = LocalFile(m_strRun + ".ecg", 600000);
			Directory.CreateDirectory(m_server.ServerFile("Data"));
			File.WriteAllBytes(m_server.ServerFile("Data/" + m_strRun + ".ecg"), new byte[300000]);
			ServiceRun.Queue(m_strTransfer, "", Entry(false, "report", "reportid=\"" + Id("R") + "\" markas=\"none\" action=\"upload\" datetime=\"2026-01-01 10:00:00\"",
				"<ecg remotefilename=\"" + m_strRun + ".ecg\" localfilename=\"" + m_strLocal + "\" patientinfo=\"Doe\" startsize=\"0\" totalsize=\"1\" filesize=\"1\" />"), "");

			using (new ServiceRun())
				ServiceRun.WaitFor(() => QueueEmpty("FileTransfer.xml"), "the queue to empty");

			string strAudit = ServerText("Audit/LogAuditEvent.log");
			int iFailed = strAudit.IndexOf("eventinfo=\"ecg - checksum failed\"");
			Assert.True(iFailed >= 0);
			Assert.True(strAudit.IndexOf(" - checksum success", iFailed) > iFailed);
			Assert.Equal(content, File.ReadAllBytes(m_server.ServerFile("Data/" + m_strRun + ".ecg")));
		}

		private void ScheduleDownloads(params string[] astrRemote)
		{
			File.WriteAllText(Path.Combine(m_strTransfer, "FileTransferDownload.xml"), "<Scheduler><Background>" + string.Concat(astrRemote.Select(strRemote =>
				ServiceRun.Versioned("file", "configid=\"" + GIServer.ConfigID + "\" remotefilename=\"" + strRemote + "\"",
					"<file><recording remotefilename=\"" + strRemote + "\" localfilename=\"" + m_strLocal + Path.DirectorySeparatorChar + "\" /></file>"))) +
				"</Background></Scheduler>");
		}

		[Fact]
		public void ScheduledDownloadsRecordTheirHashAndRescheduleFailures()
		{
			m_server.Computer("Archived=\"0\"");
			Directory.CreateDirectory(m_server.ServerFile("Data"));
			File.WriteAllText(m_server.ServerFile("Data/" + m_strRun + ".ecg"), "scheduled");
			ScheduleDownloads(m_strRun + ".gone", m_strRun + ".ecg");

			using (new ServiceRun())
				ServiceRun.WaitFor(() => File.Exists(Path.Combine(m_strLocal, m_strRun + ".hash")), "the download");

			Assert.Equal("scheduled", File.ReadAllText(Path.Combine(m_strLocal, m_strRun + ".ecg")));
			XmlDocument hash = new XmlDocument();
			hash.Load(Path.Combine(m_strLocal, m_strRun + ".hash"));
			Assert.Equal(FileTransferBase.CalcFileHash(Path.Combine(m_strLocal, m_strRun + ".ecg")), hash.SelectSingleNode("Hash/ecg").Attributes["hash"].Value);
			XmlDocument queue = new XmlDocument();
			queue.Load(Path.Combine(m_strTransfer, "FileTransferDownload.xml"));
			Assert.Equal(m_strRun + ".gone", queue.SelectSingleNode("Scheduler/Background").ChildNodes.Cast<XmlNode>().Single().Attributes["remotefilename"].Value);
			Assert.Contains("Download rescheduled - " + m_strRun + ".gone", File.ReadAllText(Path.Combine(m_strTransfer, "FTSLog.txt")));
		}

		[Fact]
		public void ArchivedStudyDropsItsScheduledDownloads()
		{
			m_server.Computer("Archived=\"1\"");
			ScheduleDownloads(m_strRun + ".a", m_strRun + ".b");
			try
			{
				using (new ServiceRun())
					ServiceRun.WaitFor(() => QueueEmpty("FileTransferDownload.xml"), "the queue to empty");
			}
			finally
			{
				m_server.Computer("Archived=\"0\"");
			}
			Assert.Contains("Schedule Download Removed - " + m_strRun + ".b - Study Archived", File.ReadAllText(Path.Combine(m_strTransfer, "FTSLog.txt")));
			Assert.False(File.Exists(Path.Combine(m_strLocal, m_strRun + ".a")));
		}

		[Fact]
		public void GrowingRecordingIsStreamedWhileItIsWritten()
		{
			string strIdentifier = "rec-" + m_strRun;
			File.WriteAllText(Path.Combine(m_strTransfer, "FileTransfer.xml"), "<Scheduler><Stream>" +
				ServiceRun.Versioned("stream", "configid=\"" + GIServer.ConfigID + "\"", "<stream reportid=\"" + Id("R") + "\" configid=\"" + GIServer.ConfigID +
				"\" ecgidentifier=\"" + strIdentifier + "\" />") + "</Stream></Scheduler>");
			string strRecording = Path.Combine(Directory.CreateDirectory(Path.Combine(m_strStudy, "Data", "Local")).FullName, strIdentifier + ".dat");
			string strServer = m_server.ServerFile("Data/" + strIdentifier + ".dat");

			using (new ServiceRun())
			{
				byte[] first = new byte[10000];
				new Random(1).NextBytes(first);
				File.WriteAllBytes(strRecording, first);
				ServiceRun.WaitFor(() => File.Exists(strServer) && new FileInfo(strServer).Length == first.Length, "the first part");
				using (FileStream stream = new FileStream(strRecording, FileMode.Append))
					stream.Write(first, 0, 5000);
				ServiceRun.WaitFor(() => new FileInfo(strServer).Length == 15000, "the second part");
			}
			Assert.Equal(File.ReadAllBytes(strRecording), File.ReadAllBytes(strServer));
		}
	}
}
