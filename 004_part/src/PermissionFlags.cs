/// <summary>
/// Uint codes from 0 to 6, where 3, 5 and 6 equal 1|2, 1|4 and 2|4.
/// </summary>
public enum PermissionFlags : uint
{
    PermissionFlag2 = 2u,
    PermissionFlag4 = 4u,
    PermissionNone = 0u,
    PermissionFlag3 = 3u,
    PermissionFlag6 = 6u,
    PermissionFlag5 = 5u,
    PermissionFlag1 = 1u,
}
