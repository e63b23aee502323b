internal class TimedEntry
{
    /// <summary>
    /// Null means no ticks are recorded, which is distinct from zero.
    /// </summary>
    private long? ticks;
    private string text;
}
