namespace GIUpload
{
	/// <summary>
	/// Result of one upload, download or copy. Completed is Success under the name the streaming
	/// worker waits for.
	/// </summary>
	public enum eTransferStatus
	{
		Success,
		Failed,
		HashFailed,
		Cancelled,
		LocalFileNotFound,
		Completed = Success
	}
}
