/*
 * Declares two value types that each pair an integer sign with an array of 32-bit words.
 * PackedValue is read-only and serializable, with four shared static instances, while PackedState
 * has writable fields plus one extra word and a validity flag.
 */
using System;

[Serializable]
internal struct PackedValue
{
    private readonly int _sign;
    /// <summary>
    /// Copying the struct copies only this array reference, so every copy shares the same words.
    /// </summary>
    private readonly uint[] _bits;
    private static readonly PackedValue First;
    private static readonly PackedValue Second;
    private static readonly PackedValue Third;
    private static readonly PackedValue Fourth;
}

internal struct PackedState
{
    private int _sign;
    private uint _value;
    private uint[] _bits;
    private bool _isValid;
}
