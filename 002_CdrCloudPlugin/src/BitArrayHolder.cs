/*
 * Holds bits as 32-bit words and overlays a 64-bit value on its two 32-bit halves.
 */
using System.Runtime.InteropServices;

public class BitArrayHolder
{
    private readonly uint[] words;

    [StructLayout(LayoutKind.Explicit)]
    private struct OverlayUnion
    {
        [FieldOffset(0)]
        public ulong Raw;
        [FieldOffset(0)]
        public uint Low;
        [FieldOffset(4)]
        public uint High;
    }
}
