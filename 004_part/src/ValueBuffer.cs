/*
 * Serializable struct pairing a length with a uint word array, plus four shared static read-only
 * instances.
 */
using System;

[Serializable]
internal struct ValueBuffer
{
    private readonly int length;
    private readonly uint[] words;
    private static readonly ValueBuffer first;
    private static readonly ValueBuffer second;
    private static readonly ValueBuffer third;
    private static readonly ValueBuffer fourth;
}
