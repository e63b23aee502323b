/// <summary>
/// Wraps a single long value inside a class instance.
/// </summary>
internal class LongHolder
{
    private long _value;
}
