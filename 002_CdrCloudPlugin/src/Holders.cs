/// <summary>
/// Small classes that each wrap private data: a long, two long counters, a string, a shared static
/// path, and a named entry holding texts and an amount.
/// </summary>
internal class LongHolder
{
    private long value;
}

internal class CounterHolder
{
    private long first;
    private long second;
}

internal class StringHolder
{
    private string value;
}

internal class ConfigPathHolder
{
    public static string ConfigPath;
}

internal class NamedValueEntry
{
    private string name;
    private string label;
    private string text;
    private double amount;
}
