/// <summary>
/// Copying this struct copies the array reference, not the buffer's contents.
/// </summary>
internal struct CacheHeader
{
    private int length;
    private uint value;
    private uint[] buffer;
    private bool flag;
}
