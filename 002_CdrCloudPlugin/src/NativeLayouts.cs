/*
 * Describes fixed binary layouts of headers, tables and entries. Most of them use sequential
 * layout with Pack = 1, so each field sits right after the one before it with no padding, and
 * every byte offset noted below follows from declaration order alone. Reordering, adding or
 * resizing any field moves every later offset and changes the struct's size, which breaks any data
 * already read or written with it.
 */
using System.Runtime.InteropServices;

internal static class NativeLayouts
{
    /// <summary>
    /// 64 bytes: thirty ushorts fill offsets 0 to 59, and the uint Field31 sits at offset 60.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PackedHeaderA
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
    /// 224 bytes: the scalar fields end at offset 96, and from there sixteen 8-byte PairedDword
    /// entries fill offsets 96 to 223.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PackedTableB
    {
        public ushort Field1;
        public byte Field2;
        public byte Field3;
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
        public PairedDword Entry1;
        public PairedDword Entry2;
        public PairedDword Entry3;
        public PairedDword Entry4;
        public PairedDword Entry5;
        public PairedDword Entry6;
        public PairedDword Entry7;
        public PairedDword Entry8;
        public PairedDword Entry9;
        public PairedDword Entry10;
        public PairedDword Entry11;
        public PairedDword Entry12;
        public PairedDword Entry13;
        public PairedDword Entry14;
        public PairedDword Entry15;
        public PairedDword Entry16;
    }

    /// <summary>
    /// Has no StructLayout attribute, so the default sequential layout applies. Every field is
    /// already naturally aligned (Field3 at 8, Field4 at 10, Field5 at 12), which gives 40 bytes
    /// with no padding.
    /// </summary>
    public struct PackedRecordC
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
    /// 240 bytes: the ulong Field9 sits at offset 24 and Field24 to Field27 cover 72 to 103, so the
    /// entry array starts at 112, not at 96 as in PackedTableB.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PackedRecordD
    {
        public ushort Field1;
        public byte Field2;
        public byte Field3;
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
        public PairedDword Entry1;
        public PairedDword Entry2;
        public PairedDword Entry3;
        public PairedDword Entry4;
        public PairedDword Entry5;
        public PairedDword Entry6;
        public PairedDword Entry7;
        public PairedDword Entry8;
        public PairedDword Entry9;
        public PairedDword Entry10;
        public PairedDword Entry11;
        public PairedDword Entry12;
        public PairedDword Entry13;
        public PairedDword Entry14;
        public PairedDword Entry15;
        public PairedDword Entry16;
    }

    /// <summary>
    /// 24 bytes: a 4-byte tag, then a 20-byte PackedEntry starting at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TaggedValue
    {
        public uint Tag;
        public PackedEntry Entry;
    }

    /// <summary>
    /// 8 bytes: Low at offset 0 and High at offset 4; the two entry arrays above each use sixteen
    /// of these.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PairedDword
    {
        public uint Low;
        public uint High;
    }

    /// <summary>
    /// 20 bytes: Offset at 4, Field4 at 8, Length at 12, and the two trailing ushorts at 16 and 18.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PackedEntry
    {
        public ushort Kind;
        public ushort Field2;
        public uint Offset;
        public uint Field4;
        public uint Length;
        public ushort Field6;
        public ushort Field7;
    }

    /// <summary>
    /// Uses default layout: the 8-byte Timestamp at 0, six uints up to offset 32, two ushorts at 32
    /// and 34, and Field10 at 36, for 40 bytes in total.
    /// </summary>
    public struct WideRecord
    {
        public long Timestamp;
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
