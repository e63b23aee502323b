class IdGenerator
{
    /// <summary>
    /// Epoch offset in milliseconds, subtracted from the current time.
    /// </summary>
    private const long baseTimestamp = 1546272000000L; 
    private const int workerBits = 5;
    private const int datacenterBits = 5;
    private const int sequenceBits = 12;
    /// <summary>
    /// 31: worker and datacenter each fit in 5 bits.
    /// </summary>
    private const long workerMax = (1L << workerBits) - 1;
    private const long datacenterMax = (1L << datacenterBits) - 1;
    private const int workerShift = sequenceBits;
    private const int datacenterShift = workerShift + workerBits;
    /// <summary>
    /// With a 12-bit shift, datacenterShift is 17 and timestampShift is 22.
    /// </summary>
    private const int timestampShift = datacenterShift + datacenterBits;
    /// <summary>
    /// 4095, allowing 4096 sequence values per timestamp.
    /// </summary>
    private const long maxSequence = (1L << sequenceBits) - 1;
    private long lastTimestamp;
    private long sequence;
    private long worker;
    private long datacenter;
    private readonly object lockObject;
    private long lastId;
}
