/*
 * Computes a CRC-32 with the reflected polynomial over a block of unmanaged memory, using a
 * 256-entry lookup table that the static constructor builds once before first use.
 */
using System;

public static class Crc32Helper
{
    private static uint[] Table;

    public static unsafe uint ComputeChecksum(IntPtr data, uint length)
    {
        // The register starts at zero, and its bits are inverted on return.
        uint crc = 0u;
        byte* bytes = (byte*)data.ToPointer();

        // The caller must ensure that length bytes are readable at data, because nothing checks
        // bounds; with a length of zero the result is ~0, which is 0xFFFFFFFF.
        for (int i = 0; i < length; i++)
        {
            // The low byte of the register XOR the input byte selects a table entry, and the
            // register then shifts right by eight bits.
            crc = Table[(bytes[i] ^ crc) & 0xFF] ^ (crc >> 8);
        }

        return ~crc;
    }

    static Crc32Helper()
    {
        Table = new uint[256];

        for (int index = 0; index < Table.Length; index++)
        {
            uint value = (uint)index;
            for (int bit = 0; bit < 8; bit++)
            {
                if ((value & 1) == 1)
                {
                    // 0xEDB88320 is the CRC-32 polynomial in bit-reversed form.
                    value = (value >> 1) ^ 0xEDB88320u;
                }
                else
                {
                    value = value >> 1;
                }
            }

            Table[index] = value;
        }
    }
}
