/*
 * Declares byte-exact layouts for reading binary headers. Most structs use Pack = 1, so fields sit
 * back to back with no padding and each offset equals the sum of the sizes before it. That lets a
 * struct be read directly from a byte buffer at a known position. The DOS-style block, the two
 * optional-header blocks and Pair follow the field order of the PE file format, so their sizes
 * must match it exactly for reads to line up.
 */
using System.Runtime.InteropServices;

internal static partial class NativeStructs
{
    /// <summary>
    /// 20 bytes: Major at 0, Minor at 2, Flags at 4, Size at 8, Offset at 12, Reserved1 at 16 and
    /// Reserved2 at 18.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ImageHeader
    {
        public ushort Major;
        public ushort Minor;
        public uint Flags;
        public uint Size;
        public uint Offset;
        public ushort Reserved1;
        public ushort Reserved2;
    }

    /// <summary>
    /// No Pack is set, so default alignment applies; the fields still need no padding: 8 + six
    /// times 4 + two times 2 + 4 gives 40 bytes.
    /// </summary>
    public struct LargeRecord
    {
        public long Identifier;
        public uint Count;
        public uint Index;
        public uint Length;
        public uint Position;
        public uint Low;
        public uint High;
        public ushort Kind;
        public ushort Extra;
        public uint Checksum;
    }

    /// <summary>
    /// Also uses default alignment without padding: 4 + 4 + 2 + 2 + seven times 4 gives 40 bytes.
    /// </summary>
    public struct ExtendedRecord
    {
        public uint First;
        public uint Second;
        public ushort Tag;
        public ushort Code;
        public uint Offset1;
        public uint Offset2;
        public uint Offset3;
        public uint Offset4;
        public uint Offset5;
        public uint Offset6;
        public uint Offset7;
    }

    /// <summary>
    /// 24 bytes: the 4-byte Id, then the 20-byte header starting at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IndexedEntry
    {
        public uint Id;
        public ImageHeader Header;
    }

    /// <summary>
    /// Thirty 2-byte fields fill 60 bytes, so the block is 64 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct WideBlock
    {
        public ushort Magic;
        public ushort BytesOnLastPage;
        public ushort Pages;
        public ushort Relocations;
        public ushort HeaderParagraphs;
        public ushort MinAlloc;
        public ushort MaxAlloc;
        public ushort InitialSs;
        public ushort InitialSp;
        public ushort Checksum;
        public ushort InitialIp;
        public ushort InitialCs;
        public ushort RelocationTableOffset;
        public ushort OverlayNumber;
        public ushort Reserved1A;
        public ushort Reserved1B;
        public ushort Reserved1C;
        public ushort Reserved1D;
        public ushort OemId;
        public ushort OemInfo;
        public ushort Reserved2A;
        public ushort Reserved2B;
        public ushort Reserved2C;
        public ushort Reserved2D;
        public ushort Reserved2E;
        public ushort Reserved2F;
        public ushort Reserved2G;
        public ushort Reserved2H;
        public ushort Reserved2I;
        public ushort Reserved2J;
        /// <summary>
        /// Sits at offset 60, the last four bytes of the block; in the PE format it gives the file
        /// offset of the next header.
        /// </summary>
        public uint NewHeaderOffset;
    }

    /// <summary>
    /// The 64-bit optional-header layout, 240 bytes: 112 bytes of fields followed by sixteen 8-byte
    /// directory pairs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LargeBlock
    {
        public ushort Magic;
        public byte MajorLinkerVersion;
        public byte MinorLinkerVersion;
        public uint SizeOfCode;
        public uint SizeOfInitializedData;
        public uint SizeOfUninitializedData;
        public uint AddressOfEntryPoint;
        public uint BaseOfCode;
        /// <summary>
        /// An 8-byte ImageBase takes the place that BaseOfData and a 4-byte ImageBase fill in
        /// NarrowBlock, so SectionAlignment sits at offset 32 in both.
        /// </summary>
        public ulong ImageBase;
        public uint SectionAlignment;
        public uint FileAlignment;
        public ushort MajorOperatingSystemVersion;
        public ushort MinorOperatingSystemVersion;
        public ushort MajorImageVersion;
        public ushort MinorImageVersion;
        public ushort MajorSubsystemVersion;
        public ushort MinorSubsystemVersion;
        public uint Win32VersionValue;
        public uint SizeOfImage;
        public uint SizeOfHeaders;
        public uint CheckSum;
        public ushort Subsystem;
        public ushort DllCharacteristics;
        /// <summary>
        /// These four sizes are 8 bytes here but 4 bytes in NarrowBlock, which is why the
        /// directories start at 112 here and at 96 there.
        /// </summary>
        public ulong SizeOfStackReserve;
        public ulong SizeOfStackCommit;
        public ulong SizeOfHeapReserve;
        public ulong SizeOfHeapCommit;
        public uint LoaderFlags;
        public uint NumberOfRvaAndSizes;
        /// <summary>
        /// NumberOfRvaAndSizes tells how many of these sixteen pairs are meaningful; the layout
        /// always reserves all sixteen.
        /// </summary>
        public Pair Directory0;
        public Pair Directory1;
        public Pair Directory2;
        public Pair Directory3;
        public Pair Directory4;
        public Pair Directory5;
        public Pair Directory6;
        public Pair Directory7;
        public Pair Directory8;
        public Pair Directory9;
        public Pair Directory10;
        public Pair Directory11;
        public Pair Directory12;
        public Pair Directory13;
        public Pair Directory14;
        public Pair Directory15;
    }

    /// <summary>
    /// The 32-bit optional-header layout, 224 bytes: 96 bytes of fields and sixteen directory
    /// pairs; in the PE format the Magic field is what tells it apart from LargeBlock.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NarrowBlock
    {
        public ushort Magic;
        public byte MajorLinkerVersion;
        public byte MinorLinkerVersion;
        public uint SizeOfCode;
        public uint SizeOfInitializedData;
        public uint SizeOfUninitializedData;
        public uint AddressOfEntryPoint;
        public uint BaseOfCode;
        /// <summary>
        /// Present only in this 32-bit layout, placed at offset 24 before the 4-byte ImageBase at
        /// 28.
        /// </summary>
        public uint BaseOfData;
        public uint ImageBase;
        public uint SectionAlignment;
        public uint FileAlignment;
        public ushort MajorOperatingSystemVersion;
        public ushort MinorOperatingSystemVersion;
        public ushort MajorImageVersion;
        public ushort MinorImageVersion;
        public ushort MajorSubsystemVersion;
        public ushort MinorSubsystemVersion;
        public uint Win32VersionValue;
        public uint SizeOfImage;
        public uint SizeOfHeaders;
        public uint CheckSum;
        public ushort Subsystem;
        public ushort DllCharacteristics;
        public uint SizeOfStackReserve;
        public uint SizeOfStackCommit;
        public uint SizeOfHeapReserve;
        public uint SizeOfHeapCommit;
        public uint LoaderFlags;
        public uint NumberOfRvaAndSizes;
        public Pair Directory0;
        public Pair Directory1;
        public Pair Directory2;
        public Pair Directory3;
        public Pair Directory4;
        public Pair Directory5;
        public Pair Directory6;
        public Pair Directory7;
        public Pair Directory8;
        public Pair Directory9;
        public Pair Directory10;
        public Pair Directory11;
        public Pair Directory12;
        public Pair Directory13;
        public Pair Directory14;
        public Pair Directory15;
    }

    /// <summary>
    /// 8 bytes: in each directory entry First is the address and Second the size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Pair
    {
        public uint First;
        public uint Second;
    }
}
