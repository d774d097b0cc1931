using System;
using System.IO;
using System.Linq;
using GIUpload;
using MeldeVik;
using MeldeVik.GIEcgWebService;
using Xunit;

namespace BackEnd.Tests
{
	[Collection("server")]
	public class FileTransferTests : IDisposable
	{
		private readonly GIServer m_server;
		private readonly string m_strLocal = GIServer.TempFolder();

		public FileTransferTests(GIServer server)
		{
			m_server = server;
		}

		public void Dispose()
		{
			Directory.Delete(m_strLocal, true);
		}

		private string BackFolder()
		{
			return Directory.CreateDirectory(Path.Combine(m_strLocal, Guid.NewGuid().ToString("N"))).FullName;
		}

		private FileTransferUpload Uploader(string strFile)
		{
			FileTransferUpload upload = new FileTransferUpload();
			upload.WebService.Url = m_server.DataWebServiceURL + "/GIDataWebService.asmx";
			upload.ChunkSize = 300000;
			upload.m_strApplicationData = CGIUtility.ApplicationData(GIServer.ConfigID);
			upload.LocalFilePath = Path.Combine(m_strLocal, strFile);
			return upload;
		}

		private FileTransferDownload Downloader(string strFile, string strFolder)
		{
			FileTransferDownload download = new FileTransferDownload();
			download.WebService.Url = m_server.DataWebServiceURL + "/GIDataWebService.asmx";
			download.ChunkSize = 300000;
			download.m_strApplicationData = CGIUtility.ApplicationData(GIServer.ConfigID);
			download.RemoteFileName = strFile;
			download.LocalSaveFolder = strFolder;
			return download;
		}

		private static byte[] Content(int iLength, int iSeed)
		{
			byte[] content = new byte[iLength];
			new Random(iSeed).NextBytes(content);
			return content;
		}

		[Fact]
		public void FileGoesUpAndComesBackByteForByte()
		{
			byte[] content = Content(2500000, 1);
			File.WriteAllBytes(Path.Combine(m_strLocal, "whole.dat"), content);
			FileTransferUpload upload = Uploader("whole.dat");

			Assert.Equal(eTransferStatus.Success, upload.Upload(0, false, eFolder.eData));
			Assert.Equal(content, File.ReadAllBytes(m_server.ServerFile("Data/whole.dat")));
			Assert.Equal(FileTransferBase.CalcFileHash(upload.LocalFilePath), upload.m_strConfirmedHashValue);

			string strBack = BackFolder();
			Downloader("whole.dat", strBack).Download(false);
			Assert.Equal(content, File.ReadAllBytes(Path.Combine(strBack, "whole.dat")));

			// The same uploader sends a second file in full chunks.
			File.WriteAllBytes(Path.Combine(m_strLocal, "second.dat"), Content(700000, 7));
			upload.LocalFilePath = Path.Combine(m_strLocal, "second.dat");
			Assert.Equal(eTransferStatus.Success, upload.Upload(0, false, eFolder.eData));
			Assert.Equal(File.ReadAllBytes(upload.LocalFilePath), File.ReadAllBytes(m_server.ServerFile("Data/second.dat")));
		}

		[Fact]
		public void EqualSizesSendOnlyTheChangedBlocksBothWays()
		{
			byte[] content = Content(2500000, 2);
			string strPath = Path.Combine(m_strLocal, "blocks.dat");
			File.WriteAllBytes(strPath, content);
			Assert.Equal(eTransferStatus.Success, Uploader("blocks.dat").Upload(0, false, eFolder.eData));

			content[1100000] ^= 0xFF;
			content[2400000] ^= 0xFF;
			File.WriteAllBytes(strPath, content);
			Assert.Equal(eTransferStatus.Success, Uploader("blocks.dat").Upload(0, true, eFolder.eData));
			Assert.Equal(content, File.ReadAllBytes(m_server.ServerFile("Data/blocks.dat")));

			string strBack = BackFolder();
			byte[] stale = (byte[])content.Clone();
			stale[20000] ^= 0xFF;
			stale[2485000] ^= 0xFF;
			File.WriteAllBytes(Path.Combine(strBack, "blocks.dat"), stale);
			FileTransferDownload download = Downloader("blocks.dat", strBack);
			string strBlocks = "";
			download.ProgressChanged += (sender, e) => strBlocks += (e.ProgressPercentage == -1) ? e.UserState + ";" : "";
			download.Download(false);
			Assert.Equal(content, File.ReadAllBytes(Path.Combine(strBack, "blocks.dat")));
			// Block 151 changed; the short last block after it did not.
			Assert.Equal("blocks.dat-Block: 1;blocks.dat-Block: 151;", strBlocks);
		}

