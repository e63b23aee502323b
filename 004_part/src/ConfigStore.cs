/*
 * Maps string keys to uint values, alongside a UnionHolder field.
 */
using System.Collections.Generic;

public class ConfigStore
{
    private readonly Dictionary<string, uint> _entries;
    private UnionHolder _holder;
}
