/// <summary>
/// Several names share a value (16, 48 or 64), so turning one of those values back into a name
/// cannot tell which name was meant.
/// </summary>
public enum BuildFlags : uint
{
    Primary = 16u,
    Secondary = 16u,
    Tertiary = 16u,
    Flag128 = 128u,
    Flag64 = 64u,
    Flag32 = 32u,
    Combined48 = 48u,
    Mask48 = 48u,
    Mask64 = 64u,
    None = 0u,
}
