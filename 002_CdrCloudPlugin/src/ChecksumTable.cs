/*
 * Keeps a list of 32-bit entries with a fixed size and a private four-value slot kind.
 */
using System.Collections.Generic;

public class ChecksumTable
{
    private readonly List<uint> entries;
    private readonly int size;

    private enum SlotKind
    {
        Zero = 0,
        Three = 3,
        One = 1,
        Two = 2,
    }
}
