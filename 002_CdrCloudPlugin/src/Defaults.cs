internal class Defaults
{
    /// <summary>
    /// Being static readonly, it can only be set during type initialization.
    /// </summary>
    private static readonly string value;
}
