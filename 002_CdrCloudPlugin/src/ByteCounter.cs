/// <summary>
/// Keeps a single private 64-bit count as its only state.
/// </summary>
class ByteCounter
{
    private long count;
}
