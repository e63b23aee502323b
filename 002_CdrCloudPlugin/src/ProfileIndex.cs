/*
 * Maps string keys to unsigned numbers and keeps a BitBuffer alongside the map.
 */
using System.Collections.Generic;

public class ProfileIndex
{
    private readonly Dictionary<string, uint> _entries;
    private BitBuffer _buffer;
}
