/*
 * Declares fixed binary layouts as nested structs, so a block of native memory can be read or
 * written field by field. Every field is a blittable primitive or another of these structs, so
 * each type's size is the sum of its fields. The Pack = 1 types get no padding, and the two
 * unpacked types happen to need none. Reordering, adding or retyping any field shifts every later
 * offset.
 */
using System.Runtime.InteropServices;

internal static class NativeLayouts
{
    /// <summary>
    /// Two 4-byte halves, 8 bytes in all, with Low at offset 0 and High at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DwordPair
    {
        public uint Low;
        public uint High;
    }

    /// <summary>
    /// With no attribute the struct is still sequential with natural alignment; Build and Revision
    /// share one 4-byte slot at offsets 8 and 10, so the total is 40 bytes with no padding.
    /// </summary>
    public struct NativeHeader
    {
        public uint Major;
        public uint Minor;
        public ushort Build;
        public ushort Revision;
        public uint Flags;
        public uint Length;
        public uint Checksum;
        public uint Offset;
        public uint Count;
        public uint Reserved;
        public uint Size;
    }

    /// <summary>
    /// Natural alignment puts the long Timestamp at offset 0; the remaining fields add 32 bytes for
    /// 40 in all, a multiple of 8, so no tail padding is added.
    /// </summary>
    public struct NativeBlock
    {
        public long Timestamp;
        public uint Id;
        public uint Width;
        public uint Height;
        public uint Depth;
        public uint Stride;
        public uint Extent;
        public ushort Format;
        public ushort Channels;
        public uint Padding;
    }

    /// <summary>
    /// Packed to 20 bytes: four ushorts and three uints, with Index at offset 4, Begin at 8, End at
    /// 12 and Left at 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NativeEntry
    {
        public ushort Kind;
        public ushort Level;
        public uint Index;
        public uint Begin;
        public uint End;
        public ushort Left;
        public ushort Right;
    }

    /// <summary>
    /// Packed to 224 bytes: a 4-byte version and type header, then 92 bytes of scalar fields, then
    /// the pairs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NativeTable
    {
        public ushort Version;
        public byte Type;
        public byte SubType;
        public uint Address;
        public uint Range;
        public uint Base;
        public uint Limit;
        public uint Attributes;
        public uint Reserved;
        public uint Origin;
        public uint Target;
        public uint Alignment;
        public ushort Group;
        public ushort Count;
        public ushort Index;
        public ushort Rank;
        public ushort Slot;
        public ushort Port;
        public uint Handle;
        public uint Cookie;
        public uint Token;
        public uint Seed;
        public ushort Weight;
        public ushort Priority;
        public uint Delay;
        public uint Interval;
        public uint Deadline;
        public uint Epoch;
        public uint Generation;
        public uint Ordinal;
        /// <summary>
        /// The sixteen pairs are inline value fields, so they fill 128 contiguous bytes at offsets
        /// 96 through 223.
        /// </summary>
        public DwordPair Pair1;
        public DwordPair Pair2;
        public DwordPair Pair3;
        public DwordPair Pair4;
        public DwordPair Pair5;
        public DwordPair Pair6;
        public DwordPair Pair7;
        public DwordPair Pair8;
        public DwordPair Pair9;
        public DwordPair Pair10;
        public DwordPair Pair11;
        public DwordPair Pair12;
        public DwordPair Pair13;
        public DwordPair Pair14;
        public DwordPair Pair15;
        public DwordPair Pair16;
    }

    /// <summary>
    /// A 4-byte Size prefix followed by an inline 20-byte NativeEntry at offset 4, 24 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NativeSection
    {
        public uint Size;
        public NativeEntry Header;
    }

    /// <summary>
    /// Packed to 240 bytes. The ulong Timestamp lands at offset 24 and Total at offset 72, both
    /// already multiples of 8, and Pair1 starts at offset 112.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NativeInfo
    {
        public ushort Version;
        public byte Kind;
        public byte Subkind;
        public uint Alignment;
        public uint Offset;
        public uint Length;
        public uint Checksum;
        public uint Reserved;
        public ulong Timestamp;
        public uint BaseAddress;
        public uint Limit;
        public ushort Level;
        public ushort Layer;
        public ushort Mode;
        public ushort Scope;
        public ushort Rank;
        public ushort Slot;
        public uint Count;
        public uint Start;
        public uint End;
        public uint Span;
        public ushort Left;
        public ushort Right;
        public ulong Total;
        public ulong Used;
        public ulong Free;
        public ulong Capacity;
        public uint Mark;
        public uint Epoch;
        public DwordPair Pair1;
        public DwordPair Pair2;
        public DwordPair Pair3;
        public DwordPair Pair4;
        public DwordPair Pair5;
        public DwordPair Pair6;
        public DwordPair Pair7;
        public DwordPair Pair8;
        public DwordPair Pair9;
        public DwordPair Pair10;
        public DwordPair Pair11;
        public DwordPair Pair12;
        public DwordPair Pair13;
        public DwordPair Pair14;
        public DwordPair Pair15;
        public DwordPair Pair16;
    }

    /// <summary>
    /// Thirty ushorts fill offsets 0 through 59, so Total2 starts at offset 60 and the struct is 64
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NativeRecord
    {
        public ushort Code;
        public ushort Width;
        public ushort Height;
        public ushort Depth;
        public ushort Status;
        public ushort Option;
        public ushort Mode;
        public ushort Flags;
        public ushort Group;
        public ushort Channel;
        public ushort Bank;
        public ushort Line;
        public ushort Column;
        public ushort Row;
        public ushort Page;
        public ushort Sector;
        public ushort Track;
        public ushort Unit;
        public ushort Tag;
        public ushort Zone;
        public ushort Region;
        public ushort Lane;
        public ushort Sublane;
        public ushort Bay;
        public ushort Pin;
        public ushort Pad;
        public ushort Gate;
        public ushort Cell;
        public ushort Level2;
        public ushort Phase;
        public uint Total2;
    }
}
