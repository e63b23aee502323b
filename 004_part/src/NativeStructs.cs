/*
 * Fixed-layout value types whose bytes follow declaration order. Most use Pack = 1, so no padding
 * is inserted and each size is the plain sum of its fields. Several nest others: HeaderStruct
 * embeds TimeStruct, and both large structs end in sixteen PairStruct entries.
 */
using System.Runtime.InteropServices;

internal static class NativeStructs
{
    /// <summary>
    /// 24 bytes, with Size at offset 0 and the 20-byte TimeStruct at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct HeaderStruct
    {
        public uint Size;
        public NativeStructs.TimeStruct Body;
    }

    /// <summary>
    /// Has no StructLayout attribute, so the default sequential layout applies. Every field already
    /// sits on its natural boundary, with the two ushorts at 8 and 10, giving 40 bytes with no
    /// padding.
    /// </summary>
    public struct ExtendedHeaderStruct
    {
        public uint Field1;
        public uint Field2;
        public ushort Field3;
        public ushort Field4;
        public uint Field5;
        public uint Field6;
        public uint Field7;
        public uint Field8;
        public uint Field9;
        public uint Field10;
        public uint Field11;
    }

    /// <summary>
    /// 8 bytes; each large struct below ends in sixteen of these, which take 128 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PairStruct
    {
        public uint First;
        public uint Second;
    }

    /// <summary>
    /// 20 bytes: two ushorts at 0 and 2, three uints at 4, 8 and 12, and two ushorts at 16 and 18.
    /// Day, Hour and Minute are four bytes wide, while Year and Month are two.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TimeStruct
    {
        public ushort Year;
        public ushort Month;
        public uint Day;
        public uint Hour;
        public uint Minute;
        public ushort Second2;
        public ushort Millisecond;
    }

    /// <summary>
    /// 64 bytes: thirty ushorts fill offsets 0 to 59, and Field31 sits at offset 60.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LargeStruct
    {
        public ushort Field1;
        public ushort Field2;
        public ushort Field3;
        public ushort Field4;
        public ushort Field5;
        public ushort Field6;
        public ushort Field7;
        public ushort Field8;
        public ushort Field9;
        public ushort Field10;
        public ushort Field11;
        public ushort Field12;
        public ushort Field13;
        public ushort Field14;
        public ushort Field15;
        public ushort Field16;
        public ushort Field17;
        public ushort Field18;
        public ushort Field19;
        public ushort Field20;
        public ushort Field21;
        public ushort Field22;
        public ushort Field23;
        public ushort Field24;
        public ushort Field25;
        public ushort Field26;
        public ushort Field27;
        public ushort Field28;
        public ushort Field29;
        public ushort Field30;
        public uint Field31;
    }

    /// <summary>
    /// 224 bytes. Field1 is at 0, Flag1 at 2 and Flag2 at 3. Field4 to Field12 span 4 to 39,
    /// Field13 to Field18 span 40 to 51 and Field19 to Field22 span 52 to 67. Field23 and Field24
    /// are at 68 and 70, Field25 to Field30 span 72 to 95, and Pair1 to Pair16 span 96 to 223.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LargeStruct3
    {
        public ushort Field1;
        public byte Flag1;
        public byte Flag2;
        public uint Field4;
        public uint Field5;
        public uint Field6;
        public uint Field7;
        public uint Field8;
        public uint Field9;
        public uint Field10;
        public uint Field11;
        public uint Field12;
        public ushort Field13;
        public ushort Field14;
        public ushort Field15;
        public ushort Field16;
        public ushort Field17;
        public ushort Field18;
        public uint Field19;
        public uint Field20;
        public uint Field21;
        public uint Field22;
        public ushort Field23;
        public ushort Field24;
        public uint Field25;
        public uint Field26;
        public uint Field27;
        public uint Field28;
        public uint Field29;
        public uint Field30;
        public NativeStructs.PairStruct Pair1;
        public NativeStructs.PairStruct Pair2;
        public NativeStructs.PairStruct Pair3;
        public NativeStructs.PairStruct Pair4;
        public NativeStructs.PairStruct Pair5;
        public NativeStructs.PairStruct Pair6;
        public NativeStructs.PairStruct Pair7;
        public NativeStructs.PairStruct Pair8;
        public NativeStructs.PairStruct Pair9;
        public NativeStructs.PairStruct Pair10;
        public NativeStructs.PairStruct Pair11;
        public NativeStructs.PairStruct Pair12;
        public NativeStructs.PairStruct Pair13;
        public NativeStructs.PairStruct Pair14;
        public NativeStructs.PairStruct Pair15;
        public NativeStructs.PairStruct Pair16;
    }

    /// <summary>
    /// 240 bytes. Its first 24 bytes match LargeStruct3, but Field9 and Field24 to Field27 are
    /// 8-byte ulongs, which moves later offsets. Field9 is at 24, Field12 at 40, Field18 at 52 and
    /// Field22 at 68. Field24 to Field27 span 72 to 103, Field28 and Field29 are at 104 and 108,
    /// and Pair1 to Pair16 span 112 to 239.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LargeStruct2
    {
        public ushort Field1;
        public byte Flag1;
        public byte Flag2;
        public uint Field4;
        public uint Field5;
        public uint Field6;
        public uint Field7;
        public uint Field8;
        public ulong Field9;
        public uint Field10;
        public uint Field11;
        public ushort Field12;
        public ushort Field13;
        public ushort Field14;
        public ushort Field15;
        public ushort Field16;
        public ushort Field17;
        public uint Field18;
        public uint Field19;
        public uint Field20;
        public uint Field21;
        public ushort Field22;
        public ushort Field23;
        public ulong Field24;
        public ulong Field25;
        public ulong Field26;
        public ulong Field27;
        public uint Field28;
        public uint Field29;
        public NativeStructs.PairStruct Pair1;
        public NativeStructs.PairStruct Pair2;
        public NativeStructs.PairStruct Pair3;
        public NativeStructs.PairStruct Pair4;
        public NativeStructs.PairStruct Pair5;
        public NativeStructs.PairStruct Pair6;
        public NativeStructs.PairStruct Pair7;
        public NativeStructs.PairStruct Pair8;
        public NativeStructs.PairStruct Pair9;
        public NativeStructs.PairStruct Pair10;
        public NativeStructs.PairStruct Pair11;
        public NativeStructs.PairStruct Pair12;
        public NativeStructs.PairStruct Pair13;
        public NativeStructs.PairStruct Pair14;
        public NativeStructs.PairStruct Pair15;
        public NativeStructs.PairStruct Pair16;
    }

    /// <summary>
    /// Has no StructLayout attribute. The long at offset 0 sets 8-byte alignment, and the fields
    /// add up to 8 + 6×4 + 2×2 + 4 = 40 bytes with Field10 at 36, so no padding is added.
    /// </summary>
    public struct SmallStruct
    {
        public long Field1;
        public uint Field2;
        public uint Field3;
        public uint Field4;
        public uint Field5;
        public uint Field6;
        public uint Field7;
        public ushort Field8;
        public ushort Field9;
        public uint Field10;
    }
}
