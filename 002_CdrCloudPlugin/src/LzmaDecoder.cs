/*
 * Decodes an LZMA stream. SetDecoderProperties turns the five-byte header into literal, position
 * and dictionary settings. Decode then resets every adaptive model, pulls bits from rangeDecoder
 * and writes through outWindow until outSize bytes are produced or an end marker appears. Each
 * step decodes whether a literal or a match follows, then whether one of four remembered distances
 * rep0 to rep3 is reused or a new one is read, and a length. SetDecoderProperties must run before
 * Decode, because Init sizes its loops from posStateMask and needs the literal coders.
 */
using System;
using System.IO;

public class LzmaDecoder
{
	private void SetDictionarySize(uint size)
	{
		if (this.dictionarySize != size)
		{
			this.dictionarySize = size;
			// dictionarySizeCheck bounds match distances, and the window is never smaller than
			// 4096 bytes. A new window is built only when the size changes.
			this.dictionarySizeCheck = Math.Max(this.dictionarySize, 1u);
			uint windowSize = Math.Max(this.dictionarySizeCheck, 4096u);
			this.outWindow.Create(windowSize);
		}
	}

	public void SetDecoderProperties(byte[] properties)
	{
		if (properties.Length < 5)
		{
			throw new ArgumentException();
		}
		// The first byte packs three values in base 9 and 5. For example, 93 gives
		// literalContextBits 93%9=3, remainder 10, literalPosBits 10%5=0 and posBits 10/5=2.
		int literalContextBits = (int)properties[0] % 9;
		int remainder = (int)properties[0] / 9;
		int literalPosBits = remainder % 5;
		int posBits = remainder / 5;
		if (posBits > 4)
		{
			throw new ArgumentException();
		}
		uint size = 0u;
		for (int i = 0; i < 4; i++)
		{
			// Bytes 1 to 4 form the dictionary size, low byte first.
			size += (uint)properties[1 + i] << i * 8;
		}
		this.SetDictionarySize(size);
		this.SetLiteralProperties(literalPosBits, literalContextBits);
		this.SetPosBitsProperties(posBits);
	}

