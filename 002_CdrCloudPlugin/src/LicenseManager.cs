/// <summary>
/// Holds license status, a check value, a buffer position with a fixed block size, a timestamp and
/// a lock; nested types carry request strings.
/// </summary>
public class LicenseManager
{
    private uint checkValue;
    private readonly int blockSize;
    private int position;
    private byte[] buffer;
    private long timestamp;
    private LicenseStatus status;
    private readonly object syncRoot;
    private readonly byte[] data;
    public class RequestInfo
    {
        private string endpoint;
        private string content;
    }
    public class ExtendedRequestInfo : RequestInfo
    {
        private string extra;
    }
}
