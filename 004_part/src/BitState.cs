/// <summary>
/// Holds a uint word array with a length, a current word and a flag.
/// </summary>
internal struct BitState
{
    private int _length;
    private uint _current;
    private uint[] _bits;
    private bool _isSet;
}