	public void Decode(Stream inStream, Stream outStream, long outSize)
	{
		this.Init(inStream, outStream);
		StateHelpers.StateMachine state = default(StateHelpers.StateMachine);
		state.Reset();
		uint rep0 = 0u;
		uint rep1 = 0u;
		uint rep2 = 0u;
		uint rep3 = 0u;
		ulong nowPos = 0UL;
		ulong outSize64 = (ulong)outSize;
		// The first symbol must be a literal, so a set match bit here throws. It is decoded with
		// position 0 and previous byte 0 because the window holds nothing yet.
		if (nowPos < outSize64)
		{
			if (this.isMatchDecoders[(int)state.State << 4].DecodeBit(this.rangeDecoder) != 0u)
			{
				throw new InvalidDataException();
			}
			state.UpdateShortRep();
			byte firstByte = this.literalDecoder.DecodeNormal(this.rangeDecoder, 0u, (byte)0);
			this.outWindow.PutByte(firstByte);
			nowPos += 1UL;
		}
		while (nowPos < outSize64)
		{
			// For example, posBits 2 gives mask 3, so position 6 uses posState 2. Each state owns
			// 16 slots, which matches the 192-entry tables.
			uint posState = (uint)nowPos & this.posStateMask;
			if (this.isMatchDecoders[((int)state.State << 4) + (int)posState].DecodeBit(this.rangeDecoder) == 0u)
			{
				byte decoded;
				byte prevByte = this.outWindow.GetByte(0u);
				// Outside the low states, the literal is decoded against the byte at distance
				// rep0.
				if (!state.IsLowState())
				{
					decoded = this.literalDecoder.DecodeWithMatchByte(this.rangeDecoder, (uint)nowPos, prevByte, this.outWindow.GetByte(rep0));
				}
				else
				{
					decoded = this.literalDecoder.DecodeNormal(this.rangeDecoder, (uint)nowPos, prevByte);
				}
				this.outWindow.PutByte(decoded);
				state.UpdateShortRep();
				nowPos += 1UL;
				continue;
			}
			uint len;
			if (this.isRepDecoders[(int)state.State].DecodeBit(this.rangeDecoder) == 1u)
			{
				if (this.isRepG0Decoders[(int)state.State].DecodeBit(this.rangeDecoder) == 0u)
				{
					// A zero bit here copies a single byte from distance rep0 and skips the length
					// decode.
					if (this.isRep0LongDecoders[((int)state.State << 4) + (int)posState].DecodeBit(this.rangeDecoder) == 0u)
					{
						state.UpdateLiteral();
						this.outWindow.PutByte(this.outWindow.GetByte(rep0));
						nowPos += 1UL;
						continue;
					}
				}
				else
				{
					// The chosen older distance moves to rep0, and the ones in front of it shift
					// back one place, so recent distances stay ordered.
					uint distance;
					if (this.isRepG1Decoders[(int)state.State].DecodeBit(this.rangeDecoder) == 0u)
					{
						distance = rep1;
					}
					else
					{
						if (this.isRepG2Decoders[(int)state.State].DecodeBit(this.rangeDecoder) == 0u)
						{
							distance = rep2;
						}
						else
						{
							distance = rep3;
							rep3 = rep2;
						}
						rep2 = rep1;
					}
					rep1 = rep0;
					rep0 = distance;
				}
				// Lengths start at 2, so decoded values 0 to 271 give 2 to 273.
				len = this.repLenDecoder.Decode(this.rangeDecoder, posState) + 2u;
				state.UpdateRep();
			}
			else
			{
				// A new distance pushes the history back, and rep3's old value is dropped.
				rep3 = rep2;
				rep2 = rep1;
				rep1 = rep0;
				len = 2u + this.lenDecoder.Decode(this.rangeDecoder, posState);
				state.UpdateMatch();
				uint posSlot = this.posSlotDecoder[(int)StateHelpers.ClampToRange(len)].Decode(this.rangeDecoder);
				if (posSlot >= 4u)
				{
					// For example, posSlot 9 gives numDirectBits 3 and rep0 (2|1)<<3=24. Three
					// reverse-decoded bits then add 0 to 7, giving 24 to 31, read from posDecoders
					// at base 24−9−1=14.
					int numDirectBits = (int)(posSlot >> 1) - 1;
					rep0 = (2u | posSlot & 1u) << numDirectBits;
					if (posSlot < 14u)
					{
						rep0 += BitTreeDecoder.ReverseDecode(this.posDecoders, rep0 - posSlot - 1u, this.rangeDecoder, numDirectBits);
					}
					else
					{
						// Large slots read their middle bits without models and then four modelled
						// low bits. For example, posSlot 14 starts at 128, adds 2 direct bits
						// shifted by 4 and adds 4 aligned bits.
						rep0 += this.rangeDecoder.DecodeDirectBits(numDirectBits - 4) << 4;
						rep0 += this.posAlignDecoder.DecodeReverse(this.rangeDecoder);
					}
				}
				else
				{
					rep0 = posSlot;
				}
			}
			// rep0 holds the distance minus one, since the window steps back rep0+1 bytes. A
			// distance beyond the bytes written or beyond the dictionary throws, except all ones,
			// which ends decoding early.
			if (rep0 >= this.outWindow.totalBytes + nowPos || rep0 >= this.dictionarySizeCheck)
			{
				if (rep0 == uint.MaxValue)
				{
					break;
				}
				throw new InvalidDataException();
			}
			this.outWindow.CopyMatch(rep0, len);
			nowPos += (ulong)len;
		}
		// Flush must come before Release so buffered bytes reach outStream.
		this.outWindow.Flush();
		this.outWindow.Release();
		this.rangeDecoder.ReleaseStream();
	}

	private void Init(Stream inStream, Stream outStream)
	{
		this.rangeDecoder.InitStream(inStream);
		this.outWindow.Init(outStream, false);
		for (uint i = 0u; i < 12u; i += 1u)
		{
			// Only the first posStateMask+1 slots of each 16-slot row are reset, because only
			// those are ever indexed.
			for (uint j = 0u; j <= this.posStateMask; j += 1u)
			{
				uint index = (i << 4) + j;
				this.isMatchDecoders[(int)index].Init();
				this.isRep0LongDecoders[(int)index].Init();
			}
			this.isRepDecoders[(int)i].Init();
			this.isRepG0Decoders[(int)i].Init();
			this.isRepG1Decoders[(int)i].Init();
			this.isRepG2Decoders[(int)i].Init();
		}
		this.literalDecoder.InitAll();
		for (uint i = 0u; i < 4u; i += 1u)
		{
			this.posSlotDecoder[(int)i].Init();
		}
		for (uint i = 0u; i < 114u; i += 1u)
		{
			this.posDecoders[(int)i].Init();
		}
		this.lenDecoder.Init();
		this.repLenDecoder.Init();
		this.posAlignDecoder.Init();
	}