		[Fact]
		public void ShorterCopiesResumeFromWhereTheyStopped()
		{
			byte[] content = Content(900000, 3);
			string strPath = Path.Combine(m_strLocal, "resume.dat");
			File.WriteAllBytes(strPath, content.Take(400000).ToArray());
			Assert.Equal(eTransferStatus.Success, Uploader("resume.dat").Upload(0, true, eFolder.eData));

			File.WriteAllBytes(strPath, content);
			Assert.Equal(eTransferStatus.Success, Uploader("resume.dat").Upload(0, true, eFolder.eData));
			Assert.Equal(content, File.ReadAllBytes(m_server.ServerFile("Data/resume.dat")));

			string strBack = BackFolder();
			File.WriteAllBytes(Path.Combine(strBack, "resume.dat"), content.Take(123456).ToArray());
			Downloader("resume.dat", strBack).Download(true);
			Assert.Equal(content, File.ReadAllBytes(Path.Combine(strBack, "resume.dat")));

			// A local copy longer than the remote file is rewritten, not kept.
			File.WriteAllBytes(Path.Combine(strBack, "resume.dat"), Content(1000000, 8));
			Downloader("resume.dat", strBack).Download(true);
			Assert.Equal(content, File.ReadAllBytes(Path.Combine(strBack, "resume.dat")));
		}

		[Fact]
		public void SubFolderAndSecondaryFolderHoldTheirCopies()
		{
			byte[] content = Content(5000, 4);
			File.WriteAllBytes(Path.Combine(m_strLocal, "sub.dat"), content);
			FileTransferUpload upload = Uploader("sub.dat");
			upload.m_bSubFolder = true;
			upload.m_strSubFolder = "{AB12}";
			Assert.Equal(eTransferStatus.Success, upload.Upload(0, false, eFolder.eData));
			Assert.Equal(content, File.ReadAllBytes(m_server.ServerFile("Data/{AB12}/sub.dat")));
			Assert.False(File.Exists(m_server.ServerFile("Data/sub.dat")));

			upload = Uploader("sub.dat");
			Assert.Equal(eTransferStatus.Success, upload.Upload(0, false, eFolder.eData));
			Assert.Equal(eTransferStatus.Success, upload.Copy("sub.dat", eFolder.eData, eSecondaryFolder.eSubjectData));
			Assert.Equal(content, File.ReadAllBytes(m_server.ServerFile("SubjectData/sub.dat")));

			byte[] log = Content(3000, 9);
			File.WriteAllBytes(Path.Combine(m_strLocal, "log.dat"), log);
			upload = Uploader("log.dat");
			Assert.Equal(eTransferStatus.Success, upload.Upload(0, false, eFolder.eLog));
			Assert.Equal(eTransferStatus.Success, upload.Copy("log.dat", eFolder.eLog, eSecondaryFolder.eSubjectData));
			Assert.Equal(log, File.ReadAllBytes(m_server.ServerFile("SubjectData/log.dat")));
		}

		[Fact]
		public void RangesOfAGrowingFileAreSentAndChecked()
		{
			byte[] content = Content(70000, 5);
			string strPath = Path.Combine(m_strLocal, "grow.dat");
			File.WriteAllBytes(strPath, content.Take(30000).ToArray());
			FileTransferUpload upload = Uploader("grow.dat");
			Assert.Equal(eTransferStatus.Success, upload.Upload(0L, 30000L, eFolder.eData));
			File.WriteAllBytes(strPath, content);
			// A range is always sent compressed, whatever CompressedData says.
			upload.CompressedData = false;
			Assert.Equal(eTransferStatus.Success, upload.Upload(30000L, 70000L, eFolder.eData));
			Assert.Equal(content, File.ReadAllBytes(m_server.ServerFile("Data/grow.dat")));
		}

		[Fact]
		public void MissingFilesAndUnreachableServersAreReportedNotThrown()
		{
			Assert.Equal(eTransferStatus.LocalFileNotFound, Uploader("absent.dat").Upload(0, false, eFolder.eData));

			File.WriteAllBytes(Path.Combine(m_strLocal, "offline.dat"), Content(100, 6));
			FileTransferUpload upload = Uploader("offline.dat");
			upload.m_strApplicationData = CGIUtility.ApplicationData("{00000000-1111-2222-3333-444444444444}");
			Assert.Equal(eTransferStatus.Failed, upload.Upload(0, false, eFolder.eData));
			Assert.ThrowsAny<Exception>(() => Downloader("absent.dat", BackFolder()).Download(false));
		}
	}
}
