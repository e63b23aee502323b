/// <summary>
/// Tracks two 64-bit counts per instance: an amount transferred and a total.
/// </summary>
class TransferProgress
{
    private long transferred;
    private long total;
}
