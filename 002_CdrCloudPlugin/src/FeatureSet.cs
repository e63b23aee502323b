/*
 * Pairs a read-only name-to-uint dictionary with a BitVector of flag bits.
 */
using System.Collections.Generic;

public class FeatureSet
{
    private readonly Dictionary<string, uint> indexByName;

    private BitVector flags;
}
