/// <summary>
/// Holds one writable 64-bit count in its private _ticks field.
/// </summary>
internal class TimingState
{
    private long _ticks;
}
