/*
 * Holds a fixed count and a uint list, plus a private enum numbering four positions from zero to
 * three.
 */
using System.Collections.Generic;

public class UIntSequence
{
    private readonly int count;

    private readonly List<uint> values;

    private enum Position : int
    {
        First = 0,
        Second = 1,
        Third = 2,
        Fourth = 3,
    }
}
