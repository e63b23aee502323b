/// <summary>
/// Snowflake-style id layout: a millisecond timestamp relative to Epoch shifted left by 22 bits, a
/// 5-bit datacenter id at bit 17, a 5-bit worker id at bit 12 and a 12-bit sequence from 0 to 4095,
/// with a lock and a generation count as state.
/// </summary>
internal class PackedKeyDate
{
    private const long Epoch = 1546272000000L;
    private const int WorkerIdBits = 5;
    private const int DatacenterIdBits = 5;
    private const int SequenceBits = 12;
    private const long MaxWorkerId = 31L;
    private const long MaxDatacenterId = 31L;
    private const int WorkerIdShift = SequenceBits;
    private const int DatacenterIdShift = SequenceBits + WorkerIdBits;
    private const int TimestampShift = DatacenterIdShift + DatacenterIdBits;
    private const long SequenceMask = 4095L;

    private long workerId;
    private long datacenterId;
    private long sequence;
    private long lastTimestamp;
    private readonly object sync;
    private long generatedCount;
}
