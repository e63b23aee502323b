/// <summary>
/// Holds license state (a timestamp, an attempt count, the last check result, a checksum, a lock
/// object, a payload and key bytes), plus nested key/value record types, where ExtendedRecord adds
/// an extra string.
/// </summary>
public class LicenseData
{
    private long timestamp;
    private int attempts;
    private LicenseCheckResult lastResult;
    private uint checksum;
    private readonly object syncRoot;
    private readonly int slotCount;
    private byte[] payload;
    private readonly byte[] keyBytes;

    public class ExtendedRecord : LicenseData.RecordBase
    {
        private string extra;
    }

    public class RecordBase
    {
        private string key;
        private string value;
    }
}
