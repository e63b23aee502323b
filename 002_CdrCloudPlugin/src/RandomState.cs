/// <summary>
/// Keeps its state in a uint array; UlongSplit overlays a ulong so that, on little-endian hardware,
/// Low reads its lower 32 bits and High its upper 32.
/// </summary>
public class RandomState
{
    private readonly uint[] state;
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    private struct UlongSplit
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public ulong Whole;
        [System.Runtime.InteropServices.FieldOffset(0)]
        public uint Low;
        [System.Runtime.InteropServices.FieldOffset(4)]
        public uint High;
    }
}
