/// <summary>
/// Wraps one private long tick count with no other members.
/// </summary>
internal class TimingSample
{
    private long ticks;
}
