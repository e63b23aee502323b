/// <summary>
/// Reference type wrapping a single private 64-bit count.
/// </summary>
internal class CounterHolder
{
    private long count;
}
