/// <summary>
/// Value type holding a count, one uint value, a uint array and a set flag.
/// </summary>
internal struct ArrayState
{
    private int count;
    private uint value;
    private uint[] items;
    private bool isSet;
}
