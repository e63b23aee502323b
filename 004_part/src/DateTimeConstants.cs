/// <summary>
/// Bit widths and shifts for an ID built from timestamp, datacenter, worker and sequence parts,
/// plus per-instance state and a lock.
/// </summary>
internal class DateTimeConstants
{
    private const long Epoch = 1546272000000L;
    private const int WorkerIdBits = 5;
    private const int DatacenterIdBits = 5;
    private const int SequenceBits = 12;
    private const long MaxWorkerId = 31L;
    private const long MaxDatacenterId = 31L;
    private const int WorkerIdShift = SequenceBits;
    private const int DatacenterIdShift = SequenceBits + WorkerIdBits;
    /// <summary>
    /// Works out to 12 + 5 + 5 = 22, above the worker shift of 12 and the datacenter shift of 17.
    /// </summary>
    private const int TimestampLeftShift = DatacenterIdShift + DatacenterIdBits;
    private const long SequenceMask = 4095L;

    private long _workerId;
    private long _datacenterId;
    private long _sequence;
    private long _lastTimestamp;
    private readonly object _lock;
    private long _counter;
}
