/*
 * Defines fixed binary layouts for headers, table entries and records, so a run of bytes can be
 * mapped onto a struct field by field. Most layouts use Pack = 1, which stops the runtime from
 * inserting padding, so each field's offset is the sum of the sizes of the fields before it.
 * Larger layouts nest smaller ones: FileHeader and ExtendedHeader end in sixteen UintPair values,
 * and TableEntry embeds EntryInfo. The types hold data only and have no methods.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Media;
using Image = System.Drawing.Image;

internal static class PackedLayouts
{

    /// <summary>
    /// Spans 240 bytes. Magic and the two version bytes fill bytes 0 to 3, Value64 sits at offset
    /// 24, and Address1 to Address4 cover bytes 72 to 103. The sixteen 8-byte pairs from
    /// HeaderBlock to FooterBlock occupy bytes 112 to 239. Adding, removing or reordering any field
    /// shifts every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FileHeader
    {
        public UInt16 Magic;
        public byte MajorVersion;
        public byte MinorVersion;
        public UInt32 Reserved1;
        public UInt32 Checksum;
        public UInt32 Reserved2;
        public UInt32 Timestamp;
        public UInt32 RecordCount;
        public UInt64 Value64;
        public UInt32 Reserved3;
        public UInt32 Flags;
        public UInt16 Width;
        public UInt16 Height;
        public UInt16 Depth;
        public UInt16 Channels;
        public UInt16 BitsPerChannel;
        public UInt16 Compression;
        public UInt32 DataOffset;
        public UInt32 DataLength;
        public UInt32 IndexOffset;
        public UInt32 IndexLength;
        public UInt16 Alignment;
        public UInt16 Padding;
        public UInt64 Address1;
        public UInt64 Address2;
        public UInt64 Address3;
        public UInt64 Address4;
        public UInt32 Ordinal;
        public UInt32 Count;
        public UintPair HeaderBlock;
        public UintPair TrailerBlock;
        public UintPair PrimaryBlock;
        public UintPair SecondaryBlock;
        public UintPair TertiaryBlock;
        public UintPair ExtraBlockA;
        public UintPair ExtraBlockB;
        public UintPair IndexBlock;
        public UintPair DataBlock;
        public UintPair MetaBlockA;
        public UintPair MetaBlockB;
        public UintPair SignatureBlock;
        public UintPair PaddingBlockA;
        public UintPair PaddingBlockB;
        public UintPair CertificateBlock;
        public UintPair FooterBlock;
    }

    /// <summary>
    /// Spans 24 bytes: a 4-byte Id followed by the 20-byte EntryInfo, so a table of n entries takes
    /// 24 × n bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TableEntry
    {
        public UInt32 Id;
        public EntryInfo Info;
    }

    /// <summary>
    /// Spans 224 bytes: 96 bytes of fixed fields up to Extent6, then Block1 to Block16 at 8 bytes
    /// each, starting at offset 96.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExtendedHeader
    {
        public UInt16 Tag;
        public byte Revision;
        public byte Subrevision;
        public UInt32 Identifier;
        public UInt32 Reserved1;
        public UInt32 Reserved2;
        public UInt32 Reserved3;
        public UInt32 Reserved4;
        public UInt32 Offset1;
        public UInt32 Offset2;
        public UInt32 Offset3;
        public UInt32 Offset4;
        public UInt16 Code1;
        public UInt16 Code2;
        public UInt16 Code3;
        public UInt16 Code4;
        public UInt16 Code5;
        public UInt16 Code6;
        public UInt32 Count1;
        public UInt32 Count2;
        public UInt32 Count3;
        public UInt32 Count4;
        public UInt16 Level1;
        public UInt16 Level2;
        public UInt32 Extent1;
        public UInt32 Extent2;
        public UInt32 Extent3;
        public UInt32 Extent4;
        public UInt32 Extent5;
        public UInt32 Extent6;
        public UintPair Block1;
        public UintPair Block2;
        public UintPair Block3;
        public UintPair Block4;
        public UintPair Block5;
        public UintPair Block6;
        public UintPair Block7;
        public UintPair Block8;
        public UintPair Block9;
        public UintPair Block10;
        public UintPair Block11;
        public UintPair Block12;
        public UintPair Block13;
        public UintPair Block14;
        public UintPair Block15;
        public UintPair Block16;
    }

    /// <summary>
    /// The thirty 2-byte slots take bytes 0 to 59, which leaves Checksum at offset 60 and a total
    /// size of 64 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RecordBlock
    {
        public UInt16 Slot01;
        public UInt16 Slot02;
        public UInt16 Slot03;
        public UInt16 Slot04;
        public UInt16 Slot05;
        public UInt16 Slot06;
        public UInt16 Slot07;
        public UInt16 Slot08;
        public UInt16 Slot09;
        public UInt16 Slot10;
        public UInt16 Slot11;
        public UInt16 Slot12;
        public UInt16 Slot13;
        public UInt16 Slot14;
        public UInt16 Slot15;
        public UInt16 Slot16;
        public UInt16 Slot17;
        public UInt16 Slot18;
        public UInt16 Slot19;
        public UInt16 Slot20;
        public UInt16 Slot21;
        public UInt16 Slot22;
        public UInt16 Slot23;
        public UInt16 Slot24;
        public UInt16 Slot25;
        public UInt16 Slot26;
        public UInt16 Slot27;
        public UInt16 Slot28;
        public UInt16 Slot29;
        public UInt16 Slot30;
        public UInt32 Checksum;
    }

    /// <summary>
    /// Low sits at offset 0 and High at offset 4, for 8 bytes in all; every layout that embeds this
    /// struct depends on that fixed size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UintPair
    {
        public UInt32 Low;
        public UInt32 High;
    }

    /// <summary>
    /// This struct has no StructLayout attribute, so default sequential layout and alignment apply.
    /// Its fields already fall on natural boundaries, which gives 40 bytes, with Timestamp at
    /// offset 0 and Extra at offset 36.
    /// </summary>
    public struct MetaRecord
    {
        public Int64 Timestamp;
        public UInt32 Value1;
        public UInt32 Value2;
        public UInt32 Value3;
        public UInt32 Value4;
        public UInt32 Value5;
        public UInt32 Value6;
        public UInt16 Code;
        public UInt16 Kind;
        public UInt32 Extra;
    }

    /// <summary>
    /// This struct also uses the default layout. Uid and Gid take 2 bytes each at offsets 8 and 10,
    /// so AccessTime starts at 12 and the struct ends at 40 bytes.
    /// </summary>
    public struct StatRecord
    {
        public UInt32 Size;
        public UInt32 Mode;
        public UInt16 Uid;
        public UInt16 Gid;
        public UInt32 AccessTime;
        public UInt32 ModifyTime;
        public UInt32 ChangeTime;
        public UInt32 Links;
        public UInt32 Device;
        public UInt32 Inode;
        public UInt32 BlockCount;
    }


    /// <summary>
    /// Spans 20 bytes: Kind and Attributes at offsets 0 and 2, StartCluster, Length and Crc at 4, 8
    /// and 12, and Group and Index at 16 and 18.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EntryInfo
    {
        public UInt16 Kind;
        public UInt16 Attributes;
        public UInt32 StartCluster;
        public UInt32 Length;
        public UInt32 Crc;
        public UInt16 Group;
        public UInt16 Index;
    }
}
