internal class SizeRecord
{
    /// <summary>
    /// Held as a long, so sizes beyond the int range still fit.
    /// </summary>
    private long size;
}
