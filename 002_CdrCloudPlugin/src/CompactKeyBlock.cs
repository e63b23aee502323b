/*
 * Stores a length alongside an array of unsigned 32-bit blocks as a serializable value type, and
 * keeps four static instances of its own type for shared use.
 */
using System;

[Serializable]
internal struct CompactKeyBlock
{
    private readonly int length;
    private readonly uint[] blocks;
    /// <summary>
    /// Static readonly fields can be assigned only during type initialization, so these four stay
    /// fixed afterwards.
    /// </summary>
    private static readonly CompactKeyBlock firstShared;
    private static readonly CompactKeyBlock secondShared;
    private static readonly CompactKeyBlock thirdShared;
    private static readonly CompactKeyBlock fourthShared;
}
