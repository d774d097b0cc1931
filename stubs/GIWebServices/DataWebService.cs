// Part of the stand-in server (stubs/GIWebServices): the data service. Files live per
// configuration and eFolder (and sub folder); compressed chunks are gzip both ways; hashes are MD5
// in BitConverter.ToString form.
using System.IO.Compression;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Xml.Linq;

namespace GIWebServices
{
	[ServiceContract(Namespace = "http://tempuri.org/")]
	public class GIDataWebService
	{
		private readonly Store m_store;

		public GIDataWebService(Store store)
		{
			m_store = store;
		}

		[OperationContract]
		public long GetFileSize(string strApplicationData, string strFileName, eFolder eFolder)
		{
			return GetFileSizeSub(strApplicationData, strFileName, eFolder, "");
		}

		[OperationContract]
		public long GetFileSizeSub(string strApplicationData, string strFileName, eFolder eFolder, string strSubFolder)
		{
			return new FileInfo(FilePath(strApplicationData, strFileName, eFolder, strSubFolder)).Length;
		}

		[OperationContract]
		public string CheckFileHash(string strApplicationData, string strFileName, eFolder eFolder)
		{
			return CheckFileHashSub(strApplicationData, strFileName, eFolder, "");
		}

		[OperationContract]
		public string CheckFileHashSub(string strApplicationData, string strFileName, eFolder eFolder, string strSubFolder)
		{
			using FileStream stream = File.OpenRead(FilePath(strApplicationData, strFileName, eFolder, strSubFolder));
			return BitConverter.ToString(MD5.HashData(stream));
		}

		[OperationContract]
		public string[] GetHashForFile(string strApplicationData, string strFileName, int iBlockSizeInKB, eFolder eFolder)
		{
			return GetHashForFileSub(strApplicationData, strFileName, iBlockSizeInKB, eFolder, "");
		}

		/// <summary>
		/// One hash per read of iBlockSizeInKB, over the bytes that read gave, as the clients hash
		/// their own copy, so that equal files give equal lists.
		/// </summary>
		[OperationContract]
		public string[] GetHashForFileSub(string strApplicationData, string strFileName, int iBlockSizeInKB, eFolder eFolder, string strSubFolder)
		{
			List<string> hashes = new List<string>();
			byte[] block = new byte[iBlockSizeInKB * 1024];
			using FileStream stream = File.OpenRead(FilePath(strApplicationData, strFileName, eFolder, strSubFolder));
			int iRead;
			while ((iRead = stream.Read(block, 0, block.Length)) > 0)
				hashes.Add(BitConverter.ToString(MD5.HashData(block.AsSpan(0, iRead))));
			return hashes.ToArray();
		}

		/// <summary>
		/// The hash of the bytes from iStartOffset up to, not including, iEndOffset.
		/// </summary>
		[OperationContract]
		public string GetHashForFileBlock(string strApplicationData, string strFileName, int iStartOffset, int iEndOffset, eFolder eFolder)
		{
			byte[] block = new byte[iEndOffset - iStartOffset];
			using FileStream stream = File.OpenRead(FilePath(strApplicationData, strFileName, eFolder, ""));
			stream.Position = iStartOffset;
			stream.ReadAtLeast(block, block.Length, false);
			return BitConverter.ToString(MD5.HashData(block));
		}

		[OperationContract]
		public byte[] DownloadChunk(string strApplicationData, string strFileName, long lOffset, int iBufferSize, bool bCompressed, eFolder eFolder, out int iBytesRead)
		{
			byte[] chunk = new byte[iBufferSize];
			using (FileStream stream = File.OpenRead(FilePath(strApplicationData, strFileName, eFolder, "")))
			{
				stream.Position = lOffset;
				iBytesRead = stream.ReadAtLeast(chunk, chunk.Length, false);
			}
			Array.Resize(ref chunk, iBytesRead);
			if (!bCompressed)
				return chunk;
			MemoryStream compressed = new MemoryStream();
			using (GZipStream gzip = new GZipStream(compressed, CompressionMode.Compress))
				gzip.Write(chunk, 0, chunk.Length);
			return compressed.ToArray();
		}

		[OperationContract]
		public bool IsFileExists(string strApplicationData, string strFileName, eFolder eFolder)
		{
			return IsFileExistsSub(strApplicationData, strFileName, eFolder, "");
		}

		[OperationContract]
		public bool IsFileExistsSub(string strApplicationData, string strFileName, eFolder eFolder, string strSubFolder)
		{
			return File.Exists(FilePath(strApplicationData, strFileName, eFolder, strSubFolder));
		}

