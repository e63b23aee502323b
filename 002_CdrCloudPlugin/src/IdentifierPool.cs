/*
 * Holds a fixed size and a list of unsigned identifiers, ranked by a private four-level tier.
 */
using System.Collections.Generic;

public class IdentifierPool
{
    private readonly int _size;
    private readonly List<uint> _identifiers;

    /// <summary>
    /// Tier numbers run from 0 (Lowest) to 3 (Highest), so a larger number means a higher tier.
    /// </summary>
    private enum Tier : int
    {
        Highest = 3,
        Middle = 2,
        Low = 1,
        Lowest = 0,
    }
}