	private void SetLiteralProperties(int literalPosBits, int literalContextBits)
	{
		if (literalPosBits > 8)
		{
			throw new ArgumentException();
		}
		if (literalContextBits > 8)
		{
			throw new ArgumentException();
		}
		this.literalDecoder.Create(literalPosBits, literalContextBits);
	}

	private void SetPosBitsProperties(int posBits)
	{
		if (posBits > 4)
		{
			throw new ArgumentException();
		}
		uint numPosStates = 1u << posBits;
		this.lenDecoder.Create(numPosStates);
		this.repLenDecoder.Create(numPosStates);
		this.posStateMask = numPosStates - 1u;
	}

	/// <summary>
	/// dictionarySize starts at uint.MaxValue, so the first SetDictionarySize with any other size
	/// builds the window.
	/// </summary>
	public LzmaDecoder()
	{
		this.reserved = 1u;
		this.outWindow = new SlidingWindow();
		this.rangeDecoder = new RangeDecoder();
		this.isMatchDecoders = new RangeBitDecoder[192];
		this.isRepDecoders = new RangeBitDecoder[12];
		this.isRepG0Decoders = new RangeBitDecoder[12];
		this.isRepG1Decoders = new RangeBitDecoder[12];
		this.isRepG2Decoders = new RangeBitDecoder[12];
		this.isRep0LongDecoders = new RangeBitDecoder[192];
		this.posSlotDecoder = new BitTreeDecoder[4];
		this.posDecoders = new RangeBitDecoder[114];
		this.posAlignDecoder = new BitTreeDecoder(4);
		this.lenDecoder = new LzmaDecoder.LenDecoder();
		this.repLenDecoder = new LzmaDecoder.LenDecoder();
		this.literalDecoder = new LzmaDecoder.LiteralDecoder();
		this.dictionarySize = uint.MaxValue;
		for (int i = 0; i < 4; i++)
		{
			// There are four six-bit slot trees, one per clamped length bucket, each giving slots
			// 0 to 63.
			this.posSlotDecoder[i] = new BitTreeDecoder(6);
		}
	}

	private readonly LzmaDecoder.LenDecoder lenDecoder;

	private readonly LzmaDecoder.LenDecoder repLenDecoder;

	private readonly RangeBitDecoder[] isRepG2Decoders;

	private uint posStateMask;

	private readonly RangeBitDecoder[] isRepDecoders;

	private readonly SlidingWindow outWindow;

	private readonly RangeBitDecoder[] isRep0LongDecoders;

	private readonly RangeBitDecoder[] isRepG0Decoders;

	private BitTreeDecoder posAlignDecoder;

	private readonly RangeBitDecoder[] posDecoders;

	private readonly LzmaDecoder.LiteralDecoder literalDecoder;

	private readonly RangeDecoder rangeDecoder;

	private readonly BitTreeDecoder[] posSlotDecoder;

	private readonly RangeBitDecoder[] isRepG1Decoders;

	private uint dictionarySizeCheck;

	private uint dictionarySize;

	private readonly RangeBitDecoder[] isMatchDecoders;

	private uint reserved;

	private class LiteralDecoder
	{
		private LzmaDecoder.LiteralDecoder.LiteralCoder[] coders;

		private int numPrevBits;

		private int numPosBits;

		private uint posMask;

		private uint GetState(uint pos, byte prevByte)
		{
			// The high bits of the previous byte and the low position bits pick a coder. For
			// example, 3 context bits, no position bits and prevByte 160 give 160>>5=5.
			return ((pos & this.posMask) << this.numPrevBits) + (uint)(prevByte >> 8 - this.numPrevBits);
		}

		private uint reserved = 1u;

		public LiteralDecoder()
		{
		}

		public void InitAll()
		{
			uint numStates = 1u << this.numPrevBits + this.numPosBits;
			for (uint i = 0u; i < numStates; i += 1u)
			{
				this.coders[(int)i].Init();
			}
		}

		public byte DecodeNormal(RangeDecoder rangeDecoder, uint pos, byte prevByte)
		{
			return this.coders[(int)this.GetState(pos, prevByte)].DecodePlain(rangeDecoder);
		}

		public byte DecodeWithMatchByte(RangeDecoder rangeDecoder, uint pos, byte prevByte, byte matchByte)
		{
			return this.coders[(int)this.GetState(pos, prevByte)].DecodeMatched(rangeDecoder, matchByte);
		}

