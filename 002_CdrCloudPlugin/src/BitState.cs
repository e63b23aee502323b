/// <summary>
/// Tracks a read position, the current word and an end flag over a uint array.
/// </summary>
internal struct BitState
{
    private int position;
    private uint current;
    private uint[] words;
    private bool finished;
}
