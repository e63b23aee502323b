/// <summary>
/// Unsigned slot kinds numbered zero through six, None being zero.
/// </summary>
public enum SlotKind : uint
{
    None = 0u,
    Primary = 1u,
    Secondary = 2u,
    Tertiary = 3u,
    Quaternary = 4u,
    Senary = 5u,
    Quinary = 6u,
}
