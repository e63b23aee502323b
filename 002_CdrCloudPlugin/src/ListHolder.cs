/*
 * Pairs a fixed count with a list of uint values and defines a private mode with four values.
 */
using System.Collections.Generic;

public class ListHolder
{
    private readonly int count;
    private readonly List<uint> items;

    private enum Mode : int
    {
        Zero = 0,
        One = 1,
        Two = 2,
        Three = 3,
    }
}
