/// <summary>
/// Holds one static readonly string, which can be set only during type initialization.
/// </summary>
internal class StoredValue
{
    private static readonly string storedText;
}
