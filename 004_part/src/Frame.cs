/// <summary>
/// Holds a word array together with a count, a 32-bit state and a ready flag.
/// </summary>
internal struct Frame
{
    private int count;
    private uint state;
    private uint[] words;
    private bool ready;
}
