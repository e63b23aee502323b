/*
 * Maps uint keys to uint values, with a seed and WordBuffer.
 */
using System.Collections.Generic;

public class ObjectIndex
{
    private readonly uint seed;
    private readonly Dictionary<uint, uint> map;
    private readonly WordBuffer buffer;
}
