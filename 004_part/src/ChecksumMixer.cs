/// <summary>
/// Mix returns each value XOR a running state, then rotates the state left by seven bits and XORs
/// that result back in, so each output depends on every earlier call.
/// </summary>
public class ChecksumMixer
{
    private uint state;

    public uint Mix(uint value)
    {
        uint mixed = value ^ state;
        state = (state << 7 | state >> 25) ^ mixed;
        return mixed;
    }

    public ChecksumMixer()
    {
        state = 4070668823u;
    }
}
