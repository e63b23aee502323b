/*
 * Maps 32-bit keys to 32-bit values, and holds a fixed seed and an FFABCF0F field.
 */
using System.Collections.Generic;

public class ValueMap
{
    private readonly Dictionary<uint, uint> map;
    private readonly uint seed;
    private readonly FFABCF0F cipher;
}
