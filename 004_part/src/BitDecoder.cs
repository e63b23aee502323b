using System.IO;

/// <summary>
/// An adaptive binary probability model, used together with
/// the range decoder to decode single bits.
/// </summary>
internal struct BitDecoder
{
    private uint Prob;

    /// <summary>
    /// Decodes a bit according to the prob-model.
    /// </summary>
    /// <param name="rd">Instance of the range decoder.</param>
    /// <returns>
    /// The decoded bit.
    /// </returns>
    public uint DecodeBit(RangeDecoder rd)
    {
        // Prob is the chance of a 0 bit out of 2048. For example, with range 0x80000000 and Prob
        // 1024, newBound is 0x40000000, which is half the range.
        uint newBound = (rd.range >> 11) * this.Prob;
        if (rd.code < newBound)
        {
            rd.range = newBound;
            // Moves Prob 1/32 of the way toward 2048. For example, 1024 becomes 1056.
            this.Prob += (2048 - this.Prob) >> 5;
            // Keeps range at 2^24 or above by shifting in one more input byte. At end of stream
            // ReadByte returns -1, which the cast turns into 0xFF.
            if (rd.range < 16777216)
            {
                rd.code = (rd.code << 8) | (byte)rd.stream.ReadByte();
                rd.range <<= 8;
            }

            return 0;
        }
        else
        {
            rd.range -= newBound;
            rd.code -= newBound;
            // Moves Prob 1/32 of the way toward 0. For example, 1024 becomes 992.
            this.Prob -= this.Prob >> 5;
            if (rd.range < 16777216)
            {
                rd.code = (rd.code << 8) | (byte)rd.stream.ReadByte();
                rd.range <<= 8;
            }

            return 1;
        }
    }

    /// <summary>
    /// Initializes the decoder prob-model.
    /// </summary>
    public void Init()
    {
        // 1024 of 2048 gives equal odds for 0 and 1.
        this.Prob = 1024;
    }
}
/// <summary>
/// Represents a sliding-window, which holds a decoded data stream.
/// </summary>
public class OutWindow
{
    private Stream stream; ///<summary>Output stream.</summary>
    private uint pos; ///<summary>Record for the latest position into the window.</summary>
    private uint lastEmptyPos; ///<summary>Position in the window up to which data has been written to the stream.</summary>
    private uint size; ///<summary>The sliding-window size.</summary>
    /// <summary>
    /// The total number of bytes.
    /// </summary>
    public uint TotalBytes;
    private byte[] window; ///<summary>The array used to store the sliding window.</summary>
    private uint tracking = 1;

    /// <summary>
    /// Output the remaining data to stream.
    /// </summary>
    public void Flush()
    {
        uint size = this.pos - this.lastEmptyPos;
        if (size == 0)
        {
            return;
        }

        this.stream.Write(this.window, (int)this.lastEmptyPos, (int)size);
        // Once the whole buffer has been written out, writing restarts at the start of the window.
        if (this.pos >= this.size)
        {
            this.pos = 0;
        }

        this.lastEmptyPos = this.pos;
    }

    /// <summary>
    /// Gets the byte that was previously written (or current) in a
    /// period of window, the period starting from the current writing.
    /// </summary>
    /// <param name="stepBackward">
    /// A value that indicates current byte is stepping backward.
    /// </param>
    /// <returns>
    /// The byte value that was previously written.
    /// </returns>
    public byte GetByte(uint stepBackward)
    {
        // Unsigned underflow wraps to a huge value, and adding size brings it back. For example,
        // size 16, pos 2 and stepBackward 4 give 13. stepBackward must stay below size.
        uint i = this.pos - stepBackward - 1;
        if (i >= this.size)
        {
            i += this.size;
        }

        return this.window[i];
    }

    /// <summary>
    /// Writes a byte into sliding-window.
    /// </summary>
    /// <param name="b">A byte.</param>
    public void PutByte(byte b)
    {
        this.window[this.pos++] = b;

        if (this.pos >= this.size)
        {
            this.Flush();
        }
    }

    /// <summary>
    /// Copies a sequence of bytes, starting at a given distance back and length.
    /// </summary>
    /// <param name="reloc">The distance back from the current position.</param>
    /// <param name="length">The number of bytes.</param>
    public void CopyMatch(uint reloc, uint length)
    {
        uint pos = this.pos - reloc - 1;
        if (pos >= this.size)
        {
            pos += this.size;
        }

        for (; length > 0; length--)
        {
            if (pos >= this.size)
            {
                pos = 0;
            }

            // Copying one byte at a time lets a match overlap its own output. For example, reloc 0
            // and length 5 repeat the last byte five times.
            this.window[this.pos++] = this.window[pos++];
            if (this.pos >= this.size)
            {
                this.Flush();
            }
        }
    }

    /// <summary>
    /// Shuts down the sliding-window.
    /// </summary>
    public void Close()
    {
        this.Flush();
        this.stream = null;
    }

    /// <summary>
    /// Flushes the window and switches to a new stream.
    /// </summary>
    /// <param name="stream">Output stream.</param>
    /// <param name="keepSizeBefore">Whether to keep the current position in the sliding-window.</param>
    public void SetStream(Stream stream, bool keepSizeBefore)
    {
        // Pending bytes go to the old stream before the switch. Keeping the position keeps earlier
        // bytes available to GetByte and CopyMatch.
        this.Close();
        this.stream = stream;
        if (keepSizeBefore)
        {
            return;
        }

        this.TotalBytes = 0;
        this.pos = 0;
        this.lastEmptyPos = 0;
    }

    /// <summary>
    /// Sets the size of the sliding window, allocating a new buffer
    /// when the size changes, and resets the positions.
    /// </summary>
    /// <param name="windowSize">An integer within the range.</param>
    public void SetWindowSize(uint windowSize)
    {
        // The buffer is reused, not cleared, when the size is unchanged.
        if (this.size != windowSize)
        {
            this.window = new byte[windowSize];
        }

        this.size = windowSize;
        this.pos = 0;
        this.lastEmptyPos = 0;
    }
}
