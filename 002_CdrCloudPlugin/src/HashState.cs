/// <summary>
/// Holds a position, a current word, a word array and a finished flag; copying this struct shares
/// the array.
/// </summary>
internal struct HashState
{
    private int position;
    private uint current;
    private uint[] words;
    private bool finished;
}