		[OperationContract]
		public void CreateNewFile(string strApplicationData, string strFileName, eFolder eFolder)
		{
			CreateNewFileSub(strApplicationData, strFileName, eFolder, "");
		}

		[OperationContract]
		public void CreateNewFileSub(string strApplicationData, string strFileName, eFolder eFolder, string strSubFolder)
		{
			File.Create(FilePath(strApplicationData, strFileName, eFolder, strSubFolder)).Dispose();
		}

		[OperationContract]
		public void AppendChunk(string strApplicationData, string strFileName, byte[] buffer, long lOffset, bool bCompressed, int iBytes, eFolder eFolder)
		{
			AppendChunkSub(strApplicationData, strFileName, buffer, lOffset, bCompressed, iBytes, eFolder, "");
		}

		/// <summary>
		/// Writes iBytes of the (gunzipped) buffer at lOffset, so a resent or changed block
		/// replaces what stood there.
		/// </summary>
		[OperationContract]
		public void AppendChunkSub(string strApplicationData, string strFileName, byte[] buffer, long lOffset, bool bCompressed, int iBytes, eFolder eFolder, string strSubFolder)
		{
			if (bCompressed)
			{
				MemoryStream plain = new MemoryStream();
				using (GZipStream gzip = new GZipStream(new MemoryStream(buffer), CompressionMode.Decompress))
					gzip.CopyTo(plain);
				buffer = plain.ToArray();
			}
			using FileStream stream = new FileStream(FilePath(strApplicationData, strFileName, eFolder, strSubFolder), FileMode.OpenOrCreate, FileAccess.Write);
			stream.Position = lOffset;
			stream.Write(buffer, 0, iBytes);
		}

		/// <summary>
		/// Copies the file from eFolder into the configuration's eSecondaryFolder folder.
		/// </summary>
		[OperationContract]
		public void CopyFile(string strApplicationData, string strFileName, eFolder eFolder, eSecondaryFolder eSecondaryFolder)
		{
			string strSource = FilePath(strApplicationData, strFileName, eFolder, "");
			string strTarget = Directory.CreateDirectory(Path.Combine(ConfigFolder(strApplicationData), eSecondaryFolder.ToString().Substring(1))).FullName;
			File.Copy(strSource, Path.Combine(strTarget, strFileName), true);
		}

		/// <summary>
		/// Answers only a known configuration, with its folder.
		/// </summary>
		[OperationContract]
		public void CheckServerStatus(string strApplicationData, out string strPath)
		{
			strPath = ConfigFolder(strApplicationData);
		}

		[OperationContract]
		public eGI_STATUS_VALUE LogAuditEvent(string strApplicationData, string strObjectKey, string strEventType, string strUser, string strXMLData, eFolder eFolder)
		{
			string strConfigID = m_store.ConfigID(strApplicationData);
			if (strConfigID == null)
				return eGI_STATUS_VALUE.GI_STATUS_FAILURE;
			m_store.Append(Path.Combine(m_store.ConfigFolder(strConfigID), eFolder.ToString().Substring(1)), "LogAuditEvent.log",
				new XElement("LogAuditEvent", new XAttribute("strObjectKey", strObjectKey), new XAttribute("strEventType", strEventType),
					new XAttribute("strUser", strUser), strXMLData));
			return eGI_STATUS_VALUE.GI_STATUS_SUCCESS;
		}

		[OperationContract]
		public eGI_STATUS_VALUE Method1(string strKey, string strParam1, int iParam2, string strParam3, out string strParam4)
		{
			return Tunnel.Call(this, strKey, strParam1, iParam2, strParam3, out strParam4);
		}

		private string ConfigFolder(string strApplicationData)
		{
			string strConfigID = m_store.ConfigID(strApplicationData);
			if (strConfigID == null)
				throw new UnauthorizedAccessException("Unknown configuration");
			return m_store.ConfigFolder(strConfigID);
		}

		/// <summary>
		/// The file's path in the configuration's eFolder folder ("eData" is "Data"), under its
		/// sub folder where one is given; a name may hold a relative path with either separator.
		/// </summary>
		private string FilePath(string strApplicationData, string strFileName, eFolder eFolder, string strSubFolder)
		{
			string strPath = Path.Combine(ConfigFolder(strApplicationData), eFolder.ToString().Substring(1), Path.Combine(strSubFolder ?? "", strFileName).Replace('\\', '/'));
			Directory.CreateDirectory(Path.GetDirectoryName(strPath));
			return strPath;
		}
	}
}
