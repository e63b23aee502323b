/// <summary>
/// Holds download state: a fixed chunk size, a working buffer, a lock object, a running checksum, a
/// byte total, a license status, a retry count and a fixed header array.
/// </summary>
public class Downloader
{
    private readonly int chunkSize;
    private byte[] buffer;
    private readonly object syncRoot;
    private uint checksum;
    private long totalBytes;
    private LicenseStatus licenseStatus;
    private int retryCount;
    private readonly byte[] header;

    /// <summary>
    /// Adds one extra string to the name and address it inherits from ConfigBase.
    /// </summary>
    public class DerivedConfig : Downloader.ConfigBase
    {
        private string extra;
    }

    public class ConfigBase
    {
        private string name;
        private string address;
    }
}
