/// <summary>
/// Struct copies share the digits array yet keep their own index, value and writable flag.
/// </summary>
struct LargeIntegerBuilder
{
    private int lastIndex;

    private uint smallValue;

    private uint[] digits;

    private bool writable;
}
