/*
 * Buffers decoded output in a ring buffer that is written to the stream each time it fills. It
 * also lets earlier bytes be read back by distance to repeat matches. Create sizes the buffer, and
 * Init binds a stream; the write position pos wraps to zero after each full flush.
 */
using System.IO;

public class SlidingWindow
{
	public byte GetByte(uint distance)
	{
		// Unsigned subtraction wraps around the ring. For example, windowSize 4096, pos 2 and
		// distance 5 give 2−6, which wraps to a huge value; adding 4096 brings it to 4092.
		uint index = this.pos - distance - 1u;
		if (index >= this.windowSize)
		{
			index += this.windowSize;
		}
		return this.buffer[(int)index];
	}

	public void Flush()
	{
		uint count = this.pos - this.streamPos;
		if (count == 0u)
		{
			return;
		}
		this.stream.Write(this.buffer, (int)this.streamPos, (int)count);
		// pos resets only when the buffer is full, so partial flushes keep appending after the
		// bytes already written.
		if (this.pos >= this.windowSize)
		{
			this.pos = 0u;
		}
		this.streamPos = this.pos;
	}

	public void Create(uint size)
	{
		// An equal size keeps the existing buffer, but positions are still reset.
		if (this.windowSize != size)
		{
			this.buffer = new byte[size];
		}
		this.windowSize = size;
		this.pos = 0u;
		this.streamPos = 0u;
	}

	public void CopyMatch(uint distance, uint length)
	{
		uint index = this.pos - distance - 1u;
		if (index >= this.windowSize)
		{
			index += this.windowSize;
		}
		while (length > 0u)
		{
			if (index >= this.windowSize)
			{
				index = 0u;
			}
			// Bytes are copied one at a time, so a distance shorter than the length repeats bytes
			// that were just written.
			this.buffer[(int)this.pos++] = this.buffer[(int)index++];
			if (this.pos >= this.windowSize)
			{
				this.Flush();
			}
			length -= 1u;
		}
	}

	public void Init(Stream outStream, bool solid)
	{
		// Release flushes anything pending to the previous stream before the new one replaces it.
		this.Release();
		this.stream = outStream;
		if (!solid)
		{
			this.streamPos = 0u;
			this.pos = 0u;
			this.totalBytes = 0u;
		}
	}

	public SlidingWindow()
	{
	}

	public void Release()
	{
		this.Flush();
		this.stream = null;
	}

	public void PutByte(byte value)
	{
		this.buffer[(int)this.pos++] = value;
		if (this.pos >= this.windowSize)
		{
			this.Flush();
		}
	}

	private System.IO.Stream stream;

	private uint pos;

	private uint streamPos;

	public uint totalBytes;

	private uint windowSize;

	private byte[] buffer;

	private uint reserved = 1u;
}
