/// <summary>
/// Holds a file name and a content length that may be absent (null).
/// </summary>
class DownloadInfo
{
    private long? contentLength = default;

    private string fileName = default;
}
