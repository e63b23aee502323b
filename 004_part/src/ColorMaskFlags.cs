/// <summary>
/// Names uint mask values; several members share 16, 48 or 64, so those names compare equal.
/// </summary>
public enum ColorMaskFlags : uint
{
    Mask16 = 16u,
    Mask128 = 128u,
    Mask64 = 64u,
    MaskNone = 0u,
    Mask48 = 48u,
    Mask32 = 32u,
    Mask16Alt = 16u,
    Mask48Alt = 48u,
    Mask64Alt = 64u,
    Mask16Alt2 = 16u,
}
