/// <summary>
/// Holds one static readonly prefix string, which only a static initializer or static constructor
/// can assign.
/// </summary>
internal class PrefixHolder
{
    private static readonly string prefix;
}
