/// <summary>
/// Decodes fixed-width numbers from a range decoder by walking a binary tree of adaptive bit
/// models, indexed from 1 so node n has children 2n and 2n+1. Decode reads bits most significant
/// first and drops the leading 1. For example, with 3 levels, bits 0,1,1 walk 1→2→5→11, giving
/// 11−8=3. DecodeReverse and the static ReverseDecode take bits least significant first; the static
/// one reads a shared array offset by startIndex. Init must run before decoding.
/// </summary>
internal struct BitTreeDecoder
{
	public uint DecodeReverse(RangeDecoder rangeDecoder)
	{
		uint num = 1u;
		uint result = 0u;
		for (int i = 0; i < this.numBitLevels; i++)
		{
			uint num2 = this.models[(int)num].DecodeBit(rangeDecoder);
			num <<= 1;
			num += num2;
			result |= num2 << i;
		}
		return result;
	}

	public void Init()
	{
		for (uint num = 1u; num < 1 << this.numBitLevels; num += 1u)
		{
			this.models[(int)num].Init();
		}
	}

	public static uint ReverseDecode(RangeBitDecoder[] models, uint startIndex, RangeDecoder rangeDecoder, int numBitLevels)
	{
		uint num = 1u;
		uint num2 = 0u;
		for (int j = 0; j < numBitLevels; j++)
		{
			uint num3 = models[(int)(startIndex + num)].DecodeBit(rangeDecoder);
			num <<= 1;
			num += num3;
			num2 |= num3 << j;
		}
		return num2;
	}

	public uint Decode(RangeDecoder rangeDecoder)
	{
		uint num = 1u;
		for (int i = this.numBitLevels; i > 0; i--)
		{
			num = (num << 1) + this.models[(int)num].DecodeBit(rangeDecoder);
		}
		return num - (1u << this.numBitLevels);
	}

	public BitTreeDecoder(int numBitLevels)
	{
		this.numBitLevels = numBitLevels;
		this.models = new RangeBitDecoder[1 << numBitLevels];
	}

	private readonly RangeBitDecoder[] models;

	private readonly int numBitLevels;
}
