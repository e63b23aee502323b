/*
 * Holds uint words and declares a struct that splits a ulong into halves.
 */
using System.Runtime.InteropServices;

public class WordBuffer
{
    private readonly uint[] words;

    [StructLayout(LayoutKind.Explicit)]
    private struct UlongOverlay
    {
        [FieldOffset(0)] public ulong Whole;
        /// <summary>
        /// On little-endian hardware Low is the low 32 bits: Whole 0x100000002 gives Low 2, High 1.
        /// </summary>
        [FieldOffset(0)] public uint Low;
        [FieldOffset(4)] public uint High;
    }
}
