/// <summary>
/// Enumeration backed by uint, with seven named values from Unset (0) through Sixth (6).
/// </summary>
public enum ItemState : uint
{
    Second = 2u,
    First = 1u,
    Fifth = 5u,
    Third = 3u,
    Unset = 0u,
    Fourth = 4u,
    Sixth = 6u,
}
