/*
 * Maps uint to uint, using a fixed seed and its own RandomState.
 */
using System.Collections.Generic;

public class ShuffleMap
{
    private readonly Dictionary<uint, uint> map;
    private readonly uint seed;
    private readonly RandomState random;
}
