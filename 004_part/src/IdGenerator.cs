class IdGenerator
{
    /// <summary>
    /// Epoch offset in milliseconds, subtracted from the current time.
    /// </summary>
    private const long baseTimestamp = 1546272000000L; 
    private const int barrelBits = 5;
    private const int datacenterBits = 5;
    private const int timestampBits = 12;
    /// <summary>
    /// 31: barrel and datacenter each fit in 5 bits.
    /// </summary>
    private const long barrelMax = (1L << barrelBits) - 1;
    private const long datacenterMax = (1L << datacenterBits) - 1;
    private const int timestampShift = 12;
    private const int barrelShift = timestampShift + barrelBits;
    /// <summary>
    /// With a 12-bit shift, barrelShift is 17 and datacenterShift is 22.
    /// </summary>
    private const int datacenterShift = barrelShift + datacenterBits;
    /// <summary>
    /// 4095, allowing 4096 sequence values per timestamp.
    /// </summary>
    private const long maxSequence = (1L << timestampBits) - 1;
    private long lastTimestamp;
    private long sequence;
    private long barrel;
    private long datacenter;
    private readonly object lockObject;
    private long lastId;
}
