/*
 * A serializable value type that holds a length and an array of 32-bit words, plus four static
 * preset instances of itself.
 */
using System;

[Serializable]
internal struct Block
{
    private readonly int length;
    private readonly uint[] words;
    private static readonly Block PresetA;
    private static readonly Block PresetB;
    private static readonly Block PresetC;
    private static readonly Block PresetD;
}