		public void Create(int numPosBits, int numPrevBits)
		{
			// Coders are rebuilt only when the bit counts change, so repeated headers keep their
			// tables.
			if (this.coders != null && this.numPrevBits == numPrevBits && this.numPosBits == numPosBits)
			{
				return;
			}
			this.numPosBits = numPosBits;
			this.posMask = (1u << numPosBits) - 1u;
			this.numPrevBits = numPrevBits;
			uint numStates = 1u << this.numPrevBits + this.numPosBits;
			this.coders = new LzmaDecoder.LiteralDecoder.LiteralCoder[(int)numStates];
			for (uint i = 0u; i < numStates; i += 1u)
			{
				this.coders[(int)i].CreateProbs();
			}
		}

		/// <summary>
		/// Each coder holds 768 models: 256 for plain decoding and two 256-entry banks chosen by
		/// the match byte's current bit.
		/// </summary>
		internal struct LiteralCoder
		{
			private RangeBitDecoder[] decoders;

			public byte DecodeMatched(RangeDecoder rangeDecoder, byte matchByte)
			{
				uint symbol = 1u;
				do
				{
					uint matchBit = (uint)(matchByte >> 7 & 1);
					matchByte <<= 1;
					uint bit = this.decoders[(1 + (int)matchBit << 8) + (int)symbol].DecodeBit(rangeDecoder);
					symbol = symbol << 1 | bit;
					// Once a decoded bit differs from the match byte, the match byte no longer
					// predicts anything, so the rest is decoded with the plain models.
					if (matchBit != bit)
					{
						while (symbol < 256u)
						{
							symbol = symbol << 1 | this.decoders[(int)symbol].DecodeBit(rangeDecoder);
						}
						break;
					}
				}
				while (symbol < 256u);
				// symbol ends in the range 256 to 511, so the cast drops the leading 1 and keeps
				// the eight decoded bits.
				return (byte)symbol;
			}

			public byte DecodePlain(RangeDecoder rangeDecoder)
			{
				uint symbol = 1u;
				do
				{
					symbol = symbol << 1 | this.decoders[(int)symbol].DecodeBit(rangeDecoder);
				}
				while (symbol < 256u);
				return (byte)symbol;
			}

			public void Init()
			{
				for (int i = 0; i < 768; i++)
				{
					this.decoders[i].Init();
				}
			}

			public void CreateProbs()
			{
				this.decoders = new RangeBitDecoder[768];
			}
		}
	}

	private class LenDecoder
	{
		private uint numPosStates;

		private readonly BitTreeDecoder[] midCoder;

		private BitTreeDecoder highCoder;

		private RangeBitDecoder choice2;

		private readonly BitTreeDecoder[] lowCoder;

		private RangeBitDecoder choice;

		public void Init()
		{
			this.choice.Init();
			for (uint i = 0u; i < this.numPosStates; i += 1u)
			{
				this.lowCoder[(int)i].Init();
				this.midCoder[(int)i].Init();
			}
			this.choice2.Init();
			this.highCoder.Init();
		}

		/// <summary>
		/// A zero first choice gives 0 to 7 from the per-position low tree, then 8 to 15 from the
		/// mid tree, and otherwise 16 to 271 from the shared eight-bit high tree.
		/// </summary>
		public uint Decode(RangeDecoder rangeDecoder, uint posState)
		{
			if (this.choice.DecodeBit(rangeDecoder) == 0u)
			{
				return this.lowCoder[(int)posState].Decode(rangeDecoder);
			}
			uint symbol = 8u;
			if (this.choice2.DecodeBit(rangeDecoder) == 0u)
			{
				symbol += this.midCoder[(int)posState].Decode(rangeDecoder);
			}
			else
			{
				symbol += 8u;
				symbol += this.highCoder.Decode(rangeDecoder);
			}
			return symbol;
		}

		public LenDecoder()
		{
			this.lowCoder = new BitTreeDecoder[16];
			this.midCoder = new BitTreeDecoder[16];
			this.highCoder = new BitTreeDecoder(8);
		}

		/// <summary>
		/// Trees are added only for position states above the current count, and the count is never
		/// lowered. At most 16 fit, matching posBits up to 4.
		/// </summary>
		public void Create(uint numPosStates)
		{
			for (uint i = this.numPosStates; i < numPosStates; i += 1u)
			{
				this.lowCoder[(int)i] = new BitTreeDecoder(3);
				this.midCoder[(int)i] = new BitTreeDecoder(3);
			}
			this.numPosStates = numPosStates;
		}
	}
}
