namespace AllaVel.CdrCloudPlugin.Sdk;

/// <summary>
/// The constants lay out a 64-bit ID: a 12-bit sequence in bits 0 to 11, a 5-bit worker ID from bit
/// 12, a 5-bit datacenter ID from bit 17, and a time value from bit 22.
/// </summary>
public class IdWorker
{
    #region Private Members
    private const long EpochMilliseconds = 1546272000000L;
    private const int WorkerIdBits = 5;
    private const int DatacenterIdBits = 5;
    private const int SequenceBits = 12;
    private const long MaxWorkerId = 31L;
    private const long MaxDatacenterId = 31L;
    private const int WorkerIdShift = SequenceBits;
    private const int DatacenterIdShift = SequenceBits + WorkerIdBits;
    private const int TimestampShift = DatacenterIdShift + DatacenterIdBits;
    private const long SequenceMask = 4095L;

    private long _workerId;
    private long _datacenterId;
    private long _sequence;
    private long _lastTimestamp;
    private readonly object _syncRoot;
    private long _counter;

    #endregion
}
