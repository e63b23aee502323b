/// <summary>
/// Wraps a single private 64-bit value.
/// </summary>
internal class Counter
{
    private long value;
}
