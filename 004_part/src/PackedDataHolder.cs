/*
 * Keeps a uint list and a count, plus a private four-valued state enum.
 */
using System.Collections.Generic;

public class PackedDataHolder
{
    private readonly List<uint> _values;
    private readonly int _count;

    private enum StateCode : int
    {
        State0 = 0,
        State1 = 1,
        State3 = 3,
        State2 = 2,
    }
}
