/// <summary>
/// Widths in bits; several names share 16, 48 or 64, so converting a value back to a name is
/// ambiguous.
/// </summary>
public enum BitWidth : uint
{
    Bit16 = 16u,
    Bit64 = 64u,
    Bit128 = 128u,
    Combined48 = 48u,
    Combined48Alt = 48u,
    Bit16Alt = 16u,
    None = 0u,
    Bit16Other = 16u,
    Bit32 = 32u,
    Bit64Alt = 64u,
}
