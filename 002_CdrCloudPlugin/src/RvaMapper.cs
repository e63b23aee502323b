using System;

internal static class RvaMapper
{
    public static IntPtr ResolveRva(uint rva)
    {
        uint offset;
        NativeStructs.SectionEntry[] table = RvaMapper.sections;
        // With no section table, every RVA is its own offset.
        if (table == null)
        {
            offset = rva;
        }
        else
        {
            offset = 0U;
            for (int i = 0; i < table.Length; i++)
            {
                NativeStructs.SectionEntry section = table[i];
                if (rva < section.VirtualAddress)
                {
                    if (i == 0)
                    {
                        offset = rva;
                    }
                    break;
                }
                if (rva < section.VirtualAddress + section.VirtualSize)
                {
                    // With VirtualAddress 0x1000 and PointerToRawData 0x400, RVA 0x1010 becomes
                    // offset 0x410.
                    offset = section.PointerToRawData + rva - section.VirtualAddress;
                    break;
                }
            }
            // Zero doubles as "not found", so RVA zero and RVAs in gaps or past the last section
            // are rejected.
            if (offset == 0U)
            {
                throw new BadImageFormatException();
            }
        }
        return new IntPtr(RvaMapper.baseAddress + offset);
    }

    public static long GetBaseAddress()
    {
        return RvaMapper.baseAddress;
    }

    private static readonly NativeStructs.SectionEntry[] sections;

    public static readonly long baseAddress;
}
