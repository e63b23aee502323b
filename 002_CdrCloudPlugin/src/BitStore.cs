/*
 * Holds an array of 32-bit words and declares a private union that views one 64-bit value as two
 * 32-bit halves.
 */
using System.Runtime.InteropServices;

public class BitStore
{
    private readonly uint[] words;

    /// <summary>
    /// Whole shares its eight bytes with Low at offset 0 and High at offset 4, so writing either
    /// half changes Whole.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    private struct WordUnion
    {
        [FieldOffset(0)]
        public ulong Whole;

        [FieldOffset(0)]
        public uint Low;

        [FieldOffset(4)]
        public uint High;
    }
}
