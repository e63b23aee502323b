/// <summary>
/// Bit flags on bits 4 to 7, where several aliases share a value, such as 48 for bits 4 and 5
/// together.
/// </summary>
public enum FlagSet : uint
{
    Bits45 = 48u,
    Bit6 = 64u,
    None = 0u,
    Bit4 = 16u,
    Bit5 = 32u,
    Bit4Alias = 16u,
    Bit7 = 128u,
    Bits45Alias = 48u,
    Bit4SecondAlias = 16u,
    Bit6Alias = 64u,
}
