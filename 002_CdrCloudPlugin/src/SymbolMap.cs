/*
 * Maps 32-bit keys to 32-bit values and keeps a seed and a BitStore alongside the map.
 */
using System.Collections.Generic;

public class SymbolMap
{
    private readonly Dictionary<uint, uint> map;
    private readonly uint seed;
    private readonly BitStore bits;
}
