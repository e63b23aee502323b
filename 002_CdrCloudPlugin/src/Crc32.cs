/*
 * Computes a table-driven, bit-reflected checksum over unmanaged memory, and provides Scrambler,
 * which XORs each value with a rotating state. The table is filled once by the static constructor
 * before first use. Scrambler output depends on call order, because each Mix folds its result back
 * into state.
 */
using System;

public static class Crc32
{
	public unsafe static uint ComputeCrc(IntPtr pointer, uint length)
	{
		uint crc = 0u;
		byte* bytes = (byte*)pointer.ToPointer();
		// pointer must cover length readable bytes; crc starts at zero here and is inverted only
		// on return.
		for (int index = 0; index < length; index++)
		{
			crc = table[(int)((bytes[index] ^ crc) & 255u)] ^ crc >> 8;
		}
		return ~crc;
	}

	static Crc32()
	{
		table = new uint[256];
		for (int i = 0; i < table.Length; i++)
		{
			uint value = (uint)i;
			for (int bit = 0; bit < 8; bit++)
			{
				if ((value & 1u) == 1u)
				{
					value = value >> 1 ^ 3988292384u;
				}
				else
				{
					value >>= 1;
				}
			}
			table[i] = value;
		}
	}

	private static uint[] table;
}

public class Scrambler
{
    private uint state;

    public uint Mix(uint value)
    {
        uint result = value ^ state;
        // State rotates left by 7 and absorbs the output, so equal inputs give different results
        // on later calls.
        state = (state << 7 | state >> 25) ^ result;
        return result;
    }

    public Scrambler()
    {
        state = 3011657880u;
    }
}
