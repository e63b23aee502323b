/*
 * Maps names to 32-bit values, alongside an FFABCF0F field.
 */
using System.Collections.Generic;

public class NameIndex
{
    private readonly Dictionary<string, uint> index;
    private FFABCF0F cipher;
}
